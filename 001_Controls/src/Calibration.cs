using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Four-corner calibration of a screen overlay in the camera picture. Each screen file keeps its own
/// calibration in a file beside it (the screen file's name plus ".cal"): a line saying whether it is
/// on, then the four corners as "x,y" in the order top-left, top-right, bottom-right, bottom-left,
/// in pixels of the frame size SetFrameSize gives. When it is on, the screen image is drawn into the
/// quadrilateral of the corners instead of over the whole frame.
/// </summary>
public static class Calibration
{
    public static bool Enabled;

    public static Point[] Corners = new Point[4];

    private static int frameWidth = 640;

    private static int frameHeight = 480;

    private static string screenFile;

    /// <summary>
    /// The screen image already drawn into the corners, at frame size and transparent outside them.
    /// </summary>
    private static Bitmap warped;

    /// <summary>
    /// CaptureSession's name for Enabled.
    /// </summary>
    public static bool BackgroundRemovalEnabled => Enabled;

    public static void SetFrameSize(int width, int height)
    {
        frameWidth = width;
        frameHeight = height;
    }

    /// <summary>
    /// Without a calibration file the calibration is off and the corners are those of the frame.
    /// </summary>
    public static void Load(string file)
    {
        screenFile = file;
        warped = null;
        Enabled = false;
        Corners[0] = new Point(0, 0);
        Corners[1] = new Point(frameWidth - 1, 0);
        Corners[2] = new Point(frameWidth - 1, frameHeight - 1);
        Corners[3] = new Point(0, frameHeight - 1);
        string path = file + ".cal";
        if (!File.Exists(path))
        {
            return;
        }
        string[] lines = File.ReadAllLines(path);
        Enabled = Convert.ToBoolean(lines[0]);
        for (int i = 0; i < 4; i++)
        {
            string[] xy = lines[i + 1].Split(',');
            Corners[i] = new Point(Convert.ToInt32(xy[0]), Convert.ToInt32(xy[1]));
        }
    }

    /// <summary>
    /// Writes the calibration of the screen file last loaded; before any Load there is nothing to save.
    /// </summary>
    public static void Save()
    {
        if (screenFile == null)
        {
            return;
        }
        string[] lines = new string[5];
        lines[0] = Enabled.ToString();
        for (int i = 0; i < 4; i++)
        {
            lines[i + 1] = Corners[i].X + "," + Corners[i].Y;
        }
        File.WriteAllLines(screenFile + ".cal", lines);
    }

    /// <summary>
    /// Draws the screen image into the corners once, so that each frame only has to lay it over.
    /// </summary>
    public static void Prepare()
    {
        using (Bitmap source = new Bitmap(screenFile))
        {
            warped = Warp(source, Corners, frameWidth, frameHeight);
        }
    }

    /// <summary>
    /// Lays the calibrated screen image over a frame of the given size through g. The frame's pixels
    /// are not read.
    /// </summary>
    public static void DrawFrame(IntPtr frame, int width, int height, Graphics g)
    {
        if (warped == null)
        {
            Prepare();
        }
        g.DrawImage(warped, new Rectangle(0, 0, width, height));
    }

    public static void RenderBackground(IntPtr frame, int width, int height, Graphics g) => DrawFrame(frame, width, height, g);

    /// <summary>
    /// Maps source onto the quadrilateral by the projective transform that takes the unit square to
    /// the corners; every pixel of the result is looked up in source through the inverse transform.
    /// </summary>
    internal static Bitmap Warp(Bitmap source, Point[] corners, int width, int height)
    {
        double x0 = corners[0].X, y0 = corners[0].Y, x1 = corners[1].X, y1 = corners[1].Y;
        double x2 = corners[2].X, y2 = corners[2].Y, x3 = corners[3].X, y3 = corners[3].Y;
        double sx = x0 - x1 + x2 - x3, sy = y0 - y1 + y2 - y3;
        double g = 0.0, h = 0.0;
        if (sx != 0.0 || sy != 0.0)
        {
            double dx1 = x1 - x2, dx2 = x3 - x2, dy1 = y1 - y2, dy2 = y3 - y2;
            double den = dx1 * dy2 - dx2 * dy1;
            g = (sx * dy2 - dx2 * sy) / den;
            h = (dx1 * sy - sx * dy1) / den;
        }
        double a = x1 - x0 + g * x1, b = x3 - x0 + h * x3, c = x0;
        double d = y1 - y0 + g * y1, e = y3 - y0 + h * y3, f = y0;
        // The inverse is the adjugate of [a b c; d e f; g h 1]; its scale cancels in the division.
        double ia = e - f * h, ib = c * h - b, ic = b * f - c * e;
        double id = f * g - d, ie = a - c * g, iff = c * d - a * f;
        double ig = d * h - e * g, ih = b * g - a * h, ii = a * e - b * d;

        int sw = source.Width, sh = source.Height;
        int[] src = new int[sw * sh];
        BitmapData sd = source.LockBits(new Rectangle(0, 0, sw, sh), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        for (int row = 0; row < sh; row++)
        {
            Marshal.Copy(sd.Scan0 + row * sd.Stride, src, row * sw, sw);
        }
        source.UnlockBits(sd);

        int[] dst = new int[width * height];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                double w = ig * x + ih * y + ii;
                double u = (ia * x + ib * y + ic) / w;
                double v = (id * x + ie * y + iff) / w;
                // The small margin keeps the corner pixels themselves, which rounding can put just outside.
                if (u >= -1e-9 && u <= 1.0 + 1e-9 && v >= -1e-9 && v <= 1.0 + 1e-9)
                {
                    dst[y * width + x] = src[(int)(v * (sh - 1) + 0.5) * sw + (int)(u * (sw - 1) + 0.5)];
                }
            }
        }

        Bitmap result = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        BitmapData rd = result.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        for (int row = 0; row < height; row++)
        {
            Marshal.Copy(dst, row * width, rd.Scan0 + row * rd.Stride, width);
        }
        result.UnlockBits(rd);
        return result;
    }
}
