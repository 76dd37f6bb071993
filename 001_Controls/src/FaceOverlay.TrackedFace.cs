using System.Collections.Generic;
using System.Drawing;

public static partial class FaceOverlay
{
    public sealed partial class TrackedFace
    {
        /// <summary>
        /// Lines the tracked faces up with this frame's detections, one per detection and in the same
        /// order, as DrawOverlays reads them. Each detection takes over the nearest face tracked so far
        /// (or starts a new one), whose box becomes the mean of its last boxes; faces that no detection
        /// took over are dropped.
        /// </summary>
        public static void cka(List<TrackedFace> tracked, Rectangle[] detected)
        {
            List<TrackedFace> previous = new List<TrackedFace>(tracked);
            tracked.Clear();
            foreach (Rectangle box in detected)
            {
                TrackedFace nearest = null;
                long best = long.MaxValue;
                foreach (TrackedFace face in previous)
                {
                    long dx = (face.Bounds.X + face.Bounds.Width / 2) - (box.X + box.Width / 2);
                    long dy = (face.Bounds.Y + face.Bounds.Height / 2) - (box.Y + box.Height / 2);
                    if (dx * dx + dy * dy < best)
                    {
                        best = dx * dx + dy * dy;
                        nearest = face;
                    }
                }
                if (nearest == null)
                {
                    tracked.Add(new TrackedFace(box));
                    continue;
                }
                previous.Remove(nearest);
                nearest.Follow(box);
                tracked.Add(nearest);
            }
            foreach (TrackedFace face in previous)
                face.IsActive = false;
        }

        private void Follow(Rectangle box)
        {
            frameCount++;
            history[frameCount % history.Length] = box;
            int x = 0, y = 0, width = 0, height = 0;
            foreach (Rectangle r in history)
            {
                x += r.X; y += r.Y; width += r.Width; height += r.Height;
            }
            int n = history.Length;
            Bounds = new Rectangle(x / n, y / n, width / n, height / n);
            IsActive = true;
        }
    }
}
