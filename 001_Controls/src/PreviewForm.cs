/*
 * Hosts a video capture control in a borderless form that can be placed inside another window.
 * Each capture is set up from the current AppConfig settings, and the form is then laid over the
 * main window's first viewer. StartCapture applies the device, format, cropping, recording and
 * image settings, starts recording, and sizes and shows the form; StopAndHide stops recording and
 * hides it. The grabber's events feed CaptureSession flags, AppConfig.Capture, AppConfig.WriteLog
 * and AppConfig.MainWindow. The constructor's InitializeComponent call creates Grabber and
 * attaches every handler, so nothing else may touch Grabber before it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VidGrab;
using TOnFrameBitmapEventArgs = VidGrabNoForm.TOnFrameBitmapEventArgs;

public sealed class PreviewForm : Form
{
	private IContainer components;

	public VideoGrabber Grabber;

	/// <summary>
	/// Native SetParent is used by AttachToParent to embed this form's window in a window that
	/// WinForms does not own.
	/// </summary>
	[DllImport("user32.dll", CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
	private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

	public PreviewForm()
	{
		InitializeComponent();
	}

	public void AttachToParent(IntPtr parentHandle)
	{
		// Reading Handle creates the window if it does not exist yet. The form stays hidden until
		// StartCapture shows it at its computed bounds.
		SetParent(Handle, parentHandle);
		Hide();
	}

	public void StopAndHide()
	{
		Grabber.StopRecording();
		Hide();
	}

	public void StartCapture(string fileName, bool useAlternateAudio)
	{
		Grabber.SetQuickDeviceInitialization(true);
		Grabber.Display_AspectRatio = TAspectRatio.ar_Stretch;
		// Each device, subtype, size, format and compressor is chosen by looking up the configured
		// name in the grabber's matching list and storing the index found there.
		Grabber.VideoDevice = Grabber.FindIndexInListByName(Grabber.VideoDevices, AppConfig.VideoDeviceName, false, true);
		if (useAlternateAudio)
		{
			Grabber.AudioDevice = Grabber.FindIndexInListByName(Grabber.AudioDevices, AppConfig.AltAudioDeviceName, false, true);
			// The index found in AudioFormats is cast straight to TAudioFormat.
			Grabber.AudioFormat = (TAudioFormat)Grabber.FindIndexInListByName(Grabber.AudioFormats, AppConfig.AltAudioFormatName, false, true);
		}
		else
		{
			Grabber.AudioDevice = Grabber.FindIndexInListByName(Grabber.AudioDevices, AppConfig.AudioDeviceName, false, true);
			Grabber.AudioFormat = (TAudioFormat)Grabber.FindIndexInListByName(Grabber.AudioFormats, AppConfig.AudioFormatName, false, true);
		}
		Grabber.AudioRecording = true;
		Grabber.FrameRate = AppConfig.VideoFrameRate;
		Grabber.VideoSubtype = Grabber.FindIndexInListByName(Grabber.VideoSubtypes, AppConfig.VideoSubtypeName, false, true);
		if (AppConfig.Use32BitFrames)
		{
			Grabber.FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB32;
		}
		else
		{
			Grabber.FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB24;
		}
		Grabber.VideoSize = Grabber.FindIndexInListByName(Grabber.VideoSizes, AppConfig.VideoSizeName, false, true);
		Grabber.Cropping_Enabled = AppConfig.CroppingEnabled;
		if (AppConfig.CroppingEnabled)
		{
			// This centres the crop. For example, a 1920x1080 video with a 1280x720 crop gives X =
			// 320 and Y = 180. Integer division drops the half pixel when the difference is odd.
			Grabber.Cropping_X = (AppConfig.VideoWidth - AppConfig.GetCropWidth()) / 2;
			Grabber.Cropping_Y = (AppConfig.VideoHeight - AppConfig.GetCropHeight()) / 2;
			Grabber.Cropping_Width = AppConfig.GetCropWidth();
			Grabber.Cropping_Height = AppConfig.GetCropHeight();
		}
		// RecordingFormat 0 records AVI, and any other value records ASF.
		if (AppConfig.RecordingFormat == 0)
		{
			Grabber.RecordingMethod = TRecordingMethod.rm_AVI;
			// Mode 0 records native and uncompressed, mode 1 records uncompressed but not native,
			// and mode 2 compresses audio and video on the fly with the named compressors. Any
			// other value leaves the compression properties as they already are.
			switch (AppConfig.AviCompressionMode)
			{
				case 0:
					Grabber.RecordingInNativeFormat = true;
					Grabber.CompressionMode = TCompressionMode.cm_NoCompression;
					break;
				case 1:
					Grabber.RecordingInNativeFormat = false;
					Grabber.CompressionMode = TCompressionMode.cm_NoCompression;
					break;
				case 2:
					Grabber.CompressionMode = TCompressionMode.cm_CompressOnTheFly;
					Grabber.CompressionType = TCompressionType.ct_AudioVideo;
					Grabber.VideoCompressor = Grabber.FindIndexInListByName(Grabber.VideoCompressors, AppConfig.VideoCompressorName, false, true);
					Grabber.AudioCompressor = Grabber.FindIndexInListByName(Grabber.AudioCompressors, AppConfig.AudioCompressorName, false, true);
					break;
			}
		}
		else
		{
			Grabber.RecordingInNativeFormat = true;
			Grabber.RecordingMethod = TRecordingMethod.rm_ASF;
			// The setting is multiplied by 1000, so 2000 becomes 2,000,000.
			Grabber.ASFVideoBitRate = AppConfig.WmvBitRate * 1000;
			if (AppConfig.WmvProfileVersion == 0)
			{
				Grabber.ASFProfileVersion = TASFProfileVersion.apv_ProfileVersion_8;
			}
			else
			{
				Grabber.ASFProfileVersion = TASFProfileVersion.apv_ProfileVersion_9;
			}
		}
		// If one of these calls throws, the rest of the block is skipped and the error is
		// discarded, so the recording still starts.
		try
		{
			if (AppConfig.ExposureEnabled)
			{
				Grabber.SetCameraControl(TCameraControl.cc_Exposure, false, false, AppConfig.ExposureValue);
			}
			if (AppConfig.GainEnabled)
			{
				Grabber.SetVideoQuality(TVideoQuality.vq_Gain, false, false, AppConfig.GainValue);
			}
			if (AppConfig.BrightnessEnabled)
			{
				Grabber.SetVideoQuality(TVideoQuality.vq_Brightness, false, false, AppConfig.BrightnessValue);
			}
			if (AppConfig.ContrastEnabled)
			{
				Grabber.SetVideoQuality(TVideoQuality.vq_Contrast, false, false, AppConfig.ContrastValue);
			}
			if (AppConfig.HueEnabled)
			{
				Grabber.SetVideoQuality(TVideoQuality.vq_Hue, false, false, AppConfig.HueValue);
			}
			if (AppConfig.SaturationEnabled)
			{
				Grabber.SetVideoQuality(TVideoQuality.vq_Saturation, false, false, AppConfig.SaturationValue);
			}
			if (AppConfig.WhiteBalanceEnabled)
			{
				Grabber.SetVideoQuality(TVideoQuality.vq_WhiteBalance, false, false, AppConfig.WhiteBalanceValue);
			}
		}
		catch
		{
		}
		Grabber.RecordingFileName = fileName;
		if (AppConfig.UseWorkingFolder)
		{
			Grabber.StoragePath = AppConfig.GetWorkingFilePath();
		}
		else
		{
			Grabber.StoragePath = AppConfig.RecordingFolder;
		}
		// Clears the device-level flips so that only the software flips below take effect; the
		// software flips follow the current settings on every capture.
		Grabber.SetVideoControlMode2(TVideoControl.vc_FlipHorizontal, false);
		Grabber.SetVideoControlMode2(TVideoControl.vc_FlipVertical, false);
		Grabber.VideoProcessing_FlipHorizontal = AppConfig.FlipHorizontal;
		Grabber.VideoProcessing_FlipVertical = AppConfig.FlipVertical;
		// The input level is set only after recording starts, and only if it is enabled for
		// whichever audio source was chosen.
		Grabber.StartRecording();
		if (useAlternateAudio)
		{
			if (AppConfig.AltAudioLevelEnabled)
			{
				Grabber.AudioInputLevel = AppConfig.AltAudioLevel;
			}
		}
		else if (AppConfig.AudioLevelEnabled)
		{
			Grabber.AudioInputLevel = AppConfig.AudioLevel;
		}
		ImageViewer viewer = AppConfig.MainWindow.Viewers[0];
		// The preview covers the viewer minus its border on each side, plus the frame when the
		// viewer has one. For example, Left 100, Width 640, border 2 and frame 4 give left 106 and
		// width 628.
		double num = viewer.Left + viewer.GetBorderWidth();
		double num2 = viewer.Top + viewer.GetBorderWidth();
		double num3 = viewer.Width - viewer.GetBorderWidth() * 2.0;
		double num4 = viewer.Height - viewer.GetBorderWidth() * 2.0;
		if (viewer.HasFrame())
		{
			num += viewer.GetFrameWidth();
			num2 += viewer.GetFrameWidth();
			num3 -= viewer.GetFrameWidth() * 2.0;
			num4 -= viewer.GetFrameWidth() * 2.0;
		}
		if (viewer.GetKeepAspectRatio())
		{
			// The video's aspect ratio is fitted inside the area and centred, which leaves equal
			// bars on either side.
			AppConfig.FitToAspectRatio(AppConfig.VideoWidth, AppConfig.VideoHeight, num3, num4, out var fittedWidth, out var fittedHeight);
			num += (num3 - fittedWidth) / 2.0;
			num2 += (num4 - fittedHeight) / 2.0;
			num3 = fittedWidth;
			num4 = fittedHeight;
		}
		// Canvas units are scaled to screen pixels, so a 1920 screen over a 960 canvas doubles
		// every value. Casting to int below truncates.
		double num5 = (double)AppConfig.ScreenWidth / (double)AppConfig.MainWindow.DisplayCanvas.Width;
		double num6 = (double)AppConfig.ScreenHeight / (double)AppConfig.MainWindow.DisplayCanvas.Height;
		num *= num5;
		num2 *= num6;
		num3 *= num5;
		num4 *= num6;
		Location = new Point((int)num, (int)num2);
		Size = new Size((int)num3, (int)num4);
		Show();
	}

	private void Grabber_OnRecordingCompleted(object sender, TOnRecordingCompletedEventArgs e)
	{
		CaptureSession.forceRefresh = true;
	}

	private void Grabber_OnRecordingStarted(object sender, TOnFileNotificationEventArgs e)
	{
		AppConfig.MainWindow.HandleRecordingStarted();
	}

	private void Grabber_OnLog(object sender, TOnLogEventArgs e)
	{
		// A camera-busy log entry also resets the capture's target images before it is written to
		// the log.
		if (e.logType == TLogType.llCameraBusyError)
		{
			AppConfig.Capture.ResetTargetImages();
		}
		// Maps the severity text: lsError becomes 1, lsWarning becomes 2, and anything else
		// becomes 0.
		int severity = 0;
		if (e.severity == "lsError")
		{
			severity = 1;
		}
		else if (e.severity == "lsWarning")
		{
			severity = 2;
		}
		AppConfig.WriteLog(0, severity, e.infoMsg);
	}

	private void PreviewForm_KeyUp(object sender, KeyEventArgs e)
	{
		// The Keys value is passed as text, which includes any modifiers, for example "A,
		// Control".
		AppConfig.MainWindow.HandleKeyUp(e.KeyData.ToString());
	}

	private void PreviewForm_MouseUp(object sender, MouseEventArgs e)
	{
		AppConfig.MainWindow.HandleMouseUp(e.X, e.Y);
	}

	private void Grabber_OnFrameBitmap(object sender, TOnFrameBitmapEventArgs e)
	{
		// The native frame description is unmarshalled only while the hook flag is set. Its data
		// pointer, DC and size then go to ProcessFrame.
		if (CaptureSession.bitmapHookEnabled)
		{
			TFrameBitmapInfo tFrameBitmapInfo = (TFrameBitmapInfo)Marshal.PtrToStructure(e.bitmapInfo, typeof(TFrameBitmapInfo));
			AppConfig.Capture.ProcessFrame(tFrameBitmapInfo.bitmapDataPtr, tFrameBitmapInfo.bitmapDC, tFrameBitmapInfo.bitmapWidth, tFrameBitmapInfo.bitmapHeight);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Sets the grabber defaults, docks the grabber to fill the borderless form, and subscribes the
	/// four grabber events and the form's key and mouse handlers.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PreviewForm));
		Grabber = new VidGrab.VideoGrabber();
		SuspendLayout();
		this.Grabber.AdjustOverlayAspectRatio = true;
		this.Grabber.AdjustPixelAspectRatio = true;
		this.Grabber.Aero = TAero.ae_Default;
		this.Grabber.AnalogVideoStandard = -1;
		this.Grabber.ApplicationPriority = TApplicationPriority.ap_default;
		this.Grabber.ASFAudioBitRate = -1;
		this.Grabber.ASFAudioChannels = -1;
		this.Grabber.ASFBufferWindow = -1;
		this.Grabber.ASFDeinterlaceMode = TASFDeinterlaceMode.adm_NotInterlaced;
		this.Grabber.ASFDirectStreamingKeepClientsConnected = false;
		this.Grabber.ASFFixedFrameRate = true;
		this.Grabber.ASFMediaServerPublishingPoint = string.Empty;
		this.Grabber.ASFMediaServerRemovePublishingPointAfterDisconnect = false;
		this.Grabber.ASFMediaServerTemplatePublishingPoint = string.Empty;
		this.Grabber.ASFNetworkMaxUsers = 5;
		this.Grabber.ASFNetworkPort = 0;
		this.Grabber.ASFProfile = -1;
		this.Grabber.ASFProfileFromCustomFile = string.Empty;
		this.Grabber.ASFProfileVersion = TASFProfileVersion.apv_ProfileVersion_8;
		this.Grabber.ASFVideoBitRate = -1;
		this.Grabber.ASFVideoFrameRate = 0.0;
		this.Grabber.ASFVideoHeight = -1;
		this.Grabber.ASFVideoMaxKeyFrameSpacing = -1;
		this.Grabber.ASFVideoQuality = -1;
		this.Grabber.ASFVideoWidth = -1;
		this.Grabber.AspectRatioToUse = -1.0;
		this.Grabber.AssociateAudioAndVideoDevices = false;
		this.Grabber.AudioBalance = 0;
		this.Grabber.AudioChannelRenderMode = TAudioChannelRenderMode.acrm_Normal;
		this.Grabber.AudioCompressor = 0;
		this.Grabber.AudioDevice = -1;
		this.Grabber.AudioDeviceRendering = false;
		this.Grabber.AudioFormat = TAudioFormat.af_default;
		this.Grabber.AudioInput = -1;
		this.Grabber.AudioInputBalance = 0;
		this.Grabber.AudioInputLevel = 65535;
		this.Grabber.AudioInputMono = false;
		this.Grabber.AudioPeakEvent = false;
		this.Grabber.AudioRecording = false;
		this.Grabber.AudioRenderer = -1;
		this.Grabber.AudioSource = TAudioSource.as_Default;
		this.Grabber.AudioStreamNumber = -1;
		this.Grabber.AudioSyncAdjustment = 0;
		this.Grabber.AudioSyncAdjustmentEnabled = false;
		this.Grabber.AudioVolume = 32767;
		this.Grabber.AutoConnectRelatedPins = true;
		this.Grabber.AutoFileName = TAutoFileName.fn_Sequential;
		this.Grabber.AutoFileNameDateTimeFormat = "yyyy-MM-dd[_HH]";
		this.Grabber.AutoFileNameMinDigits = 6;
		this.Grabber.AutoFilePrefix = "REC_";
		this.Grabber.AutoFileSuffix = string.Empty;
		this.Grabber.AutoRefreshPreview = false;
		this.Grabber.AutoStartPlayer = true;
		this.Grabber.AVIDurationUpdated = true;
		this.Grabber.AVIFormatOpenDML = true;
		this.Grabber.AVIFormatOpenDMLCompatibilityIndex = true;
		this.Grabber.BackColor = Color.DarkGray;
		this.Grabber.BackgroundColor = 0;
		this.Grabber.BufferCount = -1;
		this.Grabber.BurstCount = 3;
		this.Grabber.BurstInterval = 0;
		this.Grabber.BurstMode = false;
		this.Grabber.BurstType = TFrameCaptureDest.fc_TBitmap;
		this.Grabber.BusyCursor = TCursors.cr_HourGlass;
		this.Grabber.CameraControlSettings = true;
		this.Grabber.CaptureFileExt = string.Empty;
		this.Grabber.ColorKey = 1048592;
		this.Grabber.ColorKeyEnabled = false;
		this.Grabber.CompressionMode = TCompressionMode.cm_NoCompression;
		this.Grabber.CompressionType = TCompressionType.ct_Video;
		this.Grabber.Cropping_Enabled = false;
		this.Grabber.Cropping_Height = 120;
		this.Grabber.Cropping_Outbounds = true;
		this.Grabber.Cropping_Width = 160;
		this.Grabber.Cropping_X = 0;
		this.Grabber.Cropping_Y = 0;
		this.Grabber.Cropping_Zoom = 1.0;
		this.Grabber.Display_Active = true;
		this.Grabber.Display_AlphaBlendEnabled = false;
		this.Grabber.Display_AlphaBlendValue = 180;
		this.Grabber.Display_AspectRatio = TAspectRatio.ar_Stretch;
		this.Grabber.Display_AutoSize = false;
		this.Grabber.Display_Embedded = true;
		this.Grabber.Display_FullScreen = false;
		this.Grabber.Display_Height = 240;
		this.Grabber.Display_Left = 10;
		this.Grabber.Display_Monitor = 0;
		this.Grabber.Display_MouseMovesWindow = true;
		this.Grabber.Display_PanScanRatio = 50;
		this.Grabber.Display_StayOnTop = false;
		this.Grabber.Display_Top = 10;
		this.Grabber.Display_TransparentColorEnabled = false;
		this.Grabber.Display_TransparentColorValue = byte.MaxValue;
		this.Grabber.Display_VideoPortEnabled = true;
		this.Grabber.Display_Visible = true;
		this.Grabber.Display_Width = 320;
		this.Grabber.Dock = DockStyle.Fill;
		this.Grabber.DoubleBuffered = false;
		this.Grabber.DroppedFramesPollingInterval = -1;
		this.Grabber.DualDisplay_Active = false;
		this.Grabber.DualDisplay_AlphaBlendEnabled = false;
		this.Grabber.DualDisplay_AlphaBlendValue = 180;
		this.Grabber.DualDisplay_AspectRatio = TAspectRatio.ar_Stretch;
		this.Grabber.DualDisplay_AutoSize = false;
		this.Grabber.DualDisplay_Embedded = false;
		this.Grabber.DualDisplay_FullScreen = false;
		this.Grabber.DualDisplay_Height = 240;
		this.Grabber.DualDisplay_Left = 20;
		this.Grabber.DualDisplay_Monitor = 0;
		this.Grabber.DualDisplay_MouseMovesWindow = true;
		this.Grabber.DualDisplay_PanScanRatio = 50;
		this.Grabber.DualDisplay_StayOnTop = false;
		this.Grabber.DualDisplay_Top = 400;
		this.Grabber.DualDisplay_TransparentColorEnabled = false;
		this.Grabber.DualDisplay_TransparentColorValue = byte.MaxValue;
		this.Grabber.DualDisplay_VideoPortEnabled = false;
		this.Grabber.DualDisplay_Visible = true;
		this.Grabber.DualDisplay_Width = 320;
		this.Grabber.DVDateTimeEnabled = true;
		this.Grabber.DVDiscontinuityMinimumInterval = 3;
		this.Grabber.DVDTitle = 0;
		this.Grabber.DVEncoder_VideoFormat = TDVVideoFormat.dvf_DVSD;
		this.Grabber.DVEncoder_VideoResolution = TDVSize.dv_Full;
		this.Grabber.DVEncoder_VideoStandard = TDVVideoStandard.dvs_Default;
		this.Grabber.DVRecordingInNativeFormatSeparatesStreams = false;
		this.Grabber.DVReduceFrameRate = false;
		this.Grabber.DVRgb219 = false;
		this.Grabber.DVTimeCodeEnabled = true;
		this.Grabber.Enabled = false;
		this.Grabber.EventNotificationSynchrone = true;
		this.Grabber.FixFlickerOrBlackCapture = false;
		this.Grabber.FrameCaptureHeight = -1;
		this.Grabber.FrameCaptureWidth = -1;
		this.Grabber.FrameCaptureWithoutOverlay = false;
		this.Grabber.FrameCaptureZoomSize = 100;
		this.Grabber.FrameGrabber = TFrameGrabber.fg_BothStreams;
		this.Grabber.FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_Default;
		this.Grabber.FrameNumberStartsFromZero = false;
		this.Grabber.FrameRate = 0.0;
		this.Grabber.FrameRateDivider = 0;
		this.Grabber.HoldRecording = false;
		this.Grabber.ImageOverlay_AlphaBlend = false;
		this.Grabber.ImageOverlay_AlphaBlendValue = 180;
		this.Grabber.ImageOverlay_ChromaKey = false;
		this.Grabber.ImageOverlay_ChromaKeyLeewayPercent = 25;
		this.Grabber.ImageOverlay_ChromaKeyRGBColor = 0;
		this.Grabber.ImageOverlay_Height = -1;
		this.Grabber.ImageOverlay_LeftLocation = 10;
		this.Grabber.ImageOverlay_RotationAngle = 0.0;
		this.Grabber.ImageOverlay_StretchToVideoSize = false;
		this.Grabber.ImageOverlay_TargetDisplay = -1;
		this.Grabber.ImageOverlay_TopLocation = 10;
		this.Grabber.ImageOverlay_Transparent = false;
		this.Grabber.ImageOverlay_TransparentColorValue = 0;
		this.Grabber.ImageOverlay_UseTransparentColor = false;
		this.Grabber.ImageOverlay_VideoAlignment = TVideoAlignment.oa_LeftTop;
		this.Grabber.ImageOverlay_Width = -1;
		this.Grabber.ImageOverlayEnabled = false;
		this.Grabber.ImageOverlaySelector = 0;
		this.Grabber.IPCameraURL = string.Empty;
		this.Grabber.JPEGPerformance = TJPEGPerformance.jpBestQuality;
		this.Grabber.JPEGProgressiveDisplay = false;
		this.Grabber.JPEGQuality = 100;
		this.Grabber.LicenseString = "EXTERNAL";
		this.Grabber.Location = new System.Drawing.Point(0, 0);
		this.Grabber.LogoDisplayed = false;
		this.Grabber.LogoLayout = TLogoLayout.lg_Stretched;
		this.Grabber.Margin = new Padding(4);
		this.Grabber.MixAudioSamples_CurrentSourceLevel = 100;
		this.Grabber.MixAudioSamples_ExternalSourceLevel = 100;
		this.Grabber.Mixer_MosaicColumns = 1;
		this.Grabber.Mixer_MosaicLines = 1;
		this.Grabber.MotionDetector_CompareBlue = true;
		this.Grabber.MotionDetector_CompareGreen = true;
		this.Grabber.MotionDetector_CompareRed = true;
		this.Grabber.MotionDetector_Enabled = false;
		this.Grabber.MotionDetector_GreyScale = false;
		this.Grabber.MotionDetector_Grid = "\\x:\\\\512x384\\\\64x64\\\\4\\\\10";
		this.Grabber.MotionDetector_MaxDetectionsPerSecond = 0.0;
		this.Grabber.MotionDetector_ReduceCPULoad = 1;
		this.Grabber.MotionDetector_ReduceVideoNoise = false;
		this.Grabber.MotionDetector_Triggered = false;
		this.Grabber.MouseWheelEventEnabled = true;
		this.Grabber.MpegStreamType = TMpegStreamType.mpst_Default;
		this.Grabber.MultiplexedInputEmulation = true;
		this.Grabber.MultiplexedRole = TMultiplexedRole.mr_NotMultiplexed;
		this.Grabber.MultiplexedStabilizationDelay = 100;
		this.Grabber.MultiplexedSwitchDelay = 0;
		this.Grabber.Multiplexer = -1;
		this.Grabber.MuteAudioRendering = false;
		this.Grabber.Name = "VideoGrabber";
		this.Grabber.NetworkStreaming = TNetworkStreaming.ns_Disabled;
		this.Grabber.NetworkStreamingType = TNetworkStreamingType.nst_AudioVideoStreaming;
		this.Grabber.NormalCursor = TCursors.cr_Default;
		this.Grabber.NotificationMethod = TNotificationMethod.nm_Timer;
		this.Grabber.NotificationPriority = TThreadPriority.tpNormal;
		this.Grabber.NotificationSleepTime = -1;
		this.Grabber.OnFrameBitmapEventSynchrone = false;
		this.Grabber.OpenURLAsync = true;
		this.Grabber.OverlayAfterTransform = false;
		this.Grabber.OwnerObject = null;
		this.Grabber.PlayerAudioRendering = true;
		this.Grabber.PlayerDuration = 1L;
		this.Grabber.PlayerDVSize = TDVSize.dv_Full;
		this.Grabber.PlayerFastSeekSpeedRatio = 4;
		this.Grabber.PlayerFileName = string.Empty;
		this.Grabber.PlayerForcedCodec = string.Empty;
		this.Grabber.PlayerFramePosition = 1L;
		this.Grabber.PlayerRefreshPausedDisplay = false;
		this.Grabber.PlayerRefreshPausedDisplayFrameRate = 0.0;
		this.Grabber.PlayerSpeedRatio = 1.0;
		this.Grabber.PlayerTimePosition = 0L;
		this.Grabber.PlayerTrackBarSynchrone = false;
		this.Grabber.PlaylistIndex = 0;
		this.Grabber.PreallocCapFileCopiedAfterRecording = true;
		this.Grabber.PreallocCapFileEnabled = false;
		this.Grabber.PreallocCapFileName = string.Empty;
		this.Grabber.PreallocCapFileSizeInMB = 100;
		this.Grabber.PreviewZoomSize = 100;
		this.Grabber.QuickDeviceInitialization = false;
		this.Grabber.RawAudioSampleCapture = false;
		this.Grabber.RawCaptureAsyncEvent = true;
		this.Grabber.RawSampleCaptureLocation = TRawSampleCaptureLocation.rl_SourceFormat;
		this.Grabber.RawVideoSampleCapture = false;
		this.Grabber.RecordingAudioBitRate = -1;
		this.Grabber.RecordingBacktimedFramesCount = 0;
		this.Grabber.RecordingCanPause = false;
		this.Grabber.RecordingFileName = string.Empty;
		this.Grabber.RecordingInNativeFormat = true;
		this.Grabber.RecordingMethod = TRecordingMethod.rm_AVI;
		this.Grabber.RecordingOnMotion_Enabled = false;
		this.Grabber.RecordingOnMotion_MotionThreshold = 0.0;
		this.Grabber.RecordingOnMotion_NoMotionPauseDelayMs = 5000;
		this.Grabber.RecordingPauseCreatesNewFile = false;
		this.Grabber.RecordingSize = TRecordingSize.rs_Default;
		this.Grabber.RecordingTimer = TRecordingTimer.rt_Disabled;
		this.Grabber.RecordingTimerInterval = 0;
		this.Grabber.RecordingVideoBitRate = -1;
		this.Grabber.Reencoding_IncludeAudioStream = true;
		this.Grabber.Reencoding_IncludeVideoStream = true;
		this.Grabber.Reencoding_Method = TRecordingMethod.rm_ASF;
		this.Grabber.Reencoding_NewVideoClip = string.Empty;
		this.Grabber.Reencoding_SourceVideoClip = string.Empty;
		this.Grabber.Reencoding_StartFrame = -1L;
		this.Grabber.Reencoding_StartTime = -1L;
		this.Grabber.Reencoding_StopFrame = -1L;
		this.Grabber.Reencoding_StopTime = -1L;
		this.Grabber.Reencoding_UseAudioCompressor = false;
		this.Grabber.Reencoding_UseFrameGrabber = true;
		this.Grabber.Reencoding_UseVideoCompressor = false;
		this.Grabber.Reencoding_WMVOutput = false;
		this.Grabber.ScreenRecordingLayeredWindows = false;
		this.Grabber.ScreenRecordingMonitor = 0;
		this.Grabber.ScreenRecordingNonVisibleWindows = false;
		this.Grabber.ScreenRecordingThroughClipboard = false;
		this.Grabber.ScreenRecordingWithCursor = true;
		this.Grabber.SendToDV_DeviceIndex = -1;
		this.Grabber.Size = new System.Drawing.Size(477, 376);
		this.Grabber.SpeakerBalance = 1833212008;
		this.Grabber.SpeakerControl = false;
		this.Grabber.SpeakerVolume = 1833212008;
		this.Grabber.StoragePath = string.Empty;
		this.Grabber.StoreDeviceSettingsInRegistry = true;
		this.Grabber.SyncCommands = true;
		this.Grabber.SynchronizationRole = TSynchronizationRole.sr_Master;
		this.Grabber.Synchronized = false;
		this.Grabber.SyncPreview = TSyncPreview.sp_Auto;
		this.Grabber.TabIndex = 149;
		this.Grabber.TextOverlay_Align = TTextOverlayAlign.tfa_Left;
		this.Grabber.TextOverlay_AlphaBlend = false;
		this.Grabber.TextOverlay_AlphaBlendValue = 180;
		this.Grabber.TextOverlay_BkColor = 16777215;
		this.Grabber.TextOverlay_Enabled = false;
		this.Grabber.TextOverlay_FontColor = 16776960;
		this.Grabber.TextOverlay_FontSize = 12;
		this.Grabber.TextOverlay_GradientColor = 8388608;
		this.Grabber.TextOverlay_GradientMode = TTextOverlayGradientMode.gm_Disabled;
		this.Grabber.TextOverlay_HighResFont = true;
		this.Grabber.TextOverlay_Left = 0;
		this.Grabber.TextOverlay_Orientation = TTextOrientation.to_Horizontal;
		this.Grabber.TextOverlay_Right = -1;
		this.Grabber.TextOverlay_Scrolling = false;
		this.Grabber.TextOverlay_ScrollingSpeed = 1;
		this.Grabber.TextOverlay_Selector = 0;
		this.Grabber.TextOverlay_Shadow = true;
		this.Grabber.TextOverlay_ShadowColor = 0;
		this.Grabber.TextOverlay_ShadowDirection = TCardinalDirection.cd_Center;
		this.Grabber.TextOverlay_String = componentResourceManager.GetString("VideoGrabber.TextOverlay_String");
		this.Grabber.TextOverlay_TargetDisplay = -1;
		this.Grabber.TextOverlay_Top = 0;
		this.Grabber.TextOverlay_Transparent = true;
		this.Grabber.TextOverlay_VideoAlignment = TVideoAlignment.oa_LeftTop;
		this.Grabber.ThirdPartyDeinterlacer = string.Empty;
		this.Grabber.TranslateMouseCoordinates = true;
		this.Grabber.TunerFrequency = -1;
		this.Grabber.TunerMode = TTunerMode.tm_TVTuner;
		this.Grabber.TVChannel = 0;
		this.Grabber.TVCountryCode = 0;
		this.Grabber.TVTunerInputType = TTunerInputType.TunerInputCable;
		this.Grabber.TVUseFrequencyOverrides = false;
		this.Grabber.UseClock = true;
		this.Grabber.VCRHorizontalLocking = false;
		this.Grabber.Version = "Video SDK Elite 9.3";
		this.Grabber.VideoCompression_DataRate = -1;
		this.Grabber.VideoCompression_KeyFrameRate = 15;
		this.Grabber.VideoCompression_PFramesPerKeyFrame = 0;
		this.Grabber.VideoCompression_Quality = 1.0;
		this.Grabber.VideoCompression_WindowSize = -1;
		this.Grabber.VideoCompressor = 0;
		this.Grabber.VideoControlSettings = true;
		this.Grabber.VideoCursor = TCursors.cr_Default;
		this.Grabber.VideoDelay = 0L;
		this.Grabber.VideoDevice = -1;
		this.Grabber.VideoFormat = -1;
		this.Grabber.VideoFromImages_BitmapsSortedBy = TFileSort.fs_TimeAsc;
		this.Grabber.VideoFromImages_RepeatIndefinitely = false;
		this.Grabber.VideoFromImages_SourceDirectory = ".\\\\";
		this.Grabber.VideoFromImages_TemporaryFile = "TmpRecord.avi";
		this.Grabber.VideoInput = -1;
		this.Grabber.VideoProcessing_Brightness = 0;
		this.Grabber.VideoProcessing_Contrast = 0;
		this.Grabber.VideoProcessing_Deinterlacing = TVideoDeinterlacing.di_Disabled;
		this.Grabber.VideoProcessing_FlipHorizontal = false;
		this.Grabber.VideoProcessing_FlipVertical = false;
		this.Grabber.VideoProcessing_GrayScale = false;
		this.Grabber.VideoProcessing_Hue = 0;
		this.Grabber.VideoProcessing_InvertColors = false;
		this.Grabber.VideoProcessing_Pixellization = 1;
		this.Grabber.VideoProcessing_Rotation = TVideoRotation.rt_0_deg;
		this.Grabber.VideoProcessing_RotationCustomAngle = 45.5;
		this.Grabber.VideoProcessing_Saturation = 0;
		this.Grabber.VideoQualitySettings = true;
		this.Grabber.VideoRenderer = TVideoRenderer.vr_AutoSelect;
		this.Grabber.VideoRendererExternal = TVideoRendererExternal.vre_None;
		this.Grabber.VideoRendererExternalIndex = -1;
		this.Grabber.VideoRendererPriority = TVideoRendererPriority.vrp_Auto;
		this.Grabber.VideoSize = -1;
		this.Grabber.VideoSource = TVideoSource.vs_VideoCaptureDevice;
		this.Grabber.VideoSource_FileOrURL = string.Empty;
		this.Grabber.VideoSource_FileOrURL_StartTime = -1L;
		this.Grabber.VideoSource_FileOrURL_StopTime = -1L;
		this.Grabber.VideoSubtype = -1;
		this.Grabber.VideoVisibleWhenStopped = false;
		this.Grabber.VirtualAudioStreamControl = -1;
		this.Grabber.VirtualVideoStreamControl = -1;
		this.Grabber.VuMeter = TVuMeter.vu_Disabled;
		this.Grabber.WebcamStillCaptureButton = TWebcamStillCaptureButton.wb_Disabled;
		this.Grabber.ZoomCoeff = 1000;
		this.Grabber.ZoomXCenter = 0;
		this.Grabber.ZoomYCenter = 0;
		this.Grabber.OnFrameBitmap += Grabber_OnFrameBitmap;
		this.Grabber.OnLog += Grabber_OnLog;
		this.Grabber.OnRecordingCompleted += Grabber_OnRecordingCompleted;
		this.Grabber.OnRecordingStarted += Grabber_OnRecordingStarted;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(477, 376);
		base.Controls.Add(Grabber);
		FormBorderStyle = FormBorderStyle.None;
		Name = "cy";
		KeyUp += PreviewForm_KeyUp;
		MouseUp += PreviewForm_MouseUp;
		ResumeLayout(false);
	}
}
