using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Viewer
{
    /// <summary>
    /// Renders an element as it is drawn now into JPEG bytes.
    /// </summary>
    public static class ScreenShot
    {
        public static byte[] GetScreenShot(UIElement source, double scale, int quality)
        {
            double w = source.RenderSize.Width;
            double h = source.RenderSize.Height;
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)(w * scale), (int)(h * scale), 96, 96, PixelFormats.Pbgra32);
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawRectangle(new VisualBrush(source), null, new Rect(0, 0, w * scale, h * scale));
            }
            bitmap.Render(visual);
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.QualityLevel = quality;
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
