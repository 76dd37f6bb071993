/*
 * Plays one media file in a window, using either the VideoGrabber player or the Windows Media
 * Player control. AppConfig.UseGrabberPlayer chooses which one, and the load, resize, close and
 * dispose steps all branch on that flag. MediaFilePath must be set before the form loads.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AxWMPLib;
using VidGrab;

public sealed class VideoPlayerForm : Form
{
	/// <summary>
	/// These static fields are shared by all instances and updated every second by positionTimer.
	/// Each new window opens where the last one stood.
	/// </summary>
	public static int savedLeft;

	public static int savedTop;

	public string MediaFilePath;

	private IContainer components;

	private Timer positionTimer;

	private AxWindowsMediaPlayer mediaPlayer;

	public VideoGrabber grabber;

	private Button closeButton;

	public VideoPlayerForm()
	{
		InitializeComponent();
		LocalizationHelper.TranslateControlTree(this);
	}

	public void LoadMedia()
	{
		FileInfo fileInfo = new FileInfo(MediaFilePath);
		// The size is in decimal megabytes: 2,500,000 bytes gives 2.5 before formatting.
		base.Text = LocalizationHelper.GetString(7021) + StringTable.Get(-2080723596) + MediaFilePath + StringTable.Get(-2080766605) + LocalizationHelper.GetString(7022) + StringTable.Get(-2080723596) + (Convert.ToDouble(fileInfo.Length) / 1000000.0).ToString(StringTable.Get(-2080641473)) + StringTable.Get(-2080641494);
		if (AppConfig.UseGrabberPlayer)
		{
			grabber.PlayerFileName = MediaFilePath;
			grabber.AutoStartPlayer = true;
			grabber.OpenPlayer();
		}
		else
		{
			mediaPlayer.URL = MediaFilePath;
		}
	}

	public void CloseMedia()
	{
		positionTimer.Stop();
		// This branches on the same flag as LoadMedia, so the player that was opened is the one
		// closed.
		if (AppConfig.UseGrabberPlayer)
		{
			grabber.ClosePlayer();
			return;
		}
		mediaPlayer.close();
		mediaPlayer.URL = string.Empty;
	}

	private void VideoPlayerForm_Load(object sender, EventArgs e)
	{
		if (AppConfig.UseGrabberPlayer)
		{
			grabber.SetDisplayAspectRatio(0, TAspectRatio.ar_Box);
			grabber.Visible = true;
			mediaPlayer.Visible = false;
		}
		else
		{
			grabber.Visible = false;
			mediaPlayer.Visible = true;
			mediaPlayer.settings.setMode(StringTable.Get(-2080641516), enableMode: true);
			mediaPlayer.stretchToFit = true;
		}
		// The saved position is restored before playback starts.
		Left = savedLeft;
		Top = savedTop;
		LoadMedia();
	}

	private void positionTimer_Tick(object sender, EventArgs e)
	{
		savedLeft = Left;
		savedTop = Top;
	}

	private void VideoPlayerForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		CloseMedia();
		if (AppConfig.UseGrabberPlayer)
		{
			grabber.Dispose();
		}
	}

	private void VideoPlayerForm_Resize(object sender, EventArgs e)
	{
		if (AppConfig.UseGrabberPlayer)
		{
			grabber.Left = 0;
			grabber.Top = 0;
			grabber.Width = base.Width;
			// This sizes from the outer form Width and Height, not ClientSize, minus 35 pixels.
			grabber.Height = base.Height - 35;
		}
		else
		{
			mediaPlayer.Left = 0;
			mediaPlayer.Top = 0;
			mediaPlayer.Width = base.Width;
			mediaPlayer.Height = base.Height - 35;
		}
		// Centres the button along the top edge. A 400-wide form and a 103-wide button give x =
		// 148.
		closeButton.Location = new System.Drawing.Point((base.Width - closeButton.Width) / 2, 0);
	}

	private void closeButton_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void grabber_OnPlayerEndOfStream(object sender, EventArgs e)
	{
		// Restarting at end of stream makes grabber playback loop.
		grabber.RunPlayer();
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
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(VideoPlayerForm));
		positionTimer = new Timer(components);
		mediaPlayer = new AxWindowsMediaPlayer();
		grabber = new VideoGrabber();
		closeButton = new Button();
		((ISupportInitialize)mediaPlayer).BeginInit();
		SuspendLayout();
		positionTimer.Enabled = true;
		positionTimer.Interval = 1000;
		positionTimer.Tick += positionTimer_Tick;
		mediaPlayer.Enabled = true;
		mediaPlayer.Location = new System.Drawing.Point(53, 46);
		mediaPlayer.Name = StringTable.Get(-2080641505);
		mediaPlayer.OcxState = (AxHost.State)componentResourceManager.GetObject(StringTable.Get(-2080641524));
		mediaPlayer.Size = new System.Drawing.Size(110, 80);
		mediaPlayer.TabIndex = 35;
		mediaPlayer.TabStop = false;
		grabber.AdjustOverlayAspectRatio = true;
		grabber.AdjustPixelAspectRatio = true;
		grabber.Aero = TAero.ae_Default;
		grabber.AnalogVideoStandard = -1;
		grabber.ApplicationPriority = TApplicationPriority.ap_default;
		grabber.ASFAudioBitRate = -1;
		grabber.ASFAudioChannels = -1;
		grabber.ASFBufferWindow = -1;
		grabber.ASFDeinterlaceMode = TASFDeinterlaceMode.adm_NotInterlaced;
		grabber.ASFDirectStreamingKeepClientsConnected = false;
		grabber.ASFFixedFrameRate = true;
		grabber.ASFMediaServerPublishingPoint = string.Empty;
		grabber.ASFMediaServerRemovePublishingPointAfterDisconnect = false;
		grabber.ASFMediaServerTemplatePublishingPoint = string.Empty;
		grabber.ASFNetworkMaxUsers = 5;
		grabber.ASFNetworkPort = 0;
		grabber.ASFProfile = -1;
		grabber.ASFProfileFromCustomFile = string.Empty;
		grabber.ASFProfileVersion = TASFProfileVersion.apv_ProfileVersion_8;
		grabber.ASFVideoBitRate = -1;
		grabber.ASFVideoFrameRate = 0.0;
		grabber.ASFVideoHeight = -1;
		grabber.ASFVideoMaxKeyFrameSpacing = -1;
		grabber.ASFVideoQuality = -1;
		grabber.ASFVideoWidth = -1;
		grabber.AspectRatioToUse = -1.0;
		grabber.AssociateAudioAndVideoDevices = false;
		grabber.AudioBalance = 0;
		grabber.AudioChannelRenderMode = TAudioChannelRenderMode.avrm_Normal;
		grabber.AudioCompressor = 0;
		grabber.AudioDevice = -1;
		grabber.AudioDeviceRendering = false;
		grabber.AudioFormat = TAudioFormat.af_default;
		grabber.AudioInput = -1;
		grabber.AudioInputBalance = 0;
		grabber.AudioInputLevel = 65535;
		grabber.AudioInputMono = false;
		grabber.AudioPeakEvent = false;
		grabber.AudioRecording = false;
		grabber.AudioRenderer = -1;
		grabber.AudioSource = TAudioSource.as_Default;
		grabber.AudioStreamNumber = -1;
		grabber.AudioSyncAdjustment = 0;
		grabber.AudioSyncAdjustmentEnabled = false;
		grabber.AudioVolume = 32767;
		grabber.AutoConnectRelatedPins = true;
		grabber.AutoFileName = TAutoFileName.fn_Sequential;
		grabber.AutoFileNameDateTimeFormat = StringTable.Get(-2080763462);
		grabber.AutoFileNameMinDigits = 6;
		grabber.AutoFilePrefix = StringTable.Get(-2080763502);
		grabber.AutoFileSuffix = string.Empty;
		grabber.AutoRefreshPreview = false;
		grabber.AutoStartPlayer = true;
		grabber.AVIDurationUpdated = true;
		grabber.AVIFormatOpenDML = true;
		grabber.AVIFormatOpenDMLCompatibilityIndex = true;
		grabber.BackColor = System.Drawing.Color.DarkGray;
		grabber.BackgroundColor = 0;
		grabber.BufferCount = -1;
		grabber.BurstCount = 3;
		grabber.BurstInterval = 0;
		grabber.BurstMode = false;
		grabber.BurstType = TFrameCaptureDest.fc_TBitmap;
		grabber.BusyCursor = TCursors.cr_HourGlass;
		grabber.CameraControlSettings = true;
		grabber.CaptureFileExt = string.Empty;
		grabber.ColorKey = 1048592;
		grabber.ColorKeyEnabled = false;
		grabber.CompressionMode = TCompressionMode.cm_NoCompression;
		grabber.CompressionType = TCompressionType.ct_Video;
		grabber.Cropping_Enabled = false;
		grabber.Cropping_Height = 120;
		grabber.Cropping_Outbounds = true;
		grabber.Cropping_Width = 160;
		grabber.Cropping_X = 0;
		grabber.Cropping_Y = 0;
		grabber.Cropping_Zoom = 1.0;
		grabber.Display_Active = true;
		grabber.Display_AlphaBlendEnabled = false;
		grabber.Display_AlphaBlendValue = 180;
		grabber.Display_AspectRatio = TAspectRatio.ar_Stretch;
		grabber.Display_AutoSize = false;
		grabber.Display_Embedded = true;
		grabber.Display_FullScreen = false;
		grabber.Display_Height = 240;
		grabber.Display_Left = 10;
		grabber.Display_Monitor = 0;
		grabber.Display_MouseMovesWindow = true;
		grabber.Display_PanScanRatio = 50;
		grabber.Display_StayOnTop = false;
		grabber.Display_Top = 10;
		grabber.Display_TransparentColorEnabled = false;
		grabber.Display_TransparentColorValue = 255;
		grabber.Display_VideoPortEnabled = true;
		grabber.Display_Visible = true;
		grabber.Display_Width = 320;
		grabber.DoubleBuffered = false;
		grabber.DroppedFramesPollingInterval = -1;
		grabber.DualDisplay_Active = false;
		grabber.DualDisplay_AlphaBlendEnabled = false;
		grabber.DualDisplay_AlphaBlendValue = 180;
		grabber.DualDisplay_AspectRatio = TAspectRatio.ar_Stretch;
		grabber.DualDisplay_AutoSize = false;
		grabber.DualDisplay_Embedded = false;
		grabber.DualDisplay_FullScreen = false;
		grabber.DualDisplay_Height = 240;
		grabber.DualDisplay_Left = 20;
		grabber.DualDisplay_Monitor = 0;
		grabber.DualDisplay_MouseMovesWindow = true;
		grabber.DualDisplay_PanScanRatio = 50;
		grabber.DualDisplay_StayOnTop = false;
		grabber.DualDisplay_Top = 400;
		grabber.DualDisplay_TransparentColorEnabled = false;
		grabber.DualDisplay_TransparentColorValue = 255;
		grabber.DualDisplay_VideoPortEnabled = false;
		grabber.DualDisplay_Visible = true;
		grabber.DualDisplay_Width = 320;
		grabber.DVDateTimeEnabled = true;
		grabber.DVDiscontinuityMinimumInterval = 3;
		grabber.DVDTitle = 0;
		grabber.DVEncoder_VideoFormat = TDVVideoFormat.dvf_DVSD;
		grabber.DVEncoder_VideoResolution = TDVSize.dv_Full;
		grabber.DVEncoder_VideoStandard = TDVVideoStandard.dvs_Default;
		grabber.DVRecordingInNativeFormatSeparatesStreams = false;
		grabber.DVReduceFrameRate = false;
		grabber.DVRgb219 = false;
		grabber.DVTimeCodeEnabled = true;
		grabber.Enabled = false;
		grabber.EventNotificationSynchrone = true;
		grabber.ExtraDLLPath = string.Empty;
		grabber.FixFlickerOrBlackCapture = false;
		grabber.FrameCaptureHeight = -1;
		grabber.FrameCaptureWidth = -1;
		grabber.FrameCaptureWithoutOverlay = false;
		grabber.FrameCaptureZoomSize = 100;
		grabber.FrameGrabber = TFrameGrabber.fg_BothStreams;
		grabber.FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_Default;
		grabber.FrameNumberStartsFromZero = false;
		grabber.FrameRate = 0.0;
		grabber.FrameRateDivider = 0;
		grabber.HoldRecording = false;
		grabber.ImageOverlay_AlphaBlend = false;
		grabber.ImageOverlay_AlphaBlendValue = 180;
		grabber.ImageOverlay_ChromaKey = false;
		grabber.ImageOverlay_ChromaKeyLeewayPercent = 25;
		grabber.ImageOverlay_ChromaKeyRGBColor = 0;
		grabber.ImageOverlay_Height = -1;
		grabber.ImageOverlay_LeftLocation = 10;
		grabber.ImageOverlay_RotationAngle = 0.0;
		grabber.ImageOverlay_StretchToVideoSize = false;
		grabber.ImageOverlay_TargetDisplay = -1;
		grabber.ImageOverlay_TopLocation = 10;
		grabber.ImageOverlay_Transparent = false;
		grabber.ImageOverlay_TransparentColorValue = 0;
		grabber.ImageOverlay_UseTransparentColor = false;
		grabber.ImageOverlay_VideoAlignment = TVideoAlignment.oa_LeftTop;
		grabber.ImageOverlay_Width = -1;
		grabber.ImageOverlayEnabled = false;
		grabber.ImageOverlaySelector = 0;
		grabber.IPCameraURL = string.Empty;
		grabber.JPEGPerformance = TJPEGPerformance.jpBestQuality;
		grabber.JPEGProgressiveDisplay = false;
		grabber.JPEGQuality = 100;
		grabber.LicenseString = StringTable.Get(-2080763493);
		grabber.Location = new System.Drawing.Point(203, 46);
		grabber.LogoDisplayed = false;
		grabber.LogoLayout = TLogoLayout.lg_Stretched;
		grabber.MixAudioSamples_CurrentSourceLevel = 100;
		grabber.MixAudioSamples_ExternalSourceLevel = 100;
		grabber.Mixer_MosaicColumns = 1;
		grabber.Mixer_MosaicLines = 1;
		grabber.MotionDetector_CompareBlue = true;
		grabber.MotionDetector_CompareGreen = true;
		grabber.MotionDetector_CompareRed = true;
		grabber.MotionDetector_Enabled = false;
		grabber.MotionDetector_GreyScale = false;
		grabber.MotionDetector_Grid = StringTable.Get(-2080763515);
		grabber.MotionDetector_MaxDetectionsPerSecond = 0.0;
		grabber.MotionDetector_ReduceCPULoad = 1;
		grabber.MotionDetector_ReduceVideoNoise = false;
		grabber.MotionDetector_Triggered = false;
		grabber.MouseWheelEventEnabled = true;
		grabber.MpegStreamType = TMpegStreamType.mpst_Default;
		grabber.MultiplexedInputEmulation = true;
		grabber.MultiplexedRole = TMultiplexedRole.mr_NotMultiplexed;
		grabber.MultiplexedStabilizationDelay = 100;
		grabber.MultiplexedSwitchDelay = 0;
		grabber.Multiplexer = -1;
		grabber.MuteAudioRendering = false;
		grabber.Name = StringTable.Get(-2080641310);
		grabber.NetworkStreaming = TNetworkStreaming.ns_Disabled;
		grabber.NetworkStreamingType = TNetworkStreamingType.nst_AudioVideoStreaming;
		grabber.NormalCursor = TCursors.cr_Default;
		grabber.NotificationMethod = TNotificationMethod.nm_Thread;
		grabber.NotificationPriority = TThreadPriority.tpNormal;
		grabber.NotificationSleepTime = -1;
		grabber.OnFrameBitmapEventSynchrone = false;
		grabber.OpenURLAsync = true;
		grabber.OverlayAfterTransform = false;
		grabber.OwnerObject = null;
		grabber.PlayerAudioRendering = true;
		grabber.PlayerDuration = 1L;
		grabber.PlayerDVSize = TDVSize.dv_Full;
		grabber.PlayerFastSeekSpeedRatio = 4;
		grabber.PlayerFileName = string.Empty;
		grabber.PlayerForcedCodec = string.Empty;
		grabber.PlayerFramePosition = 1L;
		grabber.PlayerRefreshPausedDisplay = false;
		grabber.PlayerRefreshPausedDisplayFrameRate = 0.0;
		grabber.PlayerSpeedRatio = 1.0;
		grabber.PlayerTimePosition = 0L;
		grabber.PlayerTrackBarSynchrone = false;
		grabber.PlaylistIndex = 0;
		grabber.PreallocCapFileCopiedAfterRecording = true;
		grabber.PreallocCapFileEnabled = false;
		grabber.PreallocCapFileName = string.Empty;
		grabber.PreallocCapFileSizeInMB = 100;
		grabber.PreviewZoomSize = 100;
		grabber.QuickDeviceInitialization = false;
		grabber.RawAudioSampleCapture = false;
		grabber.RawCaptureAsyncEvent = true;
		grabber.RawSampleCaptureLocation = TRawSampleCaptureLocation.rl_SourceFormat;
		grabber.RawVideoSampleCapture = false;
		grabber.RecordingAudioBitRate = -1;
		grabber.RecordingBacktimedFramesCount = 0;
		grabber.RecordingCanPause = false;
		grabber.RecordingFileName = string.Empty;
		grabber.RecordingInNativeFormat = true;
		grabber.RecordingMethod = TRecordingMethod.rm_AVI;
		grabber.RecordingOnMotion_Enabled = false;
		grabber.RecordingOnMotion_MotionThreshold = 0.0;
		grabber.RecordingOnMotion_NoMotionPauseDelayMs = 5000;
		grabber.RecordingPauseCreatesNewFile = false;
		grabber.RecordingSize = TRecordingSize.rs_Default;
		grabber.RecordingTimer = TRecordingTimer.rt_Disabled;
		grabber.RecordingTimerInterval = 0;
		grabber.RecordingVideoBitRate = -1;
		grabber.Reencoding_IncludeAudioStream = true;
		grabber.Reencoding_IncludeVideoStream = true;
		grabber.Reencoding_Method = TRecordingMethod.rm_ASF;
		grabber.Reencoding_NewVideoClip = string.Empty;
		grabber.Reencoding_SourceVideoClip = string.Empty;
		grabber.Reencoding_StartFrame = -1L;
		grabber.Reencoding_StartTime = -1L;
		grabber.Reencoding_StopFrame = -1L;
		grabber.Reencoding_StopTime = -1L;
		grabber.Reencoding_UseAudioCompressor = false;
		grabber.Reencoding_UseFrameGrabber = true;
		grabber.Reencoding_UseVideoCompressor = false;
		grabber.Reencoding_WMVOutput = false;
		grabber.ScreenRecordingLayeredWindows = false;
		grabber.ScreenRecordingMonitor = 0;
		grabber.ScreenRecordingNonVisibleWindows = false;
		grabber.ScreenRecordingThroughClipboard = false;
		grabber.ScreenRecordingWithCursor = true;
		grabber.SendToDV_DeviceIndex = -1;
		grabber.Size = new System.Drawing.Size(104, 80);
		grabber.SpeakerBalance = 0;
		grabber.SpeakerControl = false;
		grabber.SpeakerVolume = 65535;
		grabber.StoragePath = string.Empty;
		grabber.StoreDeviceSettingsInRegistry = true;
		grabber.SyncCommands = true;
		grabber.SynchronizationRole = TSynchronizationRole.sr_Master;
		grabber.Synchronized = false;
		grabber.SyncPreview = TSyncPreview.sp_Auto;
		grabber.TabIndex = 201;
		grabber.TextOverlay_Align = TTextOverlayAlign.tf_Left;
		grabber.TextOverlay_AlphaBlend = false;
		grabber.TextOverlay_AlphaBlendValue = 180;
		grabber.TextOverlay_BkColor = 16777215;
		grabber.TextOverlay_Enabled = false;
		grabber.TextOverlay_FontColor = 16776960;
		grabber.TextOverlay_FontSize = 12;
		grabber.TextOverlay_GradientColor = 8388608;
		grabber.TextOverlay_GradientMode = TTextOverlayGradientMode.gm_Disabled;
		grabber.TextOverlay_HighResFont = true;
		grabber.TextOverlay_Left = 0;
		grabber.TextOverlay_Orientation = TTextOrientation.to_Horizontal;
		grabber.TextOverlay_Right = -1;
		grabber.TextOverlay_Scrolling = false;
		grabber.TextOverlay_ScrollingSpeed = 1;
		grabber.TextOverlay_Selector = 0;
		grabber.TextOverlay_Shadow = true;
		grabber.TextOverlay_ShadowColor = 0;
		grabber.TextOverlay_ShadowDirection = TCardinalDirection.cd_Center;
		grabber.TextOverlay_String = componentResourceManager.GetString(StringTable.Get(-2080641325));
		grabber.TextOverlay_TargetDisplay = -1;
		grabber.TextOverlay_Top = 0;
		grabber.TextOverlay_Transparent = true;
		grabber.TextOverlay_VideoAlignment = TVideoAlignment.oa_LeftTop;
		grabber.ThirdPartyDeinterlacer = string.Empty;
		grabber.TranslateMouseCoordinates = true;
		grabber.TunerFrequency = -1;
		grabber.TunerMode = TTunerMode.tm_TVTuner;
		grabber.TVChannel = 0;
		grabber.TVCountryCode = 0;
		grabber.TVTunerInputType = TTunerInputType.TunerInputCable;
		grabber.TVUseFrequencyOverrides = false;
		grabber.UseClock = true;
		grabber.VCRHorizontalLocking = false;
		grabber.Version = StringTable.Get(-2080763844);
		grabber.VideoCompression_DataRate = -1;
		grabber.VideoCompression_KeyFrameRate = 15;
		grabber.VideoCompression_PFramesPerKeyFrame = 0;
		grabber.VideoCompression_Quality = 1.0;
		grabber.VideoCompression_WindowSize = -1;
		grabber.VideoCompressor = 0;
		grabber.VideoControlSettings = true;
		grabber.VideoCursor = TCursors.cr_Default;
		grabber.VideoDelay = 0L;
		grabber.VideoDevice = -1;
		grabber.VideoFormat = -1;
		grabber.VideoFromImages_BitmapsSortedBy = TFileSort.fs_TimeAsc;
		grabber.VideoFromImages_RepeatIndefinitely = false;
		grabber.VideoFromImages_SourceDirectory = StringTable.Get(-2080763651);
		grabber.VideoFromImages_TemporaryFile = StringTable.Get(-2080763705);
		grabber.VideoInput = -1;
		grabber.VideoProcessing_Brightness = 0;
		grabber.VideoProcessing_Contrast = 0;
		grabber.VideoProcessing_Deinterlacing = TVideoDeinterlacing.di_Disabled;
		grabber.VideoProcessing_FlipHorizontal = false;
		grabber.VideoProcessing_FlipVertical = false;
		grabber.VideoProcessing_GrayScale = false;
		grabber.VideoProcessing_Hue = 0;
		grabber.VideoProcessing_InvertColors = false;
		grabber.VideoProcessing_Pixellization = 1;
		grabber.VideoProcessing_Rotation = TVideoRotation.rt_0_deg;
		grabber.VideoProcessing_RotationCustomAngle = 45.5;
		grabber.VideoProcessing_Saturation = 0;
		grabber.VideoQualitySettings = true;
		grabber.VideoRenderer = TVideoRenderer.vr_AutoSelect;
		grabber.VideoRendererExternal = TVideoRendererExternal.vre_None;
		grabber.VideoRendererExternalIndex = -1;
		grabber.VideoRendererPriority = TVideoRendererPriority.vrp_Auto;
		grabber.VideoSize = -1;
		grabber.VideoSource = TVideoSource.vs_VideoCaptureDevice;
		grabber.VideoSource_FileOrURL = string.Empty;
		grabber.VideoSource_FileOrURL_StartTime = -1L;
		grabber.VideoSource_FileOrURL_StopTime = -1L;
		grabber.VideoStreamNumber = -1;
		grabber.VideoSubtype = -1;
		grabber.VideoVisibleWhenStopped = false;
		grabber.VirtualAudioStreamControl = -1;
		grabber.VirtualVideoStreamControl = -1;
		grabber.VuMeter = TVuMeter.vu_Disabled;
		grabber.WebcamStillCaptureButton = TWebcamStillCaptureButton.wb_Disabled;
		grabber.ZoomCoeff = 1000;
		grabber.ZoomXCenter = 0;
		grabber.ZoomYCenter = 0;
		grabber.OnPlayerEndOfStream += grabber_OnPlayerEndOfStream;
		closeButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
		closeButton.Cursor = Cursors.Default;
		closeButton.FlatStyle = FlatStyle.Flat;
		closeButton.ForeColor = System.Drawing.Color.White;
		closeButton.Location = new System.Drawing.Point(130, 130);
		closeButton.Name = StringTable.Get(-2080723476);
		closeButton.Size = new System.Drawing.Size(103, 36);
		closeButton.TabIndex = 203;
		closeButton.Tag = StringTable.Get(-2080739471);
		closeButton.UseVisualStyleBackColor = false;
		closeButton.Click += closeButton_Click;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
		base.ClientSize = new System.Drawing.Size(363, 285);
		base.Controls.Add(closeButton);
		base.Controls.Add(grabber);
		base.Controls.Add(mediaPlayer);
		MaximizeBox = false;
		MinimizeBox = false;
		base.Name = StringTable.Get(-2080641353);
		base.Tag = StringTable.Get(-2080641367);
		base.WindowState = FormWindowState.Maximized;
		base.FormClosing += VideoPlayerForm_FormClosing;
		base.Load += VideoPlayerForm_Load;
		base.Resize += VideoPlayerForm_Resize;
		((ISupportInitialize)mediaPlayer).EndInit();
		ResumeLayout(performLayout: false);
	}
}
