/*
 * Replaces frame pixels whose color lies close to a stored reference image with the matching
 * pixels of an overlay image, or with the cached frame CaptureSession exposes when hasCache is
 * set. Loader methods decode the reference, a darkened shadow copy of it, an alpha-derived mask
 * and a resized overlay. Each bitmap stays locked in a static field, so the per-frame routines can
 * walk its Scan0 pointer in step with the caller's frame. ApplyProfile or TryRestoreState set the
 * threshold, dimming, run and gap settings. LoadReference must run before any frame routine,
 * because those routines read its locked data and it allocates the shared match map. ProcessRegion
 * is the per-frame entry point: it picks a plain replacement loop when every extra is off, and
 * otherwise a pass that also fades match edges and fills short gaps.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// All members are static, so every caller shares one set of images, one set of settings and one
/// match map. Loading a new reference or overlay changes what every later frame is compared with or
/// filled from.
/// </summary>
public static class PixelMatcher
{
    /// <summary>
    /// One byte per pixel in row-major order, indexed x + y * width. The run-edge passes set an
    /// entry to 1 where they replaced or marked a pixel and to 0 where they kept the frame.
    /// LoadReference sizes it to the reference dimensions, and the gap fill pass both reads and
    /// extends it. A masked pass does not write entries for pixels outside the mask, so those
    /// entries keep earlier values.
    /// </summary>
    private static byte[] matchMap;
    /// <summary>
    /// Background image that frames are compared against. Each bitmap field is paired with a
    /// BitmapData field that holds its LockBits result. The lock stays open so Scan0 remains valid
    /// between calls, and each loader unlocks the old bitmap before replacing it.
    /// </summary>
    public static Bitmap ReferenceBitmap = (Bitmap) null;
    private static BitmapData referenceData = (BitmapData) null;
    /// <summary>
    /// Eight-bit mask built by CreateAlphaMask, where byte 1 marks a pixel that a masked routine
    /// may replace.
    /// </summary>
    public static Bitmap MaskBitmap = (Bitmap) null;
    private static BitmapData maskData = (BitmapData) null;
    /// <summary>
    /// Copy of the reference with every byte scaled down by DimPercent. A frame pixel close to it
    /// also counts as a match, so darker versions of the background are replaced as well. It is
    /// built only when DimPercent is above zero.
    /// </summary>
    public static Bitmap ShadowBitmap = (Bitmap) null;
    private static BitmapData shadowData = (BitmapData) null;
    /// <summary>
    /// Replacement image, resized by LoadOverlay; the frame routines ignore it whenever
    /// CaptureSession.hasCache is set.
    /// </summary>
    public static Bitmap OverlayBitmap = (Bitmap) null;
    private static BitmapData overlayData = (BitmapData) null;
    /// <summary>
    /// Square of the color tolerance. It is compared with the summed squared channel differences,
    /// so no square root is needed. Example: a tolerance of 30 gives 900, and a difference of (20,
    /// 20, 10) sums to 400 + 400 + 100 = 900. That is not below 900, so the replacement routines
    /// keep that pixel.
    /// </summary>
    public static int ColorThresholdSquared;
    /// <summary>
    /// Percent by which the shadow copy is darkened. Zero disables the shadow comparison, and when
    /// RunLength and GapFill are also zero it lets ProcessRegion take the plain loops.
    /// </summary>
    public static int DimPercent;
    /// <summary>
    /// Widest run of unmatched pixels along a row that the gap fill pass will close between two
    /// matched pixels; zero skips that pass.
    /// </summary>
    public static int GapFill;
    /// <summary>
    /// Number of pixels on each side of a matched run that are faded into the overlay; zero
    /// disables edge blending.
    /// </summary>
    public static int RunLength;
    /// <summary>
    /// Bytes per pixel of the frame, reference and overlay buffers. A value of 3 selects the 24-bit
    /// routines and any other value the 32-bit ones. TryRestoreState accepts a reference only if
    /// its pixel format agrees with this value.
    /// </summary>
    public static int BytesPerPixel = 4;

    /// <summary>
    /// Builds MaskBitmap from the alpha channel of an image: pixels with alpha below 255 get mask
    /// byte 1, and opaque pixels keep the new bitmap's initial value. The source is read four bytes
    /// per pixel with alpha at offset 3. Both buffers are walked as one continuous run, so mask
    /// byte n lines up with pixel index n in the frame routines.
    /// </summary>
    public static unsafe void CreateAlphaMask(string path)
    {
        // The image is read from a file derived from the given path. If that file does not exist
        // yet, it is first copied from the path, so later calls reuse it.
        string fileName = path + StringTable.Get(-2080724226);
        if (!File.Exists(fileName))
            AppConfig.TryCopyFile(path, fileName);
        Bitmap source = (Bitmap) AppConfig.LoadImage(fileName);
        BitmapData sourceData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadWrite, source.PixelFormat);
        // The previous mask is still locked from an earlier call, so it is unlocked before the
        // field is replaced.
        if (maskData != null)
            MaskBitmap.UnlockBits(maskData);
        MaskBitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format8bppIndexed);
        maskData = MaskBitmap.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadWrite, MaskBitmap.PixelFormat);
        byte* maskPixel = (byte*) (void*) maskData.Scan0;
        byte* sourcePixel = (byte*) (void*) sourceData.Scan0;
        for (int y = 0; y < sourceData.Height; ++y)
        {
            for (int x = 0; x < sourceData.Width; ++x)
            {
                // Example: alpha 254 or 0 marks the pixel, and alpha 255 does not.
                if ((int) sourcePixel[3] < (int) byte.MaxValue)
                    *maskPixel = (byte) 1;
                ++maskPixel;
                sourcePixel += 4;
            }
        }
        source.UnlockBits(sourceData);
        source = (Bitmap) null;
    }

    /// <summary>
    /// Copies one of two settings groups from AppConfig into the matcher. A profile of 0 selects
    /// the primary values and any other number the secondary ones. The threshold is squared once
    /// here rather than for each pixel. The shadow bitmap is not rebuilt, so it keeps the darkening
    /// from the DimPercent it was built with.
    /// </summary>
    public static void ApplyProfile(int profile)
    {
        if (profile == 0)
        {
            PixelMatcher.ColorThresholdSquared = AppConfig.PrimaryThreshold * AppConfig.PrimaryThreshold;
            PixelMatcher.DimPercent = AppConfig.PrimaryDimPercent;
            PixelMatcher.GapFill = AppConfig.PrimaryGapFill;
            PixelMatcher.RunLength = AppConfig.PrimaryRunLength;
        }
        else
        {
            PixelMatcher.ColorThresholdSquared = AppConfig.SecondaryThreshold * AppConfig.SecondaryThreshold;
            PixelMatcher.DimPercent = AppConfig.SecondaryDimPercent;
            PixelMatcher.GapFill = AppConfig.SecondaryGapFill;
            PixelMatcher.RunLength = AppConfig.SecondaryRunLength;
        }
    }

    /// <summary>
    /// Reloads the saved reference for the primary or secondary source and adopts that source's
    /// settings only if the stored image still fits the current configuration. Returns false when
    /// the size file is missing or any check fails. LoadReference runs as part of the check, so on
    /// failure the reference, its lock and the match map may already hold the rejected file.
    /// </summary>
    public static bool TryRestoreState(bool primary)
    {
        if (File.Exists(AppConfig.ReferenceSizeFile))
        {
            // The size file holds comma-separated integers: fields 0 and 1 are the primary width
            // and height, and fields 2 and 3 the secondary ones. Convert.ToInt32 throws on a
            // non-numeric field, and indexing past the last field throws as well.
            string[] strArray = File.ReadAllText(AppConfig.ReferenceSizeFile).Split(',');
            if (primary)
            {
                // Accepted only when all of these hold: the reference loads; its pixel format
                // matches BytesPerPixel (32bppArgb with 4, 24bppRgb with 3); the saved size equals
                // the configured size; and the bitmap's dimensions equal that size, swapped when
                // CameraRotation is above zero. Short-circuiting means ReferenceBitmap is read
                // only after a successful load. Example: a configured 640 x 480 with rotation 90
                // requires a reference 480 wide and 640 tall.
                if (PixelMatcher.LoadReference(AppConfig.PrimaryReferenceFile) && (PixelMatcher.ReferenceBitmap.PixelFormat == PixelFormat.Format32bppArgb && PixelMatcher.BytesPerPixel == 4 || PixelMatcher.ReferenceBitmap.PixelFormat == PixelFormat.Format24bppRgb && PixelMatcher.BytesPerPixel == 3) && (Convert.ToInt32(strArray[0]) == AppConfig.GetPrimaryWidth() && Convert.ToInt32(strArray[1]) == AppConfig.GetPrimaryHeight()) && (AppConfig.CameraRotation == 0 && PixelMatcher.ReferenceBitmap.Width == AppConfig.GetPrimaryWidth() || AppConfig.CameraRotation > 0 && PixelMatcher.ReferenceBitmap.Height == AppConfig.GetPrimaryWidth()) && (AppConfig.CameraRotation == 0 && PixelMatcher.ReferenceBitmap.Height == AppConfig.GetPrimaryHeight() || AppConfig.CameraRotation > 0 && PixelMatcher.ReferenceBitmap.Width == AppConfig.GetPrimaryHeight()))
                {
                    // DimPercent is set before LoadShadowBitmap because that method reads it. The
                    // shadow built inside LoadReference used whatever value was set before.
                    PixelMatcher.ColorThresholdSquared = AppConfig.PrimaryThreshold * AppConfig.PrimaryThreshold;
                    PixelMatcher.DimPercent = AppConfig.PrimaryDimPercent;
                    PixelMatcher.LoadShadowBitmap(AppConfig.PrimaryReferenceFile);
                    PixelMatcher.GapFill = AppConfig.PrimaryGapFill;
                    PixelMatcher.RunLength = AppConfig.PrimaryRunLength;
                    return true;
                }
            }
            else if (PixelMatcher.LoadReference(AppConfig.SecondaryReferenceFile) && (PixelMatcher.ReferenceBitmap.PixelFormat == PixelFormat.Format32bppArgb && PixelMatcher.BytesPerPixel == 4 || PixelMatcher.ReferenceBitmap.PixelFormat == PixelFormat.Format24bppRgb && PixelMatcher.BytesPerPixel == 3) && (Convert.ToInt32(strArray[2]) == AppConfig.GetSecondaryWidth() && Convert.ToInt32(strArray[3]) == AppConfig.GetSecondaryHeight()) && (AppConfig.CameraRotation == 0 && PixelMatcher.ReferenceBitmap.Width == AppConfig.GetSecondaryWidth() || AppConfig.CameraRotation > 0 && PixelMatcher.ReferenceBitmap.Height == AppConfig.GetSecondaryWidth()) && (AppConfig.CameraRotation == 0 && PixelMatcher.ReferenceBitmap.Height == AppConfig.GetSecondaryHeight() || AppConfig.CameraRotation > 0 && PixelMatcher.ReferenceBitmap.Width == AppConfig.GetSecondaryHeight()))
            {
                // Same steps for the secondary source, checked against fields 2 and 3 of the size
                // file.
                PixelMatcher.ColorThresholdSquared = AppConfig.SecondaryThreshold * AppConfig.SecondaryThreshold;
                PixelMatcher.DimPercent = AppConfig.SecondaryDimPercent;
                PixelMatcher.LoadShadowBitmap(AppConfig.SecondaryReferenceFile);
                PixelMatcher.GapFill = AppConfig.SecondaryGapFill;
                PixelMatcher.RunLength = AppConfig.SecondaryRunLength;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Loads an image as the new reference and keeps it locked in its own pixel format. It also
    /// resizes the match map to the image's pixel count and rebuilds the shadow from the same file.
    /// Returns false and changes nothing when the file does not exist.
    /// </summary>
    public static bool LoadReference(string path)
    {
        if (!File.Exists(path))
            return false;
        // The old reference is unlocked first; otherwise its lock would stay open on a bitmap the
        // field no longer holds.
        if (PixelMatcher.ReferenceBitmap != null)
            PixelMatcher.ReferenceBitmap.UnlockBits(PixelMatcher.referenceData);
        PixelMatcher.ReferenceBitmap = (Bitmap) AppConfig.LoadImage(path);
        PixelMatcher.referenceData = PixelMatcher.ReferenceBitmap.LockBits(new Rectangle(0, 0, PixelMatcher.ReferenceBitmap.Width, PixelMatcher.ReferenceBitmap.Height), ImageLockMode.ReadWrite, PixelMatcher.ReferenceBitmap.PixelFormat);
        // Example: a 640 x 480 reference gives 307200 entries, one per pixel.
        PixelMatcher.matchMap = new byte[PixelMatcher.ReferenceBitmap.Width * PixelMatcher.ReferenceBitmap.Height];
        // Uses the current DimPercent, so this call does nothing when DimPercent is zero or
        // negative.
        PixelMatcher.LoadShadowBitmap(path);
        return true;
    }

    /// <summary>
    /// Loads the image again and darkens it in place by scaling every byte by (100 - DimPercent) /
    /// 100. With four bytes per pixel this includes the alpha byte. Returns at once, keeping any
    /// earlier shadow, when DimPercent is zero or negative.
    /// </summary>
    public static unsafe void LoadShadowBitmap(string path)
    {
        if (PixelMatcher.DimPercent <= 0)
            return;
        if (PixelMatcher.ShadowBitmap != null)
            PixelMatcher.ShadowBitmap.UnlockBits(PixelMatcher.shadowData);
        PixelMatcher.ShadowBitmap = (Bitmap) AppConfig.LoadImage(path);
        PixelMatcher.shadowData = PixelMatcher.ShadowBitmap.LockBits(new Rectangle(0, 0, PixelMatcher.ShadowBitmap.Width, PixelMatcher.ShadowBitmap.Height), ImageLockMode.ReadWrite, PixelMatcher.ShadowBitmap.PixelFormat);
        byte* scan0 = (byte*) (void*) PixelMatcher.shadowData.Scan0;
        // Example: DimPercent 25 gives a factor of 0.75, so a byte of 200 becomes 150, and 101
        // becomes 75 because the cast truncates 75.75.
        double factor = (double) (100 - PixelMatcher.DimPercent) / 100.0;
        // The byte count uses BytesPerPixel rather than the bitmap's own format, and the loop
        // reads the rows as one packed block.
        for (int index = 0; index < PixelMatcher.ShadowBitmap.Width * PixelMatcher.ShadowBitmap.Height * PixelMatcher.BytesPerPixel; ++index)
            scan0[index] = (byte) ((double) scan0[index] * factor);
    }

    /// <summary>
    /// Loads a copy of the image resized to width x height from the cache folder, creating that
    /// copy on first use, and keeps it locked as the overlay. Does nothing when the source path
    /// does not exist.
    /// </summary>
    public static void LoadOverlay(string path, int width, int height)
    {
        // The cached name combines the source file name with both dimensions, so each size gets
        // its own file and a later call with the same size reuses it.
        string str = AppConfig.CacheFolder + Path.GetFileName(path) + StringTable.Get(-2080724245) + (object) width + StringTable.Get(-2080724245) + (object) height + StringTable.Get(-2080724269);
        if (!File.Exists(path))
            return;
        if (!File.Exists(str))
            AppConfig.SaveResizedImage(path, str, width, height);
        if (PixelMatcher.OverlayBitmap != null)
            PixelMatcher.OverlayBitmap.UnlockBits(PixelMatcher.overlayData);
        PixelMatcher.OverlayBitmap = (Bitmap) AppConfig.LoadImage(str);
        PixelMatcher.overlayData = PixelMatcher.OverlayBitmap.LockBits(new Rectangle(0, 0, PixelMatcher.OverlayBitmap.Width, PixelMatcher.OverlayBitmap.Height), ImageLockMode.ReadWrite, PixelMatcher.OverlayBitmap.PixelFormat);
    }

    /// <summary>
    /// Reports whether more than one fifth of the frame's pixels differ from the reference by more
    /// than the threshold. The frame must share the reference's layout, because both pointers
    /// advance BytesPerPixel bytes per pixel in step.
    /// </summary>
    public static unsafe bool HasDifferingPixels(IntPtr frame, int width, int height)
    {
        byte* framePixel = (byte*) (void*) frame;
        byte* referencePixel = (byte*) (void*) PixelMatcher.referenceData.Scan0;
        // Example: 640 x 480 is 307200 pixels, so the limit is 61440 and the 61441st differing
        // pixel returns true without scanning the rest. Integer division rounds the limit down.
        int limit = height * width / 5;
        int count = 0;
        for (int index = 0; index < height * width; ++index)
        {
            // Channels sit in memory as blue, green, red, so offset 2 is red and offset 0 is blue.
            // Every routine here reads this same layout.
            int red = (int) referencePixel[2] - (int) framePixel[2];
            int green = (int) referencePixel[1] - (int) framePixel[1];
            int blue = (int) *referencePixel - (int) *framePixel;
            // The test is strictly greater. A pixel whose distance equals the threshold counts
            // neither as differing here nor as near in the replacement routines, which test with
            // less-than.
            if (red * red + green * green + blue * blue > PixelMatcher.ColorThresholdSquared)
            {
                ++count;
                if (count > limit)
                    return true;
            }
            framePixel += PixelMatcher.BytesPerPixel;
            referencePixel += PixelMatcher.BytesPerPixel;
        }
        return false;
    }

    /// <summary>
    /// 24-bit masked loop: where the mask byte is 1 and the frame pixel lies within the threshold
    /// of the reference, its three color bytes are copied from the overlay. Every other pixel is
    /// left as it is, and the match map is not touched.
    /// </summary>
    public static unsafe void RestoreMaskedPixels(IntPtr frame, int width, int height)
    {
        byte* framePixel = (byte*) (void*) frame;
        byte* overlayPixel = (byte*) (void*) PixelMatcher.overlayData.Scan0;
        byte* referencePixel = (byte*) (void*) PixelMatcher.referenceData.Scan0;
        byte* maskPixel = (byte*) (void*) PixelMatcher.maskData.Scan0;
        // When one exists, a cached frame from CaptureSession takes the overlay's place as the
        // source.
        if (CaptureSession.hasCache)
            overlayPixel = (byte*) (void*) CaptureSession.currentCache.LockedData.Scan0;
        int index = 0;
        for (; index < height * width; ++index)
        {
            if ((int) *maskPixel == 1)
            {
                int red = (int) referencePixel[2] - (int) framePixel[2];
                int green = (int) referencePixel[1] - (int) framePixel[1];
                int blue = (int) *referencePixel - (int) *framePixel;
                if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                {
                    *framePixel = *overlayPixel;
                    framePixel[1] = overlayPixel[1];
                    framePixel[2] = overlayPixel[2];
                }
            }
            // All four pointers advance together, one byte for the mask and three for each image,
            // so every buffer is read as packed rows.
            framePixel += 3;
            overlayPixel += 3;
            referencePixel += 3;
            ++maskPixel;
        }
    }

    /// <summary>
    /// 32-bit masked loop: a near-reference pixel is replaced by the overlay's whole 32-bit value,
    /// alpha included. While the session's overlay is enabled the mask is bypassed entirely, unlike
    /// in the 24-bit RestoreMaskedPixels.
    /// </summary>
    public static unsafe void ApplyOverlayPixels(IntPtr frame, int width, int height)
    {
        byte* framePixel = (byte*) (void*) frame;
        uint* framePixels = (uint*) (void*) frame;
        byte* referencePixel = (byte*) (void*) PixelMatcher.referenceData.Scan0;
        byte* mask = (byte*) (void*) PixelMatcher.maskData.Scan0;
        uint* overlayPixels = !CaptureSession.hasCache ? (uint*) (void*) PixelMatcher.overlayData.Scan0 : (uint*) (void*) CaptureSession.currentCache.LockedData.Scan0;
        // Read once before the loop, so a change during the pass takes effect only from the next
        // frame.
        bool overlayEnabled = AppConfig.Session.IsOverlayEnabled();
        for (int index = 0; index < height * width; ++index)
        {
            // The byte pointers step four bytes per pixel for the comparison, while the mask and
            // the uint views are indexed by the pixel counter.
            if (overlayEnabled || mask[index] == (byte) 1)
            {
                int red = (int) referencePixel[2] - (int) framePixel[2];
                int green = (int) referencePixel[1] - (int) framePixel[1];
                int blue = (int) *referencePixel - (int) *framePixel;
                if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                    framePixels[index] = overlayPixels[index];
            }
            framePixel += 4;
            referencePixel += 4;
        }
    }

    /// <summary>
    /// 24-bit loop without a mask: every pixel within the threshold of the reference takes the
    /// overlay's three color bytes.
    /// </summary>
    public static unsafe void ReplaceNearReferencePixels(IntPtr frame, int width, int height)
    {
        byte* framePixel = (byte*) (void*) frame;
        byte* referencePixel = (byte*) (void*) PixelMatcher.referenceData.Scan0;
        byte* overlayPixel = !CaptureSession.hasCache ? (byte*) (void*) PixelMatcher.overlayData.Scan0 : (byte*) (void*) CaptureSession.currentCache.LockedData.Scan0;
        for (int index = 0; index < height * width; ++index)
        {
            int red = (int) referencePixel[2] - (int) framePixel[2];
            int green = (int) referencePixel[1] - (int) framePixel[1];
            int blue = (int) *referencePixel - (int) *framePixel;
            if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
            {
                *framePixel = *overlayPixel;
                framePixel[1] = overlayPixel[1];
                framePixel[2] = overlayPixel[2];
            }
            framePixel += 3;
            overlayPixel += 3;
            referencePixel += 3;
        }
    }

    /// <summary>
    /// 32-bit loop without a mask: every pixel within the threshold of the reference is overwritten
    /// by the overlay's whole 32-bit value.
    /// </summary>
    public static unsafe void ApplyOverlay32Pixels(IntPtr frame, int width, int height)
    {
        byte* framePixel = (byte*) (void*) frame;
        byte* referencePixel = (byte*) (void*) PixelMatcher.referenceData.Scan0;
        uint* framePixels = (uint*) (void*) frame;
        uint* overlayPixels = !CaptureSession.hasCache ? (uint*) (void*) PixelMatcher.overlayData.Scan0 : (uint*) (void*) CaptureSession.currentCache.LockedData.Scan0;
        for (int index = 0; index < height * width; ++index)
        {
            int red = (int) referencePixel[2] - (int) framePixel[2];
            int green = (int) referencePixel[1] - (int) framePixel[1];
            int blue = (int) *referencePixel - (int) *framePixel;
            if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                framePixels[index] = overlayPixels[index];
            framePixel += 4;
            referencePixel += 4;
        }
    }

    /// <summary>
    /// 24-bit pass used when run blending, gap filling or the shadow test is on. Each pixel inside
    /// the mask, or every pixel when useMask is false, is replaced from the overlay when it is
    /// close to the reference or, with DimPercent above zero, close to the shadow. The result is
    /// recorded in the match map. With RunLength above zero, the RunLength pixels just before and
    /// just after each matched run are faded into the overlay. A second pass then closes short
    /// unmatched gaps.
    /// </summary>
    public static unsafe void ProcessPixelRegion(IntPtr frame, int width, int height, bool useMask)
    {
        byte* framePixel = (byte*) (void*) frame;
        byte* referencePixel = (byte*) (void*) PixelMatcher.referenceData.Scan0;
        byte* shadowPixel = (byte*) null;
        int red;
        int green;
        int blue;
        // runIndex counts pixels since the latest run start or end, and -1 means the next pixel is
        // the first of the span. inMatch records whether the previous pixel matched, and startRun
        // and endRun record which edge is pending.
        int runIndex = -1;
        bool inMatch = false;
        bool endRun = false;
        bool startRun = false;
        // runBytes is the byte length of a RunLength-pixel span, and lastByte, middleByte and
        // firstByte are the red, green and blue offsets of its final pixel. Example: RunLength 3
        // gives 9, with offsets 8, 7 and 6.
        int runBytes = PixelMatcher.RunLength * 3;
        int lastByte = runBytes - 1;
        int middleByte = runBytes - 2;
        int firstByte = runBytes - 3;
        int pixelIndex = 0;
        bool inMask = true;
        byte* overlayPixel = !CaptureSession.hasCache ? (byte*) (void*) PixelMatcher.overlayData.Scan0 : (byte*) (void*) CaptureSession.currentCache.LockedData.Scan0;
        byte* blendTarget = overlayPixel;
        byte* blendSource = referencePixel;
        byte* maskPixel = (byte*) null;
        if (useMask)
            maskPixel = (byte*) (void*) PixelMatcher.maskData.Scan0;
        // shadowPixel stays null when DimPercent is zero. It is still advanced for each pixel but
        // is read only when DimPercent is above zero.
        if (PixelMatcher.DimPercent > 0)
            shadowPixel = (byte*) (void*) PixelMatcher.shadowData.Scan0;
        for (int y = 0; y < height; ++y)
        {
            // inMatch starts each row with the state of the row's first pixel against the
            // reference, so that pixel cannot open a run edge. The pointers are already at the row
            // start because they carry over from the previous row.
            red = (int) referencePixel[2] - (int) framePixel[2];
            green = (int) referencePixel[1] - (int) framePixel[1];
            blue = (int) *referencePixel - (int) *framePixel;
            inMatch = red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared;
            startRun = false;
            endRun = false;
            for (int x = 0; x < width; ++x)
            {
                // A mask byte other than 1 skips the pixel completely: it keeps the frame value,
                // and its match map entry is left unchanged.
                if (useMask)
                    inMask = (int) *maskPixel == 1;
                if (inMask)
                {
                    red = (int) referencePixel[2] - (int) framePixel[2];
                    green = (int) referencePixel[1] - (int) framePixel[1];
                    blue = (int) *referencePixel - (int) *framePixel;
                    // Without run blending each pixel is decided on its own: near the reference,
                    // else near the shadow, else kept.
                    if (PixelMatcher.RunLength == 0)
                    {
                        if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                        {
                            *framePixel = *overlayPixel;
                            framePixel[1] = overlayPixel[1];
                            framePixel[2] = overlayPixel[2];
                            PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                        }
                        else if (PixelMatcher.DimPercent > 0)
                        {
                            // Second chance against the darkened reference, using the same
                            // threshold.
                            red = (int) shadowPixel[2] - (int) framePixel[2];
                            green = (int) shadowPixel[1] - (int) framePixel[1];
                            blue = (int) *shadowPixel - (int) *framePixel;
                            if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                            {
                                *framePixel = *overlayPixel;
                                framePixel[1] = overlayPixel[1];
                                framePixel[2] = overlayPixel[2];
                                PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                            }
                            else
                                PixelMatcher.matchMap[pixelIndex] = (byte) 0;
                        }
                        else
                            PixelMatcher.matchMap[pixelIndex] = (byte) 0;
                    }
                    else
                    {
                        if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                        {
                            if (!inMatch)
                            {
                                // A start edge is scheduled only when x exceeds RunLength, so the
                                // span RunLength pixels back from this pixel stays within the
                                // current row. Example: with RunLength 3, a run starting at x = 3
                                // blends nothing, and one starting at x = 4 reaches back to pixel
                                // 1.
                                if (x > PixelMatcher.RunLength)
                                    startRun = true;
                                runIndex = -1;
                                *framePixel = *overlayPixel;
                                framePixel[1] = overlayPixel[1];
                                framePixel[2] = overlayPixel[2];
                                PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                            }
                            else
                            {
                                *framePixel = *overlayPixel;
                                framePixel[1] = overlayPixel[1];
                                framePixel[2] = overlayPixel[2];
                                PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                            }
                            inMatch = true;
                        }
                        else if (PixelMatcher.DimPercent > 0)
                        {
                            red = (int) shadowPixel[2] - (int) framePixel[2];
                            green = (int) shadowPixel[1] - (int) framePixel[1];
                            blue = (int) *shadowPixel - (int) *framePixel;
                            if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                            {
                                if (!inMatch)
                                {
                                    if (x > PixelMatcher.RunLength)
                                        startRun = true;
                                    runIndex = -1;
                                    *framePixel = *overlayPixel;
                                    framePixel[1] = overlayPixel[1];
                                    framePixel[2] = overlayPixel[2];
                                    PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                                }
                                else
                                {
                                    *framePixel = *overlayPixel;
                                    framePixel[1] = overlayPixel[1];
                                    framePixel[2] = overlayPixel[2];
                                    PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                                }
                                inMatch = true;
                            }
                            else
                            {
                                // Leaving a run schedules the end edge, and the first unmatched
                                // pixel becomes the start of its span.
                                if (inMatch)
                                {
                                    endRun = true;
                                    runIndex = -1;
                                }
                                inMatch = false;
                                PixelMatcher.matchMap[pixelIndex] = (byte) 0;
                            }
                        }
                        else
                        {
                            if (inMatch)
                            {
                                endRun = true;
                                runIndex = -1;
                            }
                            inMatch = false;
                            PixelMatcher.matchMap[pixelIndex] = (byte) 0;
                        }
                        // Start edge: once RunLength further pixels of the run have been seen, the
                        // span of RunLength pixels before the run is rewritten. Waiting until then
                        // means every pixel in that span was already compared using its original
                        // frame values. If the run ends sooner, runIndex is reset and the pending
                        // start blend is abandoned.
                        if (inMatch)
                        {
                            if (startRun)
                            {
                                ++runIndex;
                                if (runIndex == 0)
                                {
                                    // runIndex 0 is the run's first pixel, so stepping back
                                    // runBytes points at the pixel RunLength positions earlier, in
                                    // the frame and the overlay alike.
                                    blendTarget = framePixel - runBytes;
                                    blendSource = overlayPixel - runBytes;
                                }
                                // Example: with RunLength 3 and a run starting at x = 10, the span
                                // is pixels 7 to 9 and the blend fires at x = 13. Pixels 8 and 9
                                // are copied from the overlay, and pixel 7 becomes the average of
                                // frame and overlay. Each channel is halved before adding, so the
                                // sum fits in a byte.
                                if (runIndex == PixelMatcher.RunLength)
                                {
                                    for (int k = 3; k < runBytes; ++k)
                                        blendTarget[k] = blendSource[k];
                                    *blendTarget = (byte) ((*blendTarget >> 1) + (*blendSource >> 1));
                                    blendTarget[1] = (byte) ((blendTarget[1] >> 1) + (blendSource[1] >> 1));
                                    blendTarget[2] = (byte) ((blendTarget[2] >> 1) + (blendSource[2] >> 1));
                                    // With gap filling on, entries x - RunLength + 1 through x (11
                                    // to 13 in the example) are set to 1, so the gap pass treats
                                    // them as matched.
                                    if (PixelMatcher.GapFill > 0)
                                    {
                                        for (int k = x; k > x - PixelMatcher.RunLength; --k)
                                            PixelMatcher.matchMap[k + y * width] = (byte) 1;
                                    }
                                    startRun = false;
                                }
                            }
                        }
                        else if (endRun)
                        {
                            // End edge: the span starts at the first unmatched pixel and is
                            // rewritten once RunLength more unmatched pixels have passed, provided
                            // no new run begins first.
                            ++runIndex;
                            if (runIndex == 0)
                            {
                                blendTarget = framePixel;
                                blendSource = overlayPixel;
                            }
                            else if (runIndex == PixelMatcher.RunLength)
                            {
                                // Example: with RunLength 3 and the first unmatched pixel at x =
                                // 20, the blend fires at x = 23. Bytes 0 to 5 copy pixels 20 and
                                // 21 from the overlay, and offsets 6 to 8 average pixel 22. The
                                // fade therefore runs from full overlay next to the run down to
                                // half at the far end.
                                for (int k = 0; k < runBytes - 3; ++k)
                                    blendTarget[k] = blendSource[k];
                                blendTarget[lastByte] = (byte) ((blendTarget[lastByte] >> 1) + (blendSource[lastByte] >> 1));
                                blendTarget[middleByte] = (byte) ((blendTarget[middleByte] >> 1) + (blendSource[middleByte] >> 1));
                                blendTarget[firstByte] = (byte) ((blendTarget[firstByte] >> 1) + (blendSource[firstByte] >> 1));
                                // Marks entries x - RunLength through x (20 to 23 in the example),
                                // one more entry than the start edge marks.
                                if (PixelMatcher.GapFill > 0)
                                {
                                    for (int k = x - PixelMatcher.RunLength; k <= x; ++k)
                                        PixelMatcher.matchMap[k + y * width] = (byte) 1;
                                }
                                endRun = false;
                            }
                        }
                    }
                }
                // The pointers advance for every pixel, in or out of the mask, which keeps all
                // buffers aligned; rows are read as packed with no padding.
                ++pixelIndex;
                framePixel += 3;
                overlayPixel += 3;
                referencePixel += 3;
                shadowPixel += 3;
                ++maskPixel;
            }
        }
        // Gap fill pass over the match map: an unmatched stretch of at most GapFill pixels between
        // two matched pixels of the same row is copied from the overlay and marked as matched.
        if (PixelMatcher.GapFill <= 0)
            return;
        int rowBytes = width * 3;
        int rowOffset = 0;
        byte* target = (byte*) (void*) frame;
        // The fill source is the same backdrop as the first pass, so a cached frame from
        // CaptureSession is used when present.
        byte* source = !CaptureSession.hasCache ? (byte*) (void*) PixelMatcher.overlayData.Scan0 : (byte*) (void*) CaptureSession.currentCache.LockedData.Scan0;
        int gapCount = 0;
        bool closed = false;
        // x stops short of the last GapFill + 1 columns, so the look-ahead and the fill stay
        // within the row. Example: width 100 and GapFill 4 give a limit of 95, and the furthest
        // pixel touched is 98.
        int limit = width - PixelMatcher.GapFill - 1;
        for (int y = 0; y < height; ++y)
        {
            int rowStart = y * width;
            for (int x = 0; x < limit; ++x)
            {
                if (PixelMatcher.matchMap[x + rowStart] == (byte) 1)
                {
                    gapCount = 0;
                    closed = false;
                    int start = x + 1;
                    // Counts unmatched pixels after x until a matched one appears. closed is set
                    // only when that matched pixel comes after at least one gap pixel. If all
                    // GapFill look-ahead pixels are unmatched, closed stays false and nothing is
                    // filled.
                    for (int k = start; k < start + PixelMatcher.GapFill; ++k)
                    {
                        if (PixelMatcher.matchMap[k + rowStart] == (byte) 0)
                        {
                            ++gapCount;
                        }
                        else
                        {
                            closed = gapCount > 0;
                            break;
                        }
                    }
                    if (closed && gapCount <= PixelMatcher.GapFill)
                    {
                        // rowOffset grows by width * 3 per row, so the frame and the source are
                        // addressed as packed rows of identical layout.
                        int offset = rowOffset + start * 3;
                        // The fill covers gapCount + 1 pixels, the gap plus its closing matched
                        // pixel. Example: GapFill 4 and the map 1 0 0 1 from x = 0 give gapCount
                        // 2, so pixels 1 to 3 are copied. x then moves to 2, so the loop resumes
                        // at the closing pixel 3.
                        for (int k = start; k <= start + gapCount; ++k)
                        {
                            PixelMatcher.matchMap[k + rowStart] = (byte) 1;
                            target[offset] = source[offset];
                            ++offset;
                            target[offset] = source[offset];
                            ++offset;
                            target[offset] = source[offset];
                            ++offset;
                        }
                        x += gapCount;
                    }
                }
            }
            rowOffset += rowBytes;
        }
    }

    /// <summary>
    /// Per-frame entry point. With RunLength, GapFill and DimPercent all zero it hands the frame to
    /// one of the four plain loops, chosen by useMask and BytesPerPixel. Otherwise 24-bit frames go
    /// to ProcessPixelRegion and any other pixel size runs the inline 32-bit pass. The frame must
    /// match the reference's size and layout.
    /// </summary>
    public static unsafe void ProcessRegion(IntPtr frame, int width, int height, bool useMask)
    {
        if (PixelMatcher.RunLength == 0 && PixelMatcher.GapFill == 0 && PixelMatcher.DimPercent == 0)
        {
            if (useMask)
            {
                if (PixelMatcher.BytesPerPixel == 3)
                    PixelMatcher.RestoreMaskedPixels(frame, width, height);
                else
                    PixelMatcher.ApplyOverlayPixels(frame, width, height);
            }
            else if (PixelMatcher.BytesPerPixel == 3)
                PixelMatcher.ReplaceNearReferencePixels(frame, width, height);
            else
                PixelMatcher.ApplyOverlay32Pixels(frame, width, height);
        }
        else if (PixelMatcher.BytesPerPixel == 3)
        {
            PixelMatcher.ProcessPixelRegion(frame, width, height, useMask);
        }
        else
        {
            // This is the 32bpp counterpart of ProcessPixelRegion. Whole pixels are copied as
            // uints, and index counts pixels for both views. The blend arithmetic uses
            // RunLength * 4 bytes on 4-byte pixels, so its spans line up with pixel
            // boundaries the way they do in 24bpp.
            byte* framePixel = (byte*) (void*) frame;
            uint* framePixels = (uint*) (void*) frame;
            byte* referencePixel = (byte*) (void*) PixelMatcher.referenceData.Scan0;
            byte* overlayPixel = !CaptureSession.hasCache ? (byte*) (void*) PixelMatcher.overlayData.Scan0 : (byte*) (void*) CaptureSession.currentCache.LockedData.Scan0;
            uint* overlayPixels = !CaptureSession.hasCache ? (uint*) (void*) PixelMatcher.overlayData.Scan0 : (uint*) (void*) CaptureSession.currentCache.LockedData.Scan0;
            byte* shadowPixel = (byte*) null;
            int red;
            int green;
            int blue;
            int runIndex = -1;
            bool inMatch = false;
            bool endRun = false;
            bool startRun = false;
            // Example: RunLength 3 gives runBytes 12, and the final pixel of a span starts at byte
            // 8. firstByte, middleByte and lastByte are therefore 8, 9 and 10 (blue, green, red),
            // and alpha byte 11 is neither copied nor averaged by the end blend.
            int runBytes = PixelMatcher.RunLength * 4;
            int lastByte = runBytes - 2;
            int middleByte = runBytes - 3;
            int firstByte = runBytes - 4;
            int pixelIndex = 0;
            bool inMask = true;
            int index = 0;
            byte* blendTarget = overlayPixel;
            byte* blendSource = referencePixel;
            byte* maskPixel = (byte*) null;
            if (useMask)
                maskPixel = (byte*) (void*) PixelMatcher.maskData.Scan0;
            if (PixelMatcher.DimPercent > 0)
            {
                // If reading the shadow's lock data throws, the message is shown, shadowPixel
                // stays null and the pass goes on.
                try
                {
                    shadowPixel = (byte*) (void*) PixelMatcher.shadowData.Scan0;
                }
                catch (Exception ex)
                {
                    MessageDialog.Show(ex.Message, false, false);
                }
            }
            // Read once per frame. While it is true the mask is bypassed, as in
            // ApplyOverlayPixels.
            bool overlayEnabled = AppConfig.Session.IsOverlayEnabled();
            for (int y = 0; y < height; ++y)
            {
                red = (int) referencePixel[2] - (int) framePixel[2];
                green = (int) referencePixel[1] - (int) framePixel[1];
                blue = (int) *referencePixel - (int) *framePixel;
                inMatch = red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared;
                endRun = false;
                startRun = false;
                for (int x = 0; x < width; ++x)
                {
                    if (useMask)
                        inMask = overlayEnabled || (int) *maskPixel == 1;
                    if (inMask)
                    {
                        red = (int) referencePixel[2] - (int) framePixel[2];
                        green = (int) referencePixel[1] - (int) framePixel[1];
                        blue = (int) *referencePixel - (int) *framePixel;
                        if (PixelMatcher.RunLength == 0)
                        {
                            if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                            {
                                framePixels[index] = overlayPixels[index];
                                PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                            }
                            else if (PixelMatcher.DimPercent > 0)
                            {
                                // An exception during a shadow comparison is shown to the user and
                                // the loop moves on. That pixel keeps its frame value and its old
                                // match map entry.
                                try
                                {
                                    red = (int) shadowPixel[2] - (int) framePixel[2];
                                    green = (int) shadowPixel[1] - (int) framePixel[1];
                                    blue = (int) *shadowPixel - (int) *framePixel;
                                    if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                                    {
                                        framePixels[index] = overlayPixels[index];
                                        PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                                    }
                                    else
                                        PixelMatcher.matchMap[pixelIndex] = (byte) 0;
                                }
                                catch (Exception ex)
                                {
                                    MessageDialog.Show(ex.Message, false, false);
                                }
                            }
                            else
                                PixelMatcher.matchMap[pixelIndex] = (byte) 0;
                        }
                        else
                        {
                            if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                            {
                                if (!inMatch)
                                {
                                    if (x > PixelMatcher.RunLength)
                                        startRun = true;
                                    runIndex = -1;
                                    framePixels[index] = overlayPixels[index];
                                    PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                                }
                                else
                                {
                                    framePixels[index] = overlayPixels[index];
                                    PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                                }
                                inMatch = true;
                            }
                            else if (PixelMatcher.DimPercent > 0)
                            {
                                // Same handling as above; an exception here also leaves inMatch
                                // and the pending edges as they were.
                                try
                                {
                                    red = (int) shadowPixel[2] - (int) framePixel[2];
                                    green = (int) shadowPixel[1] - (int) framePixel[1];
                                    blue = (int) *shadowPixel - (int) *framePixel;
                                    if (red * red + green * green + blue * blue < PixelMatcher.ColorThresholdSquared)
                                    {
                                        if (!inMatch)
                                        {
                                            if (x > PixelMatcher.RunLength)
                                                startRun = true;
                                            runIndex = -1;
                                            framePixels[index] = overlayPixels[index];
                                            PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                                        }
                                        else
                                        {
                                            framePixels[index] = overlayPixels[index];
                                            PixelMatcher.matchMap[pixelIndex] = (byte) 1;
                                        }
                                        inMatch = true;
                                    }
                                    else
                                    {
                                        if (inMatch)
                                        {
                                            endRun = true;
                                            runIndex = -1;
                                        }
                                        inMatch = false;
                                        PixelMatcher.matchMap[pixelIndex] = (byte) 0;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageDialog.Show(ex.Message, false, false);
                                }
                            }
                            else
                            {
                                if (inMatch)
                                {
                                    endRun = true;
                                    runIndex = -1;
                                }
                                inMatch = false;
                                PixelMatcher.matchMap[pixelIndex] = (byte) 0;
                            }
                            if (inMatch)
                            {
                                if (startRun)
                                {
                                    ++runIndex;
                                    if (runIndex == 0)
                                    {
                                        blendTarget = framePixel - runBytes;
                                        blendSource = overlayPixel - runBytes;
                                    }
                                    if (runIndex == PixelMatcher.RunLength)
                                    {
                                        // Starting at byte 3 copies the first span pixel's alpha
                                        // from the overlay, together with every byte of the later
                                        // pixels. The first pixel's blue, green and red bytes are
                                        // then averaged.
                                        for (int k = 3; k < runBytes; ++k)
                                            blendTarget[k] = blendSource[k];
                                        *blendTarget = (byte) ((*blendTarget >> 1) + (*blendSource >> 1));
                                        blendTarget[1] = (byte) ((blendTarget[1] >> 1) + (blendSource[1] >> 1));
                                        blendTarget[2] = (byte) ((blendTarget[2] >> 1) + (blendSource[2] >> 1));
                                        if (PixelMatcher.GapFill > 0)
                                        {
                                            for (int k = x; k > x - PixelMatcher.RunLength; --k)
                                                PixelMatcher.matchMap[k + y * width] = (byte) 1;
                                        }
                                        startRun = false;
                                    }
                                }
                            }
                            else if (endRun)
                            {
                                ++runIndex;
                                if (runIndex == 0)
                                {
                                    blendTarget = framePixel;
                                    blendSource = overlayPixel;
                                }
                                else if (runIndex == PixelMatcher.RunLength)
                                {
                                    // Copies every byte of the span except the final pixel, whose
                                    // color bytes are averaged at firstByte through lastByte.
                                    for (int k = 0; k < runBytes - 4; ++k)
                                        blendTarget[k] = blendSource[k];
                                    blendTarget[lastByte] = (byte) ((blendTarget[lastByte] >> 1) + (blendSource[lastByte] >> 1));
                                    blendTarget[middleByte] = (byte) ((blendTarget[middleByte] >> 1) + (blendSource[middleByte] >> 1));
                                    blendTarget[firstByte] = (byte) ((blendTarget[firstByte] >> 1) + (blendSource[firstByte] >> 1));
                                    if (PixelMatcher.GapFill > 0)
                                    {
                                        for (int k = x - PixelMatcher.RunLength; k <= x; ++k)
                                            PixelMatcher.matchMap[k + y * width] = (byte) 1;
                                    }
                                    endRun = false;
                                }
                            }
                        }
                    }
                    // The byte pointers step BytesPerPixel, while index and pixelIndex step by
                    // one.
                    framePixel += PixelMatcher.BytesPerPixel;
                    overlayPixel += PixelMatcher.BytesPerPixel;
                    referencePixel += PixelMatcher.BytesPerPixel;
                    shadowPixel += PixelMatcher.BytesPerPixel;
                    ++maskPixel;
                    ++index;
                    ++pixelIndex;
                }
            }
            if (PixelMatcher.GapFill <= 0)
                return;
            int rowBytes = width * PixelMatcher.BytesPerPixel;
            int rowOffset = 0;
            byte* target = (byte*) (void*) frame;
            byte* source = !CaptureSession.hasCache ? (byte*) (void*) PixelMatcher.overlayData.Scan0 : (byte*) (void*) CaptureSession.currentCache.LockedData.Scan0;
            int gapCount = 0;
            bool closed = false;
            int limit = width - PixelMatcher.GapFill - 1;
            for (int y = 0; y < height; ++y)
            {
                int rowStart = y * width;
                for (int x = 0; x < limit; ++x)
                {
                    if (PixelMatcher.matchMap[x + rowStart] == (byte) 1)
                    {
                        gapCount = 0;
                        closed = false;
                        int start = x + 1;
                        for (int k = start; k < start + PixelMatcher.GapFill; ++k)
                        {
                            if (PixelMatcher.matchMap[k + rowStart] == (byte) 0)
                            {
                                ++gapCount;
                            }
                            else
                            {
                                closed = gapCount > 0;
                                break;
                            }
                        }
                        if (closed && gapCount <= PixelMatcher.GapFill)
                        {
                            // Same gap rules as the 24-bit pass, with byte offsets scaled by
                            // BytesPerPixel.
                            int offset = rowOffset + start * PixelMatcher.BytesPerPixel;
                            for (int k = start; k <= start + gapCount; ++k)
                            {
                                PixelMatcher.matchMap[k + rowStart] = (byte) 1;
                                target[offset] = source[offset];
                                ++offset;
                                target[offset] = source[offset];
                                ++offset;
                                target[offset] = source[offset];
                                ++offset;
                                // Skips the alpha byte, so filled pixels take the overlay's color
                                // but keep the frame's alpha.
                                offset += PixelMatcher.BytesPerPixel - 3;
                            }
                            x += gapCount;
                        }
                    }
                }
                rowOffset += rowBytes;
            }
        }
    }
}
