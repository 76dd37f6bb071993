/*
 * Lets an operator lay out where the numbered photos go on a print page and shows the result as a
 * preview image. The layout lives in static fields, so it persists between dialogs: ApplyPreset
 * fills them from the configured photo count, and each dialog takes a snapshot of them as it is
 * created. Every control change writes one static field and calls RenderPreview. RenderPreview
 * draws one or two grids through DrawLayout and DrawPhoto and refills Slots with each photo's
 * rectangle. OK sets Confirmed, and any other close puts the snapshot back in OnClosed.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Microsoft.Win32;

namespace App.Controls
{
    /// <summary>
    /// Interaction logic for LayoutDialog.xaml
    /// </summary>
    public sealed partial class LayoutDialog : Window
    {
        /// <summary>
        /// Layout settings are static so they outlive the dialog; each instance snapshots them on
        /// creation and writes them back when it closes without OK.
        /// </summary>
        public static int Rows = 3;
        public static int Columns = 1;
        public static int Spacing = 10;
        /// <summary>
        /// Declared with new because it hides the inherited Margin property of the window; it holds
        /// the page margin in the units of the size given to the constructor.
        /// </summary>
        public new static int Margin = 0;
        public static bool ColumnMajor = true;
        /// <summary>
        /// Chooses where one photo sits apart from the grid: 0 means no separate photo, 1 puts it
        /// on the left, 2 on the right, 3 on top and 4 at the bottom (see DrawLayout).
        /// </summary>
        public static int Placement = 0;
        /// <summary>
        /// 0 draws one layout over the page, 1 draws two side by side and 2 draws two stacked (see
        /// RenderPreview).
        /// </summary>
        public static int LayoutMode = 0;
        /// <summary>
        /// Resets every setting to a default and then sets the grid from AppConfig.PhotoCount. For
        /// 5, 7 and 10 photos it sets Placement 2, so one photo stands apart and a 2x2, 3x2 or 3x3
        /// grid holds the other four, six or nine. Counts outside 1 to 10 keep the current Rows and
        /// Columns.
        /// </summary>
        public static void ApplyPreset()
        {
            ColumnMajor = true;
            Placement = 0;
            LayoutMode = 0;
            Margin = 0;
            Spacing = 20;
            switch (AppConfig.PhotoCount)
            {
                case 1:
                    Rows = 1;
                    Columns = 1;
                    Spacing = 0;
                    break;
                case 2:
                    Rows = 2;
                    Columns = 1;
                    break;
                case 3:
                    Rows = 3;
                    Columns = 1;
                    break;
                case 4:
                    Rows = 2;
                    Columns = 2;
                    break;
                case 5:
                    Placement = 2;
                    Rows = 2;
                    Columns = 2;
                    break;
                case 6:
                    Rows = 3;
                    Columns = 2;
                    break;
                case 7:
                    Placement = 2;
                    Rows = 3;
                    Columns = 2;
                    break;
                case 8:
                    Rows = 4;
                    Columns = 2;
                    break;
                case 9:
                    Rows = 3;
                    Columns = 3;
                    break;
                case 10:
                    Placement = 2;
                    Rows = 3;
                    Columns = 3;
                    break;
            }
        }
        /// <summary>
        /// Static, so the caller can still read it after the dialog has closed; it is true only
        /// when the dialog was closed through OK.
        /// </summary>
        public static bool Confirmed;
        double previewWidth;
        double previewHeight;
        ImageSource photoImage;
        /// <summary>
        /// Each numbered photo the last preview drew and its rectangle, in the units of the size
        /// the dialog was given (the print page's); the window puts a picture slot on each.
        /// </summary>
        public readonly System.Collections.Generic.List<System.Tuple<int, Rect>> Slots = new System.Collections.Generic.List<System.Tuple<int, Rect>>();
        /// <summary>
        /// The field initializers run before this body, so the saved snapshot and initializing =
        /// true are already set. Setting the controls here fires their change handlers, which do
        /// nothing until initializing is cleared after the first render.
        /// </summary>
        public LayoutDialog(double width, double height)
        {
            this.InitializeComponent();
            Confirmed = false;
            LocalizationHelper.TranslateVisualTree(PreviewCanvas);
            this.Title = LocalizationHelper.GetString(1300);
            ComboBoxItem comboBoxItem = null;
            // LayoutModeBox gets four localized entries. PlacementBox gets three: string 1308
            // again, then 1312 and 1313, and its index is stored as Placement.
            for (int index = 1308; index < 1312; index++)
            {
                comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = LocalizationHelper.GetString(index);
                LayoutModeBox.Items.Add(comboBoxItem);
            }
            comboBoxItem = new ComboBoxItem();
            comboBoxItem.Content = LocalizationHelper.GetString(1308);
            PlacementBox.Items.Add(comboBoxItem);
            for (int index = 1312; index < 1314; index++)
            {
                comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = LocalizationHelper.GetString(index);
                PlacementBox.Items.Add(comboBoxItem);
            }
            // The preview bitmap is built at this size, so Slots rectangles share its units.
            previewWidth = width;
            previewHeight = height;
            // Rows and columns range from 1 to 10, spacing and margin from 0 to 500.
            ColumnSlider.SetRange(1, 10, 1, 0);
            RowSlider.SetRange(1, 10, 1, 0);
            SpacingSlider.SetRange(0, 500, 1, 0);
            MarginSlider.SetRange(0, 500, 1, 0);
            RowSlider.SetValue(Rows);
            ColumnSlider.SetValue(Columns);
            SpacingSlider.SetValue(Spacing);
            MarginSlider.SetValue(Margin);
            ColumnMajorCheckBox.IsChecked = ColumnMajor;
            PlacementBox.SelectedIndex = Placement;
            LayoutModeBox.SelectedIndex = LayoutMode;
            photoImage = DrawingHelpers.LoadImage(AppConfig.PhotoImagePath);
            RenderPreview();
            initializing = false;
        }
        /// <summary>
        /// Divides the area into Rows x Columns cells, with Spacing between them. Example: width
        /// 1000, Columns 2, Spacing 20 gives cellWidth (1000 - 20) / 2 = 490.
        /// </summary>
        private void DrawLayout(DrawingContext dc, double x, double y, double width, double height)
        {
            double cellWidth = (width - Spacing * (Columns - 1)) / Columns;
            double cellHeight = (height - Spacing * (Rows - 1)) / Rows;
            // Keeps cells at least 10 units across even when the spacing takes up the whole area.
            if (cellWidth < 10)
                cellWidth = 10;
            if (cellHeight < 10)
                cellHeight = 10;
            if (width < 10)
                width = 10;
            if (height < 10)
                height = 10;
            int index = 0;
            int number = 0;
            // halfWidth and halfHeight size the separate photo, which takes half the area minus
            // one gap.
            double halfWidth = width / 2 - Spacing;
            double halfHeight = height / 2 - Spacing;
            if (halfWidth < 10)
                halfWidth = 10;
            if (halfHeight < 10)
                halfHeight = 10;
            // When there is a separate photo, the grid cells are halved along that axis. For left
            // and top the grid origin also moves past the photo. For right and bottom the photo is
            // drawn past the midpoint and the grid stays at the origin.
            switch (Placement)
            {
                case 0:
                    break;
                case 1:
                    DrawSinglePhoto(dc, x, y, halfWidth, height);
                    cellWidth = cellWidth / 2;
                    x = x + width / 2;
                    break;
                case 2:
                    DrawSinglePhoto(dc, x + width / 2 + Spacing, y, halfWidth, height);
                    cellWidth = cellWidth / 2;
                    break;
                case 3:
                    DrawSinglePhoto(dc, x, y, width, halfHeight);
                    cellHeight = cellHeight / 2;
                    y = y + height / 2;
                    break;
                case 4:
                    DrawSinglePhoto(dc, x, y + height / 2 + Spacing, width, halfHeight);
                    cellHeight = cellHeight / 2;
                    break;
            }
            int column, row;
            double photoWidth, photoHeight;
            AppConfig.FitSize(AppConfig.GetPhotoWidth(), AppConfig.GetPhotoHeight(), cellWidth,
                cellHeight, out photoWidth, out photoHeight);
            index = 0;
            number = 0;
            // The separate photo is already number 1, so the grid starts at 2. In every case the
            // total drawn reaches PhotoCount. Example: 5 photos with Placement 2 gives photo 1 on
            // the right and photos 2 to 5 in the grid.
            if (Placement > 0)
                number = 1;
            // A do-while, so at least one grid photo is drawn even when PhotoCount is 1 or less.
            do
            {
                // With ColumnMajor, consecutive photos step across the columns of a row. Example:
                // Columns 2, index 3 gives column 1, row 1. Otherwise they step down the rows of a
                // column: Rows 3, index 3 gives column 1, row 0.
                if (ColumnMajor)
                {
                    column = index % Columns;
                    row = index / Columns;
                }
                else
                {
                    column = index / Rows;
                    row = index % Rows;
                }
                // Each photo is centred inside its cell, since FitSize may return a size smaller
                // than the cell.
                double photoX = x + column * (cellWidth + Spacing) + (cellWidth - photoWidth) / 2;
                double photoY = y + row * (cellHeight + Spacing) + (cellHeight - photoHeight) / 2;
                DrawPhoto(dc, photoX, photoY, photoWidth, photoHeight, number + 1);
                index++;
                number++;
            } while (number < AppConfig.PhotoCount);
        }
        /// <summary>
        /// Draws the sample image, records the slot, then writes the number in black at size 120
        /// over a yellow box, both centred on the photo.
        /// </summary>
        private void DrawPhoto(DrawingContext dc, double x, double y, double width, double height, int number)
        {
            dc.DrawImage(photoImage, new Rect(x, y, width, height));
            // In layout modes 1 and 2 DrawLayout runs twice, so every number appears twice in
            // Slots.
            Slots.Add(System.Tuple.Create(number, new Rect(x, y, width, height)));
            FormattedText ft = new FormattedText(number.ToString(),
                System.Globalization.CultureInfo.CurrentUICulture, DrawingHelpers.GetFlowDirection(),
                new Typeface(new FontFamily(AppConfig.FontName), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), 120, new SolidColorBrush(Colors.Black));
            dc.DrawRectangle(new SolidColorBrush(Colors.Yellow), null,
                new Rect(x + width / 2 - ft.Width / 2,
                y + height / 2 - ft.Height / 2, ft.Width, ft.Height));
            dc.DrawText(ft, new Point(x + width / 2 - ft.Width / 2,
                y + height / 2 - ft.Height / 2));
        }
        /// <summary>
        /// Fits one photo into the given area and centres it there; it is always numbered 1.
        /// </summary>
        private void DrawSinglePhoto(DrawingContext dc, double x, double y, double width, double height)
        {
            double photoWidth;
            double photoHeight;
            AppConfig.FitSize(AppConfig.GetPhotoWidth(),
                AppConfig.GetPhotoHeight(), width, height, out photoWidth, out photoHeight);
            DrawPhoto(dc, x + (width - photoWidth) / 2, y + (height - photoHeight) / 2,
                photoWidth, photoHeight, 1);
        }
        /// <summary>
        /// These initializers copy the static settings when the instance is created; OnClosed
        /// writes them back unless the dialog was confirmed.
        /// </summary>
        bool initializing = true;
        int savedRows = Rows;
        int savedColumns = Columns;
        int savedSpacing = Spacing;
        int savedMargin = Margin;
        bool savedColumnMajor = ColumnMajor;
        int savedPlacement = Placement;
        int savedLayoutMode = LayoutMode;
        /// <summary>
        /// Slots is cleared first, so it only ever holds the photos from the latest drawing.
        /// </summary>
        private void RenderPreview()
        {
            Slots.Clear();
            DrawingVisual dv = new DrawingVisual();
            DrawingContext dc = dv.RenderOpen();
            dc.DrawRectangle(new SolidColorBrush(Colors.White), null, new Rect(0, 0, previewWidth, previewHeight));
            switch (LayoutMode)
            {
                case 0:
                    // The margin is removed on all sides. In modes 1 and 2 each half also gives up
                    // one Spacing toward the middle.
                    DrawLayout(dc, Margin, Margin, previewWidth - Margin * 2, previewHeight - Margin * 2);
                    break;
                case 1:
                    DrawLayout(dc, Margin, Margin, previewWidth / 2 - Margin - Spacing, previewHeight - Margin * 2);
                    DrawLayout(dc, previewWidth / 2 + Spacing, Margin, previewWidth / 2 - Margin - Spacing, previewHeight - Margin * 2);
                    break;
                case 2:
                    DrawLayout(dc, Margin, Margin, previewWidth - Margin * 2, previewHeight / 2 - Margin - Spacing);
                    DrawLayout(dc, Margin, previewHeight / 2 + Spacing, previewWidth - Margin * 2, previewHeight / 2 - Margin - Spacing);
                    break;
            }
            dc.Close();
            // Uses 96 DPI so one unit is one pixel; the size is truncated to whole pixels.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)previewWidth, (int)previewHeight, 96, 96, PixelFormats.Pbgra32);
            bmp.Render(dv);
            PreviewImage.Source = bmp;
        }
        /// <summary>
        /// Closing without OK restores every setting from the snapshot.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            // Runs on every kind of close, including the window's own close button, so only the OK
            // path keeps the edits.
            if (!Confirmed)
            {
                Rows = savedRows;
                Columns = savedColumns;
                Spacing = savedSpacing;
                Margin = savedMargin;
                ColumnMajor = savedColumnMajor;
                Placement = savedPlacement;
                LayoutMode = savedLayoutMode;
            }
            base.OnClosed(e);
        }
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Confirmed = true;
            this.Close();
        }
        /// <summary>
        /// Closing without OK restores every setting from the snapshot (OnClosed), so preview edits
        /// are undone.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Confirmed = false;
            this.Close();
        }
        /// <summary>
        /// Each change handler follows the same pattern: it ignores events fired while the
        /// constructor sets up the controls, then stores the new value in its static setting and
        /// redraws the preview.
        /// </summary>
        private void RowSlider_ValueChanged(NumericUpDown sender, double value, bool isUserInteraction)
        {
            if (!initializing)
            {
                Rows = (int)value;
                RenderPreview();
            }
        }
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            AppConfig.ShowHelp(9011);
        }
        private void ColumnSlider_ValueChanged(NumericUpDown sender, double value, bool isUserInteraction)
        {
            if (!initializing)
            {
                Columns = (int)value;
                RenderPreview();
            }
        }

        private void PlacementBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!initializing)
            {
                Placement = PlacementBox.SelectedIndex;
                RenderPreview();
            }
        }

        /// <summary>
        /// Checked and Unchecked are handled separately; together they keep ColumnMajor in step
        /// with the box.
        /// </summary>
        private void ColumnMajorCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!initializing)
            {
                ColumnMajor = false;
                RenderPreview();
            }
        }

        private void LayoutModeBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!initializing)
            {
                LayoutMode = LayoutModeBox.SelectedIndex;
                RenderPreview();
            }
        }

        private void ColumnMajorCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!initializing)
            {
                ColumnMajor = true;
                RenderPreview();
            }
        }

        private void SpacingSlider_ValueChanged(NumericUpDown sender, double value, bool isUserInteraction)
        {
            if (!initializing)
            {
                Spacing = (int)value;
                RenderPreview();
            }
        }

        private void MarginSlider_ValueChanged(NumericUpDown sender, double value, bool isUserInteraction)
        {
            if (!initializing)
            {
                Margin = (int)value;
                RenderPreview();
            }
        }
    }
}
