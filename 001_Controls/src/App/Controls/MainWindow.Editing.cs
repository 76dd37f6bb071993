/*
 * Implements the design-mode editing surface of the main window. A lazily built canvas holds four
 * handle shapes (corner, width, height and rotate), parked off-screen until PositionHandles places
 * them around the active item. Dragging a handle turns pointer deltas into deck resize and rotate
 * calls. Canvas mouse handlers draw a rubber-band rectangle that CommitRubberBand turns into a
 * deck selection, and a right press with a selection starts fadeTimer, whose tick opens the
 * alignment menu whose integer tags drive OnContextMenuItemClick. The Add* factories create items
 * through CreateItem and then apply bounds, kind and default styling; activeItem, captureTarget,
 * dragState and the center in totalDragX/totalDragY are shared across these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using AppSettings = AppConfig;
using ResourceLocator = StringTable;
using ElementInitializer = LocalizationHelper;
using Preferences = InkOverlay;
using Animator = VisibilityHelper;
using ButtonAction = ActionCode;
using DisplayHelper = DrawingHelpers;
namespace App.Controls
{
  using ItemKind = global::ElementKind;
  using ButtonItem = global::ImageViewer;
  public sealed partial class MainWindow : Window, System.Windows.Markup.IComponentConnector
  {
    /// <summary>
    /// Gives a handle a white fill and black stroke, wires the three handle drag handlers and adds
    /// it to itemCanvas, which must already exist. It then parks the handle at x=20000 so it stays
    /// out of view until PositionHandles moves it.
    /// </summary>
    private void InitShape(Shape shape)
    {
      shape.Fill = Brushes.White;
      shape.Stroke = Brushes.Black;
      shape.MouseDown += OnShapeMouseDown;
      shape.MouseMove += OnShapeDrag;
      shape.MouseUp += OnShapeMouseUp;
      itemCanvas.Children.Add(shape);
      Canvas.SetLeft(shape, 20000.0);
    }

    /// <summary>
    /// Runs its body only once, because the null check on itemCanvas turns later calls into no-ops.
    /// SizeMarkers is called only after all four handles exist. The rubber-band rectangle
    /// recordingSession goes onto the same canvas but stays hidden until a selection drag shows it.
    /// </summary>
    private void CreateHandles()
    {
      if (itemCanvas == null)
      {
        itemCanvas = new Canvas();
        rotateHandle = new Ellipse();
        InitShape(rotateHandle);
        rotateHandle.Cursor = new Cursor(AppSettings.CursorFolder + ResourceLocator.GetText(-2080719224));
        widthHandle = new Rectangle();
        InitShape(widthHandle);
        heightHandle = new Rectangle();
        InitShape(heightHandle);
        cornerHandle = new Rectangle();
        InitShape(cornerHandle);
        SizeMarkers();
        itemCanvas.Children.Add(recordingSession);
        Animator.Hide(recordingSession);
      }
    }

    private void HideHandles()
    {
      // Outside design mode no handles are shown, so there is nothing to hide.
      if (!AppSettings.DesignMode)
      {
        return;
      }
      // Returns every handle to the same off-screen x=20000 parking spot that InitShape uses; the
      // deck outline is hidden only when a deck exists.
      Canvas.SetLeft(cornerHandle, 20000.0);
      Canvas.SetLeft(widthHandle, 20000.0);
      Canvas.SetLeft(heightHandle, 20000.0);
      Canvas.SetLeft(rotateHandle, 20000.0);
      if (deck != null)
      {
        deck.HideOutline();
      }
    }

    /// <summary>
    /// Stores the active item's center. For example, position (100,50) with a 200x80 captureTarget
    /// gives (200,90). PositionHandles rotates handle points about this center, and the rotate drag
    /// measures its bearing to it. It uses captureTarget's unscaled Width and Height.
    /// </summary>
    private void CaptureCenter()
    {
      totalDragX = activeItem.Position.X + captureTarget.Width / 2.0;
      totalDragY = activeItem.Position.Y + captureTarget.Height / 2.0;
    }

    private void OnShapeMouseDown(object sender, MouseButtonEventArgs e)
    {
      dragMoved = false;
      // The sender is the handle that was pressed, and OnShapeDrag compares it by reference to
      // pick the operation.
      draggedHandle = (FrameworkElement)sender;
      // Capturing the mouse to the handle keeps move and up events arriving even when the pointer
      // leaves the small shape.
      Mouse.Capture(draggedHandle);
      // dragState 2 is the only value OnShapeDrag acts on; ResetDragState sets it back to 0.
      dragState = 2;
      // The handle position and the pointer position relative to PageProcessor form the baseline
      // that each move event advances by its delta.
      handleLeft = Canvas.GetLeft(draggedHandle);
      handleTop = Canvas.GetTop(draggedHandle);
      lastMouseX = e.GetPosition(PageProcessor).X;
      lastMouseY = e.GetPosition(PageProcessor).Y;
      // All handles and the outline are made invisible during the drag; PositionHandles restores
      // their opacity on release.
      cornerHandle.Opacity = 0.0;
      widthHandle.Opacity = 0.0;
      heightHandle.Opacity = 0.0;
      rotateHandle.Opacity = 0.0;
      deck.HideOutline();
      // The rotation is snapshotted so OnShapeDrag can unrotate deltas and apply rotation as
      // increments from this value.
      currentAngle = activeItem.GetRotation();
    }

    /// <summary>
    /// Chooses a cursor for a handle whose unrotated axis is horizontal, by bucketing the rotation
    /// into 45-degree sectors that start at 25, 70, 115 and so on. For example, 30 falls in [25,70)
    /// and gets SizeNWSE, 100 gets SizeNS, and anything from 340 up wraps back to SizeWE. A
    /// negative angle lands in the first branch.
    /// </summary>
    private void SetResizeCursorWE(FrameworkElement element)
    {
      double angle = activeItem.GetRotation();
      if (angle < 25.0)
      {
        element.Cursor = Cursors.SizeWE;
        return;
      }
      if (angle < 70.0)
      {
        element.Cursor = Cursors.SizeNWSE;
        return;
      }
      if (angle < 115.0)
      {
        element.Cursor = Cursors.SizeNS;
        return;
      }
      if (angle < 160.0)
      {
        element.Cursor = Cursors.SizeNESW;
        return;
      }
      if (angle < 205.0)
      {
        element.Cursor = Cursors.SizeWE;
        return;
      }
      if (angle < 250.0)
      {
        element.Cursor = Cursors.SizeNWSE;
        return;
      }
      if (angle < 295.0)
      {
        element.Cursor = Cursors.SizeNS;
        return;
      }
      if (angle < 340.0)
      {
        element.Cursor = Cursors.SizeNESW;
        return;
      }
      element.Cursor = Cursors.SizeWE;
    }

    /// <summary>
    /// Uses the same sector table as SetResizeCursorWE but shifted by 90 degrees, so it starts at
    /// SizeNS. For example, a rotation of 90 gives SizeWE.
    /// </summary>
    private void SetResizeCursorNS(FrameworkElement element)
    {
      double angle = activeItem.GetRotation();
      if (angle < 25.0)
      {
        element.Cursor = Cursors.SizeNS;
        return;
      }
      if (angle < 70.0)
      {
        element.Cursor = Cursors.SizeNESW;
        return;
      }
      if (angle < 115.0)
      {
        element.Cursor = Cursors.SizeWE;
        return;
      }
      if (angle < 160.0)
      {
        element.Cursor = Cursors.SizeNWSE;
        return;
      }
      if (angle < 205.0)
      {
        element.Cursor = Cursors.SizeNS;
        return;
      }
      if (angle < 250.0)
      {
        element.Cursor = Cursors.SizeNESW;
        return;
      }
      if (angle < 295.0)
      {
        element.Cursor = Cursors.SizeWE;
        return;
      }
      if (angle < 340.0)
      {
        element.Cursor = Cursors.SizeNWSE;
        return;
      }
      element.Cursor = Cursors.SizeNS;
    }

    /// <summary>
    /// Uses the same sector table shifted by 45 degrees for the diagonal corner handle. For
    /// example, a rotation of 50 falls in [25,70) and gives SizeNS.
    /// </summary>
    private void SetResizeCursorNWSE(FrameworkElement element)
    {
      double angle = activeItem.GetRotation();
      if (angle < 25.0)
      {
        element.Cursor = Cursors.SizeNWSE;
        return;
      }
      if (angle < 70.0)
      {
        element.Cursor = Cursors.SizeNS;
        return;
      }
      if (angle < 115.0)
      {
        element.Cursor = Cursors.SizeNESW;
        return;
      }
      if (angle < 160.0)
      {
        element.Cursor = Cursors.SizeWE;
        return;
      }
      if (angle < 205.0)
      {
        element.Cursor = Cursors.SizeNWSE;
        return;
      }
      if (angle < 250.0)
      {
        element.Cursor = Cursors.SizeNS;
        return;
      }
      if (angle < 295.0)
      {
        element.Cursor = Cursors.SizeNESW;
        return;
      }
      if (angle < 340.0)
      {
        element.Cursor = Cursors.SizeWE;
        return;
      }
      element.Cursor = Cursors.SizeNWSE;
    }

    private void OnShapeDrag(object sender, MouseEventArgs e)
    {
      // Moves that are not part of a handle drag, including plain hovering, are ignored here.
      if (dragState != 2)
      {
        return;
      }
      double x = e.GetPosition(PageProcessor).X;
      double y = e.GetPosition(PageProcessor).Y;
      // The delta since the previous event is added to the tracked handle position, and the
      // baseline moves to the current point so the next event yields only its own increment.
      double num = x - lastMouseX;
      handleLeft += num;
      lastMouseX = x;
      double num2 = y - lastMouseY;
      handleTop += num2;
      lastMouseY = y;
      // Rotates the screen delta by the negated item rotation into the item's own axes, so
      // resizing follows the item's sides rather than the screen axes.
      Point point = DisplayHelper.RotatePoint(num, num2, 0.0, 0.0, -currentAngle);
      dragMoved = true;
      // The size change uses twice the local delta, and a second, flagged Transform call applies
      // the negated single delta. For example, a local delta (3,4) on the corner gives
      // Transform(6,8) and then Transform(-3,-4,true). The width and height handles apply the same
      // pair on their own axis only.
      if (draggedHandle == cornerHandle)
      {
        deck.Transform(point.X * 2.0, point.Y * 2.0);
        deck.Transform(-point.X, -point.Y, true);
        return;
      }
      if (draggedHandle == widthHandle)
      {
        deck.Transform(point.X * 2.0, 0.0);
        deck.Transform(-point.X, 0.0, true);
        return;
      }
      if (draggedHandle == heightHandle)
      {
        deck.Transform(0.0, point.Y * 2.0);
        deck.Transform(0.0, -point.Y, true);
        return;
      }
      if (draggedHandle == rotateHandle)
      {
        // The bearing is taken from the handle point offset by 10 on each axis to the stored
        // center. Adding 90 and taking modulo 360 keeps non-negative bearings within [0,360).
        handleAngle = DisplayHelper.GetBearingDegrees(handleLeft + 10.0, handleTop + 10.0, totalDragX, totalDragY);
        double num3 = (handleAngle + 90.0) % 360.0;
        // Only the change since the previous event is passed to Rotate. For example, moving from
        // 30 to 45 rotates by 15, and currentAngle keeps the running total.
        deck.Rotate(num3 - currentAngle);
        currentAngle = num3;
      }
    }

    private void OnShapeMouseUp(object sender, MouseButtonEventArgs e)
    {
      // Ends the drag and releases capture, then redraws the handles for the new geometry. The
      // page index advances only if the pointer actually moved, so a plain click leaves it
      // unchanged. CommitRubberBand also calls this with null arguments, which it never reads.
      ResetDragState();
      PositionHandles();
      if (dragMoved)
      {
        AdvancePageIndex();
      }
    }

    private void PositionHandles()
    {
      // Handles are placed only when the active item is in the deck's selection, but the outline
      // is shown in every case.
      if (deck.SelectedItems.Contains(activeItem))
      {
        CaptureCenter();
        SizeMarkers();
        Point point;
        // num is the handle half-extent in canvas units. For example, DisplayScale 2 and
        // HandleScale 1 give 10/2*1 = 5. Each point is built in the item's unrotated frame around
        // the center, rotated by the item's rotation, and shifted by -num so the shape's top-left
        // corner lands there.
        double num = 10.0 / AppSettings.DisplayScale * AppSettings.HandleScale;
        // The corner point lies half the scaled width and half the scaled height from the center,
        // plus num on each axis.
        point = DisplayHelper.RotatePoint(totalDragX + captureTarget.Width * activeItem.GetScale() / 2.0 + num, totalDragY + captureTarget.Height * activeItem.GetScale() / 2.0 + num, totalDragX, totalDragY, activeItem.GetRotation());
        DisplayHelper.SetCanvasPosition(cornerHandle, point.X - num, point.Y - num);
        Animator.Show(cornerHandle);
        // The width handle sits half the scaled width to the right of the center, at the center's
        // height plus num.
        point = DisplayHelper.RotatePoint(totalDragX + captureTarget.Width * activeItem.GetScale() / 2.0 + num, totalDragY + num, totalDragX, totalDragY, activeItem.GetRotation());
        DisplayHelper.SetCanvasPosition(widthHandle, point.X - num, point.Y - num);
        Animator.Show(widthHandle);

        // The height handle sits half the scaled height below the center, at the center's x plus
        // num.
        point = DisplayHelper.RotatePoint(totalDragX + num, totalDragY + captureTarget.Height * activeItem.GetScale() / 2.0 + num, totalDragX, totalDragY, activeItem.GetRotation());
        DisplayHelper.SetCanvasPosition(heightHandle, point.X - num, point.Y - num);
        Animator.Show(heightHandle);

        // The rotate point lies above the top edge by num. It is applied only when feature flag 1
        // is on; otherwise the handle keeps its previous position but is still shown.
        point = DisplayHelper.RotatePoint(totalDragX, totalDragY - captureTarget.Height * activeItem.GetScale() / 2.0 - num, totalDragX, totalDragY, activeItem.GetRotation());
        if (AppSettings.IsFeatureEnabled(1, false))
        {
          DisplayHelper.SetCanvasPosition(rotateHandle, point.X - num, point.Y - num);
        }
        Animator.Show(rotateHandle);
        // The cursors are refreshed on every placement because the right cursor depends on the
        // item's current rotation.
        SetResizeCursorNWSE(cornerHandle);
        SetResizeCursorWE(widthHandle);
        SetResizeCursorNS(heightHandle);
        // Bars and sliders keep only the rotate handle: their resize handles become transparent
        // and ignore hit tests. Every other item gets full opacity back, which undoes the zero
        // opacity set at drag start.
        if (activeItem is BarItem || activeItem is SliderItem)
        {
          cornerHandle.IsHitTestVisible = false;
          widthHandle.IsHitTestVisible = false;
          heightHandle.IsHitTestVisible = false;
          cornerHandle.Opacity = 0.0;
          widthHandle.Opacity = 0.0;
          heightHandle.Opacity = 0.0;
        }
        else
        {
          cornerHandle.IsHitTestVisible = true;
          widthHandle.IsHitTestVisible = true;
          heightHandle.IsHitTestVisible = true;
          cornerHandle.Opacity = 1.0;
          widthHandle.Opacity = 1.0;
          heightHandle.Opacity = 1.0;
        }
        rotateHandle.Opacity = 1.0;
      }
      deck.ShowOutline();
    }

    private void OnHoldTimerElapsed(object sender, EventArgs e)
    {
      // Stopping the timer makes each right press open the menu once instead of on every interval.
      fadeTimer.Stop();
      alignMenu.IsOpen = true;
    }

    /// <summary>
    /// Builds alignMenu from localized strings 900 to 910. Tags 4 and 5 center the selection on the
    /// screen. The third entry has no tag or handler and only holds a submenu whose tags 6 to 13
    /// align left, center and right, then top, middle and bottom, then match width and height. The
    /// Tag values are the only link to the switch in OnContextMenuItemClick.
    /// </summary>
    private void BuildContextMenu()
    {
      alignMenu = new ContextMenu();
      MenuItem menuItem = new MenuItem
      {
        Header = ElementInitializer.GetString(900),
        Tag = 4
      };
      menuItem.Click += OnContextMenuItemClick;
      alignMenu.Items.Add(menuItem);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Tag = 5;
      menuItem.Header = ElementInitializer.GetString(901);
      alignMenu.Items.Add(menuItem);
      MenuItem menuItem2 = new MenuItem
      {
        Header = ElementInitializer.GetString(902)
      };
      alignMenu.Items.Add(menuItem2);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Header = ElementInitializer.GetString(903);
      menuItem.Tag = 6;
      menuItem2.Items.Add(menuItem);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Header = ElementInitializer.GetString(904);
      menuItem.Tag = 7;
      menuItem2.Items.Add(menuItem);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Header = ElementInitializer.GetString(905);
      menuItem.Tag = 8;
      menuItem2.Items.Add(menuItem);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Header = ElementInitializer.GetString(906);
      menuItem.Tag = 9;
      menuItem2.Items.Add(menuItem);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Header = ElementInitializer.GetString(907);
      menuItem.Tag = 10;
      menuItem2.Items.Add(menuItem);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Header = ElementInitializer.GetString(908);
      menuItem.Tag = 11;
      menuItem2.Items.Add(menuItem);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Header = ElementInitializer.GetString(909);
      menuItem.Tag = 12;
      menuItem2.Items.Add(menuItem);
      menuItem = new MenuItem();
      menuItem.Click += OnContextMenuItemClick;
      menuItem.Header = ElementInitializer.GetString(910);
      menuItem.Tag = 13;
      menuItem2.Items.Add(menuItem);
    }

    private void OnContextMenuItemClick(object sender, RoutedEventArgs e)
    {
      // Reads the tag of the clicked item and runs the matching case once per selected item, in
      // selection order.
      int num = Convert.ToInt32(((MenuItem)sender).Tag);
      for (int i = 0; i < deck.SelectedItems.Count(); i++)
      {
        switch (num)
        {
          case 0:
            SaveAndRefresh(null, null);
            break;
          case 1:
            SaveDocument();
            break;
          case 2:
            if (!Animator.IsEnabled(CloseButton))
            {
              break;
            }
            RemoveMarked(null, null);
            break;
          case 3:
            ReloadSaved();
            break;
          case 4:
            // Centers the item horizontally on the screen using its display width. For example, a
            // screen width of 1920 and an item 400 wide give a left of 760.
            deck.SelectedItems[i].Left = (AppSettings.ScreenWidth - deck.SelectedItems[i].GetDisplayWidth()) / 2.0;
            break;
          case 5:
            deck.SelectedItems[i].Top = (AppSettings.ScreenHeight - deck.SelectedItems[i].GetDisplayHeight()) / 2.0;
            break;
          case 6:
            // deck.SelectedItems[0] is the reference for tags 6 to 13, so applying them to index 0
            // leaves that item where it is.
            deck.SelectedItems[i].Left = deck.SelectedItems[0].Left;
            break;
          case 7:
            // Centers the item on the reference horizontally. For example, a reference with left
            // 100 and width 200 and an item 50 wide give 100 + (200-50)/2 = 175.
            deck.SelectedItems[i].Left = deck.SelectedItems[0].Left + (deck.SelectedItems[0].Width - deck.SelectedItems[i].Width) / 2.0;
            break;
          case 8:
            // Aligns right edges: the item's left becomes the reference's right edge minus the
            // item's own width.
            deck.SelectedItems[i].Left = deck.SelectedItems[0].Left + deck.SelectedItems[0].Width - deck.SelectedItems[i].Width;
            break;
          case 9:
            deck.SelectedItems[i].Top = deck.SelectedItems[0].Top;
            break;
          case 10:
            deck.SelectedItems[i].Top = deck.SelectedItems[0].Top + (deck.SelectedItems[0].Height - deck.SelectedItems[i].Height) / 2.0;
            break;
          case 11:
            deck.SelectedItems[i].Top = deck.SelectedItems[0].Top + deck.SelectedItems[0].Height - deck.SelectedItems[i].Height;
            break;
          case 12:
            // Matches display sizes through the getter and setter rather than raw Width and
            // Height, unlike the alignment cases.
            deck.SelectedItems[i].SetDisplayWidth(deck.SelectedItems[0].GetDisplayWidth());
            break;
          case 13:
            deck.SelectedItems[i].SetDisplayHeight(deck.SelectedItems[0].GetDisplayHeight());
            break;
        }
      }
      // These three steps run even when nothing is selected and the loop body never executed.
      deck.ApplyChanges();
      PositionHandles();
      AdvancePageIndex();
    }

    public void AddStartItem()
    {
      // Creates an 80x60 picture at the origin with scale 1, since AddBar passes its scale in that
      // SetBounds slot, and then marks it as the start item.
      DesignerItem item = CreateItem(ElementKind.Picture);
      item.SetBounds(0.0, 0.0, 80.0, 60.0, 1.0, 0.0);
      item.SetSource(AppSettings.MediaFolder + ResourceLocator.GetText(-2080720519));
      item.Kind = ItemKind.StartItem;
    }

    private void ApplyHighlight(DesignerItem item, bool highlight)
    {
      // The highlight grows the item by 5 on every side, so (10,10,100,40) becomes (5,5,110,50),
      // and adds a 5-wide border with corner radius 10 in the default color.
      if (highlight)
      {
        item.Left -= 5.0;
        item.Top -= 5.0;
        item.Width += 10.0;
        item.Height += 10.0;
        item.SetBorderEnabled(true);
        item.SetBorderThickness(5.0);
        item.SetCornerRadius(10.0);
        item.SetBorderStyle(0);
        item.SetBorderColor(AppSettings.DefaultColor);
        return;
      }
      // This branch clears only the border settings; the bounds are left as they are.
      item.SetBorderEnabled(false);
      item.SetBorderThickness(0.0);
      item.SetCornerRadius(0.0);
    }

    public ButtonItem AddPanel(ItemKind kind, double x, double y, double width, double height, bool highlight, bool showBackground)
    {
      // The cast lets a null result from CreateItem through, and the null check then returns that
      // null unchanged. Several factories below follow this same pattern.
      ButtonItem panel = (ButtonItem)CreateItem(ElementKind.Panel);
      if (panel != null)
      {
        panel.SetBounds(x, y, width, height, 1.0, 0.0);
        panel.Kind = kind;
        panel.SetShowBackground(showBackground);
        ApplyHighlight(panel, highlight);
      }
      return panel;
    }

    public LabelItem AddLabel(ItemKind kind, double x, double y, double width, double height)
    {
      LabelItem label = (LabelItem)CreateItem(ElementKind.Label);
      if (label != null)
      {
        label.SetBounds(x, y, width, height, 1.0, 0.0);
        label.Kind = kind;
        label.SetForeground(AppSettings.DefaultColor);
        // Creating any label also disables CropButton.
        Animator.Disable(CropButton);
      }
      return label;
    }

    public BorderElement AddTextItem(ItemKind kind, double x, double y, double width, double height, string value, bool highlight)
    {
      BorderElement textItem = (BorderElement)CreateItem(ElementKind.TextItem);
      if (textItem != null)
      {
        textItem.SetBounds(x, y, width, height, 1.0, 0.0);
        textItem.Kind = kind;
        // Stores the value under a named attribute rather than through a dedicated setter.
        textItem.SetAttribute(ResourceLocator.GetText(-2080720534), value);
        ApplyHighlight(textItem, highlight);
      }
      return textItem;
    }

    public GridElement AddImageItem(ItemKind kind, int index, double x, double y, double width, double height, double fontSize)
    {
      GridElement imageItem = (GridElement)CreateItem(ElementKind.Image);
      if (imageItem != null)
      {
        imageItem.Kind = kind;
        imageItem.SetBounds(x, y, width, height, 1.0, 0.0);
        imageItem.SetIndex(index);
        imageItem.SetFontFamily(AppSettings.DefaultFont);
        imageItem.SetFontSize(fontSize);
        imageItem.SetForeground(AppSettings.DefaultColor);
        // With UseShadow on, the item gets a shadow at a fixed 45-degree angle; the same rule
        // applies to buttons.
        if (AppSettings.UseShadow)
        {
          imageItem.SetShadowAngle(45.0);
          imageItem.SetShadowEnabled(true);
        }
      }
      return imageItem;
    }

    public MenuView AddSpacer(ItemKind kind, double x, double y, double width, double height)
    {
      MenuView spacer = (MenuView)CreateItem(ElementKind.Spacer);
      if (spacer != null)
      {
        spacer.Kind = kind;
        spacer.SetBounds(x, y, width, height, 1.0, 0.0);
      }
      return spacer;
    }

    public ButtonElement AddListItem(List<string> items, double x, double y, double width, double height, double fontSize, bool allowMultiple, int visibleCount, double itemSpacing, double itemHeight)
    {
      // This factory has no null check, unlike the guarded ones above.
      ButtonElement list = (ButtonElement)CreateItem(ElementKind.List);
      list.SetBounds(x, y, width, height, 1.0, 0.0);
      list.IsInteractive = false;
      list.SetFontFamily(AppSettings.DefaultFont);
      // A fontSize of 0 means the configured default font size should be used instead.
      if (fontSize == 0.0)
      {
        list.SetFontSize(AppSettings.DefaultFontSize);
      }
      else
      {
        list.SetFontSize(fontSize);
      }
      list.SetAlignment(4);
      list.SetForeground(AppSettings.DefaultColor);
      // The list starts non-interactive with selection mode 2 and no scroll bar. The items are set
      // before spacing, item height and visible count.
      list.SelectionMode = 2;
      list.AllowMultiple = allowMultiple;
      list.ShowScrollBar = false;
      list.SetItems(items);
      list.SetItemSpacing(itemSpacing);
      list.SetItemHeight(itemHeight);
      list.SetVisibleCount(visibleCount);
      return list;
    }

    public ButtonItem2 AddButton(ItemKind kind, int resourceIndex, bool useOffset, string caption, double x, double y, double width, double height, double fontSize, int alignment, bool interactive, ButtonAction action)
    {
      ButtonItem2 button = (ButtonItem2)CreateItem(ElementKind.Button);
      if (button != null)
      {
        button.Kind = kind;
        button.IsInteractive = interactive;
        button.SetAction(action);
        button.ResourceIndex = resourceIndex;
        button.UseOffset = useOffset;
        button.SetBounds(x, y, width, height, 1.0, 0.0);
        button.SetFontFamily(AppSettings.DefaultFont);
        if (fontSize == 0.0)
        {
          button.SetFontSize(AppSettings.DefaultFontSize);
        }
        else
        {
          button.SetFontSize(fontSize);
        }
        button.SetAlignment(alignment);
        button.SetForeground(AppSettings.DefaultColor);
        // The caption is applied only when resourceIndex is negative; otherwise the passed caption
        // is ignored.
        if (resourceIndex < 0)
        {
          button.SetCaption(caption);
        }
        if (AppSettings.UseShadow)
        {
          button.SetShadowAngle(45.0);
          button.SetShadowEnabled(true);
        }
        // An OK action sets HasOkButton on the surface, and nothing in these lines clears it
        // again.
        if (action == ButtonAction.OK)
        {
          PageProcessor.HasOkButton = true;
        }
      }
      return button;
    }

    public TextElement AddTextLabel(ItemKind kind, string source, double x, double y, double width, double height, bool highlight, int styleIndex)
    {
      TextElement textLabel = (TextElement)CreateItem(ElementKind.TextLabel);
      if (textLabel != null)
      {
        textLabel.SetBounds(x, y, width, height, 1.0, 0.0);
        textLabel.Kind = kind;
        textLabel.SetStyleIndex(styleIndex);
        textLabel.SetSource(source);
        ApplyHighlight(textLabel, highlight);
      }
      return textLabel;
    }

    public LineItem AddLine(ItemKind kind, double x, double y, double width, double height)
    {
      LineItem result = (LineItem)CreateItem(ElementKind.Line);
      // ApplyDefaults runs before SetBounds, so the passed bounds are applied after the defaults;
      // the arrow and connector factories use the same order.
      result.ApplyDefaults();
      result.SetBounds(x, y, width, height, 1.0, 0.0);
      result.Kind = kind;
      return result;
    }

    public ArrowItem AddArrow(ItemKind kind, double x, double y, double width, double height)
    {
      ArrowItem result = (ArrowItem)CreateItem(ElementKind.Arrow);
      result.ApplyDefaults();
      result.SetBounds(x, y, width, height, 1.0, 0.0);
      result.Kind = kind;
      return result;
    }

    public ConnectorItem AddConnector(ItemKind kind, double x, double y, double width, double height)
    {
      ConnectorItem result = (ConnectorItem)CreateItem(ElementKind.Connector);
      result.ApplyDefaults();
      result.SetFontFamily(AppSettings.DefaultFont);
      result.SetBounds(x, y, width, height, 1.0, 0.0);
      result.Kind = kind;
      return result;
    }

    public DialogButtonItem AddDialogButton(ItemKind kind, string source, string overlay, ButtonAction action, double x, double y, double width, double height)
    {
      DialogButtonItem dialogButton = (DialogButtonItem)CreateItem(ElementKind.DialogButton);
      dialogButton.Kind = kind;
      dialogButton.SetBounds(x, y, width, height, 1.0, 0.0);
      dialogButton.SetSource(source);
      dialogButton.SetAction(action);
      dialogButton.SetOverlay(overlay);
      if (action == ButtonAction.OK)
      {
        PageProcessor.HasOkButton = true;
      }
      return dialogButton;
    }

    public NumberFieldItem AddNumberField(ItemKind kind, double x, double y, double width, double height, string fontFamily, int fontSize, int alignment, int maxLength)
    {
      NumberFieldItem numberField = (NumberFieldItem)CreateItem(ElementKind.NumberField);
      numberField.Kind = kind;
      numberField.SetBounds(x, y, width, height, 1.0, 0.0);
      numberField.SetFontFamily(fontFamily);
      // A fontSize of 0 selects the default size. The field is then drawn black on an enabled
      // white background and limited to maxLength.
      if (fontSize == 0)
      {
        numberField.SetFontSize(AppSettings.DefaultFontSize);
      }
      else
      {
        numberField.SetFontSize(fontSize);
      }
      numberField.SetAlignment(alignment);
      numberField.SetBackgroundStyle(AppSettings.DefaultStyle);
      numberField.SetForeground(Colors.Black);
      numberField.SetBackground(Colors.White);
      numberField.SetBackgroundEnabled(true);
      numberField.SetMaxLength(maxLength);
      return numberField;
    }

    public BarItem AddBar(double x, double y, double scale, ItemKind kind)
    {
      BarItem bar = (BarItem)CreateItem(ElementKind.Bar);
      bar.Kind = kind;
      // Width and height come from BarItem's defaults, so only the position and scale vary from
      // call to call.
      bar.SetBounds(x, y, BarItem.GetDefaultWidth(), BarItem.GetDefaultHeight(), scale, 0.0);
      bar.SetForeground(Colors.Black);
      return bar;
    }

    public SliderItem AddSlider(double x, double y, double scale)
    {
      SliderItem slider = (SliderItem)CreateItem(ElementKind.Slider);
      // Creates a fixed 100x100 slider before scaling, and disables StopButton.
      slider.SetBounds(x, y, 100.0, 100.0, scale, 0.0);
      Animator.Disable(StopButton);
      return slider;
    }

    public CheckBoxItem AddCheckBox(double x, double y, double width, double height, bool highlight, int style)
    {
      CheckBoxItem checkBox = (CheckBoxItem)CreateItem(ElementKind.CheckBox);
      if (checkBox != null)
      {
        checkBox.SetBounds(x, y, width, height, 1.0, 0.0);
        checkBox.SetBackgroundEnabled(true);
        checkBox.SetBackground(Colors.White);
        ApplyHighlight(checkBox, highlight);
      }
      return checkBox;
    }

    public DocumentPanel AddGroup(double x, double y, double width, double height)
    {
      DocumentPanel result = (DocumentPanel)CreateItem(ElementKind.Group);
      result.ApplyDefaults();
      result.SetBounds(x, y, width, height, 1.0, 0.0);
      return result;
    }

    public void AddListBoxItem(ListBox listBox, string text, bool enabled, bool marked, bool atTop)
    {
      ListBoxItem listBoxItem = new ListBoxItem
      {
        Content = ElementInitializer.Translate(text)
      };
      // The translated text is inserted at the top or appended at the end. The Tag is set to one
      // of two marker strings depending on marked.
      if (atTop)
      {
        listBox.Items.Insert(0, listBoxItem);
      }
      else
      {
        listBox.Items.Add(listBoxItem);
      }
      listBoxItem.IsEnabled = enabled;
      if (marked)
      {
        listBoxItem.Tag = ResourceLocator.GetText(-2080720550);
      }
      else
      {
        listBoxItem.Tag = ResourceLocator.GetText(-2080720574);
      }
      // Disabled entries get height 0, so they stay in the list but take no visible room; enabled
      // entries are 20 high.
      if (enabled)
      {
        listBoxItem.Height = 20.0;
        return;
      }
      listBoxItem.Height = 0.0;
    }

    public void ResetWorkspace(bool saveState)
    {
      // Switches CurrentMode to a fixed page name, then refreshes the view state and resets the
      // surface.
      CurrentMode = ResourceLocator.GetText(-2080723021);
      ApplyViewState();
      ((DesignerItem)PageProcessor).Reset();
      if (saveState)
      {
        // When saveState is set, the state file is placed under PagesFolder, named from the
        // normalized mode plus a suffix.
        SaveStateToFile(string.Concat(AppSettings.PagesFolder, NormalizePageName(CurrentMode), ResourceLocator.GetText(-2080720566)));
      }
      // The counters are zeroed and the index file is written whether or not the state was saved.
      remainingFiles = 0;
      currentIndex = 0;
      SaveIndexFile();
    }

    public void LayoutCanvas()
    {
      // With UseFixedSize the canvas takes the fixed dimensions. Otherwise it is the screen size
      // divided by ScaleFactor, so 1920x1080 at 1.5 gives 1280x720.
      if (AppSettings.UseFixedSize)
      {
        DisplayHelper.SetPositionAndSize(mainCanvas, 0.0, 0.0, fixedWidth, fixedHeight);
      }
      else
      {
        DisplayHelper.SetPositionAndSize(mainCanvas, 0.0, 0.0, screenWidth / AppSettings.ScaleFactor, screenHeight / AppSettings.ScaleFactor);
      }
      // The scroller, item canvas and preview image are sized to match mainCanvas, and ApplyZoom
      // runs only once these sizes are set.
      DisplayHelper.SetPositionAndSize(PreviewScroller, 0.0, 0.0, mainCanvas.Width, mainCanvas.Height);
      DisplayHelper.SetCanvasPosition(PreviewCanvas, 0.0, 0.0);
      itemCanvas.Width = mainCanvas.Width;
      itemCanvas.Height = mainCanvas.Height;
      DisplayHelper.SetPositionAndSize(PreviewImage, 0.0, 0.0, mainCanvas.Width, mainCanvas.Height);
      ApplyZoom();
      Animator.Hide(PreviewImage);
    }

    private void ShowSelectionOverlay()
    {
      // Covers the whole surface with a 60%-opaque white layer. Z-index 10000 keeps it above
      // children that have lower z-index values.
      selectionOverlay.SetBackgroundEnabled(true);
      selectionOverlay.SetBackground(Colors.White);
      selectionOverlay.Opacity = 0.6;
      selectionOverlay.SetBounds(0.0, 0.0, ((DesignerItem)PageProcessor).GetDisplayWidth(), ((DesignerItem)PageProcessor).GetDisplayHeight(), 1.0, 0.0);
      Panel.SetZIndex(selectionOverlay, 10000);
      Animator.Show(selectionOverlay);
    }

    public void InitializeWorkspace()
    {
      // Creates the surface with the media player and registers the refresh and auto-advance
      // callbacks.
      PageProcessor = new DesignSurface(MediaPlayer);
      PageProcessor.RefreshRequested.Add(OnRefreshTick);
      PageProcessor.AdvanceRequested.Add(OnAutoAdvance);
      // The surface, overlayItem and selectionOverlay are added in that order, so at equal z-index
      // the later ones draw on top.
      PreviewCanvas.Children.Add(PageProcessor);
      PreviewCanvas.Children.Add(overlayItem);
      PreviewCanvas.Children.Add(selectionOverlay);
      PageProcessor.HostCanvas = PreviewCanvas;
      PageProcessor.MouseDown += OnCanvasMouseDown;
      PageProcessor.MouseMove += OnCanvasMouseMove;
      // The surface's MouseUp is routed to OnWindowMouseDown.
      PageProcessor.MouseUp += OnWindowMouseDown;
      // The zoom control is given a range of 0.1 to 10 with step 0.1 and starts at 1, and
      // OnZoomChanged listens for changes.
      ThumbnailList.SetRange(0.1, 10.0, 0.1, 2);
      ThumbnailList.SetValue(1.0);
      ThumbnailList.ValueChanged += OnZoomChanged;
    }

    private void OnAutoAdvance(object sender, EventArgs e)
    {
      // Auto-advance happens only outside design mode and only once the surface reports its tool
      // state as Completed; it then issues a Next command.
      if (!AppSettings.DesignMode && PageProcessor.GetToolState() == ToolState.Completed)
      {
        CurrentKind = ButtonAction.Next;
        HandleCommand(false);
      }
    }

    private void OnRefreshTick(object sender, EventArgs e)
    {
      // Refresh ticks are ignored in design mode.
      if (AppSettings.DesignMode)
      {
        return;
      }
      if (CurrentMode == ResourceLocator.GetText(-2080723321) && !AppSettings.ShowStartPage)
      {
        AdvanceWhenStateTwo();
        return;
      }
      if (CurrentMode == ResourceLocator.GetText(-2080724658) && !AppSettings.ShowSecondPage)
      {
        AdvanceWhenStateTwo();
        return;
      }
      if (CurrentMode == ResourceLocator.GetText(-2080724644) && !AppSettings.ShowThirdPage)
      {
        AdvanceWhenStateTwo();
        return;
      }
      AdvanceWhenStateTwo();
    }

    private void ApplyViewState()
    {
      // Does nothing outside design mode. Otherwise it closes any popup, hides the handles,
      // rebinds the deck to the surface and sets CloseButton to follow CanClose.
      if (!AppSettings.DesignMode)
      {
        return;
      }
      if (PopupPanel != null)
      {
        PopupPanel.Close();
      }
      HideHandles();
      if (deck != null)
      {
        deck.Bind(PageProcessor);
      }
      if (PageProcessor.CanClose)
      {
        Animator.Enable(CloseButton);
      }
      else
      {
        Animator.Disable(CloseButton);
      }
      // The page buttons stay disabled until CommitRubberBand selects at least one item.
      Animator.Disable(NextPageButton);
      Animator.Disable(PrevPageButton);
    }

    private void ResetDragState()
    {
      // Setting dragState to 0 stops OnShapeDrag; capture is released and any rubber band ends.
      dragState = 0;
      Mouse.Capture(null);
      isSelecting = false;
    }

    private void ClearPendingHighlight()
    {
      // Clears the pressed look only when a press is pending, and resets the flag so it is cleared
      // just once.
      if (hasPressedItem)
      {
        ((DesignerItem)pressedItem).ClearPressed();
        hasPressedItem = false;
      }
    }

    private void OnCanvasMouseDown(object sender, MouseButtonEventArgs e)
    {
      // Pointer input is ignored while ink drawing is active.
      if (Preferences.IsDrawing)
      {
        return;
      }
      ResetDragState();
      // mouseDownHandled is true only for a right press while CurrentMode is not the page name
      // that ResetWorkspace sets.
      mouseDownHandled = (CurrentMode != ResourceLocator.GetText(-2080723021) && e.RightButton == MouseButtonState.Pressed);
      if (AppSettings.DesignMode)
      {
        ApplyViewState();
        if (e.RightButton == MouseButtonState.Pressed)
        {
          // A right press starts the menu timer only when the left list has a selection, the deck
          // has selected items and the deck is not locked.
          if (LeftListBox.SelectedIndex != -1 && deck.SelectedItems.Count > 0 && !deck.IsLocked)
          {
            fadeTimer.Start();
          }
        }
        else
        {
          // A left press captures the mouse to the surface and starts a rubber band at the
          // pointer.
          Mouse.Capture(PageProcessor);
          isSelecting = true;
          selectStartX = e.GetPosition(PageProcessor).X;
          selectStartY = e.GetPosition(PageProcessor).Y;
          // Until the first move updates it, the band is a zero-size placeholder far from the
          // page.
          selectLeft = 10000.0;
          selectTop = 10000.0;
          selectWidth = 0.0;
          selectHeight = 0.0;
        }
        ClearPendingHighlight();
      }
    }

    private void OnCanvasMouseMove(object sender, MouseEventArgs e)
    {
      if (Preferences.IsDrawing)
      {
        return;
      }
      // Normalizes the band so its size is never negative whichever way the drag goes. For
      // example, a start of (100,100) and a pointer at (60,130) give left 60, top 100, width 40
      // and height 30.
      if (isSelecting)
      {
        double x = e.GetPosition(PageProcessor).X;
        double y = e.GetPosition(PageProcessor).Y;
        if (x < selectStartX)
        {
          selectLeft = x;
        }
        else
        {
          selectLeft = selectStartX;
        }
        if (y < selectStartY)
        {
          selectTop = y;
        }
        else
        {
          selectTop = selectStartY;
        }
        selectWidth = Math.Abs(selectStartX - x);
        selectHeight = Math.Abs(selectStartY - y);
        DisplayHelper.SetPositionAndSize(recordingSession, selectLeft, selectTop, selectWidth, selectHeight);
        Animator.Show(recordingSession);
      }
    }

    private void CommitRubberBand()
    {
      // Outside design mode this method does nothing at all.
      if (!AppSettings.DesignMode)
      {
        return;
      }
      if (isSelecting)
      {
        // Ends the drag and clears the selection before rebuilding it from the band.
        ResetDragState();
        deck.ClearSelection();
        activeItem = null;
        Animator.Hide(recordingSession);
        Rect rect = new Rect(selectLeft, selectTop, selectWidth, selectHeight);
        // Every visible element whose Left, Top, Width and Height box intersects the band is
        // selected. The first hit becomes both activeItem and captureTarget.
        for (int i = 0; i < elementCount; i++)
        {
          if (elements[i].IsVisible && rect.IntersectsWith(new Rect(elements[i].Left, elements[i].Top, elements[i].Width, elements[i].Height)))
          {
            if (activeItem == null)
            {
              activeItem = elements[i];
              captureTarget = activeItem;
            }
            deck.Select(elements[i], true);
          }
        }
        // When the band hits nothing, the view state is reapplied and the page buttons stay
        // disabled.
        if (activeItem == null)
        {
          ApplyViewState();
          return;
        }
        Animator.Enable(NextPageButton);
        Animator.Enable(PrevPageButton);
        Animator.Enable(CloseButton);
        // Reuses the mouse-up path to place the handles around the new active item.
        OnShapeMouseUp(null, null);
        return;
      }
      ApplyViewState();
    }
  }
}
