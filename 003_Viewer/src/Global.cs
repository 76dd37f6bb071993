using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Viewer
{
    /// <summary>
    /// Placement, visibility and thumbnail helpers shared by the viewer's elements.
    /// </summary>
    public static class Global
    {
        public static void SetPositionAndSize(FrameworkElement e, double x, double y, double w, double h)
        {
            Canvas.SetLeft(e, x);
            Canvas.SetTop(e, y);
            e.Width = w;
            e.Height = h;
        }

        public static void Hide(UIElement e)
        {
            e.Visibility = Visibility.Hidden;
        }

        public static void Show(UIElement e)
        {
            e.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Writes a copy of the source image scaled to fit inside w by h, keeping its aspect.
        /// </summary>
        public static void ResizeImageAspectFileToFile(string source, string target, int w, int h, ImageFormat format, long quality)
        {
            using (Bitmap src = new Bitmap(source))
            {
                double scale = System.Math.Min((double)w / src.Width, (double)h / src.Height);
                int tw = System.Math.Max(1, (int)(src.Width * scale));
                int th = System.Math.Max(1, (int)(src.Height * scale));
                using (Bitmap dst = new Bitmap(tw, th))
                {
                    using (Graphics g = Graphics.FromImage(dst))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(src, 0, 0, tw, th);
                    }
                    ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.FormatID == format.Guid);
                    if (codec == null)
                    {
                        dst.Save(target, format);
                        return;
                    }
                    EncoderParameters parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                    dst.Save(target, codec, parameters);
                }
            }
        }
    }
}
