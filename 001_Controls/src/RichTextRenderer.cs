using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

/// <summary>
/// Saves a WPF element as it looks on screen to a JPEG file: the printed answer sheet (MainWindow.States.cs)
/// and the video thumbnails of the gallery export (MainWindow2).
/// </summary>
public static class RichTextRenderer
{
    /// <summary>
    /// Draws the element at scale over the background (null leaves it out), with margin pixels of
    /// background around it, and writes it as a JPEG of the given quality (1 to 100).
    /// </summary>
    public static void RenderToJpeg(FrameworkElement element, string path, double scale, int margin, int quality, Brush background)
    {
        double width = element.ActualWidth + margin * 2;
        double height = element.ActualHeight + margin * 2;
        DrawingVisual visual = new DrawingVisual();
        using (DrawingContext dc = visual.RenderOpen())
        {
            dc.PushTransform(new ScaleTransform(scale, scale));
            if (background != null)
            {
                dc.DrawRectangle(background, null, new Rect(0.0, 0.0, width, height));
            }
            dc.DrawRectangle(new VisualBrush(element), null, new Rect(margin, margin, element.ActualWidth, element.ActualHeight));
        }
        RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(width * scale), (int)Math.Ceiling(height * scale), 96.0, 96.0, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        JpegBitmapEncoder encoder = new JpegBitmapEncoder();
        encoder.QualityLevel = quality;
        encoder.Frames.Add(BitmapFrame.Create(bitmap));
        using (FileStream stream = File.Create(path))
        {
            encoder.Save(stream);
        }
    }

    /// <summary>
    /// MainWindow2's name for RenderToJpeg.
    /// </summary>
    public static void SaveElementImage(FrameworkElement element, string path, double scale, int margin, int quality, Brush background)
    {
        RenderToJpeg(element, path, scale, margin, quality, background);
    }
}
