using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

/// <summary>
/// Placement, geometry and image loading for the WPF windows. Angles are in degrees, clockwise on
/// screen as RotateTransform turns. MainWindow.Editing.cs calls this class DisplayHelper.
/// </summary>
public static class DrawingHelpers
{
    private static Dictionary<string, ImageSource> thumbnails = new Dictionary<string, ImageSource>();

    public static void SetCanvasPosition(UIElement element, double left, double top)
    {
        Canvas.SetLeft(element, left);
        Canvas.SetTop(element, top);
    }

    public static void SetPositionAndSize(FrameworkElement element, double left, double top, double width, double height)
    {
        Canvas.SetLeft(element, left);
        Canvas.SetTop(element, top);
        element.Width = width;
        element.Height = height;
    }

    /// <summary>
    /// Turns (x, y) about (centerX, centerY) by angle degrees.
    /// </summary>
    public static Point RotatePoint(double x, double y, double centerX, double centerY, double angle)
    {
        double radians = angle * Math.PI / 180.0;
        double cos = Math.Cos(radians);
        double sin = Math.Sin(radians);
        double dx = x - centerX;
        double dy = y - centerY;
        return new Point(centerX + dx * cos - dy * sin, centerY + dx * sin + dy * cos);
    }

    /// <summary>
    /// Direction of (x, y) seen from (fromX, fromY), from 0 up to 360 degrees: 0 to the right, 90
    /// straight below, 270 straight above.
    /// </summary>
    public static double GetBearingDegrees(double x, double y, double fromX, double fromY)
    {
        double angle = Math.Atan2(y - fromY, x - fromX) * 180.0 / Math.PI;
        return angle < 0.0 ? angle + 360.0 : angle;
    }

    public static FlowDirection GetFlowDirection()
    {
        return AppConfig.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
    }

    /// <summary>
    /// Reads the box as a number kept within min and max; a number outside is written back clamped.
    /// Text that is no number gives NaN, the value of an empty box.
    /// </summary>
    public static double ReadDoubleFromTextBox(TextBox box, double min, double max)
    {
        double value;
        if (!double.TryParse(box.Text, out value))
        {
            return double.NaN;
        }
        double clamped = Math.Max(min, Math.Min(max, value));
        if (clamped != value)
        {
            box.Text = clamped.ToString();
        }
        return clamped;
    }

    /// <summary>
    /// Reads the whole file first, so no handle on it stays open; null when the file is missing.
    /// </summary>
    public static ImageSource LoadImage(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        BitmapImage image = new BitmapImage();
        image.BeginInit();
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.StreamSource = new MemoryStream(File.ReadAllBytes(path));
        image.EndInit();
        image.Freeze();
        return image;
    }

    /// <summary>
    /// Like LoadImage, but each version of a file is read once and then served from memory. Every
    /// caller here passes file type 0; the picture is read the same way for any type.
    /// </summary>
    public static ImageSource GetCachedThumbnail(string file, int fileType)
    {
        if (!File.Exists(file))
        {
            return null;
        }
        string key = file + "|" + File.GetLastWriteTimeUtc(file).Ticks;
        ImageSource image;
        lock (thumbnails)
        {
            if (!thumbnails.TryGetValue(key, out image))
            {
                image = LoadImage(file);
                thumbnails[key] = image;
            }
        }
        return image;
    }

    /// <summary>
    /// The picture repeated at its own size over an area of width x height; no brush (null) while
    /// the file is missing, as before a picture is chosen.
    /// </summary>
    public static Brush CreateTiledImageBrush(string path, double width, double height)
    {
        ImageSource image = LoadImage(path);
        if (image == null)
        {
            return null;
        }
        ImageBrush brush = new ImageBrush(image);
        brush.TileMode = TileMode.Tile;
        brush.ViewportUnits = BrushMappingMode.RelativeToBoundingBox;
        brush.Viewport = new Rect(0.0, 0.0, image.Width / width, image.Height / height);
        return brush;
    }

    /// <summary>
    /// Lays the overlay panel over a scene of width x height and shows it.
    /// </summary>
    public static void ConfigureSpinner(TextEditorPanel panel, double width, double height)
    {
        panel.Place(0.0, 0.0, width, height, 1.0, 0.0);
        VisibilityHelper.Show(panel);
    }

    /// <summary>
    /// Puts the element, drawn at scale, on the clipboard as a picture. The clipboard may be held by
    /// another program for a moment, so it is tried up to attempts times.
    /// </summary>
    public static void CopyElementToClipboard(FrameworkElement element, double scale, int attempts)
    {
        RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(element.ActualWidth * scale), (int)Math.Ceiling(element.ActualHeight * scale), 96.0 * scale, 96.0 * scale, PixelFormats.Pbgra32);
        bitmap.Render(element);
        for (int i = 1; ; i++)
        {
            try
            {
                Clipboard.SetImage(bitmap);
                return;
            }
            catch (COMException)
            {
                if (i >= attempts)
                {
                    throw;
                }
                Thread.Sleep(50);
            }
        }
    }

    /// <summary>
    /// Writes a 640 x 480 placeholder picture with the title in its middle, used where a picture is
    /// still missing.
    /// </summary>
    public static void RenderTitledThumbnail(string path, string title)
    {
        DrawingVisual visual = new DrawingVisual();
        using (DrawingContext dc = visual.RenderOpen())
        {
            dc.DrawRectangle(new SolidColorBrush(Color.FromRgb(51, 51, 51)), null, new Rect(0.0, 0.0, 640.0, 480.0));
            FormattedText text = new FormattedText(title, CultureInfo.CurrentUICulture, GetFlowDirection(), new Typeface(SystemFonts.MessageFontFamily.Source), 48.0, Brushes.White);
            text.MaxTextWidth = 600.0;
            text.TextAlignment = TextAlignment.Center;
            dc.DrawText(text, new Point(20.0, (480.0 - text.Height) / 2.0));
        }
        RenderTargetBitmap bitmap = new RenderTargetBitmap(640, 480, 96.0, 96.0, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        PngBitmapEncoder encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(bitmap));
        using (FileStream stream = File.Create(path))
        {
            encoder.Save(stream);
        }
    }

    /// <summary>
    /// Marks a preview picture with the program's logo, a quarter of its width, in the lower right
    /// corner, and saves it back as JPEG.
    /// </summary>
    public static void RenderImageWithBadge(string path)
    {
        System.Drawing.Image logo = ImageResources.GetLogo();
        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(new MemoryStream(File.ReadAllBytes(path))))
        {
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                int width = bitmap.Width / 4;
                int height = width * logo.Height / logo.Width;
                g.DrawImage(logo, bitmap.Width - width - 8, bitmap.Height - height - 8, width, height);
            }
            bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
        }
    }
}
