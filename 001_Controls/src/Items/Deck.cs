using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

/// <summary>
/// The editor's selection and its panel. It keeps the items picked on the page (or the page
/// itself: WholePage), moves, sizes and turns them together and outlines them on the page's
/// surface; as a panel on the window's canvas it lists them under the name of the page being
/// edited.
/// </summary>
public class Deck : Canvas
{
    public delegate void PositionHandler(FrameworkElement element, double x, double y);
    private readonly Canvas host;
    private Canvas surface;
    private readonly Rectangle outline = new Rectangle();
    private readonly TextBlock title = new TextBlock();
    private readonly ListBox list = new ListBox();
    private PositionHandler placeElement;
    private EventHandler closed;
    private string currentPage = string.Empty;
    public readonly List<BaseItem> SelectedItems = new List<BaseItem>();
    public bool IsLocked;

    /// <summary>
    /// Set while the selection is the page as a whole.
    /// </summary>
    public bool WholePage;

    public Deck(Canvas host, Canvas surface)
    {
        this.host = host;
        Width = 220.0;
        Height = 260.0;
        Background = new SolidColorBrush(Color.FromArgb(230, 40, 40, 40));
        title.Foreground = Brushes.White;
        SetLeft(title, 8.0);
        SetTop(title, 6.0);
        Children.Add(title);
        Button close = new Button { Content = "X", Width = 24.0, Height = 22.0 };
        close.Click += (sender, e) =>
        {
            VisibilityHelper.Hide(this);
            closed?.Invoke(this, EventArgs.Empty);
        };
        SetLeft(close, Width - 30.0);
        SetTop(close, 4.0);
        Children.Add(close);
        list.Width = Width - 16.0;
        list.Height = Height - 40.0;
        SetLeft(list, 8.0);
        SetTop(list, 32.0);
        Children.Add(list);
        outline.Stroke = Brushes.DodgerBlue;
        outline.StrokeThickness = 1.0;
        outline.StrokeDashArray = new DoubleCollection { 4.0, 2.0 };
        outline.IsHitTestVisible = false;
        Bind(surface);
    }

    public string CurrentPage
    {
        get => currentPage;
        set
        {
            currentPage = value ?? string.Empty;
            title.Text = currentPage;
        }
    }

    public void SetPositionHandler(PositionHandler handler) => placeElement = handler;
    public void AddClosed(EventHandler handler) => closed += handler;

    /// <summary>
    /// Works on the surface of page from now on.
    /// </summary>
    public void Bind(DesignSurface page) => Bind(page.Surface);

    private void Bind(Canvas canvas)
    {
        if (outline.Parent is Panel old)
        {
            old.Children.Remove(outline);
        }
        surface = canvas;
        ClearSelection();
    }

    public List<BaseItem> Items => SelectedItems;

    /// <summary>
    /// Adds to the selection; adding the page selects the whole page.
    /// </summary>
    public void AddItem(BaseItem item)
    {
        SelectedItems.Add(item);
        WholePage |= item is DesignSurface;
        Refresh();
    }

    /// <summary>
    /// Lists the group's items again and keeps the panel on the window.
    /// </summary>
    public void Refresh()
    {
        list.Items.Clear();
        foreach (BaseItem item in SelectedItems)
        {
            list.Items.Add(item.CardType + " " + item.Kind);
        }
        placeElement?.Invoke(this, GetLeft(this), GetTop(this));
    }

    /// <summary>
    /// Picks an item, alone or added to the items picked before.
    /// </summary>
    public void SelectItem(BaseItem item, bool add)
    {
        if (!add)
        {
            SelectedItems.Clear();
            WholePage = false;
        }
        if (!SelectedItems.Contains(item))
        {
            SelectedItems.Add(item);
        }
        ShowOutline();
    }

    public void Select(BaseItem item, bool add) => SelectItem(item, add);

    public void ClearSelection()
    {
        SelectedItems.Clear();
        WholePage = false;
        HideOutline();
    }

    public void MoveSelection(double dx, double dy, bool keepOutline)
    {
        foreach (BaseItem item in SelectedItems)
        {
            item.Left += dx;
            item.Top += dy;
        }
        if (keepOutline)
        {
            ShowOutline();
        }
    }

    /// <summary>
    /// Grows the picked items by dx, dy on the page (their unscaled size by that over their
    /// scale); with move set it moves them by dx, dy instead.
    /// </summary>
    public void Transform(double dx, double dy, bool move = false)
    {
        if (move)
        {
            MoveSelection(dx, dy, false);
            return;
        }
        foreach (BaseItem item in SelectedItems)
        {
            double width = item.Width + dx / item.GetScale();
            double height = item.Height + dy / item.GetScale();
            if (width >= item.GetMinSize())
            {
                item.SetWidth(width);
            }
            if (height >= item.GetMinSize())
            {
                item.SetHeight(height);
            }
        }
    }

    public void Rotate(double degrees)
    {
        foreach (BaseItem item in SelectedItems)
        {
            item.SetRotation(item.GetRotation() + degrees);
        }
    }

    /// <summary>
    /// Ends a change of the picked items: their content is laid out again and the outline
    /// follows them.
    /// </summary>
    public void ApplyChanges()
    {
        foreach (BaseItem item in SelectedItems)
        {
            item.displayResize();
        }
        ShowOutline();
    }

    /// <summary>
    /// Draws a dashed box round the picked items (their scaled, unrotated bounds).
    /// </summary>
    public void ShowOutline()
    {
        if (surface == null || SelectedItems.Count == 0)
        {
            HideOutline();
            return;
        }
        Rect bounds = Rect.Empty;
        foreach (BaseItem item in SelectedItems)
        {
            if (item is DesignSurface)
            {
                continue;
            }
            bounds.Union(new Rect(item.Left, item.Top, item.GetDisplayWidth(), item.GetDisplayHeight()));
        }
        if (bounds.IsEmpty)
        {
            HideOutline();
            return;
        }
        if (outline.Parent == null)
        {
            surface.Children.Add(outline);
        }
        SetZIndex(outline, 20000000);
        SetLeft(outline, bounds.Left);
        SetTop(outline, bounds.Top);
        outline.Width = bounds.Width;
        outline.Height = bounds.Height;
        outline.Visibility = Visibility.Visible;
    }

    public void HideOutline() => outline.Visibility = Visibility.Collapsed;
}
