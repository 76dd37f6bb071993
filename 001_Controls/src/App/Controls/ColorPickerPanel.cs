/*
 * Shows a draggable colour panel on a host canvas and uses it to recolour one ColorSwatch at a
 * time. The constructor adds the panel to the canvas hidden, takes its starting position from
 * AppConfig.SideLayerPosition and subscribes to the picker's colour changes. ShowAt picks the
 * target swatch, clamps the position, loads the swatch's colour and makes the panel visible. A
 * picker change only raises a flag, and the swatch is recoloured when the mouse is released over
 * the picker, while clicking a preset swatch recolours it at once. The drag handle captures the
 * mouse on press, moves the panel on each move and stores the final position on release.
 */
namespace App.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    
    /// <summary>
    /// 可拖动的颜色选择面板，用于修改色块的颜色。
    /// </summary>
    public sealed partial class ColorPickerPanel : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Swatch that receives the colour; set by ShowAt, which must run before a preset swatch
        /// click or a picker mouse-up, since both write to it.
        /// </summary>
        private ColorSwatch targetSwatch;
        private Color selectedColor;
        private Canvas hostCanvas;
        private double dragOffsetX;
        private double dragOffsetY;
        private bool isDragging;
        /// <summary>
        /// Set by every picker change and cleared on the next mouse-up over the picker, so the
        /// swatch is written once per release rather than on each intermediate change.
        /// </summary>
        private bool isColorChanged;
        /// <summary>
        /// A negative value means no position yet; ShowAt turns it into 0 before use.
        /// </summary>
        public double SavedLeft = -1d;
        public double SavedTop = -1d;

        public ColorPickerPanel()
        {
            this.InitializeComponent();
        }

        public ColorPickerPanel(Canvas hostCanvas)
        {
            this.InitializeComponent();
            LocalizationHelper.TranslateVisualTree(this);
            this.hostCanvas = hostCanvas;
            // The panel must be a child of the canvas for the Canvas position set in ShowAt and
            // during dragging to apply.
            this.hostCanvas.Children.Add(this);
            this.Visibility = Visibility.Hidden;
            this.SavedLeft = AppConfig.SideLayerPosition.X;
            this.SavedTop = AppConfig.SideLayerPosition.Y;
            this.ColorPicker.SelectedColorChanged += new RoutedPropertyChangedEventHandler<Color?>(this.ColorPicker_SelectedColorChanged);
        }

        private void ColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            this.isColorChanged = true;
            this.selectedColor = this.ColorPicker.SelectedColor.Value;
        }

        /// <summary>
        /// 在上次的位置（限制在屏幕范围内）显示面板，并编辑指定色块的颜色。
        /// </summary>
        public void ShowAt(ColorSwatch swatch)
        {
            this.targetSwatch = swatch;
            double left = this.SavedLeft;
            if (left < 0d) {
                left = 0d;
            }
            // The position is clamped so the whole panel stays within AppConfig.ScreenWidth by
            // AppConfig.ScreenHeight. Example: a 300-wide panel saved at 1800 with a limit of 1920 opens at
            // 1620.
            if (left + this.Width > AppConfig.ScreenWidth) {
                left = AppConfig.ScreenWidth - this.Width;
            }
            double top = this.SavedTop;
            // A saved top of -1 opens the panel at the top edge of the canvas.
            if (top < 0d) {
                top = 0d;
            }
            if (top + this.Height > AppConfig.ScreenHeight) {
                top = AppConfig.ScreenHeight - this.Height;
            }
            DrawingHelpers.SetCanvasPosition(this, left, top);
            // The clamped values are written back so a later drag or ShowAt starts from where the
            // panel actually appears.
            this.SavedLeft = left;
            this.SavedTop = top;
            this.ColorPicker.SelectedColor = swatch.SwatchColor;
            this.Visibility = Visibility.Visible;
        }

        private void Swatch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ColorSwatch swatch = sender as ColorSwatch;
            this.ColorPicker.SelectedColor = swatch.SwatchColor;
            // A preset click sets the target directly, without going through isColorChanged and
            // the mouse-up.
            this.targetSwatch.SwatchColor = swatch.SwatchColor;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        private void DragHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Capture keeps move and up events coming to the handle when a fast drag leaves it.
            Mouse.Capture(this.DragHandle);
            this.isDragging = true;
            // The grab point inside the panel is kept so the panel does not jump under the cursor.
            // Example: grabbed at (40, 10), cursor later at (500, 300) on the canvas puts the
            // panel at (460, 290).
            this.dragOffsetX = e.GetPosition(this).X;
            this.dragOffsetY = e.GetPosition(this).Y;
            e.Handled = true;
        }

        private void DragHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDragging) {
                double x = e.GetPosition(this.hostCanvas).X;
                double y = e.GetPosition(this.hostCanvas).Y;
                // The position is not clamped while dragging; ShowAt clamps it the next time the
                // panel opens.
                this.SavedLeft = x - this.dragOffsetX;
                this.SavedTop = y - this.dragOffsetY;
                DrawingHelpers.SetCanvasPosition(this, this.SavedLeft, this.SavedTop);
                e.Handled = true;
            }
        }

        private void ColorPicker_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isColorChanged) {
                this.isColorChanged = false;
                this.targetSwatch.SwatchColor = this.ColorPicker.SelectedColor.Value;
            }
        }

        private void DragHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The final position is stored in AppConfig.SideLayerPosition only when the drag ends. The
            // constructor reads it from there for later panels.
            AppConfig.SideLayerPosition.X = this.SavedLeft;
            AppConfig.SideLayerPosition.Y = this.SavedTop;
            this.isDragging = false;
            Mouse.Capture(null);
            e.Handled = true;
        }
    }
}
