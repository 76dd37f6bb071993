namespace App.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public sealed partial class ColorPaletteControl : UserControl
    {
        private bool rowOneVisible = true;
        private bool slotTwoVisible = true;
        private bool slotThreeVisible = true;
        private bool thicknessVisible = true;
        private bool shadesVisible = true;
        public int SelectedIndex;
        private int layoutMode;
        public Color CurrentColor = System.Windows.Media.Colors.Black;
        public int SelectedThicknessIndex = 5;
        public int ThicknessValue = 2;
        private int shadeIndex = 8;
        private List<Canvas> slots = new List<Canvas>();

        /// <summary>
        /// Builds 16 slots of 44x44, indexed by Tag: 0-1 colour slots, 2-3 tool buttons, 4-7
        /// thickness bars, 8-15 shade swatches. Handlers and the selection markers all rely on this
        /// index split.
        /// </summary>
        public ColorPaletteControl()
        {
            this.InitializeComponent();
            VisibilityHelper.Hide(this.ToolbarCanvas);
            VisibilityHelper.Hide(this.ToolIconC);
            // Each named XAML element is moved out of SwatchCanvas into its slot, so it moves with
            // the slot when SetLayoutMode repositions slots. An element must be removed before
            // being added, because WPF allows only one visual parent.
            for (int i = 0; i < 0x10; i++)
            {
                Canvas item = new Canvas();
                item.Tag = i;
                item.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
                item.MouseDown += new MouseButtonEventHandler(this.Slot_MouseDown);
                item.MouseUp += new MouseButtonEventHandler(this.Slot_MouseUp);
                item.Width = 44.0;
                item.Height = 44.0;
                this.slots.Add(item);
                this.SwatchCanvas.Children.Add(item);
                switch (i)
                {
                    case 0:
                        this.SwatchCanvas.Children.Remove(this.FirstSlotCanvas);
                        item.Children.Add(this.FirstSlotCanvas);
                        DrawingHelpers.SetCanvasPosition(this.FirstSlotCanvas, 2.0, 0.0);
                        continue;

                    case 1:
                        this.SwatchCanvas.Children.Remove(this.SlotOneCanvas);
                        item.Children.Add(this.SlotOneCanvas);
                        DrawingHelpers.SetCanvasPosition(this.SlotOneCanvas, 2.0, 0.0);
                        continue;

                    case 2:
                        this.SwatchCanvas.Children.Remove(this.ToolIconB);
                        item.Children.Add(this.ToolIconB);
                        DrawingHelpers.SetCanvasPosition(this.ToolIconB, 2.0, 2.0);
                        continue;

                    case 3:
                        this.SwatchCanvas.Children.Remove(this.ToolIconA);
                        item.Children.Add(this.ToolIconA);
                        DrawingHelpers.SetCanvasPosition(this.ToolIconA, 7.0, 2.0);
                        continue;

                    case 4:
                        this.SwatchCanvas.Children.Remove(this.ThicknessBar4);
                        item.Children.Add(this.ThicknessBar4);
                        // Centres a bar vertically in the 44-pixel slot; for ThicknessBar7 with
                        // height 8 the top is (44 - 8) / 2 = 18.
                        DrawingHelpers.SetCanvasPosition(this.ThicknessBar4, 2.0, (44.0 - this.ThicknessBar4.Height) / 2.0);
                        continue;

                    case 5:
                        this.SwatchCanvas.Children.Remove(this.ThicknessBar5);
                        item.Children.Add(this.ThicknessBar5);
                        DrawingHelpers.SetCanvasPosition(this.ThicknessBar5, 2.0, (44.0 - this.ThicknessBar5.Height) / 2.0);
                        continue;

                    case 6:
                        this.SwatchCanvas.Children.Remove(this.ThicknessBar6);
                        item.Children.Add(this.ThicknessBar6);
                        DrawingHelpers.SetCanvasPosition(this.ThicknessBar6, 2.0, (44.0 - this.ThicknessBar6.Height) / 2.0);
                        continue;

                    case 7:
                        this.SwatchCanvas.Children.Remove(this.ThicknessBar7);
                        item.Children.Add(this.ThicknessBar7);
                        DrawingHelpers.SetCanvasPosition(this.ThicknessBar7, 2.0, (44.0 - this.ThicknessBar7.Height) / 2.0);
                        continue;

                    case 8:
                        this.SwatchCanvas.Children.Remove(this.ShadeSwatch8);
                        item.Children.Add(this.ShadeSwatch8);
                        DrawingHelpers.SetCanvasPosition(this.ShadeSwatch8, 2.0, 2.0);
                        continue;

                    case 9:
                        this.SwatchCanvas.Children.Remove(this.ShadeSwatch9);
                        item.Children.Add(this.ShadeSwatch9);
                        DrawingHelpers.SetCanvasPosition(this.ShadeSwatch9, 2.0, 2.0);
                        continue;

                    case 10:
                        this.SwatchCanvas.Children.Remove(this.ShadeSwatch10);
                        item.Children.Add(this.ShadeSwatch10);
                        DrawingHelpers.SetCanvasPosition(this.ShadeSwatch10, 2.0, 2.0);
                        continue;

                    case 11:
                        this.SwatchCanvas.Children.Remove(this.ShadeSwatch11);
                        item.Children.Add(this.ShadeSwatch11);
                        DrawingHelpers.SetCanvasPosition(this.ShadeSwatch11, 2.0, 2.0);
                        continue;

                    case 12:
                        this.SwatchCanvas.Children.Remove(this.ShadeSwatch12);
                        item.Children.Add(this.ShadeSwatch12);
                        DrawingHelpers.SetCanvasPosition(this.ShadeSwatch12, 2.0, 2.0);
                        continue;

                    case 13:
                        this.SwatchCanvas.Children.Remove(this.ShadeSwatch13);
                        item.Children.Add(this.ShadeSwatch13);
                        DrawingHelpers.SetCanvasPosition(this.ShadeSwatch13, 2.0, 2.0);
                        continue;

                    case 14:
                        this.SwatchCanvas.Children.Remove(this.ShadeSwatch14);
                        item.Children.Add(this.ShadeSwatch14);
                        DrawingHelpers.SetCanvasPosition(this.ShadeSwatch14, 2.0, 2.0);
                        continue;

                    case 15:
                        this.SwatchCanvas.Children.Remove(this.ShadeSwatch15);
                        item.Children.Add(this.ShadeSwatch15);
                        DrawingHelpers.SetCanvasPosition(this.ShadeSwatch15, 2.0, 2.0);
                        continue;
                }
            }
            // Runs after all slots exist, because SetLayoutMode positions every slot and moves the
            // selection markers onto slots[SelectedIndex] and slots[SelectedThicknessIndex].
            this.SetLayoutMode(0);
            InkOverlay.Host = this;
        }

        /// <summary>
        /// Only the first four slots react to mouse-up. Undo (2) and Suspend (3) run, and the tool
        /// is set, only while AppConfig.IsBusy is false. The selection marker always returns to the
        /// selected colour slot, undoing the temporary highlight that MouseDown placed on a tool
        /// button.
        /// </summary>
        private void Slot_MouseUp(object sender, MouseButtonEventArgs e)
        {
            int num = Convert.ToInt32(((Canvas) sender).Tag);
            if (num < 4)
            {
                if (!AppConfig.IsBusy)
                {
                    if (num == 2)
                    {
                        InkOverlay.Undo();
                    }
                    else if (num == 3)
                    {
                        InkOverlay.Suspend();
                    }
                    AppConfig.DrawingTarget.SetTool(num);
                }
                DrawingHelpers.SetCanvasPosition(this.SelectionCanvas, Canvas.GetLeft(this.slots[this.SelectedIndex]), Canvas.GetTop(this.slots[this.SelectedIndex]));
            }
        }

        /// <summary>
        /// Routes a press by slot range: 0-1 select a colour slot, 2-3 only highlight the pressed
        /// button until mouse-up, 4-7 pick a thickness, 8-15 pick a shade.
        /// </summary>
        private void Slot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Canvas canvas = (Canvas) sender;
            int num = Convert.ToInt32(canvas.Tag);
            if (num < 2)
            {
                this.SelectSwatch(num);
            }
            else if (num < 4)
            {
                DrawingHelpers.SetCanvasPosition(this.SelectionCanvas, Canvas.GetLeft(canvas), Canvas.GetTop(canvas));
            }
            else if ((num > 3) && (num < 8))
            {
                this.SelectThickness(num);
            }
            else
            {
                this.ApplyShade(num);
            }
        }

        public int GetShadeIndex() => 
            this.shadeIndex;

        public void SetShadeIndex(int index)
        {
            this.ApplyShade(index);
        }

        /// <summary>
        /// Stores the index even when it falls outside 8-15, in which case the current colour stays
        /// as it was. Each swatch's Fill must be a SolidColorBrush, or the cast throws.
        /// </summary>
        private void ApplyShade(int index)
        {
            this.shadeIndex = index;
            switch (index)
            {
                case 8:
                    this.SetCurrentColor(((SolidColorBrush) this.ShadeSwatch8.Fill).Color);
                    break;

                case 9:
                    this.SetCurrentColor(((SolidColorBrush) this.ShadeSwatch9.Fill).Color);
                    break;

                case 10:
                    this.SetCurrentColor(((SolidColorBrush) this.ShadeSwatch10.Fill).Color);
                    break;

                case 11:
                    this.SetCurrentColor(((SolidColorBrush) this.ShadeSwatch11.Fill).Color);
                    break;

                case 12:
                    this.SetCurrentColor(((SolidColorBrush) this.ShadeSwatch12.Fill).Color);
                    break;

                case 13:
                    this.SetCurrentColor(((SolidColorBrush) this.ShadeSwatch13.Fill).Color);
                    break;

                case 14:
                    this.SetCurrentColor(((SolidColorBrush) this.ShadeSwatch14.Fill).Color);
                    break;

                case 15:
                    this.SetCurrentColor(((SolidColorBrush) this.ShadeSwatch15.Fill).Color);
                    break;
            }
        }

        /// <summary>
        /// The index must be a valid slot index, 0-15, or slots[] throws; the marker goes to that
        /// slot's current position.
        /// </summary>
        public void SelectSwatch(int index)
        {
            this.SelectedIndex = index;
            DrawingHelpers.SetCanvasPosition(this.SelectionCanvas, Canvas.GetLeft(this.slots[this.SelectedIndex]), Canvas.GetTop(this.slots[this.SelectedIndex]));
        }

        /// <summary>
        /// The index must be 0-15 for the slots lookup. ThicknessValue changes only for 4-7, where
        /// it becomes the bar height truncated to int: 1, 2, 4 or 8 with the XAML heights.
        /// </summary>
        public void SelectThickness(int index)
        {
            this.SelectedThicknessIndex = index;
            DrawingHelpers.SetCanvasPosition(this.SizeCanvas, Canvas.GetLeft(this.slots[this.SelectedThicknessIndex]), Canvas.GetTop(this.slots[this.SelectedThicknessIndex]));
            switch (this.SelectedThicknessIndex)
            {
                case 4:
                    this.ThicknessValue = (int) this.ThicknessBar4.Height;
                    break;

                case 5:
                    this.ThicknessValue = (int) this.ThicknessBar5.Height;
                    break;

                case 6:
                    this.ThicknessValue = (int) this.ThicknessBar6.Height;
                    break;

                case 7:
                    this.ThicknessValue = (int) this.ThicknessBar7.Height;
                    break;
            }
        }

        /// <summary>
        /// Tints the chrome and the selection and size markers with one shared brush. It does not
        /// change CurrentColor, which comes only from the shade swatches.
        /// </summary>
        public void PaintPalette(System.Windows.Media.Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            this.PrimaryIcon.Fill = brush;
            this.SecondaryIcon.Fill = brush;
            this.OutlineFrame.Stroke = brush;
            this.BodyFrame.Fill = brush;
            this.ToolIconA.Fill = brush;
            this.ToolIconB.Fill = brush;
            this.ToolIconC.Fill = brush;
            this.SwatchFrame.Stroke = brush;
            this.ShadeSwatch8.Stroke = brush;
            this.ShadeSwatch9.Stroke = brush;
            this.ShadeSwatch10.Stroke = brush;
            this.ShadeSwatch11.Stroke = brush;
            this.ShadeSwatch12.Stroke = brush;
            this.ShadeSwatch13.Stroke = brush;
            this.ShadeSwatch14.Stroke = brush;
            this.ShadeSwatch15.Stroke = brush;
            this.SelectionCanvas.Background = brush;
            this.SizeCanvas.Background = brush;
        }

        /// <summary>
        /// Previews the chosen colour on the thickness bars and both brush samples so they show
        /// what will be drawn.
        /// </summary>
        private void SetCurrentColor(Color color)
        {
            this.CurrentColor = color;
            SolidColorBrush brush = new SolidColorBrush(this.CurrentColor);
            this.ThicknessBar4.Fill = brush;
            this.ThicknessBar5.Fill = brush;
            this.ThicknessBar6.Fill = brush;
            this.ThicknessBar7.Fill = brush;
            this.BrushSampleLeft.Fill = brush;
            this.BrushSampleRight.Fill = brush;
        }

        /// <summary>
        /// The range is inclusive at both ends, first to last.
        /// </summary>
        private void SetSlotsVisible(bool visible, int first, int last)
        {
            for (int i = first; i <= last; i++)
            {
                VisibilityHelper.SetVisible(this.slots[i], visible);
            }
        }

        public bool GetRowOneVisible() => 
            this.rowOneVisible;

        /// <summary>
        /// The selection marker is hidden together with slots 0-1 because it normally sits on one
        /// of them.
        /// </summary>
        public void SetRowOneVisible(bool visible)
        {
            this.rowOneVisible = visible;
            this.SetSlotsVisible(this.rowOneVisible, 0, 1);
            VisibilityHelper.SetVisible(this.SelectionCanvas, visible);
        }

        public bool GetSlotTwoVisible() => 
            this.slotTwoVisible;

        public void SetSlotTwoVisible(bool visible)
        {
            this.slotTwoVisible = visible;
            this.SetSlotsVisible(this.slotTwoVisible, 2, 2);
        }

        public bool GetSlotThreeVisible() => 
            this.slotThreeVisible;

        public void SetSlotThreeVisible(bool visible)
        {
            this.slotThreeVisible = visible;
            this.SetSlotsVisible(this.slotThreeVisible, 3, 3);
        }

        public bool GetThicknessVisible() => 
            this.thicknessVisible;

        /// <summary>
        /// The size marker is hidden together with the thickness slots 4-7 that it points at.
        /// </summary>
        public void SetThicknessVisible(bool visible)
        {
            this.thicknessVisible = visible;
            this.SetSlotsVisible(this.thicknessVisible, 4, 7);
            VisibilityHelper.SetVisible(this.SizeCanvas, visible);
        }

        public bool GetShadesVisible() => 
            this.shadesVisible;

        public void SetShadesVisible(bool visible)
        {
            this.shadesVisible = visible;
            this.SetSlotsVisible(this.shadesVisible, 8, 15);
        }

        public int GetLayoutMode() => 
            this.layoutMode;

        /// <summary>
        /// Sets the grid shape as columns (num) by rows (num2): 0 = 16x1, 1 = 1x16, 2 = 8x2, 3 =
        /// 2x8, 4 = 4x4. Any other mode leaves a 1x1 grid, so only slot 0 is repositioned.
        /// </summary>
        public void SetLayoutMode(int mode)
        {
            this.layoutMode = mode;
            int num = 1;
            int num2 = 1;
            switch (this.layoutMode)
            {
                case 0:
                    num = 0x10;
                    break;

                case 1:
                    num2 = 0x10;
                    break;

                case 2:
                    num = 8;
                    num2 = 2;
                    break;

                case 3:
                    num = 2;
                    num2 = 8;
                    break;

                case 4:
                    num = 4;
                    num2 = 4;
                    break;
            }
            // Fills the grid row by row at a 44-pixel pitch. In mode 2, slot 9 lands at (44, 44),
            // and the control becomes 352 x 88.
            int num3 = 0;
            for (int i = 0; i < num2; i++)
            {
                for (int j = 0; j < num; j++)
                {
                    DrawingHelpers.SetCanvasPosition(this.slots[num3], (double) (j * 0x2c), (double) (i * 0x2c));
                    num3++;
                }
            }
            base.Width = num * 0x2c;
            base.Height = num2 * 0x2c;
            // The markers must be moved again after the slots move, or they would stay at the old
            // slot coordinates.
            this.SelectSwatch(this.SelectedIndex);
            this.SelectThickness(this.SelectedThicknessIndex);
        }

        /// <summary>
        /// Marks palette clicks as handled so they do not bubble up to the drawing surface beneath.
        /// </summary>
        private void SwatchCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void SwatchCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }

    public sealed partial class InlineEditorPanel : UserControl
    {
        private EventHandler changed;
        private bool hasPendingChange;
        private bool isDragging;
        private double panelLeft;
        private double panelTop;
        private double lastMouseX;
        private double lastMouseY;
        private double startWidth;
        private double startHeight;
        public int EditMode;
        public TextEditorPanel Target;
        public ButtonItem ValueSource;
        private Canvas hostCanvas;

        public InlineEditorPanel()
        {
            this.InitializeComponent();
            LocalizationHelper.TranslateVisualTree(this.RootCanvas);
        }

        /// <summary>
        /// This constructor places the panel on the given canvas and skips the translation pass.
        /// Drag and resize measure mouse positions against hostCanvas, so a panel built with the
        /// parameterless constructor has no host for them.
        /// </summary>
        public InlineEditorPanel(Canvas hostCanvas)
        {
            this.InitializeComponent();
            this.hostCanvas = hostCanvas;
            this.hostCanvas.Children.Add(this);
            base.Width = 440.0;
            base.Height = 150.0;
        }

        /// <summary>
        /// Adds a handler with a lock-free compare-and-swap loop: if another thread replaced the
        /// delegate in the meantime, the loop retries with the newer value so no subscription is
        /// lost.
        /// </summary>
        public void AddChanged(EventHandler handler)
        {
            EventHandler current = this.changed;
            while (true)
            {
                EventHandler previous = current;
                EventHandler value = (EventHandler) Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, previous);
                if (ReferenceEquals(current, previous))
                {
                    return;
                }
            }
        }

        public void RemoveChanged(EventHandler handler)
        {
            EventHandler current = this.changed;
            while (true)
            {
                EventHandler previous = current;
                EventHandler value = (EventHandler) Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, previous);
                if (ReferenceEquals(current, previous))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Fires only when an edit is still pending, then clears the flag. With no subscribers,
        /// changed is null and the call would throw.
        /// </summary>
        public void RaiseChanged()
        {
            if (this.hasPendingChange)
            {
                this.changed(this, new EventArgs());
            }
            this.hasPendingChange = false;
        }

        public string GetInputText() => 
            this.InputBox.Text;

        public void SetInputText(string text)
        {
            this.InputBox.Text = text;
        }

        /// <summary>
        /// Flushes a pending change only if the panel was showing, so hiding an already hidden
        /// panel raises nothing.
        /// </summary>
        public void HidePanel()
        {
            if (base.IsVisible)
            {
                this.RaiseChanged();
            }
            base.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Flushes the previous target's pending change before switching targets. AcceptsReturn is
        /// off here, so the text stays on one line. The flag is cleared at the end because
        /// SetInputText fires TextChanged, which would otherwise mark the freshly loaded text as an
        /// edit.
        /// </summary>
        public void ShowValueSource(ButtonItem source)
        {
            this.RaiseChanged();
            this.EditMode = 1;
            this.ValueSource = source;
            this.InputBox.IsEnabled = true;
            this.StatusText.Text = LocalizationHelper.GetString(0x1c21);
            this.SetInputText(source.GetText());
            this.InputBox.AcceptsReturn = false;
            base.Visibility = Visibility.Visible;
            this.InputBox.Focus();
            this.hasPendingChange = false;
        }

        /// <summary>
        /// ResourceIndex decides the mode. Values of 0 or above are built-in captions, with the
        /// resource offset added when UseOffset is set. -1 and -3 can be edited. -4, -5 and -99
        /// disable the input box. Any other negative value keeps the previous status text.
        /// </summary>
        public void ShowEditTarget(TextEditorPanel target)
        {
            this.RaiseChanged();
            this.EditMode = 0;
            this.Target = target;
            this.InputBox.IsEnabled = true;
            this.InputBox.AcceptsReturn = true;
            if (this.Target.ResourceIndex > -1)
            {
                string str;
                if (this.Target.UseOffset)
                {
                    str = AppConfig.TextResources[AppConfig.FindTextResourceIndex(this.Target.ResourceIndex + AppConfig.ResourceOffset)].Caption;
                }
                else
                {
                    str = AppConfig.TextResources[AppConfig.FindTextResourceIndex(this.Target.ResourceIndex)].Caption;
                }
                this.StatusText.Text = LocalizationHelper.GetString(0x1c22) + StringTable.Get(-2080724216) + str;
            }
            else if (this.Target.ResourceIndex == -1)
            {
                this.StatusText.Text = LocalizationHelper.GetString(0x1c23);
            }
            else if (this.Target.ResourceIndex == -3)
            {
                this.StatusText.Text = LocalizationHelper.GetString(0x1c24);
            }
            else if (this.Target.ResourceIndex == -4)
            {
                this.InputBox.IsEnabled = false;
                this.StatusText.Text = LocalizationHelper.GetString(0x1c25);
            }
            else if (this.Target.ResourceIndex == -5)
            {
                this.InputBox.IsEnabled = false;
                this.StatusText.Text = LocalizationHelper.GetString(0x1c26);
            }
            else if (this.Target.ResourceIndex == -99)
            {
                this.InputBox.IsEnabled = false;
                this.StatusText.Text = LocalizationHelper.GetString(0x1c27);
            }
            // Loading the value fires TextChanged, so for ResourceIndex -1 the loaded text is
            // written back once; the flag reset below discards that.
            this.InputBox.Text = ((BaseItem) target).GetValue();
            base.Visibility = Visibility.Visible;
            this.InputBox.Focus();
            this.hasPendingChange = false;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseChanged();
            base.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// For -3, the text becomes Arguments[1] and the argument string is rebuilt at once, so
        /// nothing is left pending. For values of 0 or above, text equal to the default clears the
        /// override, storing the empty string instead of a copy of the default. The target's own
        /// value is set to empty, so the caption comes from the override.
        /// </summary>
        private void InputBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (this.EditMode == 1)
            {
                this.hasPendingChange = true;
                this.ValueSource.SetText(this.GetInputText());
            }
            else if (this.Target.ResourceIndex == -1)
            {
                this.Target.SetValue(this.GetInputText());
                this.hasPendingChange = true;
            }
            else if (this.Target.ResourceIndex == -3)
            {
                this.Target.SetValue(this.GetInputText());
                AppConfig.Arguments[1] = this.GetInputText();
                AppConfig.BuildArgumentString();
                this.hasPendingChange = false;
            }
            else if (this.Target.ResourceIndex > -1)
            {
                int num = this.Target.ResourceIndex;
                if (this.Target.UseOffset)
                {
                    num += AppConfig.ResourceOffset;
                }
                if (this.GetInputText() == AppConfig.GetDefaultText(num))
                {
                    AppConfig.TextOverrides[AppConfig.FindTextOverrideIndex(num)].Text = string.Empty;
                }
                else
                {
                    AppConfig.TextOverrides[AppConfig.FindTextOverrideIndex(num)].Text = this.GetInputText();
                }
                // The texts are saved by SaveSettings, which the designer's close runs when this is set.
                AppConfig.SettingsChanged = true;
                this.Target.SetValue(string.Empty);
                this.hasPendingChange = false;
            }
        }

        /// <summary>
        /// Captures the mouse so that the drag keeps receiving moves after the cursor leaves the
        /// title bar. Positions are taken in host-canvas coordinates so they stay stable while the
        /// panel itself moves.
        /// </summary>
        private void TitleLabel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Mouse.Capture(this.TitleLabel);
            this.panelLeft = Canvas.GetLeft(this);
            this.panelTop = Canvas.GetTop(this);
            this.lastMouseX = e.GetPosition(this.hostCanvas).X;
            this.lastMouseY = e.GetPosition(this.hostCanvas).Y;
            this.isDragging = true;
            e.Handled = true;
        }

        private void TitleLabel_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDragging)
            {
                double x = e.GetPosition(this.hostCanvas).X;
                double y = e.GetPosition(this.hostCanvas).Y;
                // Moves the panel by the mouse change since the last event, then takes the new
                // point as the base for the next step.
                this.panelLeft += x - this.lastMouseX;
                this.panelTop += y - this.lastMouseY;
                DrawingHelpers.SetCanvasPosition(this, this.panelLeft, this.panelTop);
                this.lastMouseX = x;
                this.lastMouseY = y;
                e.Handled = true;
            }
        }

        private void TitleLabel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.isDragging = false;
            Mouse.Capture(null);
            // Saves the final position so the panel can be placed there again later.
            AppConfig.EditorPanelPosition.X = this.panelLeft;
            AppConfig.EditorPanelPosition.Y = this.panelTop;
            AppConfig.SettingsChanged = true;
            e.Handled = true;
        }

        /// <summary>
        /// Resize and title drag share isDragging and lastMouseX/Y, which is safe only because
        /// mouse capture keeps one gesture active at a time.
        /// </summary>
        private void ResizeGrip_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Mouse.Capture(this.ResizeGrip);
            this.startWidth = base.Width;
            this.startHeight = base.Height;
            this.lastMouseX = e.GetPosition(this.hostCanvas).X;
            this.lastMouseY = e.GetPosition(this.hostCanvas).Y;
            this.isDragging = true;
            e.Handled = true;
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            AppConfig.ShowHelp(0x2330);
        }

        private void InputBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void ResizeGrip_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDragging)
            {
                double x = e.GetPosition(this.hostCanvas).X;
                double y = e.GetPosition(this.hostCanvas).Y;
                // The size is measured from where the resize began rather than added step by step.
                // A dimension changes only while it would stay above 140; otherwise it keeps its
                // last value.
                double num3 = this.startWidth + x - this.lastMouseX;
                if (num3 > 140.0)
                {
                    base.Width = num3;
                }
                double num4 = this.startHeight + y - this.lastMouseY;
                if (num4 > 140.0)
                {
                    base.Height = num4;
                }
                e.Handled = true;
            }
        }

        private void ResizeGrip_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.isDragging = false;
            Mouse.Capture(null);
            e.Handled = true;
        }

        /// <summary>
        /// Keeps a 1-pixel border by sizing the children to Width - 2. The input box fills the
        /// height below its top, which is 56 in the XAML. OK sits at the right edge, Help one
        /// button-width to its left, and the grip in the bottom-right corner.
        /// </summary>
        private void InlineEditorPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.RootCanvas.Width = base.Width - 2.0;
            this.RootCanvas.Height = base.Height - 2.0;
            this.TitleLabel.Width = base.Width - 2.0;
            this.StatusText.Width = base.Width - 2.0;
            this.InputBox.Width = base.Width - 2.0;
            this.InputBox.Height = base.Height - Canvas.GetTop(this.InputBox) - 2.0;
            DrawingHelpers.SetCanvasPosition(this.OkButton, (base.Width - this.OkButton.Width) - 1.0, -1.0);
            DrawingHelpers.SetCanvasPosition(this.HelpButton, ((base.Width - (this.OkButton.Width * 2.0)) - 1.0), -1.0);
            DrawingHelpers.SetCanvasPosition(this.ResizeGrip, (base.Width - this.ResizeGrip.Width) - 1.0, (base.Height - this.ResizeGrip.Height) - 1.0);
        }

        /// <summary>
        /// Publishes the focus state to AppConfig, presumably so code elsewhere can ignore
        /// keystrokes that belong to this box.
        /// </summary>
        private void InputBox_GotFocus(object sender, RoutedEventArgs e)
        {
            AppConfig.IsTextInputFocused = true;
        }

        private void InputBox_LostFocus(object sender, RoutedEventArgs e)
        {
            AppConfig.IsTextInputFocused = false;
        }

        /// <summary>
        /// MainWindow closes the panel by this name when the view state changes; it is HidePanel.
        /// </summary>
        public void Close()
        {
            this.HidePanel();
        }
    }
}
