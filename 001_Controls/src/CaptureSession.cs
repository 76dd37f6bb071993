/*
 * Drives a VideoGrabberWPF capture component. It sets up a camera preview or a recording from
 * AppConfig settings, gives the component's FrameSource to registered WPF Image controls, and
 * draws overlays onto each grabbed frame bitmap. Static fields hold session state that other code
 * reads: the oriented frame size, which size preset is active, whether an overlay image or a clip
 * is loaded, and forceRefresh. That flag makes the next ConfigurePreview rebuild the preview even
 * when the size has not changed. In the usual order, ConfigurePreview sets frameWidth, frameHeight
 * and activeSizeName, PrepareRecording uses activeSizeName to choose video or photo dimensions,
 * and BeginCapture swaps the preview for a recording. StopCapture and ResetPlayback clear the file
 * state and set forceRefresh again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VidGrab;
using VidGrabNoForm;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing;

/// <summary>
/// Subclasses the grabber component, so the device, size, cropping and recording settings below are
/// the component's own properties, and StartPreview, StartRecording and Stop act on it.
/// </summary>
sealed public class CaptureSession : VideoGrabberWPF {

    /// <summary>
    /// Set only by PrepareRecording for non-image files and always paired with hasCache;
    /// ReleaseCache stops it and sets it back to null.
    /// </summary>
    public static FrameGrabber currentCache;

    /// <summary>
    /// Images that receive FrameSource once the component publishes it, or the no-camera thumbnail
    /// on reset. Entries are only ever added.
    /// </summary>
    List<System.Windows.Controls.Image> targetImages = new List<System.Windows.Controls.Image>();

    /// <summary>
    /// The events are raised by the base component, and each handler below turns one of them into a
    /// UI update, a log entry or frame processing.
    /// </summary>
    public CaptureSession() {
        OnLog += LogHandler;
        OnFrameBitmap += FrameBitmapHandler;
        OnRecordingStarted += RecordingStartedHandler;
        OnRecordingCompleted += RecordingCompletedHandler;
        OnFrameSourceAvailable += FrameSourceAvailableHandler;
    }

    /// <summary>
    /// Gates FrameBitmapHandler; while it is false, grabbed frames get no face detection, pixel
    /// matching or overlay drawing.
    /// </summary>
    public static Boolean bitmapHookEnabled = false;
    public static Boolean overlayActive = false;
    public static Boolean suspended = false;
    /// <summary>
    /// Holds the frame size after rotation: with a 1280x720 video size and CameraRotation 1,
    /// ConfigurePreview stores frameWidth 720 and frameHeight 1280.
    /// </summary>
    public static Int32 frameWidth = 0;
    public static Int32 frameHeight = 0;
    /// <summary>
    /// Chooses between the video and photo presets; IsOverlayEnabled also reads it outside editor
    /// mode.
    /// </summary>
    public static Boolean usingVideoSize = true;
    /// <summary>
    /// Size name last chosen by ConfigurePreview, and it is set even when the preview is not
    /// restarted; StopCapture and ResetPlayback empty it, which makes PrepareRecording fall back to
    /// photo dimensions.
    /// </summary>
    public static string activeSizeName = string.Empty;
    public static Boolean faceDetectionActive = false;
    public static Boolean fileLoaded = false;
    public static Boolean hasCache = false;
    /// <summary>
    /// Set false whenever a device is selected or a preview or recording is started, and set back
    /// to true only by ResetTargetImages.
    /// </summary>
    public static bool showLiveView = true;
    public static int pendingCount = 0;
    /// <summary>
    /// One-shot flag that BeginCapture consumes: it clears the flag, then reconfigures FaceOverlay
    /// before recording.
    /// </summary>
    public static bool pendingCropReset = false;
    /// <summary>
    /// Set by a finished recording and by both stop paths, and cleared only at the end of a full
    /// ConfigurePreview, so the preview is rebuilt even when the sizes match.
    /// </summary>
    public static bool forceRefresh = false;

    /// <summary>
    /// Duplicates are not filtered; an image added twice is simply assigned twice.
    /// </summary>
    public void AddTargetImage(System.Windows.Controls.Image image) {
        targetImages.Add(image);
    }

    /// <summary>
    /// BeginCapture replaced the preview with a recording graph, so this makes the next
    /// ConfigurePreview restart the preview rather than return early on an unchanged size.
    /// </summary>
    void RecordingCompletedHandler(object sender, TOnRecordingCompletedEventArgs e) {
        forceRefresh = true;
    }

    /// <summary>
    /// The main window is refreshed first, then every registered image is pointed at the
    /// component's current FrameSource.
    /// </summary>
    void FrameSourceAvailableHandler(object sender, EventArgs e) {
        AppConfig.MainWindow.RefreshLiveView();
        for (int i = 0; i < targetImages.Count; i++) {
            targetImages[i].Source = FrameSource;
        }
    }

    private void RecordingStartedHandler(object sender, TOnFileNotificationEventArgs eventArgs) {
        AppConfig.MainWindow.NotifyRecordingStarted();
    }

    /// <summary>
    /// A failure to start the preview or the recording puts the placeholder back into the images.
    /// The severity text is then compared with two string-table entries to pick icon 1 or 2, and
    /// any other severity gets icon 0.
    /// </summary>
    private void LogHandler(object sender, TOnLogEventArgs e) {
        if (e.logType == TLogType.e_failed_to_start_preview) {
            ResetTargetImages();
        } else if (e.logType == TLogType.e_failed_to_start_recording) {
            ResetTargetImages();
        }
        int ico = 0;
        if (e.severity == StringTable.Get(-2080749981)) {
            ico = 1;
        } else if (e.severity == StringTable.Get(-2080749999)) {
            ico = 2;
        }
        AppConfig.AddLogEntry(0, ico, e.infoMsg);
    }

    /// <summary>
    /// Loads the overlay or clip for the active preset and returns false when state cannot be
    /// restored or the clip size does not match. On failure a dialog appears only outside editor
    /// mode, while the log entry is always written.
    /// </summary>
    public bool PrepareRecording(string path) {
        // Cleared first, so any failed path leaves ProcessFrame without calling
        // PixelMatcher.ProcessRegion.
        fileLoaded = false;
        string caption = LocalizationHelper.GetString(1122);
        // True only when the active size is the video preset; any other name, including empty,
        // selects photo dimensions.
        bool isVideo = activeSizeName == AppConfig.VideoSizeName;
        if (!PixelMatcher.TryRestoreState(isVideo)) {
            if (!AppConfig.EditorMode) {
                MessageDialog.Show(caption + StringTable.Get(-2080724216) + LocalizationHelper.GetString(1123), false, false);
            }
            AppConfig.AddLogEntry(0, 0, caption + LocalizationHelper.GetString(1124));
            return false;
        }

        int w, h;
        if (isVideo) {
            w = AppConfig.GetVideoWidth();
            h = AppConfig.GetVideoHeight();
        } else {
            w = AppConfig.GetPhotoWidth();
            h = AppConfig.GetPhotoHeight();
        }

        if (AppConfig.IsImageFile(path)) {
            // Any clip playing from an earlier call is stopped before the image overlay replaces
            // it.
            ReleaseCache();
            // Any rotation other than 0 swaps width and height, which matches how ConfigurePreview
            // orients frameWidth and frameHeight.
            if (AppConfig.CameraRotation == 0) {
                PixelMatcher.LoadOverlay(path, w, h);
            } else {
                PixelMatcher.LoadOverlay(path, h, w);
            }
        } else {
            // The clip's size comes from a text file next to it, read as "width,height". When that
            // file is absent, ThumbnailGenerator.CaptureVideoFrame runs before the read, and
            // ReadAllText throws if the file is still missing.
            if (!System.IO.File.Exists(path + StringTable.Get(-2080724179))) {
                ThumbnailGenerator.CaptureVideoFrame(path, 1, 1);
            }
            string[] contents = System.IO.File.ReadAllText(path + StringTable.Get(-2080724179)).Split(',');
            // Text that is not a number throws FormatException, and a file with no comma throws
            // IndexOutOfRangeException on contents[1].
            int cw = Convert.ToInt32(contents[0]);
            int ch = Convert.ToInt32(contents[1]);
            // Compared against the unrotated w and h: a file reading "1920,1080" against a
            // 1280x720 preset fails and shows the two recorded dimensions.
            if (cw != w || ch != h) {
                if (!AppConfig.EditorMode) {
                    MessageDialog.Show(caption + StringTable.Get(-2080724216) + LocalizationHelper.GetString(1125) + StringTable.Get(-2080723596) + cw + StringTable.Get(-2080731725) + ch + StringTable.Get(-2080724216) + LocalizationHelper.GetString(1126), false, false);
                }
                AppConfig.AddLogEntry(0, 0, caption + LocalizationHelper.GetString(1127));
                return false;
            }
            // The cache is created at the preset size and starts playing immediately; hasCache
            // lets ReleaseCache stop it later.
            currentCache = new FrameGrabber(w, h);
            currentCache.PlayFile(path);
            hasCache = true;
        }

        fileLoaded = true;
        return true;
    }


    /// <summary>
    /// Success is judged only by the file existing at path after the synchronous capture. With 4
    /// bytes per pixel, the file is then re-encoded as BMP through ConvertImageFile.
    /// </summary>
    public bool TryCaptureSnapshot(string path) {
        CaptureFrameSyncTo(TFrameCaptureDest.fc_BmpFile, path);
        if (System.IO.File.Exists(path)) {
            if (AppConfig.BytesPerPixel == 4) {
                AppConfig.ConvertImageFile(path, ImageFormat.Bmp);
            }
            return true;
        } else {
            return false;
        }
    }


    /// <summary>
    /// Every registered image gets the cached no-camera thumbnail, and live view is flagged as
    /// shown again.
    /// </summary>
    public void ResetTargetImages() {
        showLiveView = true;
        for (int i = 0; i < targetImages.Count; i++) {
            targetImages[i].Source = DrawingHelpers.GetCachedThumbnail(AppConfig.NoCameraImagePath, 0);
        }
    }

    /// <summary>
    /// Stops the preview and sets up a recording to fileName. alternateAudio picks the second audio
    /// device, format and input level. Without a configured device, the images are reset and
    /// nothing is started.
    /// </summary>
    public void BeginCapture(string fileName, bool alternateAudio) {
        if (AppConfig.VideoDeviceName == String.Empty) {
            ResetTargetImages();
            return;
        }

        showLiveView = false;
        Stop();

        // The ink overlay is created only when it has no stroke bitmap yet, at the size
        // ConfigurePreview last stored.
        if (InkOverlay.StrokeBitmap == null) {
            InkOverlay.Initialize(frameWidth, frameHeight, true);
        }

        // The external-camera path returns before any grabber property is touched, so none of the
        // settings below apply to it.
        if (AppConfig.UseExternalCamera) {
            AppConfig.Preview.StartCapture(fileName, alternateAudio);
            return;
        }

        SetQuickDeviceInitialization(true);

        VideoDevice = FindIndexInListByName(VideoDevices, AppConfig.VideoDeviceName, false, true);

        if (alternateAudio) {
            AudioDevice = FindIndexInListByName(AudioDevices, AppConfig.AltAudioDeviceName, false, true);
            AudioFormat = (TAudioFormat) FindIndexInListByName(AudioFormats, AppConfig.AltAudioFormatName, false, true);
        } else {
            AudioDevice = FindIndexInListByName(AudioDevices, AppConfig.AudioDeviceName, false, true);
            AudioFormat = (TAudioFormat) FindIndexInListByName(AudioFormats, AppConfig.AudioFormatName, false, true);
        }

        AudioRecording = true;

        FrameRate = AppConfig.VideoFrameRate;
        VideoRenderer = TVideoRenderer.vr_None;
        VideoSubtype = FindIndexInListByName(VideoSubtypes, AppConfig.VideoSubtypeName, false, true);
        // Both streams are grabbed so FrameBitmapHandler still sees frames while recording; the
        // RGB depth follows UseRgb32.
        FrameGrabber = TFrameGrabber.fg_BothStreams;
        if (AppConfig.UseRgb32) {
            FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB32;
        } else {
            FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB24;
        }
        VideoSize = FindIndexInListByName(VideoSizes, AppConfig.VideoSizeName, false, true);

        Cropping_Enabled = AppConfig.VideoCroppingEnabled;
        // Centers the crop window in the source: a 1920x1080 source with a 1280x720 video size
        // gives X=(1920-1280)/2=320 and Y=(1080-720)/2=180.
        if (AppConfig.VideoCroppingEnabled) {
            Cropping_X = (AppConfig.VideoSourceWidth - AppConfig.GetVideoWidth()) / 2;
            Cropping_Y = (AppConfig.VideoSourceHeight - AppConfig.GetVideoHeight()) / 2;
            Cropping_Width = AppConfig.GetVideoWidth();
            Cropping_Height = AppConfig.GetVideoHeight();
        }

        // Index 0 records AVI, where CompressionIndex 0 keeps the native format uncompressed, 1
        // converts it without compression, and 2 compresses both streams on the fly with the
        // configured compressors. Any other CompressionIndex leaves the compression settings
        // unchanged.
        if (AppConfig.RecordingMethodIndex == 0) {
            RecordingMethod = TRecordingMethod.rm_AVI;
            switch (AppConfig.CompressionIndex) {
                case 0:
                    RecordingInNativeFormat = true;
                    CompressionMode = TCompressionMode.cm_NoCompression;
                    break;
                case 1:
                    RecordingInNativeFormat = false;
                    CompressionMode = TCompressionMode.cm_NoCompression;
                    break;
                case 2:
                    CompressionMode = TCompressionMode.cm_CompressOnTheFly;
                    CompressionType = TCompressionType.ct_AudioVideo;
                    VideoCompressor = FindIndexInListByName(VideoCompressors, AppConfig.VideoCompressorName, false, true);
                    AudioCompressor = FindIndexInListByName(AudioCompressors, AppConfig.AudioCompressorName, false, true);
                    break;
            }
        } else if (AppConfig.RecordingMethodIndex == 1) {
            RecordingInNativeFormat = true;
            RecordingMethod = TRecordingMethod.rm_ASF;
            // The config value is scaled by 1000, so 2000 becomes 2,000,000. Profile index 0
            // selects version 8 and any other index selects version 9.
            ASFVideoBitRate = AppConfig.AsfBitRate * 1000;
            if (AppConfig.AsfProfileIndex == 0) {
                ASFProfileVersion = TASFProfileVersion.apv_ProfileVersion_8;
            } else {
                ASFProfileVersion = TASFProfileVersion.apv_ProfileVersion_9;
            }
        } else {
            // Any index other than 0 and 1 records MP4. It overrides the configured frame rate
            // with a fixed 29.97, compresses only audio, and picks the audio compressor by a
            // string-table name.
            RecordingMethod = TRecordingMethod.rm_MP4;
            FrameRate = 29.97;
            RecordingInNativeFormat = true;
            CompressionMode = TCompressionMode.cm_CompressOnTheFly;
            AudioRecording = true;
            CompressionType = TCompressionType.ct_Audio;
            AudioCompressor = AudioCompressorIndex(StringTable.Get(-2080641161));
        }
        AppConfig.ApplyCameraSettings(this);
        RecordingFileName = fileName;
        if (AppConfig.UseWorkingFolder) {
            StoragePath = AppConfig.GetWorkingFilePath();
        } else {
            StoragePath = AppConfig.RecordingFolder;
        }
        // The device's own flips are switched off, and flipping is then done through the
        // VideoProcessing properties, so the two are never applied together.
        SetVideoControlMode2(TVideoControl.vc_FlipHorizontal, false);
        SetVideoControlMode2(TVideoControl.vc_FlipVertical, false);

        VideoProcessing_FlipHorizontal = AppConfig.FlipHorizontal;
        VideoProcessing_FlipVertical = AppConfig.FlipVertical;
        // Only rotation values 0, 1 and 2 are mapped, to 0, 90 and 270 degrees; any other value
        // leaves the previous rotation in place.
        if (AppConfig.CameraRotation == 0) {
            VideoProcessing_Rotation = TVideoRotation.rt_0_deg;
        } else if (AppConfig.CameraRotation == 1) {
            VideoProcessing_Rotation = TVideoRotation.rt_90_deg;
        } else if (AppConfig.CameraRotation == 2) {
            VideoProcessing_Rotation = TVideoRotation.rt_270_deg;
        }

        if (pendingCropReset) {
            pendingCropReset = false;
            FaceOverlay.ConfigureFrame(frameWidth, frameHeight, false);
        }
        StartRecording();
        // The audio input level is set only after StartRecording, from the settings of whichever
        // audio source was chosen, and only when that level is enabled.
        if (alternateAudio) {
            if (AppConfig.AltAudioLevelEnabled) {
                AudioInputLevel = AppConfig.AltAudioLevel;
            }
        } else {
            if (AppConfig.AudioLevelEnabled) {
                AudioInputLevel = AppConfig.AudioLevel;
            }
        }
    }

    /// <summary>
    /// An unknown device name is cleared from the config, so later calls take the empty-device path
    /// and show the placeholder.
    /// </summary>
    public void SelectVideoDevice() {
        if (AppConfig.VideoDeviceName == String.Empty) {
            ResetTargetImages();
            return;
        }

        int index = FindIndexInListByName(VideoDevices, AppConfig.VideoDeviceName, false, true);
        if (index == -1) {
            AppConfig.VideoDeviceName = String.Empty;
            ResetTargetImages();
            return;
        }

        showLiveView = false;
        VideoDevice = index;
    }

    /// <summary>
    /// Editor mode always clears face detection. Otherwise it is turned on with the current frame
    /// size and a zero face count when configured.
    /// </summary>
    public void RefreshRecordingMode() {
        if (AppConfig.EditorMode) {
            ClearRecordingMode();
        }
        else if (AppConfig.FaceDetectionEnabled) {
            FaceOverlay.ConfigureFrame(frameWidth, frameHeight, false);
            FaceOverlay.FaceCount = 0;
            faceDetectionActive = true;
        }
        else {
            ClearRecordingMode();
        }
    }

    public void ApplyLicense() {
        LicenseString = StringTable.Get(-2080639351);
    }

    /// <summary>
    /// Sets up and starts a preview for a page. It returns early when the preview is paused without
    /// resume, locked while already previewing, or has no device.
    /// </summary>
    public void ConfigurePreview(string actionName, ActionCode actionCode) {
        if (AppConfig.PreviewPaused && !AppConfig.PreviewResumeAllowed) {
            return;
        }

        if (AppConfig.MainWindow.PreviewLocked && CurrentState == TCurrentState.cs_Preview) {
            return;
        }

        if (AppConfig.VideoDeviceName == String.Empty) {
            ResetTargetImages();
            return;
        }

        // In editor mode a page whose name matches one string-table entry uses the photo size; any
        // other page uses the video size when video or karaoke actions exist. Outside editor mode
        // the action code decides, and the default case falls back the same way, then to photo.
        string sizeName = string.Empty;
        if (AppConfig.EditorMode) {
            if (actionName == StringTable.Get(-2080723249)) {
                sizeName = AppConfig.PhotoSizeName;
                usingVideoSize = false;
            }
            else if (AppConfig.HasVideoActions || AppConfig.HasKaraokeActions) {
                sizeName = AppConfig.VideoSizeName;
                usingVideoSize = true;
            }
            else {
                sizeName = AppConfig.PhotoSizeName;
                usingVideoSize = false;
            }
        } else {
            switch (actionCode) {
                case ActionCode.Video:
                case ActionCode.Question:
                case ActionCode.Karaoke:
                    sizeName = AppConfig.VideoSizeName;
                    usingVideoSize = true;
                    break;
                case ActionCode.Photo:
                    sizeName = AppConfig.PhotoSizeName;
                    usingVideoSize = false;
                    break;
                default:
                    // With no actions of any kind, sizeName stays empty and usingVideoSize keeps
                    // its previous value, so VideoSize is looked up by an empty name.
                    if (AppConfig.HasVideoActions || AppConfig.HasKaraokeActions) {
                        sizeName = AppConfig.VideoSizeName;
                        usingVideoSize = true;
                    }
                    else if (AppConfig.HasPhotoActions) {
                        sizeName = AppConfig.PhotoSizeName;
                        usingVideoSize = false;
                    }
                    break;
            }
        }
        activeSizeName = sizeName;

        // In editor mode, image overlay 0 is turned off unless the page name matches one
        // string-table entry.
        if (AppConfig.EditorMode && actionName != StringTable.Get(-2080723391)) {
            SetImageOverlay_Enabled(0, false);
        }

        // Returns early when the oriented size already matches and forceRefresh is clear. Any
        // rotation other than 0 swaps the dimensions, so 1280x720 becomes frameWidth 720 and
        // frameHeight 1280.
        if (usingVideoSize) {
            if (AppConfig.CameraRotation == 0) {
                if (frameWidth == AppConfig.GetVideoWidth() && frameHeight == AppConfig.GetVideoHeight() && !forceRefresh) {
                    return;
                }
                frameWidth = AppConfig.GetVideoWidth();
                frameHeight = AppConfig.GetVideoHeight();
            } else {
                if (frameHeight == AppConfig.GetVideoWidth() && frameWidth == AppConfig.GetVideoHeight() && !forceRefresh) {
                    return;
                }
                frameHeight = AppConfig.GetVideoWidth();
                frameWidth = AppConfig.GetVideoHeight();
            }
        } else {
            if (AppConfig.CameraRotation == 0) {
                if (frameWidth == AppConfig.GetPhotoWidth() && frameHeight == AppConfig.GetPhotoHeight() && !forceRefresh) {
                    return;
                }
                frameWidth = AppConfig.GetPhotoWidth();
                frameHeight = AppConfig.GetPhotoHeight();
            } else {
                if (frameHeight == AppConfig.GetPhotoWidth() && frameWidth == AppConfig.GetPhotoHeight() && !forceRefresh) {
                    return;
                }
                frameHeight = AppConfig.GetPhotoWidth();
                frameWidth = AppConfig.GetPhotoHeight();
            }
        }

        showLiveView = false;

        // Stop comes before PrepareCameraChange and the reconfiguration. Unlike BeginCapture, the
        // ink overlay is always rebuilt here at the new size.
        Stop();

        AppConfig.PrepareCameraChange(true, false);
        InkOverlay.Initialize(frameWidth, frameHeight, true);

        SetQuickDeviceInitialization(true);

        VideoDevice = FindIndexInListByName(VideoDevices, AppConfig.VideoDeviceName, false, true);
        // Only the preview stream is grabbed and no renderer is set; the picture reaches the
        // screen through FrameSource in targetImages.
        FrameGrabber = TFrameGrabber.fg_PreviewStream;
        VideoRenderer = TVideoRenderer.vr_None;
        if (AppConfig.UseRgb32) {
            FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB32;
        } else {
            FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB24;
        }
        VideoSize = FindIndexInListByName(VideoSizes, sizeName, false, true);

        AppConfig.ApplyCameraSettings(this);

        if (usingVideoSize) {

            Cropping_Enabled = AppConfig.VideoCroppingEnabled;
            if (AppConfig.VideoCroppingEnabled) {
                Cropping_X = (AppConfig.VideoSourceWidth - AppConfig.GetVideoWidth()) / 2;
                Cropping_Y = (AppConfig.VideoSourceHeight - AppConfig.GetVideoHeight()) / 2;
                Cropping_Width = AppConfig.GetVideoWidth();
                Cropping_Height = AppConfig.GetVideoHeight();
            }
        }
        else {
            // Photo cropping centers the photo size within the photo source size, in the same way
            // as the video case.
            Cropping_Enabled = AppConfig.PhotoCroppingEnabled;
            if (AppConfig.PhotoCroppingEnabled) {
                Cropping_X = (AppConfig.PhotoSourceWidth - AppConfig.GetPhotoWidth()) / 2;
                Cropping_Y = (AppConfig.PhotoSourceHeight - AppConfig.GetPhotoHeight()) / 2;
                Cropping_Width = AppConfig.GetPhotoWidth();
                Cropping_Height = AppConfig.GetPhotoHeight();
            }
        }

        SetVideoControlMode2(TVideoControl.vc_FlipHorizontal, false);
        SetVideoControlMode2(TVideoControl.vc_FlipVertical, false);

        VideoProcessing_FlipHorizontal = AppConfig.FlipHorizontal;
        VideoProcessing_FlipVertical = AppConfig.FlipVertical;
        if (AppConfig.CameraRotation == 0) {
            VideoProcessing_Rotation = TVideoRotation.rt_0_deg;
        } else if (AppConfig.CameraRotation == 1) {
            VideoProcessing_Rotation = TVideoRotation.rt_90_deg;
        } else if (AppConfig.CameraRotation == 2) {
            VideoProcessing_Rotation = TVideoRotation.rt_270_deg;
        }

        // The face overlay is only resized when it is already configured; it is not created here.
        if (FaceOverlay.IsConfigured) {
            FaceOverlay.ConfigureFrame(frameWidth, frameHeight, false);
        }

        StartPreview();
        // Cleared only after a full restart, so every early return keeps a pending refresh.
        forceRefresh = false;
    }

    /// <summary>
    /// Guarded by hasCache, so calling it again, or with no clip loaded, does nothing.
    /// </summary>
    public void ReleaseCache() {
        if (hasCache) {
            currentCache.StopPlayback();
            currentCache = null;
            hasCache = false;
        }
    }

    /// <summary>
    /// Stops recording, or the external preview, without clearing face detection. ResetPlayback
    /// instead calls Stop and ClearRecordingMode.
    /// </summary>
    public void StopCapture() {
        fileLoaded = false;
        overlayActive = false;
        activeSizeName = string.Empty;
        forceRefresh = true;
        ReleaseCache();
        if (AppConfig.UseExternalCamera) {
            AppConfig.Preview.StopAndHide();
            return;
        }
        StopRecording();
    }
    
    public void ResetPlayback() {
        fileLoaded = false;
        overlayActive = false;
        activeSizeName = string.Empty;
        forceRefresh = true;
        Stop();
        ReleaseCache();
        ClearRecordingMode();
    }

    public void ClearRecordingMode() {
        faceDetectionActive = false;
        FaceOverlay.FaceCount = 0;
    }

    /// <summary>
    /// The destination is the right half, and the source rectangle starts at w/2 with width -w/2,
    /// so the left half is drawn reversed. For w=640, source columns 320 down to 0 land on columns
    /// 320 to 640.
    /// </summary>
    public void DrawBitmapToDevice(IntPtr visibleHiddenFormHDC, IntPtr backBufferHDC, int w, int h) {

        using (Graphics g = Graphics.FromHdcInternal(visibleHiddenFormHDC)) {
            // Mirror image horizontally without manipulating pixels in-place :)
            g.DrawImage(System.Drawing.Image.FromHbitmap(backBufferHDC), new Rectangle(w / 2, 0, w / 2, h), new Rectangle(w / 2, 0, -w / 2, h), GraphicsUnit.Pixel);
        }
    }

    /// <summary>
    /// Runs once per grabbed frame in a fixed order: face detection, face overlay painting, pixel
    /// matching while a file is loaded, then the overlay or background and finally ink, so strokes
    /// end up on top.
    /// </summary>
    public void ProcessFrame(IntPtr visibleHiddenFormHDC, IntPtr backBufferHDC, int w, int h) {
        if (faceDetectionActive) {
            FaceOverlay.DetectFaces(visibleHiddenFormHDC);
        }
        if (FaceOverlay.IsConfigured) {
            FaceOverlay.PaintOverlays(backBufferHDC, visibleHiddenFormHDC);
        }
        if (fileLoaded) {
            PixelMatcher.ProcessRegion(visibleHiddenFormHDC, w, h, overlayActive);
        }
        // A Graphics object is only created when there is an overlay or visible ink to draw.
        if (overlayActive || InkOverlay.HasVisibleStrokes()) {
            // The Graphics object is disposed once the frame has been drawn.
            using (Graphics g = Graphics.FromHdcInternal(backBufferHDC)) {
            if (overlayActive) {
                // With background removal in effect, Calibration renders the background; otherwise
                // the configured overlay image is stretched to the full w by h.
                if (IsOverlayEnabled()) {
                    Calibration.RenderBackground(visibleHiddenFormHDC, w, h, g);
                }
                else {
                    g.DrawImage(AppConfig.OverlayImage, new Rectangle(0, 0, w, h));
                }
            }

            InkOverlay.Paint(g, w, h);
            }
        }
    }

    void FrameBitmapHandler(object sender, TOnFrameBitmapEventArgs e) {
        if (bitmapHookEnabled) {
            // The event carries only a pointer, so the unmanaged TFrameBitmapInfo is marshalled
            // into a struct before its data pointer, DC and size are passed on.
            TFrameBitmapInfo BitmapInfo = (TFrameBitmapInfo)Marshal.PtrToStructure(e.bitmapInfo, typeof(TFrameBitmapInfo));
            ProcessFrame(BitmapInfo.bitmapDataPtr, BitmapInfo.bitmapDC, BitmapInfo.bitmapWidth, BitmapInfo.bitmapHeight);
        }
    }

    public bool IsOverlayEnabled() {
        if (Calibration.BackgroundRemovalEnabled) {
            if (AppConfig.EditorMode) {
                return AppConfig.VideoBackgroundEnabled || AppConfig.PhotoBackgroundEnabled;
            } else {
                // && binds tighter than ||, so this reads as (video size, video background and not
                // ShowStatusAlways) or (photo size, photo background and not ShowStatusOnStart).
                return usingVideoSize && AppConfig.VideoBackgroundEnabled && !StatusManager.ShowStatusAlways || !usingVideoSize && AppConfig.PhotoBackgroundEnabled && !StatusManager.ShowStatusOnStart;
            }
        } else {
            return false;
        }
    }

    /// <summary>The kiosk's face trigger reads the face-detection state under this name.</summary>
    public static bool faceTriggerEnabled => faceDetectionActive;

    // The kiosk window also starts the preview for a page as CameraController.Start and
    // BackgroundPlayer.Play (page name and media kind, as here), and loads a background clip or
    // picture as Player.Play.
    public void Start(string actionName, ActionCode actionCode) => ConfigurePreview(actionName, actionCode);
    public void Play(string actionName, ActionCode actionCode) => ConfigurePreview(actionName, actionCode);
    /// <summary>
    /// A call with only a path resolves to this overload and returns PrepareRecording's result.
    /// </summary>
    public bool Play(string path) => PrepareRecording(path);
}
