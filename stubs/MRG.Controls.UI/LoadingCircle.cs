// Stand-in for MRG.Controls.UI.LoadingCircle (a Windows Forms spinner control; not served by any package
// registry here). Written from the project's calls (DownloadForm.cs, AppConfig.Values.cs LoadingForm): a small
// working spinner of spokes that turns while Active, on a background that may be transparent.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
    public class LoadingCircle : Control
    {
        public enum StylePresets
        {
            MacOSX
        }

        private readonly Timer timer = new Timer();
        private Color color = Color.DarkGray;
        private int innerCircleRadius = 5;
        private int outerCircleRadius = 11;
        private int numberSpoke = 12;
        private int spokeThickness = 2;
        private StylePresets stylePreset = StylePresets.MacOSX;
        private int position;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            timer.Interval = 80;
            timer.Tick += (s, e) =>
            {
                position = (position + 1) % numberSpoke;
                Invalidate();
            };
        }

        /// <summary>Turns the spinner while true.</summary>
        public bool Active
        {
            get => timer.Enabled;
            set
            {
                timer.Enabled = value;
                Invalidate();
            }
        }

        /// <summary>Colour of the leading spoke; the others fade behind it.</summary>
        public Color Color
        {
            get => color;
            set { color = value; Invalidate(); }
        }

        public int InnerCircleRadius
        {
            get => innerCircleRadius;
            set { innerCircleRadius = value; Invalidate(); }
        }

        public int OuterCircleRadius
        {
            get => outerCircleRadius;
            set { outerCircleRadius = value; Invalidate(); }
        }

        public int NumberSpoke
        {
            get => numberSpoke;
            set
            {
                numberSpoke = Math.Max(1, value);
                position %= numberSpoke;
                Invalidate();
            }
        }

        public int SpokeThickness
        {
            get => spokeThickness;
            set { spokeThickness = value; Invalidate(); }
        }

        /// <summary>Milliseconds between two steps of the spinner.</summary>
        public int RotationSpeed
        {
            get => timer.Interval;
            set => timer.Interval = Math.Max(1, value);
        }

        /// <summary>Sets the spoke geometry of a named look.</summary>
        public StylePresets StylePreset
        {
            get => stylePreset;
            set
            {
                stylePreset = value;
                // MacOSX: twelve thin spokes between radius 5 and 11.
                InnerCircleRadius = 5;
                OuterCircleRadius = 11;
                NumberSpoke = 12;
                SpokeThickness = 2;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PointF centre = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < numberSpoke; i++)
            {
                // Spokes behind the leading one fade out; an idle spinner shows them all faint.
                int behind = (position - i + numberSpoke) % numberSpoke;
                int alpha = Active ? 255 - behind * 200 / numberSpoke : 55;
                double angle = 2 * Math.PI * i / numberSpoke;
                float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                using (Pen pen = new Pen(Color.FromArgb(alpha * color.A / 255, color), spokeThickness))
                {
                    pen.StartCap = pen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(pen, centre.X + cos * innerCircleRadius, centre.Y + sin * innerCircleRadius,
                        centre.X + cos * outerCircleRadius, centre.Y + sin * outerCircleRadius);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
