using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using App.Controls;

/// <summary>
/// Drawing with the finger or mouse over the live camera picture. Strokes are kept in frame pixels
/// and drawn into StrokeBitmap, which CaptureSession lays over every frame. Host is the palette whose
/// pen width, colour and tool a new stroke takes.
/// </summary>
public static class InkOverlay
{
    /// <summary>
    /// True while the page shows a drawing surface, so presses on the live view draw.
    /// </summary>
    public static bool Recording;

    /// <summary>
    /// True from StartStroke until EndStroke.
    /// </summary>
    public static bool IsDrawing;

    public static ColorPaletteControl Host;

    public static Bitmap StrokeBitmap;

    private sealed class Stroke
    {
        public Pen Pen;
        public List<Point> Points = new List<Point>();
    }

    private static List<Stroke> strokes = new List<Stroke>();

    /// <summary>
    /// Makes an empty stroke bitmap of the frame size; clear also drops the strokes drawn so far,
    /// otherwise they are drawn again on the new bitmap.
    /// </summary>
    public static void Initialize(int width, int height, bool clear)
    {
        if (clear)
        {
            strokes.Clear();
            IsDrawing = false;
        }
        StrokeBitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        Redraw();
    }

    /// <summary>
    /// tool is the palette's colour slot in use (0 or 1); both draw a solid line in the colour.
    /// </summary>
    public static void StartStroke(int x, int y, int width, System.Windows.Media.Color color, int tool)
    {
        Stroke stroke = new Stroke();
        stroke.Pen = new Pen(Color.FromArgb(color.A, color.R, color.G, color.B), width < 1 ? 1 : width);
        stroke.Pen.StartCap = LineCap.Round;
        stroke.Pen.EndCap = LineCap.Round;
        stroke.Pen.LineJoin = LineJoin.Round;
        stroke.Points.Add(new Point(x, y));
        lock (strokes)
        {
            strokes.Add(stroke);
        }
        IsDrawing = true;
    }

    public static void AddPoint(int x, int y)
    {
        if (!IsDrawing || strokes.Count == 0)
        {
            return;
        }
        Stroke stroke = strokes[strokes.Count - 1];
        Point last = stroke.Points[stroke.Points.Count - 1];
        stroke.Points.Add(new Point(x, y));
        lock (strokes)
        {
            using (Graphics g = Graphics.FromImage(StrokeBitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(stroke.Pen, last, new Point(x, y));
            }
        }
    }

    public static void EndStroke()
    {
        IsDrawing = false;
    }

    /// <summary>
    /// Removes the last stroke.
    /// </summary>
    public static void Undo()
    {
        IsDrawing = false;
        if (strokes.Count == 0)
        {
            return;
        }
        lock (strokes)
        {
            strokes.RemoveAt(strokes.Count - 1);
        }
        Redraw();
    }

    /// <summary>
    /// Stops drawing on the live view until the next page with a drawing surface; the strokes stay.
    /// </summary>
    public static void Suspend()
    {
        IsDrawing = false;
        Recording = false;
    }

    public static void ClearCanvas()
    {
        IsDrawing = false;
        lock (strokes)
        {
            strokes.Clear();
        }
        Redraw();
    }

    public static bool HasVisibleStrokes()
    {
        return StrokeBitmap != null && strokes.Count > 0;
    }

    /// <summary>
    /// Lays the strokes over a frame of the given size; called on the capture thread.
    /// </summary>
    public static void Paint(Graphics g, int width, int height)
    {
        if (!HasVisibleStrokes())
        {
            return;
        }
        lock (strokes)
        {
            g.DrawImage(StrokeBitmap, new Rectangle(0, 0, width, height));
        }
    }

    private static void Redraw()
    {
        if (StrokeBitmap == null)
        {
            return;
        }
        lock (strokes)
        {
            using (Graphics g = Graphics.FromImage(StrokeBitmap))
            {
                g.Clear(Color.Transparent);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (Stroke stroke in strokes)
                {
                    for (int i = 1; i < stroke.Points.Count; i++)
                    {
                        g.DrawLine(stroke.Pen, stroke.Points[i - 1], stroke.Points[i]);
                    }
                }
            }
        }
    }
}
