using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using App.Controls;

public sealed class CaptureForm : Form
{
    private string baseTitle = LocalizationHelper.GetString(1201);
    private int dragStartMouseX = 0;
    private int dragStartMouseY = 0;
    private int dragStartCornerX = 0;
    private int dragStartCornerY = 0;
    private bool isDragging = false;
    /// <summary>
    /// -1 means no corner is under the pointer. Mouse-down starts a drag only when this holds 0..3.
    /// </summary>
    private int hoverCornerIndex = -1;
    private bool showCorners = false;
    /// <summary>
    /// Static, so the chosen layout carries over to the next time the form is opened.
    /// </summary>
    private static int screenIndex;
    private int videoSize;
    private bool isDrawingFrame = false;
    private bool isPreviewPaused = false;
    private string[] screenFiles;

    private IContainer components;
    public VidGrab.VideoGrabber Grabber;
    private Button helpButton;
    private Button closeButton;
    private Button previousButton;
    private Button nextButton;
    private CheckBox calibrationCheckBox;
    private Timer restartTimer;
    private Timer blinkTimer;
    private Label screenLabel;
    private Button browseButton;
    private Label warningLabel;

    public CaptureForm(Int32 videoSize)
    {
        InitializeComponent();

        LocalizationHelper.TranslateControlTree(this);

        this.videoSize = videoSize;

        calibrationCheckBox.Visible = !AppConfig.CalibrationHidden;
    }

    private void LoadScreen()
    {
        Calibration.SetFrameSize(640, 480);

        if (screenIndex < 0 || screenIndex >= screenFiles.Length) screenIndex = 0;

        if (screenFiles.Length > 0) AppConfig.CurrentScreenFile = screenFiles[screenIndex];

        Calibration.Load(AppConfig.CurrentScreenFile);

        AppConfig.LoadScreenImage(false, true);

        calibrationCheckBox.Checked = Calibration.Enabled;
    }

    private void CaptureForm_Load(object sender, EventArgs e)
    {
        // Rotated cameras give a portrait picture. The form is made 160 px narrower and 160 px
        // taller, and shifted by half of that so it stays centred.
        if (AppConfig.CameraRotation != 0)
        {
            Location = new Point(Left + 80, Top - 80);

            Size = new Size(Width - 160, Height + 160);

            Grabber.Size = new Size(480, 640);
        }

        screenFiles = Directory.GetFiles(AppConfig.ScreensFolder, StringTable.Get(-2080740939), SearchOption.TopDirectoryOnly);

        if (AppConfig.UseRgb32Frames)
            Grabber.FrameGrabberRGBFormat = VidGrab.TFrameGrabberRGBFormat.fgf_RGB32;
        else
            Grabber.FrameGrabberRGBFormat = VidGrab.TFrameGrabberRGBFormat.fgf_RGB24;

        Grabber.VideoDevice = Grabber.FindIndexInListByName(Grabber.VideoDevices, AppConfig.CameraName, false, true);

        Grabber.VideoSize = videoSize;

        Grabber.VideoProcessing_FlipHorizontal = AppConfig.CameraFlipHorizontal;
        Grabber.VideoProcessing_FlipVertical = AppConfig.CameraFlipVertical;

        // A rotation value other than 0, 1 or 2 leaves the default 0 degrees.
        if (AppConfig.CameraRotation == 0)
            Grabber.VideoProcessing_Rotation = VidGrab.TVideoRotation.rt_0_deg;
        else if (AppConfig.CameraRotation == 1)
            Grabber.VideoProcessing_Rotation = VidGrab.TVideoRotation.rt_90_deg;
        else if (AppConfig.CameraRotation == 2)
            Grabber.VideoProcessing_Rotation = VidGrab.TVideoRotation.rt_270_deg;

        RestartPreview();
    }

    /// <summary>
    /// Raised by the grabber on its own notification thread and not synchronized with the UI.
    /// isDrawingFrame marks a frame in progress so restartTimer_Tick can wait for it before
    /// reloading the layout and calibration it draws from.
    /// </summary>
    private void Grabber_OnFrameBitmap(object sender, VidGrabNoForm.TOnFrameBitmapEventArgs e)
    {
        // While a restart is pending, frames are skipped so nothing draws from a half-loaded
        // screen or calibration.
        if (isPreviewPaused) return;

        isDrawingFrame = true;

        VidGrab.TFrameBitmapInfo f = (VidGrab.TFrameBitmapInfo)Marshal.PtrToStructure(e.bitmapInfo, typeof(VidGrab.TFrameBitmapInfo));

        Graphics g = Graphics.FromHdcInternal(f.bitmapDC);

        if (Calibration.Enabled && !AppConfig.CalibrationHidden)
        {
            Calibration.DrawFrame(f.bitmapDataPtr, f.bitmapWidth, f.bitmapHeight, g);

            if (showCorners || isDragging)
            {
                g.DrawLine(Pens.Red, Calibration.Corners[0].X, Calibration.Corners[0].Y, Calibration.Corners[1].X, Calibration.Corners[1].Y);
                g.DrawLine(Pens.Red, Calibration.Corners[1].X, Calibration.Corners[1].Y, Calibration.Corners[2].X, Calibration.Corners[2].Y);
                g.DrawLine(Pens.Red, Calibration.Corners[2].X, Calibration.Corners[2].Y, Calibration.Corners[3].X, Calibration.Corners[3].Y);
                g.DrawLine(Pens.Red, Calibration.Corners[0].X, Calibration.Corners[0].Y, Calibration.Corners[3].X, Calibration.Corners[3].Y);
            }

            // While dragging, only the outline is drawn. The dots appear on the blink phase when
            // the mouse button is up.
            if (showCorners & !isDragging)
            {
                g.FillEllipse(Brushes.Red, Calibration.Corners[0].X - 5, Calibration.Corners[0].Y - 5, 10, 10);

                g.FillEllipse(Brushes.Red, Calibration.Corners[1].X - 5, Calibration.Corners[1].Y - 5, 10, 10);

                g.FillEllipse(Brushes.Red, Calibration.Corners[2].X - 5, Calibration.Corners[2].Y - 5, 10, 10);

                g.FillEllipse(Brushes.Red, Calibration.Corners[3].X - 5, Calibration.Corners[3].Y - 5, 10, 10);
            }
        }
        else if (AppConfig.ScreenImage != null)
        {
            // Without calibration, the layout image, when the folder holds one, covers the whole frame.
            g.DrawImage(AppConfig.ScreenImage, new Rectangle(0, 0, f.bitmapWidth, f.bitmapHeight));
        }

        g.Dispose();
        isDrawingFrame = false;
    }

    private void restartTimer_Tick(object sender, EventArgs e)
    {
        // Polls every 10 ms until no frame is being drawn, then runs once and stops itself.
        if (isDrawingFrame) return;

        restartTimer.Stop();

        LoadScreen();

        if (calibrationCheckBox.Checked) Calibration.Prepare();

        isPreviewPaused = false;

        Grabber.StartPreview();
    }

    private void blinkTimer_Tick(object sender, EventArgs e)
    {
        showCorners = !showCorners;
    }

    /// <summary>
    /// Every layout or calibration change goes through here. Pausing first and reloading on the
    /// timer keeps the reload from overlapping a frame draw.
    /// </summary>
    private void RestartPreview()
    {
        isPreviewPaused = true;

        restartTimer.Start();
    }

    private void nextButton_Click(object sender, EventArgs e)
    {
        screenIndex++;

        // Wraps past the last layout back to the first.
        if (screenIndex == screenFiles.Length) screenIndex = 0;

        RestartPreview();
    }

    private void previousButton_Click(object sender, EventArgs e)
    {
        screenIndex--;

        // Wraps before the first layout to the last.
        if (screenIndex == -1) screenIndex = screenFiles.Length - 1;

        RestartPreview();
    }

    private void CaptureForm_MouseDown(object sender, MouseEventArgs e)
    {
        if (Calibration.Enabled && hoverCornerIndex > -1)
        {
            dragStartCornerX = Calibration.Corners[hoverCornerIndex].X;

            dragStartCornerY = Calibration.Corners[hoverCornerIndex].Y;

            dragStartMouseX = e.X - Grabber.Left;

            dragStartMouseY = e.Y - Grabber.Top;

            isDragging = true;
        }
    }

    private void CaptureForm_MouseMove(object sender, MouseEventArgs e)
    {
        if (isDragging)
        {
            // Moves the corner by the mouse offset since the press, in grabber coordinates. For
            // example, a corner at X 100 pressed at 110 and dragged to 130 ends at 120. The result
            // is clamped to 0..Width-1, so with a width of 640 the largest X is 639.
            int x = dragStartCornerX + e.X - Grabber.Left - dragStartMouseX;

            if (x < 0) x = 0;

            if (x >= Grabber.Width) x = Grabber.Width - 1;

            int y = dragStartCornerY + e.Y - Grabber.Top - dragStartMouseY;

            if (y < 0) y = 0;

            if (y >= Grabber.Height) y = Grabber.Height - 1;

            Calibration.Corners[hoverCornerIndex].X = x;

            Calibration.Corners[hoverCornerIndex].Y = y;

            Text = baseTitle + StringTable.Get(-2080740959) + x + StringTable.Get(-2080740949) + y;
        }
        else
        {
            if (Calibration.Enabled)
            {
                for (int i = 0; i < 4; i++)
                {
                    // A corner is hit when the pointer is less than 5 px from it on both axes. The
                    // first corner in index order wins.
                    if (Math.Abs(e.X - Grabber.Left - Calibration.Corners[i].X) < 5 && Math.Abs(e.Y - Grabber.Top - Calibration.Corners[i].Y) < 5)
                    {
                        Text = baseTitle + StringTable.Get(-2080740959) + Calibration.Corners[i].X + StringTable.Get(-2080740949) + Calibration.Corners[i].Y;

                        hoverCornerIndex = i;

                        Grabber.Cursor = Cursors.SizeAll;

                        return;
                    }

                    // Reached only when none of the four corners matched, so the hover and cursor
                    // are cleared.
                    if (i == 3)
                    {
                        hoverCornerIndex = -1;

                        Grabber.Cursor = Cursors.Default;
                    }
                }
            }

            Text = baseTitle;
        }
    }

    private void CaptureForm_MouseUp(object sender, MouseEventArgs e)
    {
        if (isDragging)
        {
            isDragging = false;

            Calibration.Save();

            RestartPreview();
        }
    }

    private void browseButton_Click(object sender, EventArgs e)
    {
        ImagePickerDialog picker = new ImagePickerDialog(AppConfig.DialogOwner, false, AppConfig.ScreensFolder, true, false, false, true, false, false, false, true, false, 0);

        if (picker.IsConfirmed)
        {
            for (int i = 0; i < screenFiles.Length; i++)
            {
                // Matches by file name only, ignoring case. A picked file that is not in the
                // screens folder list changes nothing.
                if (Path.GetFileName(screenFiles[i]).ToLower() == Path.GetFileName(picker.SelectedFiles[0]).ToLower())
                {
                    screenIndex = i;

                    RestartPreview();

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Click is raised after the toggle's CheckedChanged has updated Calibration.Enabled, so the
    /// new state is what gets saved. The Checked assignment in LoadScreen raises only
    /// CheckedChanged, so loading never saves.
    /// </summary>
    private void calibrationCheckBox_Click(object sender, EventArgs e)
    {
        Calibration.Save();

        RestartPreview();
    }

    private void helpButton_Click(object sender, EventArgs e)
    {
        AppConfig.ShowHelp(9010);
    }

    /// <summary>
    /// The grabber is stopped before saving so no frame is drawn from the calibration while it is
    /// written.
    /// </summary>
    private void CaptureForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        Grabber.Stop();

        Calibration.Save();
    }

    private void calibrationCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        Calibration.Enabled = calibrationCheckBox.Checked;

        blinkTimer.Enabled = Calibration.Enabled;

        warningLabel.Visible = Calibration.Enabled && !AppConfig.CalibrationHidden;
    }

    private void closeButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(CaptureForm));
        Grabber = new VidGrab.VideoGrabber();
        helpButton = new Button();
        closeButton = new Button();
        nextButton = new Button();
        previousButton = new Button();
        calibrationCheckBox = new CheckBox();
        restartTimer = new Timer(components);
        blinkTimer = new Timer(components);
        screenLabel = new Label();
        browseButton = new Button();
        warningLabel = new Label();
        SuspendLayout();

        Grabber.AdjustOverlayAspectRatio = true;
        Grabber.AdjustPixelAspectRatio = true;
        Grabber.Aero = VidGrab.TAero.ae_Default;
        Grabber.AnalogVideoStandard = -1;
        Grabber.ApplicationPriority = VidGrab.TApplicationPriority.ap_default;
        Grabber.ASFAudioBitRate = -1;
        Grabber.ASFAudioChannels = -1;
        Grabber.ASFBufferWindow = -1;
        Grabber.ASFDeinterlaceMode = VidGrab.TASFDeinterlaceMode.adm_NotInterlaced;
        Grabber.ASFDirectStreamingKeepClientsConnected = false;
        Grabber.ASFFixedFrameRate = true;
        Grabber.ASFMediaServerPublishingPoint = string.Empty;
        Grabber.ASFMediaServerRemovePublishingPointAfterDisconnect = false;
        Grabber.ASFMediaServerTemplatePublishingPoint = string.Empty;
        Grabber.ASFNetworkMaxUsers = 5;
        Grabber.ASFNetworkPort = 0;
        Grabber.ASFProfile = -1;
        Grabber.ASFProfileFromCustomFile = string.Empty;
        Grabber.ASFProfileVersion = VidGrab.TASFProfileVersion.apv_ProfileVersion_8;
        Grabber.ASFVideoBitRate = -1;
        Grabber.ASFVideoFrameRate = 0D;
        Grabber.ASFVideoHeight = -1;
        Grabber.ASFVideoMaxKeyFrameSpacing = -1;
        Grabber.ASFVideoQuality = -1;
        Grabber.ASFVideoWidth = -1;
        Grabber.AspectRatioToUse = -1D;
        Grabber.AssociateAudioAndVideoDevices = false;
        Grabber.AudioBalance = 0;
        Grabber.AudioChannelRenderMode = VidGrab.TAudioChannelRenderMode.acrm_Normal;
        Grabber.AudioCompressor = 0;
        Grabber.AudioDevice = -1;
        Grabber.AudioDeviceRendering = false;
        Grabber.AudioFormat = VidGrab.TAudioFormat.af_default;
        Grabber.AudioInput = -1;
        Grabber.AudioInputBalance = 0;
        Grabber.AudioInputLevel = 65535;
        Grabber.AudioInputMono = false;
        Grabber.AudioPeakEvent = false;
        Grabber.AudioRecording = false;
        Grabber.AudioRenderer = -1;
        Grabber.AudioSource = VidGrab.TAudioSource.as_Default;
        Grabber.AudioStreamNumber = -1;
        Grabber.AudioSyncAdjustment = 0;
        Grabber.AudioSyncAdjustmentEnabled = false;
        Grabber.AudioVolume = 32767;
        Grabber.AutoConnectRelatedPins = true;
        Grabber.AutoFileName = VidGrab.TAutoFileName.fn_Sequential;
        Grabber.AutoFileNameDateTimeFormat = StringTable.Get(-2080763462);
        Grabber.AutoFileNameMinDigits = 6;
        Grabber.AutoFilePrefix = StringTable.Get(-2080763502);
        Grabber.AutoFileSuffix = string.Empty;
        Grabber.AutoRefreshPreview = false;
        Grabber.AutoStartPlayer = true;
        Grabber.AVIDurationUpdated = true;
        Grabber.AVIFormatOpenDML = true;
        Grabber.AVIFormatOpenDMLCompatibilityIndex = true;
        Grabber.BackColor = Color.DarkGray;
        Grabber.BackgroundColor = 0;
        Grabber.BufferCount = -1;
        Grabber.BurstCount = 3;
        Grabber.BurstInterval = 0;
        Grabber.BurstMode = false;
        Grabber.BurstType = VidGrab.TFrameCaptureDest.fc_TBitmap;
        Grabber.BusyCursor = VidGrab.TCursors.cr_HourGlass;
        Grabber.CameraControlSettings = true;
        Grabber.CaptureFileExt = string.Empty;
        Grabber.ColorKey = 1048592;
        Grabber.ColorKeyEnabled = false;
        Grabber.CompressionMode = VidGrab.TCompressionMode.cm_NoCompression;
        Grabber.CompressionType = VidGrab.TCompressionType.ct_Video;
        Grabber.Cropping_Enabled = false;
        Grabber.Cropping_Height = 120;
        Grabber.Cropping_Outbounds = true;
        Grabber.Cropping_Width = 160;
        Grabber.Cropping_X = 0;
        Grabber.Cropping_Y = 0;
        Grabber.Cropping_Zoom = 1D;
        Grabber.Display_Active = true;
        Grabber.Display_AlphaBlendEnabled = false;
        Grabber.Display_AlphaBlendValue = 180;
        Grabber.Display_AspectRatio = VidGrab.TAspectRatio.ar_Box;
        Grabber.Display_AutoSize = false;
        Grabber.Display_Embedded = true;
        Grabber.Display_FullScreen = false;
        Grabber.Display_Height = 240;
        Grabber.Display_Left = 10;
        Grabber.Display_Monitor = 0;
        Grabber.Display_MouseMovesWindow = true;
        Grabber.Display_PanScanRatio = 50;
        Grabber.Display_StayOnTop = false;
        Grabber.Display_Top = 10;
        Grabber.Display_TransparentColorEnabled = false;
        Grabber.Display_TransparentColorValue = 255;
        Grabber.Display_VideoPortEnabled = true;
        Grabber.Display_Visible = true;
        Grabber.Display_Width = 320;
        Grabber.DoubleBuffered = false;
        Grabber.DroppedFramesPollingInterval = -1;
        Grabber.DualDisplay_Active = false;
        Grabber.DualDisplay_AlphaBlendEnabled = false;
        Grabber.DualDisplay_AlphaBlendValue = 180;
        Grabber.DualDisplay_AspectRatio = VidGrab.TAspectRatio.ar_Box;
        Grabber.DualDisplay_AutoSize = false;
        Grabber.DualDisplay_Embedded = false;
        Grabber.DualDisplay_FullScreen = false;
        Grabber.DualDisplay_Height = 240;
        Grabber.DualDisplay_Left = 20;
        Grabber.DualDisplay_Monitor = 0;
        Grabber.DualDisplay_MouseMovesWindow = true;
        Grabber.DualDisplay_PanScanRatio = 50;
        Grabber.DualDisplay_StayOnTop = false;
        Grabber.DualDisplay_Top = 400;
        Grabber.DualDisplay_TransparentColorEnabled = false;
        Grabber.DualDisplay_TransparentColorValue = 255;
        Grabber.DualDisplay_VideoPortEnabled = false;
        Grabber.DualDisplay_Visible = true;
        Grabber.DualDisplay_Width = 320;
        Grabber.DVDateTimeEnabled = true;
        Grabber.DVDiscontinuityMinimumInterval = 3;
        Grabber.DVDTitle = 0;
        Grabber.DVEncoder_VideoFormat = VidGrab.TDVVideoFormat.dvf_DVSD;
        Grabber.DVEncoder_VideoResolution = VidGrab.TDVSize.dv_Full;
        Grabber.DVEncoder_VideoStandard = VidGrab.TDVVideoStandard.dvs_Default;
        Grabber.DVRecordingInNativeFormatSeparatesStreams = false;
        Grabber.DVReduceFrameRate = false;
        Grabber.DVRgb219 = false;
        Grabber.DVTimeCodeEnabled = true;
        Grabber.Enabled = false;
        Grabber.EventNotificationSynchrone = true;
        Grabber.ExtraDLLPath = string.Empty;
        Grabber.FixFlickerOrBlackCapture = false;
        Grabber.FrameCaptureHeight = -1;
        Grabber.FrameCaptureWidth = -1;
        Grabber.FrameCaptureWithoutOverlay = false;
        Grabber.FrameCaptureZoomSize = 100;
        Grabber.FrameGrabber = VidGrab.TFrameGrabber.fg_BothStreams;
        Grabber.FrameGrabberRGBFormat = VidGrab.TFrameGrabberRGBFormat.fgf_Default;
        Grabber.FrameNumberStartsFromZero = false;
        Grabber.FrameRate = 0D;
        Grabber.FrameRateDivider = 0;
        Grabber.HoldRecording = false;
        Grabber.ImageOverlay_AlphaBlend = false;
        Grabber.ImageOverlay_AlphaBlendValue = 180;
        Grabber.ImageOverlay_ChromaKey = false;
        Grabber.ImageOverlay_ChromaKeyLeewayPercent = 25;
        Grabber.ImageOverlay_ChromaKeyRGBColor = 0;
        Grabber.ImageOverlay_Height = -1;
        Grabber.ImageOverlay_LeftLocation = 10;
        Grabber.ImageOverlay_RotationAngle = 0D;
        Grabber.ImageOverlay_StretchToVideoSize = false;
        Grabber.ImageOverlay_TargetDisplay = -1;
        Grabber.ImageOverlay_TopLocation = 10;
        Grabber.ImageOverlay_Transparent = false;
        Grabber.ImageOverlay_TransparentColorValue = 0;
        Grabber.ImageOverlay_UseTransparentColor = false;
        Grabber.ImageOverlay_VideoAlignment = VidGrab.TVideoAlignment.oa_LeftTop;
        Grabber.ImageOverlay_Width = -1;
        Grabber.ImageOverlayEnabled = false;
        Grabber.ImageOverlaySelector = 0;
        Grabber.IPCameraURL = string.Empty;
        Grabber.JPEGPerformance = VidGrab.TJPEGPerformance.jpBestQuality;
        Grabber.JPEGProgressiveDisplay = false;
        Grabber.JPEGQuality = 100;
        Grabber.LicenseString = StringTable.Get(-2080763493);
        Grabber.Location = new Point(112, 7);
        Grabber.LogoDisplayed = false;
        Grabber.LogoLayout = VidGrab.TLogoLayout.lg_Stretched;
        Grabber.Margin = new Padding(4);
        Grabber.MixAudioSamples_CurrentSourceLevel = 100;
        Grabber.MixAudioSamples_ExternalSourceLevel = 100;
        Grabber.Mixer_MosaicColumns = 1;
        Grabber.Mixer_MosaicLines = 1;
        Grabber.MotionDetector_CompareBlue = true;
        Grabber.MotionDetector_CompareGreen = true;
        Grabber.MotionDetector_CompareRed = true;
        Grabber.MotionDetector_Enabled = false;
        Grabber.MotionDetector_GreyScale = false;
        Grabber.MotionDetector_Grid = StringTable.Get(-2080763515);
        Grabber.MotionDetector_MaxDetectionsPerSecond = 0D;
        Grabber.MotionDetector_ReduceCPULoad = 1;
        Grabber.MotionDetector_ReduceVideoNoise = false;
        Grabber.MotionDetector_Triggered = false;
        Grabber.MouseWheelEventEnabled = true;
        Grabber.MpegStreamType = VidGrab.TMpegStreamType.mpst_Default;
        Grabber.MultiplexedInputEmulation = true;
        Grabber.MultiplexedRole = VidGrab.TMultiplexedRole.mr_NotMultiplexed;
        Grabber.MultiplexedStabilizationDelay = 100;
        Grabber.MultiplexedSwitchDelay = 0;
        Grabber.Multiplexer = -1;
        Grabber.MuteAudioRendering = false;
        Grabber.Name = StringTable.Get(-2080763821);
        Grabber.NetworkStreaming = VidGrab.TNetworkStreaming.ns_Disabled;
        Grabber.NetworkStreamingType = VidGrab.TNetworkStreamingType.nst_AudioVideoStreaming;
        Grabber.NormalCursor = VidGrab.TCursors.cr_Default;
        Grabber.NotificationMethod = VidGrab.TNotificationMethod.nm_Thread;
        Grabber.NotificationPriority = VidGrab.TThreadPriority.tpNormal;
        Grabber.NotificationSleepTime = -1;
        Grabber.OnFrameBitmapEventSynchrone = false;
        Grabber.OpenURLAsync = true;
        Grabber.OverlayAfterTransform = false;
        Grabber.OwnerObject = null;
        Grabber.PlayerAudioRendering = true;
        Grabber.PlayerDuration = 1L;
        Grabber.PlayerDVSize = VidGrab.TDVSize.dv_Full;
        Grabber.PlayerFastSeekSpeedRatio = 4;
        Grabber.PlayerFileName = string.Empty;
        Grabber.PlayerForcedCodec = string.Empty;
        Grabber.PlayerFramePosition = 1L;
        Grabber.PlayerRefreshPausedDisplay = false;
        Grabber.PlayerRefreshPausedDisplayFrameRate = 0D;
        Grabber.PlayerSpeedRatio = 1D;
        Grabber.PlayerTimePosition = 0L;
        Grabber.PlayerTrackBarSynchrone = false;
        Grabber.PlaylistIndex = 0;
        Grabber.PreallocCapFileCopiedAfterRecording = true;
        Grabber.PreallocCapFileEnabled = false;
        Grabber.PreallocCapFileName = string.Empty;
        Grabber.PreallocCapFileSizeInMB = 100;
        Grabber.PreviewZoomSize = 100;
        Grabber.QuickDeviceInitialization = false;
        Grabber.RawAudioSampleCapture = false;
        Grabber.RawCaptureAsyncEvent = true;
        Grabber.RawSampleCaptureLocation = VidGrab.TRawSampleCaptureLocation.rl_SourceFormat;
        Grabber.RawVideoSampleCapture = false;
        Grabber.RecordingAudioBitRate = -1;
        Grabber.RecordingBacktimedFramesCount = 0;
        Grabber.RecordingCanPause = false;
        Grabber.RecordingFileName = string.Empty;
        Grabber.RecordingInNativeFormat = true;
        Grabber.RecordingMethod = VidGrab.TRecordingMethod.rm_AVI;
        Grabber.RecordingOnMotion_Enabled = false;
        Grabber.RecordingOnMotion_MotionThreshold = 0D;
        Grabber.RecordingOnMotion_NoMotionPauseDelayMs = 5000;
        Grabber.RecordingPauseCreatesNewFile = false;
        Grabber.RecordingSize = VidGrab.TRecordingSize.rs_Default;
        Grabber.RecordingTimer = VidGrab.TRecordingTimer.rt_Disabled;
        Grabber.RecordingTimerInterval = 0;
        Grabber.RecordingVideoBitRate = -1;
        Grabber.Reencoding_IncludeAudioStream = true;
        Grabber.Reencoding_IncludeVideoStream = true;
        Grabber.Reencoding_Method = VidGrab.TRecordingMethod.rm_ASF;
        Grabber.Reencoding_NewVideoClip = string.Empty;
        Grabber.Reencoding_SourceVideoClip = string.Empty;
        Grabber.Reencoding_StartFrame = -1L;
        Grabber.Reencoding_StartTime = -1L;
        Grabber.Reencoding_StopFrame = -1L;
        Grabber.Reencoding_StopTime = -1L;
        Grabber.Reencoding_UseAudioCompressor = false;
        Grabber.Reencoding_UseFrameGrabber = true;
        Grabber.Reencoding_UseVideoCompressor = false;
        Grabber.Reencoding_WMVOutput = false;
        Grabber.ScreenRecordingLayeredWindows = false;
        Grabber.ScreenRecordingMonitor = 0;
        Grabber.ScreenRecordingNonVisibleWindows = false;
        Grabber.ScreenRecordingThroughClipboard = false;
        Grabber.ScreenRecordingWithCursor = true;
        Grabber.SendToDV_DeviceIndex = -1;
        Grabber.Size = new Size(640, 480);
        Grabber.SpeakerBalance = 0;
        Grabber.SpeakerControl = false;
        Grabber.SpeakerVolume = 65535;
        Grabber.StoragePath = string.Empty;
        Grabber.StoreDeviceSettingsInRegistry = true;
        Grabber.SyncCommands = true;
        Grabber.SynchronizationRole = VidGrab.TSynchronizationRole.sr_Master;
        Grabber.Synchronized = false;
        Grabber.SyncPreview = VidGrab.TSyncPreview.sp_Auto;
        Grabber.TabIndex = 149;
        Grabber.TextOverlay_Align = VidGrab.TTextOverlayAlign.tf_Left;
        Grabber.TextOverlay_AlphaBlend = false;
        Grabber.TextOverlay_AlphaBlendValue = 180;
        Grabber.TextOverlay_BkColor = 16777215;
        Grabber.TextOverlay_Enabled = false;
        Grabber.TextOverlay_FontColor = 16776960;
        Grabber.TextOverlay_FontSize = 12;
        Grabber.TextOverlay_GradientColor = 8388608;
        Grabber.TextOverlay_GradientMode = VidGrab.TTextOverlayGradientMode.gm_Disabled;
        Grabber.TextOverlay_HighResFont = true;
        Grabber.TextOverlay_Left = 0;
        Grabber.TextOverlay_Orientation = VidGrab.TTextOrientation.to_Horizontal;
        Grabber.TextOverlay_Right = -1;
        Grabber.TextOverlay_Scrolling = false;
        Grabber.TextOverlay_ScrollingSpeed = 1;
        Grabber.TextOverlay_Selector = 0;
        Grabber.TextOverlay_Shadow = true;
        Grabber.TextOverlay_ShadowColor = 0;
        Grabber.TextOverlay_ShadowDirection = VidGrab.TCardinalDirection.cd_NorthWest;
        Grabber.TextOverlay_String = resources.GetString(StringTable.Get(-2080763810));
        Grabber.TextOverlay_TargetDisplay = -1;
        Grabber.TextOverlay_Top = 0;
        Grabber.TextOverlay_Transparent = true;
        Grabber.TextOverlay_VideoAlignment = VidGrab.TVideoAlignment.oa_LeftTop;
        Grabber.ThirdPartyDeinterlacer = string.Empty;
        Grabber.TranslateMouseCoordinates = true;
        Grabber.TunerFrequency = -1;
        Grabber.TunerMode = VidGrab.TTunerMode.tm_TVTuner;
        Grabber.TVChannel = 0;
        Grabber.TVCountryCode = 0;
        Grabber.TVTunerInputType = VidGrab.TTunerInputType.TunerInputCable;
        Grabber.TVUseFrequencyOverrides = false;
        Grabber.UseClock = true;
        Grabber.VCRHorizontalLocking = false;
        Grabber.Version = StringTable.Get(-2080763844);
        Grabber.VideoCompression_DataRate = -1;
        Grabber.VideoCompression_KeyFrameRate = 15;
        Grabber.VideoCompression_PFramesPerKeyFrame = 0;
        Grabber.VideoCompression_Quality = 1D;
        Grabber.VideoCompression_WindowSize = -1;
        Grabber.VideoCompressor = 0;
        Grabber.VideoControlSettings = true;
        Grabber.VideoCursor = VidGrab.TCursors.cr_Default;
        Grabber.VideoDelay = 0L;
        Grabber.VideoDevice = -1;
        Grabber.VideoFormat = -1;
        Grabber.VideoFromImages_BitmapsSortedBy = VidGrab.TFileSort.fs_TimeAsc;
        Grabber.VideoFromImages_RepeatIndefinitely = false;
        Grabber.VideoFromImages_SourceDirectory = StringTable.Get(-2080763651);
        Grabber.VideoFromImages_TemporaryFile = StringTable.Get(-2080763705);
        Grabber.VideoInput = -1;
        Grabber.VideoProcessing_Brightness = 0;
        Grabber.VideoProcessing_Contrast = 0;
        Grabber.VideoProcessing_Deinterlacing = VidGrab.TVideoDeinterlacing.di_Disabled;
        Grabber.VideoProcessing_FlipHorizontal = false;
        Grabber.VideoProcessing_FlipVertical = false;
        Grabber.VideoProcessing_GrayScale = false;
        Grabber.VideoProcessing_Hue = 0;
        Grabber.VideoProcessing_InvertColors = false;
        Grabber.VideoProcessing_Pixellization = 1;
        Grabber.VideoProcessing_Rotation = VidGrab.TVideoRotation.rt_0_deg;
        Grabber.VideoProcessing_RotationCustomAngle = 45.5D;
        Grabber.VideoProcessing_Saturation = 0;
        Grabber.VideoQualitySettings = true;
        Grabber.VideoRenderer = VidGrab.TVideoRenderer.vr_AutoSelect;
        Grabber.VideoRendererExternal = VidGrab.TVideoRendererExternal.vre_None;
        Grabber.VideoRendererExternalIndex = -1;
        Grabber.VideoRendererPriority = VidGrab.TVideoRendererPriority.vrp_Auto;
        Grabber.VideoSize = -1;
        Grabber.VideoSource = VidGrab.TVideoSource.vs_VideoCaptureDevice;
        Grabber.VideoSource_FileOrURL = string.Empty;
        Grabber.VideoSource_FileOrURL_StartTime = -1L;
        Grabber.VideoSource_FileOrURL_StopTime = -1L;
        Grabber.VideoStreamNumber = -1;
        Grabber.VideoSubtype = -1;
        Grabber.VideoVisibleWhenStopped = false;
        Grabber.VirtualAudioStreamControl = -1;
        Grabber.VirtualVideoStreamControl = -1;
        Grabber.VuMeter = VidGrab.TVuMeter.vu_Disabled;
        Grabber.WebcamStillCaptureButton = VidGrab.TWebcamStillCaptureButton.wb_Disabled;
        Grabber.ZoomCoeff = 1000;
        Grabber.ZoomXCenter = 0;
        Grabber.ZoomYCenter = 0;
        Grabber.OnFrameBitmap += new VidGrab.OnFrameBitmapEventHandler(Grabber_OnFrameBitmap);

        helpButton.BackColor = Color.FromArgb(33, 33, 33);
        helpButton.Cursor = Cursors.Default;
        helpButton.FlatStyle = FlatStyle.Flat;
        helpButton.ForeColor = Color.White;
        helpButton.Location = new Point(20, 301);
        helpButton.Name = StringTable.Get(-2080740971);
        helpButton.Size = new Size(70, 30);
        helpButton.TabIndex = 151;
        helpButton.Tag = StringTable.Get(-2080725219);
        helpButton.UseVisualStyleBackColor = false;
        helpButton.Click += new EventHandler(helpButton_Click);

        closeButton.BackColor = Color.FromArgb(33, 33, 33);
        closeButton.Cursor = Cursors.Default;
        closeButton.FlatStyle = FlatStyle.Flat;
        closeButton.ForeColor = Color.White;
        closeButton.Location = new Point(20, 370);
        closeButton.Name = StringTable.Get(-2080723730);
        closeButton.Size = new Size(70, 30);
        closeButton.TabIndex = 152;
        closeButton.Tag = StringTable.Get(-2080723494);
        closeButton.UseVisualStyleBackColor = false;
        closeButton.Click += new EventHandler(closeButton_Click);

        nextButton.BackColor = Color.FromArgb(33, 33, 33);
        nextButton.Cursor = Cursors.Default;
        nextButton.FlatStyle = FlatStyle.Flat;
        nextButton.Font = new Font(StringTable.Get(-2080723516), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        nextButton.ForeColor = Color.White;
        nextButton.Location = new Point(41, 107);
        nextButton.Name = StringTable.Get(-2080723476);
        nextButton.Size = new Size(30, 30);
        nextButton.TabIndex = 153;
        nextButton.Text = StringTable.Get(-2080740988);
        nextButton.UseVisualStyleBackColor = false;
        nextButton.Click += new EventHandler(nextButton_Click);

        previousButton.BackColor = Color.FromArgb(33, 33, 33);
        previousButton.Cursor = Cursors.Default;
        previousButton.FlatStyle = FlatStyle.Flat;
        previousButton.Font = new Font(StringTable.Get(-2080723516), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        previousButton.ForeColor = Color.White;
        previousButton.Location = new Point(7, 107);
        previousButton.Name = StringTable.Get(-2080723562);
        previousButton.Size = new Size(30, 30);
        previousButton.TabIndex = 154;
        previousButton.Text = StringTable.Get(-2080740980);
        previousButton.UseVisualStyleBackColor = false;
        previousButton.Click += new EventHandler(previousButton_Click);

        calibrationCheckBox.BackColor = Color.FromArgb(26, 26, 26);
        calibrationCheckBox.Font = new Font(StringTable.Get(-2080723516), 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        calibrationCheckBox.ForeColor = Color.White;
        calibrationCheckBox.Location = new Point(7, 155);
        calibrationCheckBox.Name = StringTable.Get(-2080741260);
        calibrationCheckBox.Size = new Size(98, 39);
        calibrationCheckBox.TabIndex = 155;
        calibrationCheckBox.Tag = StringTable.Get(-2080741278);
        calibrationCheckBox.Text = StringTable.Get(-2080741267);
        calibrationCheckBox.UseVisualStyleBackColor = false;
        calibrationCheckBox.CheckedChanged += new EventHandler(calibrationCheckBox_CheckedChanged);
        calibrationCheckBox.Click += new EventHandler(calibrationCheckBox_Click);

        restartTimer.Interval = 10;
        restartTimer.Tick += new EventHandler(restartTimer_Tick);

        blinkTimer.Interval = 500;
        blinkTimer.Tick += new EventHandler(blinkTimer_Tick);

        screenLabel.ForeColor = Color.White;
        screenLabel.Location = new Point(4, 75);
        screenLabel.Name = StringTable.Get(-2080762196);
        screenLabel.Size = new Size(101, 29);
        screenLabel.TabIndex = 157;
        screenLabel.Tag = StringTable.Get(-2080741312);
        screenLabel.Text = StringTable.Get(-2080741301);
        screenLabel.TextAlign = ContentAlignment.BottomLeft;

        browseButton.BackColor = Color.FromArgb(33, 33, 33);
        browseButton.Cursor = Cursors.Default;
        browseButton.FlatStyle = FlatStyle.Flat;
        browseButton.Font = new Font(StringTable.Get(-2080723516), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        browseButton.ForeColor = Color.White;
        browseButton.Location = new Point(75, 107);
        browseButton.Name = StringTable.Get(-2080723832);
        browseButton.Size = new Size(30, 30);
        browseButton.TabIndex = 158;
        browseButton.Text = StringTable.Get(-2080722376);
        browseButton.UseVisualStyleBackColor = false;
        browseButton.Click += new EventHandler(browseButton_Click);

        warningLabel.BackColor = Color.Red;
        warningLabel.ForeColor = Color.White;
        warningLabel.Location = new Point(7, 197);
        warningLabel.Name = StringTable.Get(-2080723521);
        warningLabel.Size = new Size(98, 83);
        warningLabel.TabIndex = 159;
        warningLabel.Tag = StringTable.Get(-2080741344);
        warningLabel.TextAlign = ContentAlignment.MiddleCenter;
        warningLabel.Visible = false;

        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.FromArgb(26, 26, 26);
        ClientSize = new Size(758, 493);
        Controls.Add(warningLabel);
        Controls.Add(browseButton);
        Controls.Add(screenLabel);
        Controls.Add(calibrationCheckBox);
        Controls.Add(previousButton);
        Controls.Add(nextButton);
        Controls.Add(closeButton);
        Controls.Add(helpButton);
        Controls.Add(Grabber);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.Get(-2080741333);
        SizeGripStyle = SizeGripStyle.Hide;
        StartPosition = FormStartPosition.CenterScreen;
        Tag = StringTable.Get(-2080741278);
        FormClosing += new FormClosingEventHandler(CaptureForm_FormClosing);
        Load += new EventHandler(CaptureForm_Load);
        MouseDown += new MouseEventHandler(CaptureForm_MouseDown);
        MouseMove += new MouseEventHandler(CaptureForm_MouseMove);
        MouseUp += new MouseEventHandler(CaptureForm_MouseUp);
        ResumeLayout(false);
    }
}
