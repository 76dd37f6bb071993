using System;
using System.Runtime.InteropServices;
using VidGrabNoForm;

namespace VidGrab
{
	// Settings values. Only the members that the code names are listed; a second spelling that the
	// code also uses stands for the same value.
	public enum TAero { ae_Default }
	public enum TApplicationPriority { ap_default }
	public enum TASFDeinterlaceMode { adm_NotInterlaced }
	public enum TASFProfileVersion { apv_ProfileVersion_8, apv_ProfileVersion_9 }
	public enum TAspectRatio { ar_Box, ar_Stretch }
	public enum TAudioChannelRenderMode { acrm_Normal, avrm_Normal = acrm_Normal }
	/// <summary>An audio format; beyond the default, the value is the index in AudioFormats.</summary>
	public enum TAudioFormat { af_default }
	public enum TAudioSource { as_Default }
	public enum TAutoFileName { fn_Sequential }
	public enum TCameraControl { cc_Exposure }
	public enum TCardinalDirection { cd_Center, cd_NorthWest }
	public enum TCompressionMode { cm_NoCompression, cm_CompressOnTheFly }
	public enum TCompressionType { ct_Video, ct_Audio, ct_AudioVideo }
	public enum TCurrentState { cs_Down, cs_Preview, cs_Recording, cs_Playback }
	public enum TCursors { cr_Default, cr_HourGlass }
	public enum TDVSize { dv_Full }
	public enum TDVVideoFormat { dvf_DVSD }
	public enum TDVVideoStandard { dvs_Default }
	public enum TFileSort { fs_TimeAsc }
	public enum TFrameCaptureDest { fc_TBitmap, fc_BmpFile, fc_JpegFile }
	public enum TFrameGrabber { fg_BothStreams, fg_PreviewStream }
	public enum TFrameGrabberRGBFormat { fgf_Default, fgf_RGB24, fgf_RGB32 }
	public enum TJPEGPerformance { jpBestQuality }
	/// <summary>What a log message reports (OnLog).</summary>
	public enum TLogType { llCameraBusyError, e_failed_to_start_preview, e_failed_to_start_recording, e_failed_to_open_player, e_failed_to_capture_frame }
	public enum TLogoLayout { lg_Stretched }
	public enum TMpegStreamType { mpst_Default }
	public enum TMultiplexedRole { mr_NotMultiplexed }
	public enum TNetworkStreaming { ns_Disabled }
	public enum TNetworkStreamingType { nst_AudioVideoStreaming }
	public enum TNotificationMethod { nm_Thread, nm_Timer }
	public enum TPlayerState { ps_Stopped, ps_Paused, ps_Running }
	public enum TRawSampleCaptureLocation { rl_SourceFormat }
	public enum TRecordingMethod { rm_AVI, rm_ASF, rm_MP4 }
	public enum TRecordingSize { rs_Default }
	public enum TRecordingTimer { rt_Disabled }
	public enum TSyncPreview { sp_Auto }
	public enum TSynchronizationRole { sr_Master }
	public enum TTextOrientation { to_Horizontal }
	public enum TTextOverlayAlign { tf_Left, tfa_Left = tf_Left }
	public enum TTextOverlayGradientMode { gm_Disabled }
	/// <summary>Where a third-party filter is connected in the graph (OnThirdPartyFilterConnected).</summary>
	public enum TThirdPartyFilterList { }
	public enum TThreadPriority { tpNormal }
	/// <summary>The point in the engine's thread that OnThreadSync reports.</summary>
	public enum TThreadSyncPoint { }
	public enum TTunerInputType { TunerInputCable }
	public enum TTunerMode { tm_TVTuner }
	public enum TVideoAlignment { oa_LeftTop }
	public enum TVideoControl { vc_FlipHorizontal, vc_FlipVertical }
	public enum TVideoDeinterlacing { di_Disabled }
	public enum TVideoQuality { vq_Brightness, vq_Contrast, vq_Hue, vq_Saturation, vq_WhiteBalance, vq_Gain }
	public enum TVideoRenderer { vr_AutoSelect, vr_None }
	public enum TVideoRendererExternal { vre_None }
	public enum TVideoRendererPriority { vrp_Auto }
	public enum TVideoRotation { rt_0_deg, rt_90_deg, rt_270_deg }
	public enum TVideoSource { vs_VideoCaptureDevice }
	public enum TVuMeter { vu_Disabled }
	public enum TWebcamStillCaptureButton { wb_Disabled }

	/// <summary>
	/// The frame block that TOnFrameBitmapEventArgs.bitmapInfo points to: the pixel bits (top-down
	/// rows, 24 or 32 bits as FrameGrabberRGBFormat asks), a device context drawing into the same
	/// bits, and the frame size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TFrameBitmapInfo
	{
		public IntPtr bitmapDataPtr;
		public IntPtr bitmapDC;
		public int bitmapWidth;
		public int bitmapHeight;
	}

	/// <summary>A handler queued on the control's thread by the callbacks.</summary>
	public delegate void DoAction();

	// Event handlers.
	public delegate void OnDirectNetworkStreamingHostUrlEventHandler(object sender, TOnDirectNetworkStreamingHostUrlEventArgs e);
	public delegate void OnDVCommandCompletedEventHandler(object sender, TOnDVCommandCompletedEventArgs e);
	public delegate void OnDVDiscontinuityEventHandler(object sender, TOnDVDiscontinuityEventArgs e);
	public delegate void OnEnumerateWindowsEventHandler(object sender, TOnEnumerateWindowsEventArgs e);
	public delegate void OnFilterSelectedEventHandler(object sender, TOnFilterSelectedEventArgs e);
	public delegate void OnFrameBitmapEventHandler(object sender, TOnFrameBitmapEventArgs e);
	public delegate void OnFrameCaptureCompletedEventHandler(object sender, TOnFrameCaptureCompletedEventArgs e);
	public delegate void OnFrameOverlayUsingDCEventHandler(object sender, TOnFrameBitmapEventArgs e);
	public delegate void OnFrameOverlayUsingDIBEventHandler(object sender, TOnFrameBitmapEventArgs e);
	public delegate void OnFrameProgressEventHandler(object sender, TOnFrameProgressEventArgs e);
	public delegate void OnFrameProgress2EventHandler(object sender, TOnFrameProgress2EventArgs e);
	public delegate void OnKeyPressEventHandler(object sender, TOnKeyPressEventArgs e);
	public delegate void OnLogEventHandler(object sender, TOnLogEventArgs e);
	public delegate void OnMotionDetectedEventHandler(object sender, TOnMotionDetectedEventArgs e);
	public delegate void OnMotionNotDetectedEventHandler(object sender, TOnMotionDetectedEventArgs e);
	public delegate void OnMouseDownEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseDown_VideoEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseDown_WindowEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseEnterEventHandler(object sender, TOnVideoMouseEventEventArgs e);
	public delegate void OnMouseLeaveEventHandler(object sender, TOnVideoMouseEventEventArgs e);
	public delegate void OnMouseMoveEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseMove_VideoEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseMove_WindowEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseUpEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseUp_VideoEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseUp_WindowEventHandler(object sender, TOnMouseEventArgs e);
	public delegate void OnMouseWheelEventHandler(object sender, TOnMouseWheelEventArgs e);
	public delegate void OnMultipurposeEncoderCompletedEventHandler(object sender, TOnMultipurposeEncoderNotificationEventArgs e);
	public delegate void OnMultipurposeEncoderErrorEventHandler(object sender, TOnMultipurposeEncoderNotificationEventArgs e);
	public delegate void OnMultipurposeEncoderProgressEventHandler(object sender, TOnMultipurposeEncoderNotificationEventArgs e);
	public delegate void OnPlayerBufferingDataEventHandler(object sender, TOnPlayerBufferingDataEventArgs e);
	public delegate void OnPlayerStateChangedEventHandler(object sender, TOnPlayerStateChangedEventArgs e);
	public delegate void OnPlayerUpdateTrackbarPositionEventHandler(object sender, TOnPlayerUpdateTrackbarPositionEventArgs e);
	public delegate void OnRawAudioSampleEventHandler(object sender, TOnRawSampleEventArgs e);
	public delegate void OnRawVideoSampleEventHandler(object sender, TOnRawSampleEventArgs e);
	public delegate void OnRecordingCompletedEventHandler(object sender, TOnRecordingCompletedEventArgs e);
	public delegate void OnRecordingStartedEventHandler(object sender, TOnFileNotificationEventArgs e);
	public delegate void OnThirdPartyFilterConnectedEventHandler(object sender, TOnThirdPartyFilterConnectedEventArgs e);
	public delegate void OnThirdPartyFilterConnected2EventHandler(object sender, TOnThirdPartyFilterConnected2EventArgs e);
	public delegate void OnThreadSyncEventHandler(object sender, TOnThreadSyncEventArgs e);
	public delegate void OnTVChannelScanStartedEventHandler(object sender, TOnTVChannelScanStartedEventArgs e);
	public delegate void OnTVChannelSelectedEventHandler(object sender, TOnTVChannelSelectedEventArgs e);
	public delegate void OnVideoCompressionSettingsEventHandler(object sender, TOnVideoCompressionSettingsEventArgs e);
	public delegate void OnVideoFromBitmapsNextFrameNeededEventHandler(object sender, TOnVideoFromBitmapsNextFrameNeededEventArgs e);

	// Callbacks the native engine calls: the engine's object, the sender, then the event's values.
	public delegate void TOnFrameBitmapCb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo, IntPtr BitmapInfo);
	public delegate void TOnFrameOverlayUsingDIBCb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo, IntPtr BitmapInfo);
	public delegate void TOnFrameProgressCb(IntPtr Object, IntPtr Sender, long FrameNumber);
	public delegate void TOnFrameProgress2Cb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo);
	public delegate void TOnGraphBuiltCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnInactiveCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnLastCommandCompletedCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnLogCb(IntPtr Object, IntPtr Sender, TLogType LogType, string Severity, string InfoMsg);
	public delegate void TOnMotionDetectedCb(IntPtr Object, IntPtr Sender, IntPtr MotionReport);
	public delegate void TOnMotionNotDetectedCb(IntPtr Object, IntPtr Sender, IntPtr MotionReport);
	public delegate void TOnMouseDownCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseDown_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseDown_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseEnterCb(IntPtr Object, IntPtr Sender, int VideoWindow);
	public delegate void TOnMouseLeaveCb(IntPtr Object, IntPtr Sender, int VideoWindow);
	public delegate void TOnMouseMoveCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseMove_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseMove_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseUpCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseUp_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseUp_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y);
	public delegate void TOnMouseWheelCb(IntPtr Object, IntPtr Sender, int VideoWindow, bool DirectionUp, int X, int Y);
	public delegate void TOnMultipurposeEncoderCompletedCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance);
	public delegate void TOnMultipurposeEncoderErrorCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance);
	public delegate void TOnMultipurposeEncoderProgressCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance);
	public delegate void TOnNoVideoDevicesCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnPlayerBufferingDataCb(IntPtr Object, IntPtr Sender, int Percent);
	public delegate void TOnPlayerEndOfPlaylistCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnPlayerEndOfStreamCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnPlayerOpenedCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnPlayerStateChangedCb(IntPtr Object, IntPtr Sender, TPlayerState OldPlayerState, TPlayerState NewPlayerState);
	public delegate void TOnPlayerUpdateTrackbarPositionCb(IntPtr Object, IntPtr Sender, long TrackPosition);
	public delegate void TOnPreviewStartedCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnRawAudioSampleCb(IntPtr Object, IntPtr Sender, IntPtr Sample, int Size);
	public delegate void TOnRawVideoSampleCb(IntPtr Object, IntPtr Sender, IntPtr Sample, int Size);
	public delegate void TOnRecordingCompletedCb(IntPtr Object, IntPtr Sender, string FileName, bool Success);
	public delegate void TOnRecordingPausedCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnRecordingReadyToStartCb(IntPtr Object, IntPtr Sender);
	public delegate void TOnRecordingStartedCb(IntPtr Object, IntPtr Sender, string FileName);

	// Event arguments. Each names the instance that generates the event in sender.
	/// <summary>OnDirectNetworkStreamingHostUrl event argument: the URL the stream is served at.</summary>
	public class TOnDirectNetworkStreamingHostUrlEventArgs : EventArgs { public IntPtr sender; public string hostUrl; }
	/// <summary>OnDVCommandCompleted event argument.</summary>
	public class TOnDVCommandCompletedEventArgs : EventArgs { public IntPtr sender; }
	/// <summary>OnDVDiscontinuity event argument.</summary>
	public class TOnDVDiscontinuityEventArgs : EventArgs { public IntPtr sender; }
	/// <summary>OnFilterSelected event argument: the filter chosen.</summary>
	public class TOnFilterSelectedEventArgs : EventArgs { public IntPtr sender; public string filterName; }
	/// <summary>OnFrameCaptureCompleted event argument: the file a frame capture wrote, and whether it succeeded.</summary>
	public class TOnFrameCaptureCompletedEventArgs : EventArgs { public IntPtr sender; public string fileName; public bool success; }
	/// <summary>OnFrameProgress event argument: the number of the frame reached.</summary>
	public class TOnFrameProgressEventArgs : EventArgs { public IntPtr sender; public long frameNumber; }
	/// <summary>OnKeyPress event argument: the key pressed.</summary>
	public class TOnKeyPressEventArgs : EventArgs { public IntPtr sender; public char key; }
	/// <summary>OnLog event argument: what is reported, its severity ("lsError", "lsWarning", "lsInformation") and the message.</summary>
	public class TOnLogEventArgs : EventArgs { public IntPtr sender; public TLogType logType; public string severity; public string infoMsg; }
	/// <summary>OnMotionDetected and OnMotionNotDetected event argument: the motion detection report.</summary>
	public class TOnMotionDetectedEventArgs : EventArgs { public IntPtr sender; public IntPtr motionReport; }
	/// <summary>Mouse button and move event argument: the video window and the mouse position.</summary>
	public class TOnMouseEventArgs : EventArgs { public IntPtr sender; public int videoWindow; public int x; public int y; }
	/// <summary>OnPlayerBufferingData event argument: how much of the buffer is filled, in percent.</summary>
	public class TOnPlayerBufferingDataEventArgs : EventArgs { public IntPtr sender; public int percent; }
	/// <summary>OnPlayerStateChanged event argument.</summary>
	public class TOnPlayerStateChangedEventArgs : EventArgs { public IntPtr sender; public TPlayerState oldPlayerState; public TPlayerState newPlayerState; }
	/// <summary>OnPlayerUpdateTrackbarPosition event argument: the position to show on the trackbar.</summary>
	public class TOnPlayerUpdateTrackbarPositionEventArgs : EventArgs { public IntPtr sender; public long track_position; }
	/// <summary>OnRawAudioSample and OnRawVideoSample event argument: the sample and its size in bytes.</summary>
	public class TOnRawSampleEventArgs : EventArgs { public IntPtr sender; public IntPtr sample; public int size; }
	/// <summary>OnRecordingCompleted event argument: the file recorded, and whether the recording succeeded.</summary>
	public class TOnRecordingCompletedEventArgs : EventArgs { public IntPtr sender; public string fileName; public bool success; }
	/// <summary>File notification (OnRecordingStarted) event argument: the file concerned.</summary>
	public class TOnFileNotificationEventArgs : EventArgs { public IntPtr sender; public string fileName; }
	/// <summary>OnThirdPartyFilterConnected event argument.</summary>
	public class TOnThirdPartyFilterConnectedEventArgs : EventArgs { public IntPtr sender; public TThirdPartyFilterList location; public IntPtr intf; }
	/// <summary>OnThirdPartyFilterConnected2 event argument.</summary>
	public class TOnThirdPartyFilterConnected2EventArgs : EventArgs { public IntPtr sender; public string filterName; public IntPtr intf; }
	/// <summary>OnThreadSync event argument.</summary>
	public class TOnThreadSyncEventArgs : EventArgs { public IntPtr sender; public TThreadSyncPoint threadSyncPoint; }
	/// <summary>OnTVChannelScanStarted event argument.</summary>
	public class TOnTVChannelScanStartedEventArgs : EventArgs { public IntPtr sender; public int minChannel; public int maxChannel; }
	/// <summary>OnTVChannelSelected event argument.</summary>
	public class TOnTVChannelSelectedEventArgs : EventArgs
	{
		public IntPtr sender;
		public int channel;
		public bool locked;
		public int defaultVideoFrequency, overriddenVideoFrequency, tunerVideoFrequency, tunerAudioFrequency;
	}
	/// <summary>OnVideoCompressionSettings event argument: what the compressor supports and its defaults.</summary>
	public class TOnVideoCompressionSettingsEventArgs : EventArgs
	{
		public IntPtr sender;
		public bool canKeyFrameRate, canPFramesPerKeyFrame, canQuality, canWindowSize, canSpecifyDataRate;
		public int defaultFrameRate, defaultPFramesPerKey;
		public double defaultQuality;
		public int defaultWindowSize, defaultDataRate;
	}
	/// <summary>OnVideoFromBitmapsNextFrameNeeded event argument.</summary>
	public class TOnVideoFromBitmapsNextFrameNeededEventArgs : EventArgs { public IntPtr sender; public bool firstSample; }
}
