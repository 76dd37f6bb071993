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
		private EventHandler hh, hi, hk, id, ig, ih, ii, il, iq, ir;
		private OnFrameBitmapEventHandler hb;
		private OnFrameOverlayUsingDCEventHandler hd;
		private OnFrameOverlayUsingDIBEventHandler he;
		private OnFrameProgress2EventHandler hg;
		private OnFrameProgressEventHandler hf;
		private OnKeyPressEventHandler hj;
		private OnLogEventHandler hl;
		private OnMotionDetectedEventHandler hm;
		private OnMotionNotDetectedEventHandler hn;
		private OnMouseDownEventHandler ho;
		private OnMouseDown_VideoEventHandler hp;
		private OnMouseDown_WindowEventHandler hq;
		private OnMouseEnterEventHandler hr;
		private OnMouseLeaveEventHandler hs;
		private OnMouseMoveEventHandler ht;
		private OnMouseMove_VideoEventHandler hu;
		private OnMouseMove_WindowEventHandler hv;
		private OnMouseUpEventHandler hw;
		private OnMouseUp_VideoEventHandler hx;
		private OnMouseUp_WindowEventHandler hy;
		private OnMouseWheelEventHandler hz;
		private OnMultipurposeEncoderCompletedEventHandler ia;
		private OnMultipurposeEncoderErrorEventHandler ib;
		private OnMultipurposeEncoderProgressEventHandler ic;
		private OnPlayerBufferingDataEventHandler ie;
		private OnPlayerStateChangedEventHandler ij;
		private OnPlayerUpdateTrackbarPositionEventHandler ik;
		private OnRawAudioSampleEventHandler im;
		private OnRawVideoSampleEventHandler io;
		private OnRecordingCompletedEventHandler ip;
		private OnRecordingStartedEventHandler it;
		// Handlers of the engine's channel, TV and compression notifications (VideoGrabberNET.cs).
		private OnThirdPartyFilterConnectedEventHandler jc;
		private OnThirdPartyFilterConnected2EventHandler jd;
		private OnThreadSyncEventHandler je;
		private EventHandler jf, jj;
		private OnTVChannelScanStartedEventHandler jg;
		private OnTVChannelSelectedEventHandler jh;
		private OnVideoCompressionSettingsEventHandler ji;
		private OnVideoFromBitmapsNextFrameNeededEventHandler jk;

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
				if (hb == null)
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
		private event OnPlayerUpdateTrackbarPositionEventHandler OnPlayerUpdateTrackbarPosition_ { add { AddHandler(ref ik, value); } remove { RemoveHandler(ref ik, value); } }
		private event EventHandler OnPreviewStarted_ { add { AddHandler(ref il, value); } remove { RemoveHandler(ref il, value); } }
		private event OnRawAudioSampleEventHandler OnRawAudioSample_ { add { AddHandler(ref im, value); } remove { RemoveHandler(ref im, value); } }
		private event OnRawVideoSampleEventHandler OnRawVideoSample_ { add { AddHandler(ref io, value); } remove { RemoveHandler(ref io, value); } }
		private event OnRecordingCompletedEventHandler OnRecordingCompleted_ { add { AddHandler(ref ip, value); } remove { RemoveHandler(ref ip, value); } }
		private event EventHandler OnRecordingPaused_ { add { AddHandler(ref iq, value); } remove { RemoveHandler(ref iq, value); } }
		private event EventHandler OnRecordingReadyToStart_ { add { AddHandler(ref ir, value); } remove { RemoveHandler(ref ir, value); } }
		private event OnRecordingStartedEventHandler OnRecordingStarted_ { add { AddHandler(ref it, value); } remove { RemoveHandler(ref it, value); } }
		private event OnFrameBitmapEventHandler OnFrameBitmap_ { add { AddHandler(ref hb, value); } remove { RemoveHandler(ref hb, value); } }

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
			if (hl != null)
			{
				TOnLogEventArgs e = new TOnLogEventArgs { sender = Sender, logType = LogType, severity = Severity, infoMsg = InfoMsg };
				Notify(() => hl?.Invoke(this, e));
			}
		}

		private void OnMotionDetectedCb(IntPtr Object, IntPtr Sender, IntPtr MotionReport)
		{
			if (hm != null)
			{
				TOnMotionDetectedEventArgs e = new TOnMotionDetectedEventArgs { sender = Sender, motionReport = MotionReport };
				Notify(() => hm?.Invoke(this, e));
			}
		}

		private void OnMotionNotDetectedCb(IntPtr Object, IntPtr Sender, IntPtr MotionReport)
		{
			if (hn != null)
			{
				TOnMotionDetectedEventArgs e = new TOnMotionDetectedEventArgs { sender = Sender, motionReport = MotionReport };
				Notify(() => hn?.Invoke(this, e));
			}
		}

		private void OnMouseDownCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (ho != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => ho?.Invoke(this, e));
			}
		}

		private void OnMouseDown_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (hp != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => hp?.Invoke(this, e));
			}
		}

		private void OnMouseDown_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (hq != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => hq?.Invoke(this, e));
			}
		}

		private void OnMouseEnterCb(IntPtr Object, IntPtr Sender, int VideoWindow)
		{
			if (hr != null)
			{
				TOnVideoMouseEventEventArgs e = new TOnVideoMouseEventEventArgs { sender = Sender, videoWindow = VideoWindow };
				Notify(() => hr?.Invoke(this, e));
			}
		}

		private void OnMouseLeaveCb(IntPtr Object, IntPtr Sender, int VideoWindow)
		{
			if (hs != null)
			{
				TOnVideoMouseEventEventArgs e = new TOnVideoMouseEventEventArgs { sender = Sender, videoWindow = VideoWindow };
				Notify(() => hs?.Invoke(this, e));
			}
		}

		private void OnMouseMoveCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (ht != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => ht?.Invoke(this, e));
			}
		}

		private void OnMouseMove_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (hu != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => hu?.Invoke(this, e));
			}
		}

		private void OnMouseMove_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (hv != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => hv?.Invoke(this, e));
			}
		}

		private void OnMouseUpCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (hw != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => hw?.Invoke(this, e));
			}
		}

		private void OnMouseUp_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (hx != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => hx?.Invoke(this, e));
			}
		}

		private void OnMouseUp_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
		{
			if (hy != null)
			{
				TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
				Notify(() => hy?.Invoke(this, e));
			}
		}

		private void OnMouseWheelCb(IntPtr Object, IntPtr Sender, int VideoWindow, bool DirectionUp, int X, int Y)
		{
			if (hz != null)
			{
				TOnMouseWheelEventArgs e = new TOnMouseWheelEventArgs { sender = Sender, videoWindow = VideoWindow, directionUp = DirectionUp, x = X, y = Y };
				Notify(() => hz?.Invoke(this, e));
			}
		}

		private void OnMultipurposeEncoderCompletedCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
		{
			if (ia != null)
			{
				TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
				Notify(() => ia?.Invoke(this, e));
			}
		}

		private void OnMultipurposeEncoderErrorCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
		{
			if (ib != null)
			{
				TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
				Notify(() => ib?.Invoke(this, e));
			}
		}

		private void OnMultipurposeEncoderProgressCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
		{
			if (ic != null)
			{
				TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
				Notify(() => ic?.Invoke(this, e));
			}
		}

		private void OnNoVideoDevicesCb(IntPtr Object, IntPtr Sender)
		{
			if (id != null)
			{
				Notify(() => id?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnPlayerBufferingDataCb(IntPtr Object, IntPtr Sender, int Percent)
		{
			if (ie != null)
			{
				TOnPlayerBufferingDataEventArgs e = new TOnPlayerBufferingDataEventArgs { sender = Sender, percent = Percent };
				Notify(() => ie?.Invoke(this, e));
			}
		}

		private void OnPlayerEndOfPlaylistCb(IntPtr Object, IntPtr Sender)
		{
			if (ig != null)
			{
				Notify(() => ig?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnPlayerEndOfStreamCb(IntPtr Object, IntPtr Sender)
		{
			if (ih != null)
			{
				Notify(() => ih?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnPlayerOpenedCb(IntPtr Object, IntPtr Sender)
		{
			if (ii != null)
			{
				Notify(() => ii?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnPlayerStateChangedCb(IntPtr Object, IntPtr Sender, TPlayerState OldPlayerState, TPlayerState NewPlayerState)
		{
			if (ij != null)
			{
				TOnPlayerStateChangedEventArgs e = new TOnPlayerStateChangedEventArgs { sender = Sender, oldPlayerState = OldPlayerState, newPlayerState = NewPlayerState };
				Notify(() => ij?.Invoke(this, e));
			}
		}

		private void OnPlayerUpdateTrackbarPositionCb(IntPtr Object, IntPtr Sender, long TrackPosition)
		{
			if (ik != null)
			{
				TOnPlayerUpdateTrackbarPositionEventArgs e = new TOnPlayerUpdateTrackbarPositionEventArgs { sender = Sender, track_position = TrackPosition };
				Notify(() => ik?.Invoke(this, e));
			}
		}

		private void OnPreviewStartedCb(IntPtr Object, IntPtr Sender)
		{
			if (il != null)
			{
				Notify(() => il?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnRawAudioSampleCb(IntPtr Object, IntPtr Sender, IntPtr Sample, int Size)
		{
			if (im != null)
			{
				TOnRawSampleEventArgs e = new TOnRawSampleEventArgs { sender = Sender, sample = Sample, size = Size };
				Notify(() => im?.Invoke(this, e));
			}
		}

		private void OnRawVideoSampleCb(IntPtr Object, IntPtr Sender, IntPtr Sample, int Size)
		{
			if (io != null)
			{
				TOnRawSampleEventArgs e = new TOnRawSampleEventArgs { sender = Sender, sample = Sample, size = Size };
				Notify(() => io?.Invoke(this, e));
			}
		}

		private void OnRecordingCompletedCb(IntPtr Object, IntPtr Sender, string FileName, bool Success)
		{
			if (ip != null)
			{
				TOnRecordingCompletedEventArgs e = new TOnRecordingCompletedEventArgs { sender = Sender, fileName = FileName, success = Success };
				Notify(() => ip?.Invoke(this, e));
			}
		}

		private void OnRecordingPausedCb(IntPtr Object, IntPtr Sender)
		{
			if (iq != null)
			{
				Notify(() => iq?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnRecordingReadyToStartCb(IntPtr Object, IntPtr Sender)
		{
			if (ir != null)
			{
				Notify(() => ir?.Invoke(this, EventArgs.Empty));
			}
		}

		private void OnRecordingStartedCb(IntPtr Object, IntPtr Sender, string FileName)
		{
			if (it != null)
			{
				TOnFileNotificationEventArgs e = new TOnFileNotificationEventArgs { sender = Sender, fileName = FileName };
				Notify(() => it?.Invoke(this, e));
			}
		}

		private void OnFrameBitmapCb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo, IntPtr BitmapInfo)
		{
			if (hb != null)
			{
				TOnFrameBitmapEventArgs e = new TOnFrameBitmapEventArgs { sender = Sender, frameInfo = FrameInfo, bitmapInfo = BitmapInfo };
				if (OnFrameBitmapEventSynchrone && base.InvokeRequired) base.Invoke((DoAction)(() => hb?.Invoke(this, e)));
				else hb?.Invoke(this, e);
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
