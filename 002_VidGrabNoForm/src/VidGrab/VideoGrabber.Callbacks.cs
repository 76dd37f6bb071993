using System;
using System.Runtime.InteropServices;
using System.Threading;
using VidGrabNoForm;
using VideoGrabberNET.Native;

namespace VidGrab
{
	public partial class VideoGrabber
	{
		// Backing fields of the private events (VideoGrabber.cs and below).
		private EventHandler m_OnGraphBuiltHandlers, m_OnInactiveHandlers, m_OnLastCommandCompletedHandlers, m_OnNoVideoDevicesHandlers, m_OnPlayerEndOfPlaylistHandlers, m_OnPlayerEndOfStreamHandlers, m_OnPlayerOpenedHandlers, m_OnPreviewStartedHandlers, m_OnRecordingPausedHandlers, m_OnRecordingReadyToStartHandlers;
		private OnFrameBitmapEventHandler m_OnFrameBitmapHandlers;
		private OnFrameOverlayUsingDCEventHandler m_OnFrameOverlayUsingDCHandlers;
		private OnFrameOverlayUsingDIBEventHandler m_OnFrameOverlayUsingDIBHandlers;
		private OnFrameProgress2EventHandler m_OnFrameProgress2Handlers;
		private OnFrameProgressEventHandler m_OnFrameProgressHandlers;
		private OnKeyPressEventHandler m_OnKeyPressHandlers;
		private OnLogEventHandler m_OnLogHandlers;
		private OnMotionDetectedEventHandler m_OnMotionDetectedHandlers;
		private OnMotionNotDetectedEventHandler m_OnMotionNotDetectedHandlers;
		private OnMouseDownEventHandler m_OnMouseDownHandlers;
		private OnMouseDown_VideoEventHandler m_OnMouseDown_VideoHandlers;
		private OnMouseDown_WindowEventHandler m_OnMouseDown_WindowHandlers;
		private OnMouseEnterEventHandler m_OnMouseEnterHandlers;
		private OnMouseLeaveEventHandler m_OnMouseLeaveHandlers;
		private OnMouseMoveEventHandler m_OnMouseMoveHandlers;
		private OnMouseMove_VideoEventHandler m_OnMouseMove_VideoHandlers;
		private OnMouseMove_WindowEventHandler m_OnMouseMove_WindowHandlers;
		private OnMouseUpEventHandler m_OnMouseUpHandlers;
		private OnMouseUp_VideoEventHandler m_OnMouseUp_VideoHandlers;
		private OnMouseUp_WindowEventHandler m_OnMouseUp_WindowHandlers;
		private OnMouseWheelEventHandler m_OnMouseWheelHandlers;
		private OnMultipurposeEncoderCompletedEventHandler m_OnMultipurposeEncoderCompletedHandlers;
		private OnMultipurposeEncoderErrorEventHandler m_OnMultipurposeEncoderErrorHandlers;
		private OnMultipurposeEncoderProgressEventHandler m_OnMultipurposeEncoderProgressHandlers;
		private OnPlayerBufferingDataEventHandler m_OnPlayerBufferingDataHandlers;
		private OnPlayerStateChangedEventHandler m_OnPlayerStateChangedHandlers;
		private OnPlayerUpdateTrackbarPositionEventHandler m_OnPlayerUpdateTrackbarPositionHandlers;
		private OnRawAudioSampleEventHandler m_OnRawAudioSampleHandlers;
		private OnRawVideoSampleEventHandler m_OnRawVideoSampleHandlers;
		private OnRecordingCompletedEventHandler m_OnRecordingCompletedHandlers;
		private OnRecordingStartedEventHandler m_OnRecordingStartedHandlers;
		// Handlers of the engine's channel, TV and compression notifications (VideoGrabberNET.cs).
		private OnThirdPartyFilterConnectedEventHandler m_OnThirdPartyFilterConnectedHandlers;
		private OnThirdPartyFilterConnected2EventHandler m_OnThirdPartyFilterConnected2Handlers;
		private OnThreadSyncEventHandler m_OnThreadSyncHandlers;
		private EventHandler m_OnTVChannelScanCompletedHandlers, m_OnVideoDeviceSelectedHandlers;
		private OnTVChannelScanStartedEventHandler m_OnTVChannelScanStartedHandlers;
		private OnTVChannelSelectedEventHandler m_OnTVChannelSelectedHandlers;
		private OnVideoCompressionSettingsEventHandler m_OnVideoCompressionSettingsHandlers;
		private OnVideoFromBitmapsNextFrameNeededEventHandler m_OnVideoFromBitmapsNextFrameNeededHandlers;

		// The callbacks handed to the engine and the handles that keep them alive while it holds them.
		private TOnLogCb m_OnLogCb;
		private TOnMotionDetectedCb m_OnMotionDetectedCb;
		private TOnMotionNotDetectedCb m_OnMotionNotDetectedCb;
		private TOnMouseDownCb m_OnMouseDownCb;
		private TOnMouseDown_VideoCb m_OnMouseDown_VideoCb;
		private TOnMouseDown_WindowCb m_OnMouseDown_WindowCb;
		private TOnMouseEnterCb m_OnMouseEnterCb;
		private TOnMouseLeaveCb m_OnMouseLeaveCb;
		private TOnMouseMoveCb m_OnMouseMoveCb;
		private TOnMouseMove_VideoCb m_OnMouseMove_VideoCb;
		private TOnMouseMove_WindowCb m_OnMouseMove_WindowCb;
		private TOnMouseUpCb m_OnMouseUpCb;
		private TOnMouseUp_VideoCb m_OnMouseUp_VideoCb;
		private TOnMouseUp_WindowCb m_OnMouseUp_WindowCb;
		private TOnMouseWheelCb m_OnMouseWheelCb;
		private TOnMultipurposeEncoderCompletedCb m_OnMultipurposeEncoderCompletedCb;
		private TOnMultipurposeEncoderErrorCb m_OnMultipurposeEncoderErrorCb;
		private TOnMultipurposeEncoderProgressCb m_OnMultipurposeEncoderProgressCb;
		private TOnNoVideoDevicesCb m_OnNoVideoDevicesCb;
		private TOnPlayerBufferingDataCb m_OnPlayerBufferingDataCb;
		private TOnPlayerEndOfPlaylistCb m_OnPlayerEndOfPlaylistCb;
		private TOnPlayerEndOfStreamCb m_OnPlayerEndOfStreamCb;
		private TOnPlayerOpenedCb m_OnPlayerOpenedCb;
		private TOnPlayerStateChangedCb m_OnPlayerStateChangedCb;
		private TOnPlayerUpdateTrackbarPositionCb m_OnPlayerUpdateTrackbarPositionCb;
		private TOnPreviewStartedCb m_OnPreviewStartedCb;
		private TOnRawAudioSampleCb m_OnRawAudioSampleCb;
		private TOnRawVideoSampleCb m_OnRawVideoSampleCb;
		private TOnRecordingCompletedCb m_OnRecordingCompletedCb;
		private TOnRecordingPausedCb m_OnRecordingPausedCb;
		private TOnRecordingReadyToStartCb m_OnRecordingReadyToStartCb;
		private TOnRecordingStartedCb m_OnRecordingStartedCb;
		private TOnFrameBitmapCb m_OnFrameBitmapCb;
		private GCHandle m_OnLogCbGC, m_OnMotionDetectedCbGC, m_OnMotionNotDetectedCbGC, m_OnMouseDownCbGC, m_OnMouseDown_VideoCbGC, m_OnMouseDown_WindowCbGC, m_OnMouseEnterCbGC, m_OnMouseLeaveCbGC, m_OnMouseMoveCbGC, m_OnMouseMove_VideoCbGC, m_OnMouseMove_WindowCbGC, m_OnMouseUpCbGC, m_OnMouseUp_VideoCbGC, m_OnMouseUp_WindowCbGC, m_OnMouseWheelCbGC, m_OnMultipurposeEncoderCompletedCbGC, m_OnMultipurposeEncoderErrorCbGC, m_OnMultipurposeEncoderProgressCbGC, m_OnNoVideoDevicesCbGC, m_OnPlayerBufferingDataCbGC, m_OnPlayerEndOfPlaylistCbGC, m_OnPlayerEndOfStreamCbGC, m_OnPlayerOpenedCbGC, m_OnPlayerStateChangedCbGC, m_OnPlayerUpdateTrackbarPositionCbGC, m_OnPreviewStartedCbGC, m_OnRawAudioSampleCbGC, m_OnRawVideoSampleCbGC, m_OnRecordingCompletedCbGC, m_OnRecordingPausedCbGC, m_OnRecordingReadyToStartCbGC, m_OnRecordingStartedCbGC, m_OnFrameBitmapCbGC;

		/// <summary>
		/// Occurs for every frame grabbed, with the frame's bits and device context (see
		/// TFrameBitmapInfo). The handler runs on the engine's thread while the frame is held, unless
		/// OnFrameBitmapEventSynchrone asks for the control's thread.
		/// </summary>
		public event OnFrameBitmapEventHandler OnFrameBitmap
		{
			add
			{
				if (m_OnFrameBitmapHandlers == null)
				{
					OnFrameBitmap_ += value;
					if (m_OnFrameBitmapCb == null)
					{
						m_OnFrameBitmapCb = OnFrameBitmapCb;
						m_OnFrameBitmapCbGC = GCHandle.Alloc(m_OnFrameBitmapCb);
						GC.KeepAlive(m_OnFrameBitmapCbGC);
					}
					_SetOnFrameBitmap(m_VideoGrabber, m_OnFrameBitmapCb);
				}
			}
			remove
			{
				_SetOnFrameBitmap(m_VideoGrabber, null);
				OnFrameBitmap_ -= value;
				if (m_OnFrameBitmapCbGC.IsAllocated) m_OnFrameBitmapCbGC.Free();
				m_OnFrameBitmapCb = null;
			}
		}

		// Private events that the public ones above and in VideoGrabber.Events.cs store their handlers in.
		private event OnPlayerUpdateTrackbarPositionEventHandler OnPlayerUpdateTrackbarPosition_ { add { AddHandler(ref m_OnPlayerUpdateTrackbarPositionHandlers, value); } remove { RemoveHandler(ref m_OnPlayerUpdateTrackbarPositionHandlers, value); } }
		private event EventHandler OnPreviewStarted_ { add { AddHandler(ref m_OnPreviewStartedHandlers, value); } remove { RemoveHandler(ref m_OnPreviewStartedHandlers, value); } }
		private event OnRawAudioSampleEventHandler OnRawAudioSample_ { add { AddHandler(ref m_OnRawAudioSampleHandlers, value); } remove { RemoveHandler(ref m_OnRawAudioSampleHandlers, value); } }
		private event OnRawVideoSampleEventHandler OnRawVideoSample_ { add { AddHandler(ref m_OnRawVideoSampleHandlers, value); } remove { RemoveHandler(ref m_OnRawVideoSampleHandlers, value); } }
		private event OnRecordingCompletedEventHandler OnRecordingCompleted_ { add { AddHandler(ref m_OnRecordingCompletedHandlers, value); } remove { RemoveHandler(ref m_OnRecordingCompletedHandlers, value); } }
		private event EventHandler OnRecordingPaused_ { add { AddHandler(ref m_OnRecordingPausedHandlers, value); } remove { RemoveHandler(ref m_OnRecordingPausedHandlers, value); } }
		private event EventHandler OnRecordingReadyToStart_ { add { AddHandler(ref m_OnRecordingReadyToStartHandlers, value); } remove { RemoveHandler(ref m_OnRecordingReadyToStartHandlers, value); } }
		private event OnRecordingStartedEventHandler OnRecordingStarted_ { add { AddHandler(ref m_OnRecordingStartedHandlers, value); } remove { RemoveHandler(ref m_OnRecordingStartedHandlers, value); } }
		private event OnFrameBitmapEventHandler OnFrameBitmap_ { add { AddHandler(ref m_OnFrameBitmapHandlers, value); } remove { RemoveHandler(ref m_OnFrameBitmapHandlers, value); } }

		/// <summary>Adds a handler to an event field without a lock, retrying while another thread changes it.</summary>
		private static void AddHandler<T>(ref T field, T value) where T : class
		{
			T current = field, previous;
			do { previous = current; current = Interlocked.CompareExchange(ref field, (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)value), previous); } while (current != previous);
		}

		/// <summary>Removes a handler from an event field in the same way.</summary>
		private static void RemoveHandler<T>(ref T field, T value) where T : class
		{
			T current = field, previous;
			do { previous = current; current = Interlocked.CompareExchange(ref field, (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)value), previous); } while (current != previous);
		}

		/// <summary>
		/// Runs a handler on the control's thread: at once when already there (or when the control has
		/// no window yet), else queued, as the callbacks in VideoGrabberNET.cs do.
		/// </summary>
		private void Notify(DoAction action)
		{
			if (!base.InvokeRequired) action();
			else base.BeginInvoke(action);
		}

		// Callbacks the engine calls; each raises its event when it has a handler.
		private void OnLogCb(IntPtr Object, IntPtr Sender, TLogType LogType, string Severity, string InfoMsg)
		{
			if (m_OnLogHandlers != null)
			{
				TOnLogEventArgs e = new TOnLogEventArgs { sender = Sender, logType = LogType, severity = Severity, infoMsg = InfoMsg };
				Notify(() => m_OnLogHandlers?.Invoke(this, e));
			}
		}

		private void OnMotionDetectedCb(IntPtr Object, IntPtr Sender, IntPtr MotionReport)
		{
			if (m_OnMotionDetectedHandlers != null)
			{
				TOnMotionDetectedEventArgs e = new TOnMotionDetectedEventArgs { sender = Sender, motionReport = MotionReport };
				Notify(() => m_OnMotionDetectedHandlers?.Invoke(this, e));
			}
		}

		private void OnMotionNotDetectedCb(IntPtr Object, IntPtr Sender, IntPtr MotionReport)
		{
			if (m_OnMotionNotDetectedHandlers != null)
			{
				TOnMotionDetectedEventArgs e = new TOnMotionDetectedEventArgs { sender = Sender, motionReport = MotionReport };
				Notify(() => m_OnMotionNotDetectedHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseDownCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseDownHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseDownHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseDown_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseDown_VideoHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseDown_VideoHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseDown_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseDown_WindowHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseDown_WindowHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseEnterCb(IntPtr Object, IntPtr Sender, int VideoWindow)
		{
			if (m_OnMouseEnterHandlers != null)
			{
				TOnVideoMouseEventEventArgs e = new TOnVideoMouseEventEventArgs { sender = Sender, videoWindow = VideoWindow };
				Notify(() => m_OnMouseEnterHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseLeaveCb(IntPtr Object, IntPtr Sender, int VideoWindow)
		{
			if (m_OnMouseLeaveHandlers != null)
			{
				TOnVideoMouseEventEventArgs e = new TOnVideoMouseEventEventArgs { sender = Sender, videoWindow = VideoWindow };
				Notify(() => m_OnMouseLeaveHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseMoveCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseMoveHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseMoveHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseMove_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseMove_VideoHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseMove_VideoHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseMove_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseMove_WindowHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseMove_WindowHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseUpCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseUpHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseUpHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseUp_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseUp_VideoHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseUp_VideoHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseUp_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (m_OnMouseUp_WindowHandlers != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => m_OnMouseUp_WindowHandlers?.Invoke(this, e));
			}
		}

		private void OnMouseWheelCb(IntPtr Object, IntPtr Sender, int VideoWindow, bool DirectionUp, int X, int Y)
		{
			if (m_OnMouseWheelHandlers != null)
			{
				TOnMouseWheelEventArgs e = new TOnMouseWheelEventArgs { sender = Sender, videoWindow = VideoWindow, directionUp = DirectionUp, x = X, y = Y };
				Notify(() => m_OnMouseWheelHandlers?.Invoke(this, e));
			}
		}

		private void OnMultipurposeEncoderCompletedCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
		{
			if (m_OnMultipurposeEncoderCompletedHandlers != null)
			{
				TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
				Notify(() => m_OnMultipurposeEncoderCompletedHandlers?.Invoke(this, e));
			}
		}

		private void OnMultipurposeEncoderErrorCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
		{
			if (m_OnMultipurposeEncoderErrorHandlers != null)
			{
				TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
				Notify(() => m_OnMultipurposeEncoderErrorHandlers?.Invoke(this, e));
			}
		}

		private void OnMultipurposeEncoderProgressCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
		{
			if (m_OnMultipurposeEncoderProgressHandlers != null)
			{
				TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
				Notify(() => m_OnMultipurposeEncoderProgressHandlers?.Invoke(this, e));
			}
		}

		private void OnNoVideoDevicesCb(IntPtr Object, IntPtr Sender)
		{
			if (m_OnNoVideoDevicesHandlers != null)
			{
				Notify(() => m_OnNoVideoDevicesHandlers?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnPlayerBufferingDataCb(IntPtr Object, IntPtr Sender, int Percent)
		{
			if (m_OnPlayerBufferingDataHandlers != null)
			{
				TOnPlayerBufferingDataEventArgs e = new TOnPlayerBufferingDataEventArgs { sender = Sender, percent = Percent };
				Notify(() => m_OnPlayerBufferingDataHandlers?.Invoke(this, e));
			}
		}

		private void OnPlayerEndOfPlaylistCb(IntPtr Object, IntPtr Sender)
		{
			if (m_OnPlayerEndOfPlaylistHandlers != null)
			{
				Notify(() => m_OnPlayerEndOfPlaylistHandlers?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnPlayerEndOfStreamCb(IntPtr Object, IntPtr Sender)
		{
			if (m_OnPlayerEndOfStreamHandlers != null)
			{
				Notify(() => m_OnPlayerEndOfStreamHandlers?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnPlayerOpenedCb(IntPtr Object, IntPtr Sender)
		{
			if (m_OnPlayerOpenedHandlers != null)
			{
				Notify(() => m_OnPlayerOpenedHandlers?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnPlayerStateChangedCb(IntPtr Object, IntPtr Sender, TPlayerState OldPlayerState, TPlayerState NewPlayerState)
		{
			if (m_OnPlayerStateChangedHandlers != null)
			{
				TOnPlayerStateChangedEventArgs e = new TOnPlayerStateChangedEventArgs { sender = Sender, oldPlayerState = OldPlayerState, newPlayerState = NewPlayerState };
				Notify(() => m_OnPlayerStateChangedHandlers?.Invoke(this, e));
			}
		}

		private void OnPlayerUpdateTrackbarPositionCb(IntPtr Object, IntPtr Sender, long TrackPosition)
		{
			if (m_OnPlayerUpdateTrackbarPositionHandlers != null)
			{
				TOnPlayerUpdateTrackbarPositionEventArgs e = new TOnPlayerUpdateTrackbarPositionEventArgs { sender = Sender, track_position = TrackPosition };
				Notify(() => m_OnPlayerUpdateTrackbarPositionHandlers?.Invoke(this, e));
			}
		}

		private void OnPreviewStartedCb(IntPtr Object, IntPtr Sender)
		{
			if (m_OnPreviewStartedHandlers != null)
			{
				Notify(() => m_OnPreviewStartedHandlers?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnRawAudioSampleCb(IntPtr Object, IntPtr Sender, IntPtr Sample, int Size)
		{
			if (m_OnRawAudioSampleHandlers != null)
			{
				TOnRawSampleEventArgs e = new TOnRawSampleEventArgs { sender = Sender, sample = Sample, size = Size };
				Notify(() => m_OnRawAudioSampleHandlers?.Invoke(this, e));
			}
		}

		private void OnRawVideoSampleCb(IntPtr Object, IntPtr Sender, IntPtr Sample, int Size)
		{
			if (m_OnRawVideoSampleHandlers != null)
			{
				TOnRawSampleEventArgs e = new TOnRawSampleEventArgs { sender = Sender, sample = Sample, size = Size };
				Notify(() => m_OnRawVideoSampleHandlers?.Invoke(this, e));
			}
		}

		private void OnRecordingCompletedCb(IntPtr Object, IntPtr Sender, string FileName, bool Success)
		{
			if (m_OnRecordingCompletedHandlers != null)
			{
				TOnRecordingCompletedEventArgs e = new TOnRecordingCompletedEventArgs { sender = Sender, fileName = FileName, success = Success };
				Notify(() => m_OnRecordingCompletedHandlers?.Invoke(this, e));
			}
		}

		private void OnRecordingPausedCb(IntPtr Object, IntPtr Sender)
		{
			if (m_OnRecordingPausedHandlers != null)
			{
				Notify(() => m_OnRecordingPausedHandlers?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnRecordingReadyToStartCb(IntPtr Object, IntPtr Sender)
		{
			if (m_OnRecordingReadyToStartHandlers != null)
			{
				Notify(() => m_OnRecordingReadyToStartHandlers?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnRecordingStartedCb(IntPtr Object, IntPtr Sender, string FileName)
		{
			if (m_OnRecordingStartedHandlers != null)
			{
				TOnFileNotificationEventArgs e = new TOnFileNotificationEventArgs { sender = Sender, fileName = FileName };
				Notify(() => m_OnRecordingStartedHandlers?.Invoke(this, e));
			}
		}

		private void OnFrameBitmapCb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo, IntPtr BitmapInfo)
		{
			if (m_OnFrameBitmapHandlers != null)
			{
				TOnFrameBitmapEventArgs e = new TOnFrameBitmapEventArgs { sender = Sender, frameInfo = FrameInfo, bitmapInfo = BitmapInfo };
				if (OnFrameBitmapEventSynchrone && base.InvokeRequired) base.Invoke((DoAction)(() => m_OnFrameBitmapHandlers?.Invoke(this, e)));
				else m_OnFrameBitmapHandlers?.Invoke(this, e);
			}
		}

		// Registration of the callbacks with the engine (a null callback clears it).
		private static void _SetOnLog(IntPtr vg, TOnLogCb cb) => VideoGrabberEngine.SetCallback(vg, "OnLog", cb);
		private static void _SetOnMotionDetected(IntPtr vg, TOnMotionDetectedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMotionDetected", cb);
		private static void _SetOnMotionNotDetected(IntPtr vg, TOnMotionNotDetectedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMotionNotDetected", cb);
		private static void _SetOnMouseDown(IntPtr vg, TOnMouseDownCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseDown", cb);
		private static void _SetOnMouseDown_Video(IntPtr vg, TOnMouseDown_VideoCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseDown_Video", cb);
		private static void _SetOnMouseDown_Window(IntPtr vg, TOnMouseDown_WindowCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseDown_Window", cb);
		private static void _SetOnMouseEnter(IntPtr vg, TOnMouseEnterCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseEnter", cb);
		private static void _SetOnMouseLeave(IntPtr vg, TOnMouseLeaveCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseLeave", cb);
		private static void _SetOnMouseMove(IntPtr vg, TOnMouseMoveCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseMove", cb);
		private static void _SetOnMouseMove_Video(IntPtr vg, TOnMouseMove_VideoCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseMove_Video", cb);
		private static void _SetOnMouseMove_Window(IntPtr vg, TOnMouseMove_WindowCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseMove_Window", cb);
		private static void _SetOnMouseUp(IntPtr vg, TOnMouseUpCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseUp", cb);
		private static void _SetOnMouseUp_Video(IntPtr vg, TOnMouseUp_VideoCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseUp_Video", cb);
		private static void _SetOnMouseUp_Window(IntPtr vg, TOnMouseUp_WindowCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseUp_Window", cb);
		private static void _SetOnMouseWheel(IntPtr vg, TOnMouseWheelCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseWheel", cb);
		private static void _SetOnMultipurposeEncoderCompleted(IntPtr vg, TOnMultipurposeEncoderCompletedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMultipurposeEncoderCompleted", cb);
		private static void _SetOnMultipurposeEncoderError(IntPtr vg, TOnMultipurposeEncoderErrorCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMultipurposeEncoderError", cb);
		private static void _SetOnMultipurposeEncoderProgress(IntPtr vg, TOnMultipurposeEncoderProgressCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMultipurposeEncoderProgress", cb);
		private static void _SetOnNoVideoDevices(IntPtr vg, TOnNoVideoDevicesCb cb) => VideoGrabberEngine.SetCallback(vg, "OnNoVideoDevices", cb);
		private static void _SetOnPlayerBufferingData(IntPtr vg, TOnPlayerBufferingDataCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerBufferingData", cb);
		private static void _SetOnPlayerEndOfPlaylist(IntPtr vg, TOnPlayerEndOfPlaylistCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerEndOfPlaylist", cb);
		private static void _SetOnPlayerEndOfStream(IntPtr vg, TOnPlayerEndOfStreamCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerEndOfStream", cb);
		private static void _SetOnPlayerOpened(IntPtr vg, TOnPlayerOpenedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerOpened", cb);
		private static void _SetOnPlayerStateChanged(IntPtr vg, TOnPlayerStateChangedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerStateChanged", cb);
		private static void _SetOnPlayerUpdateTrackbarPosition(IntPtr vg, TOnPlayerUpdateTrackbarPositionCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerUpdateTrackbarPosition", cb);
		private static void _SetOnPreviewStarted(IntPtr vg, TOnPreviewStartedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPreviewStarted", cb);
		private static void _SetOnRawAudioSample(IntPtr vg, TOnRawAudioSampleCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRawAudioSample", cb);
		private static void _SetOnRawVideoSample(IntPtr vg, TOnRawVideoSampleCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRawVideoSample", cb);
		private static void _SetOnRecordingCompleted(IntPtr vg, TOnRecordingCompletedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRecordingCompleted", cb);
		private static void _SetOnRecordingPaused(IntPtr vg, TOnRecordingPausedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRecordingPaused", cb);
		private static void _SetOnRecordingReadyToStart(IntPtr vg, TOnRecordingReadyToStartCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRecordingReadyToStart", cb);
		private static void _SetOnRecordingStarted(IntPtr vg, TOnRecordingStartedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRecordingStarted", cb);
		private static void _SetOnFrameBitmap(IntPtr vg, TOnFrameBitmapCb cb) => VideoGrabberEngine.SetCallback(vg, "OnFrameBitmap", cb);
		private static void _SetVideoDoubleBuffered(IntPtr vg, bool value) => VideoGrabberEngine.SetValue(vg, "VideoDoubleBuffered", value);

		/// <summary>Frees the handles that kept the callbacks alive for the engine.</summary>
		private void FreeCallbackHandles()
		{
			foreach (GCHandle handle in new[] { m_OnLogCbGC, m_OnMotionDetectedCbGC, m_OnMotionNotDetectedCbGC, m_OnMouseDownCbGC, m_OnMouseDown_VideoCbGC, m_OnMouseDown_WindowCbGC, m_OnMouseEnterCbGC, m_OnMouseLeaveCbGC, m_OnMouseMoveCbGC, m_OnMouseMove_VideoCbGC, m_OnMouseMove_WindowCbGC, m_OnMouseUpCbGC, m_OnMouseUp_VideoCbGC, m_OnMouseUp_WindowCbGC, m_OnMouseWheelCbGC, m_OnMultipurposeEncoderCompletedCbGC, m_OnMultipurposeEncoderErrorCbGC, m_OnMultipurposeEncoderProgressCbGC, m_OnNoVideoDevicesCbGC, m_OnPlayerBufferingDataCbGC, m_OnPlayerEndOfPlaylistCbGC, m_OnPlayerEndOfStreamCbGC, m_OnPlayerOpenedCbGC, m_OnPlayerStateChangedCbGC, m_OnPlayerUpdateTrackbarPositionCbGC, m_OnPreviewStartedCbGC, m_OnRawAudioSampleCbGC, m_OnRawVideoSampleCbGC, m_OnRecordingCompletedCbGC, m_OnRecordingPausedCbGC, m_OnRecordingReadyToStartCbGC, m_OnRecordingStartedCbGC, m_OnFrameBitmapCbGC })
			{
				if (handle.IsAllocated) handle.Free();
			}
		}
	}
}
