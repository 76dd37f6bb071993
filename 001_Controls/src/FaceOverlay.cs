/*
 * Draws overlay pictures over faces that a cascade classifier finds, either on live frames painted
 * to a device context or on a still image file that is saved under a new path. ConfigureFrame must
 * run before detection, because it allocates CurrentFrame, loads the classifier and sets the
 * reduced detection size and the scale back to frame size. AddOverlay calls it when no frame
 * exists yet. Live detection shares one frame counter and runs only on some calls; every paint
 * reuses the last face rectangles. Overlays stay sorted by a priority read from the file name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Emgu.CV;
using Emgu.CV.CvEnum;

public static partial class FaceOverlay
{
    /// <summary>
    /// Cleared together with Overlays, so the next ConfigureFrame rebuilds the frame even at an
    /// unchanged size.
    /// </summary>
    public static bool IsConfigured = false;
    /// <summary>
    /// Set once a still image has been written, which lets ClearOverlays(false) empty the list.
    /// </summary>
    static bool imageProcessed = false;
    public static int FaceCount = 0;
    static List<TrackedFace> trackedFaces = new List<TrackedFace>();
    /// <summary>
    /// Face rectangles in detection-image coordinates; DrawOverlays multiplies them by scaleFactor.
    /// </summary>
    static Rectangle[] detectedFaces = new Rectangle[0];
    static int frameWidth, frameHeight, detectWidth, detectHeight;
    /// <summary>
    /// Frame height divided by detection height: 1 when no reduction was made, 3.6 if a 720-high
    /// frame is detected at height 200.
    /// </summary>
    static double scaleFactor;
    /// <summary>
    /// Shared by DetectFaces and DetectAndDraw, so calls to either count toward the same detection
    /// interval.
    /// </summary>
    static int frameCounter = 0;
    static uint frameByteCount;
    public static Mat CurrentFrame;  //녹화카메라
    static bool skipDetection = false;
    /// <summary>
    /// Copies raw frame bytes with no bounds checks; the length must fit both buffers.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CopyMemory", SetLastError = false)]
    static extern void CopyMemory(IntPtr destination, IntPtr source, uint length);
    public static List<OverlayItem> Overlays = new List<OverlayItem>();
    static CascadeClassifier faceClassifier = null;
    /// <summary>
    /// Returns the list index of the overlay, or the existing index if the same path is already
    /// loaded.
    /// </summary>
    public static int AddOverlay(string filePath, bool forStatus, bool statusLayout)
    {

        if (FaceOverlay.CurrentFrame == null)
        {
            if (forStatus)
            {
                if (statusLayout)
                {
                    if (AppConfig.bgz == 0)
                        FaceOverlay.ConfigureFrame(StatusManager.InitialDelayMs, StatusManager.ShortDelayMs, false);
                    else
                        FaceOverlay.ConfigureFrame(StatusManager.ShortDelayMs, StatusManager.InitialDelayMs, false);
                }
                else
                {
                    FaceOverlay.ConfigureFrame(CaptureSession.frameWidth, CaptureSession.frameHeight, false);
                }
            }
            else
            {
                FaceOverlay.ConfigureFrame(CaptureSession.frameWidth, CaptureSession.frameHeight, false);
            }
        }

        for (int i = 0; i < Overlays.Count; i++)
            if (Overlays[i].FilePath == filePath)
                return i;
        OverlayItem item;
        int j, priority = 0;
        string tag = string.Empty;
        // A name such as "3#hat" gives priority 3 and tag "hat".
        string[] parts = System.IO.Path.GetFileNameWithoutExtension(filePath).Split('#');
        // If the first part is not a number, priority stays 0. Without '#', parts[1] throws and
        // the tag stays empty, so the earlier priority still holds.
        try
        {
            priority = Convert.ToInt32(parts[0]);
            tag = parts[1];
        }
        catch { }
        // Only the first overlay with the same tag is replaced. Untagged files share the empty tag
        // and so replace each other.
        for (int i = 0; i < Overlays.Count; i++)
        {
            if (Overlays[i].Tag == tag) { Overlays.RemoveAt(i); break; }
        }

        item = new OverlayItem() { FilePath = filePath, Picture = System.Drawing.Image.FromFile(filePath), Priority = priority, Tag = tag };
        filePath += StringTable.Get(-2080719252);
        // A side file, if present, supplies width scale and vertical offset; otherwise both are 0
        // and the picture matches the face width.
        if (File.Exists(filePath))
        {
            parts = AppConfig.fxp(File.ReadAllText(filePath));
            item.WidthScale = AppConfig.ParseDouble(parts[0]);
            item.YOffset = AppConfig.ParseDouble(parts[1]);
        }
        else
        {
            item.WidthScale = 0; item.YOffset = 0;
        }

        //리스트 정렬
        if (Overlays.Count == 0)
        {
            Overlays.Add(item);
            return 0;
        }
        // Inserts before the first item whose priority is equal or higher, keeping ascending
        // order; with priorities [1,3], adding 3 lands at index 1. Later items are drawn on top.
        for (j = 0; j < Overlays.Count; j++)
        {
            if (priority <= Overlays[j].Priority)
            {
                Overlays.Insert(j, item);
                return j;
            }
        }
        Overlays.Add(item);
        return Overlays.Count - 1;

    }
    public static void SetWidthScale(int index, double value)
    {
        FaceOverlay.Overlays[index].WidthScale = value;
    }
    public static void SetYOffset(int index, double value)
    {
        FaceOverlay.Overlays[index].YOffset = value;
    }
    public static bool RemoveOverlay(string filePath)
    {
        for (int i = 0; i < Overlays.Count; i++)
            if (Overlays[i].FilePath == filePath)
            {
                Overlays[i].Picture = null;
                Overlays.RemoveAt(i);
                return true;
            }
        return false;
    }
    public static void ClearOverlays(bool force)
    {
        // Without force, the list is kept unless a still image has been processed.
        if (force || imageProcessed)
        {
            imageProcessed = false;
            IsConfigured = false;
            Overlays.Clear();
        }
    }
    public static void ReleaseResources()
    {
        // Because CurrentFrame becomes null, the next AddOverlay configures the frame and
        // classifier again.
        IsConfigured = false;
        FaceOverlay.CurrentFrame = null;
        FaceOverlay.faceClassifier = null;
        detectedFaces = new Rectangle[0];
    }
    public static void ConfigureFrame(int width, int height, bool skip)
    {
        // Same size and already configured: nothing is rebuilt and skip is not stored.
        if (IsConfigured && width == FaceOverlay.frameWidth && height == FaceOverlay.frameHeight)
            return;
        skipDetection = skip;
        FaceOverlay.CurrentFrame = new Mat(height, width, DepthType.Cv8U, AppConfig.BytesPerPixel);
        if (faceClassifier == null)
            faceClassifier = new CascadeClassifier(AppConfig.aws + StringTable.Get(-2080719267));
        FaceOverlay.frameWidth = width;
        FaceOverlay.frameHeight = height;
        // Byte count that DetectFaces and DetectAndDraw copy from the incoming frame pointer.
        FaceOverlay.frameByteCount = (uint)(FaceOverlay.frameWidth * FaceOverlay.frameHeight * AppConfig.BytesPerPixel);
        FaceOverlay.detectWidth = width;
        FaceOverlay.detectHeight = height;
        // Detection defaults to full frame size; it is reduced only past the 200-pixel limit of
        // the chosen orientation.
        FaceOverlay.scaleFactor = 1;
        if (AppConfig.bgz == 0)
        {
            if (height > 200)
            {
                AppConfig.FitSize(width, height, 360, 200, out detectWidth, out detectHeight);
                FaceOverlay.scaleFactor = (double)(FaceOverlay.frameHeight) / FaceOverlay.detectHeight;
            }
        }
        else
        {
            if (width > 200)
            {
                AppConfig.FitSize(width, height, 200, 360, out detectWidth, out detectHeight);
                FaceOverlay.scaleFactor = (double)(FaceOverlay.frameHeight) / FaceOverlay.detectHeight;
            }
        }
        FaceOverlay.IsConfigured = true;
    }
    public static void DetectFaces(IntPtr framePointer)
    {
        frameCounter++;
        // With atk 0, detection runs when the counter passes 30, so once every 31 calls.
        if (frameCounter <= 30 - AppConfig.atk) 
            return;
        frameCounter = 0;
        // framePointer must hold at least frameByteCount bytes in the layout of CurrentFrame.
        FaceOverlay.CopyMemory(FaceOverlay.CurrentFrame.DataPointer, framePointer, FaceOverlay.frameByteCount);

        Emgu.CV.Mat bf = new Mat();
        CvInvoke.Resize(CurrentFrame, bf, new System.Drawing.Size(FaceOverlay.detectWidth, FaceOverlay.detectHeight), 0, 0, Emgu.CV.CvEnum.Inter.Linear);
        CvInvoke.CvtColor(bf, bf, Emgu.CV.CvEnum.ColorConversion.Bgr2Gray);

        // Faces are found in the mirrored image, so X coordinates refer to the mirrored frame.
        CvInvoke.Flip(bf, bf, Emgu.CV.CvEnum.FlipType.Horizontal);

        // Pyramid step 1.15 between scales; at least 3 neighbouring hits are needed to keep a
        // face.
        detectedFaces = faceClassifier.DetectMultiScale(bf, 1.15, 3);
        FaceCount = detectedFaces.Length;


    }
    static void DrawOverlays(System.Drawing.Graphics graphics, bool tracked)
    {
        if (detectedFaces.Length > 0)
        {
            for (int i = 0; i < detectedFaces.Length; i++)
            {

                Rectangle h;
                // Tracked boxes are used only when both AppConfig.atl and tracked are true.
                if ((AppConfig.atl & tracked))
                    h = FaceOverlay.trackedFaces[i].Bounds;
                else
                    h = detectedFaces[i];
                // Trims 6% from each side and extends top and bottom. A 100-wide box gets d = 6:
                // X+6, Y−6, width 88, height +12.
                int d = (int)(h.Width * 0.06);
                h.X += d; h.Y -= d; h.Width = h.Width - d * 2; h.Height = h.Height + d * 2;
                h.X = (int)(h.X * FaceOverlay.scaleFactor);
                h.Y = (int)(h.Y * FaceOverlay.scaleFactor);
                h.Width = (int)(h.Width * FaceOverlay.scaleFactor);
                h.Height = (int)(h.Height * FaceOverlay.scaleFactor);
                for (int j = 0; j < FaceOverlay.Overlays.Count; j++)
                {
                    Rectangle l = h;
                    // Width grows by WidthScale while X shifts half as much, keeping the picture
                    // centred; 0.5 on width 88 gives width 132 and X−22.
                    int dd = (int)(l.Width * FaceOverlay.Overlays[j].WidthScale);
                    l.Width += dd;                    
                    l.X -= dd/2;
                    // YOffset is a fraction of the scaled face height, measured before the height
                    // is replaced.
                    l.Y += (int)(l.Height * FaceOverlay.Overlays[j].YOffset);
                    // Height follows the picture's aspect ratio; a 200×100 picture at width 132
                    // gets height 66.
                    l.Height = l.Width * FaceOverlay.Overlays[j].Picture.Height / FaceOverlay.Overlays[j].Picture.Width;
                    graphics.DrawImage(Overlays[j].Picture, l);
                }
            }

        }
    }
    public static void ProcessImageFile(string imagePath)
    {
        // Uses the detection size and scaleFactor from the last ConfigureFrame, and does not
        // mirror, so rectangles map straight onto the file image.
        Emgu.CV.Mat image = CvInvoke.Imread(imagePath, Emgu.CV.CvEnum.ImreadModes.AnyColor);
        Emgu.CV.Mat bf = new Mat();
        CvInvoke.Resize(image, bf, new System.Drawing.Size(detectWidth, detectHeight), 0, 0, Emgu.CV.CvEnum.Inter.Linear);
        CvInvoke.CvtColor(bf, bf, Emgu.CV.CvEnum.ColorConversion.Bgr2Gray);
        detectedFaces = faceClassifier.DetectMultiScale(bf, 1.15, 3);
        bf = null;
        Bitmap bitmap = System.Drawing.Image.FromFile(imagePath) as Bitmap;
        FaceOverlay.DrawOverlays(System.Drawing.Graphics.FromImage(bitmap), false);
        AppConfig.ayd = AppConfig.bab + StringTable.Get(-2080719320) + System.IO.Path.GetExtension(imagePath);
        // Saved in the source image's own format, with the source extension on the new name.
        bitmap.Save(AppConfig.ayd, bitmap.RawFormat);
        FaceOverlay.imageProcessed = true;
    }
    static void DetectAndDraw(IntPtr hdc, IntPtr framePointer)
    {
        frameCounter++;
        if (frameCounter > 30 - AppConfig.atk)
        {
            frameCounter = 0;
            FaceOverlay.CopyMemory(FaceOverlay.CurrentFrame.DataPointer, framePointer, FaceOverlay.frameByteCount);


            Emgu.CV.Mat bf = new Mat();
            CvInvoke.Resize(CurrentFrame, bf, new System.Drawing.Size(FaceOverlay.detectWidth, FaceOverlay.detectHeight), 0, 0, Emgu.CV.CvEnum.Inter.Linear);
            CvInvoke.CvtColor(bf, bf, Emgu.CV.CvEnum.ColorConversion.Bgr2Gray);

            CvInvoke.Flip(bf, bf, Emgu.CV.CvEnum.FlipType.Horizontal);
        
            detectedFaces = faceClassifier.DetectMultiScale(bf, 1.15, 3);
            // Tracked faces are updated only on detection calls; drawing below happens on every
            // call.
            FaceOverlay.TrackedFace.cka(FaceOverlay.trackedFaces, detectedFaces);
        }
        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHdcInternal(hdc))
            FaceOverlay.DrawOverlays(g, true);
       

    }
    public static void PaintOverlays(IntPtr hdc, IntPtr framePointer)
    {
        // With no overlays nothing happens, including no frame copy and no counter step.
        if (FaceOverlay.Overlays.Count > 0)
            FaceOverlay.DetectAndDraw(hdc, framePointer);
    }
    public sealed partial class TrackedFace
    {
        public Rectangle Bounds;
        public bool IsActive;
        /// <summary>
        /// One-slot history, seeded with the starting bounds.
        /// </summary>
        Rectangle[] history = new Rectangle[1];
        int frameCount;
        public TrackedFace(Rectangle bounds)
        {
            for (int i = 0; i < 1; i++)
            {
                history[i] = new Rectangle();
                history[i] = bounds;
            }
            this.Bounds = bounds;
            this.IsActive = true;
        }
    }
    public sealed class OverlayItem
    {
        public System.Drawing.Image Picture;
        public int Priority;
        public string FilePath = string.Empty;
        public string Tag = string.Empty;
        /// <summary>
        /// Fraction of face width added to the picture width.
        /// </summary>
        public double WidthScale;
        /// <summary>
        /// Fraction of face height by which the picture is moved down.
        /// </summary>
        public double YOffset;
    }
}
