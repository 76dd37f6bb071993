using System;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using VidGrab;
using VideoGrabberNET.Native;

namespace VidGrabNoForm
{
    public partial class VideoGrabberBase
    {
        // Backing fields of the private events (VideoGrabberBase.cs and below).
        private EventHandler m_OnDeviceLostHandlers, m_OnDeviceReconnectedHandlers, m_OnDeviceReconnectingHandlers, m_OnDiskFullHandlers, m_OnFirstFrameReceivedHandlers, m_OnGraphBuiltHandlers, m_OnInactiveHandlers, m_OnLastCommandCompletedHandlers, m_OnNoVideoDevicesHandlers, m_OnPlayerEndOfPlaylistHandlers, m_OnPlayerEndOfStreamHandlers, m_OnPlayerOpenedHandlers, m_OnPreviewStartedHandlers;
        private OnDVCommandCompletedEventHandler m_OnDVCommandCompletedHandlers;
        private OnDVDiscontinuityEventHandler m_OnDVDiscontinuityHandlers;
        private OnDirectNetworkStreamingHostUrlEventHandler m_OnDirectNetworkStreamingHostUrlHandlers;
        private OnEnumerateWindowsEventHandler m_OnEnumerateWindowsHandlers;
        private OnFilterSelectedEventHandler m_OnFilterSelectedHandlers;
        private OnFrameBitmapEventHandler m_OnFrameBitmapHandlers;
        private OnFrameCaptureCompletedEventHandler m_OnFrameCaptureCompletedHandlers;
        private OnFrameOverlayUsingDCEventHandler m_OnFrameOverlayUsingDCHandlers;
        private OnFrameOverlayUsingDIBEventHandler m_OnFrameOverlayUsingDIBHandlers;
        private OnFrameProgress2EventHandler m_OnFrameProgress2Handlers;
        private OnFrameProgressEventHandler m_OnFrameProgressHandlers;
        private OnLogEventHandler m_OnLogHandlers;
        private OnMotionDetectedEventHandler m_OnMotionDetectedHandlers;
        private OnMotionNotDetectedEventHandler m_OnMotionNotDetectedHandlers;
        private OnMouseDown_VideoEventHandler m_OnMouseDown_VideoHandlers;
        private OnMouseDown_WindowEventHandler m_OnMouseDown_WindowHandlers;
        private OnMouseEnterEventHandler m_OnMouseEnterHandlers;
        private OnMouseLeaveEventHandler m_OnMouseLeaveHandlers;
        private OnMouseMove_VideoEventHandler m_OnMouseMove_VideoHandlers;
        private OnMouseMove_WindowEventHandler m_OnMouseMove_WindowHandlers;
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

        // The handlers of each public event, read when the event is raised or subscribed.
        private OnFrameOverlayUsingDIBEventHandler OnFrameOverlayUsingDIBEvent => m_OnFrameOverlayUsingDIBHandlers;
        private OnFrameProgressEventHandler OnFrameProgressEvent => m_OnFrameProgressHandlers;
        private OnFrameProgress2EventHandler OnFrameProgress2Event => m_OnFrameProgress2Handlers;
        private EventHandler OnGraphBuiltEvent => m_OnGraphBuiltHandlers;
        private EventHandler OnInactiveEvent => m_OnInactiveHandlers;
        private EventHandler OnLastCommandCompletedEvent => m_OnLastCommandCompletedHandlers;
        private OnLogEventHandler OnLogEvent => m_OnLogHandlers;
        private OnMotionDetectedEventHandler OnMotionDetectedEvent => m_OnMotionDetectedHandlers;
        private OnMotionNotDetectedEventHandler OnMotionNotDetectedEvent => m_OnMotionNotDetectedHandlers;
        private OnMouseDown_VideoEventHandler OnMouseDown_VideoEvent => m_OnMouseDown_VideoHandlers;
        private OnMouseDown_WindowEventHandler OnMouseDown_WindowEvent => m_OnMouseDown_WindowHandlers;
        private OnMouseEnterEventHandler OnMouseEnterEvent => m_OnMouseEnterHandlers;
        private OnMouseLeaveEventHandler OnMouseLeaveEvent => m_OnMouseLeaveHandlers;
        private OnMouseMove_VideoEventHandler OnMouseMove_VideoEvent => m_OnMouseMove_VideoHandlers;
        private OnMouseMove_WindowEventHandler OnMouseMove_WindowEvent => m_OnMouseMove_WindowHandlers;
        private OnMouseUp_VideoEventHandler OnMouseUp_VideoEvent => m_OnMouseUp_VideoHandlers;
        private OnMouseUp_WindowEventHandler OnMouseUp_WindowEvent => m_OnMouseUp_WindowHandlers;
        private OnMouseWheelEventHandler OnMouseWheelEvent => m_OnMouseWheelHandlers;
        private OnMultipurposeEncoderCompletedEventHandler OnMultipurposeEncoderCompletedEvent => m_OnMultipurposeEncoderCompletedHandlers;
        private OnMultipurposeEncoderErrorEventHandler OnMultipurposeEncoderErrorEvent => m_OnMultipurposeEncoderErrorHandlers;
        private OnMultipurposeEncoderProgressEventHandler OnMultipurposeEncoderProgressEvent => m_OnMultipurposeEncoderProgressHandlers;
        private EventHandler OnNoVideoDevicesEvent => m_OnNoVideoDevicesHandlers;
        private OnPlayerBufferingDataEventHandler OnPlayerBufferingDataEvent => m_OnPlayerBufferingDataHandlers;
        private EventHandler OnPlayerEndOfPlaylistEvent => m_OnPlayerEndOfPlaylistHandlers;
        private EventHandler OnPlayerEndOfStreamEvent => m_OnPlayerEndOfStreamHandlers;
        private EventHandler OnPlayerOpenedEvent => m_OnPlayerOpenedHandlers;
        private OnPlayerStateChangedEventHandler OnPlayerStateChangedEvent => m_OnPlayerStateChangedHandlers;
        private OnPlayerUpdateTrackbarPositionEventHandler OnPlayerUpdateTrackbarPositionEvent => m_OnPlayerUpdateTrackbarPositionHandlers;
        private EventHandler OnPreviewStartedEvent => m_OnPreviewStartedHandlers;
        private OnRawAudioSampleEventHandler OnRawAudioSampleEvent => m_OnRawAudioSampleHandlers;
        private OnRawVideoSampleEventHandler OnRawVideoSampleEvent => m_OnRawVideoSampleHandlers;
        private OnRecordingCompletedEventHandler OnRecordingCompletedEvent => m_OnRecordingCompletedHandlers;
        private OnFrameBitmapEventHandler OnFrameBitmapEvent => m_OnFrameBitmapHandlers;
        private OnRecordingStartedEventHandler OnRecordingStartedEvent => m_OnRecordingStartedHandlers;

        // The callbacks handed to the engine and the handles that keep them alive while it holds them.
        private TOnFrameOverlayUsingDIBCb m_OnFrameOverlayUsingDIBCb;
        private TOnFrameProgressCb m_OnFrameProgressCb;
        private TOnFrameProgress2Cb m_OnFrameProgress2Cb;
        private TOnGraphBuiltCb m_OnGraphBuiltCb;
        private TOnInactiveCb m_OnInactiveCb;
        private TOnLastCommandCompletedCb m_OnLastCommandCompletedCb;
        private TOnLogCb m_OnLogCb;
        private TOnMotionDetectedCb m_OnMotionDetectedCb;
        private TOnMotionNotDetectedCb m_OnMotionNotDetectedCb;
        private TOnMouseDown_VideoCb m_OnMouseDown_VideoCb;
        private TOnMouseDown_WindowCb m_OnMouseDown_WindowCb;
        private TOnMouseEnterCb m_OnMouseEnterCb;
        private TOnMouseLeaveCb m_OnMouseLeaveCb;
        private TOnMouseMove_VideoCb m_OnMouseMove_VideoCb;
        private TOnMouseMove_WindowCb m_OnMouseMove_WindowCb;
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
        private TOnFrameBitmapCb m_OnFrameBitmapCb;
        private TOnRecordingStartedCb m_OnRecordingStartedCb;
        private GCHandle m_OnFrameOverlayUsingDIBCbGC, m_OnFrameProgressCbGC, m_OnFrameProgress2CbGC, m_OnGraphBuiltCbGC, m_OnInactiveCbGC, m_OnLastCommandCompletedCbGC, m_OnLogCbGC, m_OnMotionDetectedCbGC, m_OnMotionNotDetectedCbGC, m_OnMouseDown_VideoCbGC, m_OnMouseDown_WindowCbGC, m_OnMouseEnterCbGC, m_OnMouseLeaveCbGC, m_OnMouseMove_VideoCbGC, m_OnMouseMove_WindowCbGC, m_OnMouseUp_VideoCbGC, m_OnMouseUp_WindowCbGC, m_OnMouseWheelCbGC, m_OnMultipurposeEncoderCompletedCbGC, m_OnMultipurposeEncoderErrorCbGC, m_OnMultipurposeEncoderProgressCbGC, m_OnNoVideoDevicesCbGC, m_OnPlayerBufferingDataCbGC, m_OnPlayerEndOfPlaylistCbGC, m_OnPlayerEndOfStreamCbGC, m_OnPlayerOpenedCbGC, m_OnPlayerStateChangedCbGC, m_OnPlayerUpdateTrackbarPositionCbGC, m_OnPreviewStartedCbGC, m_OnRawAudioSampleCbGC, m_OnRawVideoSampleCbGC, m_OnRecordingCompletedCbGC, m_OnFrameBitmapCbGC, m_OnRecordingStartedCbGC;

        // Private events that the public events store their handlers in.
        private event OnMultipurposeEncoderErrorEventHandler OnMultipurposeEncoderError_ { add { CombineEventHandler(ref m_OnMultipurposeEncoderErrorHandlers, value); } remove { RemoveEventHandler(ref m_OnMultipurposeEncoderErrorHandlers, value); } }
        private event OnMultipurposeEncoderProgressEventHandler OnMultipurposeEncoderProgress_ { add { CombineEventHandler(ref m_OnMultipurposeEncoderProgressHandlers, value); } remove { RemoveEventHandler(ref m_OnMultipurposeEncoderProgressHandlers, value); } }
        private event EventHandler OnNoVideoDevices_ { add { CombineEventHandler(ref m_OnNoVideoDevicesHandlers, value); } remove { RemoveEventHandler(ref m_OnNoVideoDevicesHandlers, value); } }
        private event OnPlayerBufferingDataEventHandler OnPlayerBufferingData_ { add { CombineEventHandler(ref m_OnPlayerBufferingDataHandlers, value); } remove { RemoveEventHandler(ref m_OnPlayerBufferingDataHandlers, value); } }
        private event EventHandler OnPlayerEndOfPlaylist_ { add { CombineEventHandler(ref m_OnPlayerEndOfPlaylistHandlers, value); } remove { RemoveEventHandler(ref m_OnPlayerEndOfPlaylistHandlers, value); } }
        private event EventHandler OnPlayerEndOfStream_ { add { CombineEventHandler(ref m_OnPlayerEndOfStreamHandlers, value); } remove { RemoveEventHandler(ref m_OnPlayerEndOfStreamHandlers, value); } }
        private event EventHandler OnPlayerOpened_ { add { CombineEventHandler(ref m_OnPlayerOpenedHandlers, value); } remove { RemoveEventHandler(ref m_OnPlayerOpenedHandlers, value); } }
        private event OnPlayerStateChangedEventHandler OnPlayerStateChanged_ { add { CombineEventHandler(ref m_OnPlayerStateChangedHandlers, value); } remove { RemoveEventHandler(ref m_OnPlayerStateChangedHandlers, value); } }
        private event OnPlayerUpdateTrackbarPositionEventHandler OnPlayerUpdateTrackbarPosition_ { add { CombineEventHandler(ref m_OnPlayerUpdateTrackbarPositionHandlers, value); } remove { RemoveEventHandler(ref m_OnPlayerUpdateTrackbarPositionHandlers, value); } }
        private event EventHandler OnPreviewStarted_ { add { CombineEventHandler(ref m_OnPreviewStartedHandlers, value); } remove { RemoveEventHandler(ref m_OnPreviewStartedHandlers, value); } }
        private event OnRawAudioSampleEventHandler OnRawAudioSample_ { add { CombineEventHandler(ref m_OnRawAudioSampleHandlers, value); } remove { RemoveEventHandler(ref m_OnRawAudioSampleHandlers, value); } }
        private event OnRawVideoSampleEventHandler OnRawVideoSample_ { add { CombineEventHandler(ref m_OnRawVideoSampleHandlers, value); } remove { RemoveEventHandler(ref m_OnRawVideoSampleHandlers, value); } }
        private event OnRecordingCompletedEventHandler OnRecordingCompleted_ { add { CombineEventHandler(ref m_OnRecordingCompletedHandlers, value); } remove { RemoveEventHandler(ref m_OnRecordingCompletedHandlers, value); } }
        private event OnRecordingStartedEventHandler OnRecordingStarted_ { add { CombineEventHandler(ref m_OnRecordingStartedHandlers, value); } remove { RemoveEventHandler(ref m_OnRecordingStartedHandlers, value); } }

        /// <summary>
        /// Occurs for every frame grabbed, with the frame's bits and device context (see TFrameBitmapInfo).
        /// The handler runs on the engine's thread while the frame is held.
        /// </summary>
        public event OnFrameBitmapEventHandler OnFrameBitmap
        {
            add
            {
                if (OnFrameBitmapEvent == null)
                {
                    this.OnFrameBitmap_ += value;
                    if (null == m_OnFrameBitmapCb)
                    {
                        this.m_OnFrameBitmapCb = new TOnFrameBitmapCb(this.OnFrameBitmapCb);
                        m_OnFrameBitmapCbGC = GCHandle.Alloc(m_OnFrameBitmapCb, GCHandleType.Normal);
                        System.GC.KeepAlive(m_OnFrameBitmapCbGC);
                    }
                    this._SetOnFrameBitmap(this.m_VideoGrabber, this.m_OnFrameBitmapCb);
                }
            }
            remove
            {
                this._SetOnFrameBitmap(this.m_VideoGrabber, null);
                this.OnFrameBitmap_ -= value;
                if (m_OnFrameBitmapCbGC.IsAllocated) m_OnFrameBitmapCbGC.Free();
                this.m_OnFrameBitmapCb = null;
            }
        }

        /// <summary>
        /// Occurs when a recording has started, with the name of the file being written.
        /// </summary>
        public event OnRecordingStartedEventHandler OnRecordingStarted
        {
            add
            {
                if (OnRecordingStartedEvent == null)
                {
                    this.OnRecordingStarted_ += value;
                    if (null == m_OnRecordingStartedCb)
                    {
                        this.m_OnRecordingStartedCb = new TOnRecordingStartedCb(this.OnRecordingStartedCb);
                        m_OnRecordingStartedCbGC = GCHandle.Alloc(m_OnRecordingStartedCb, GCHandleType.Normal);
                        System.GC.KeepAlive(m_OnRecordingStartedCbGC);
                    }
                    this._SetOnRecordingStarted(this.m_VideoGrabber, this.m_OnRecordingStartedCb);
                }
            }
            remove
            {
                this._SetOnRecordingStarted(this.m_VideoGrabber, null);
                this.OnRecordingStarted_ -= value;
                if (m_OnRecordingStartedCbGC.IsAllocated) m_OnRecordingStartedCbGC.Free();
                this.m_OnRecordingStartedCb = null;
            }
        }

        /// <summary>
        /// Runs a handler on the thread this grabber belongs to: at once when already there, else
        /// queued on its dispatcher.
        /// </summary>
        private void Notify(Action action)
        {
            if (Dispatcher.CheckAccess()) action();
            else Dispatcher.BeginInvoke(action);
        }

        // Callbacks the engine calls; each raises its event when it has a handler.
        private void OnFrameOverlayUsingDIBCb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo, IntPtr BitmapInfo)
        {
            if (OnFrameOverlayUsingDIBEvent != null)
            {
                TOnFrameBitmapEventArgs e = new TOnFrameBitmapEventArgs { sender = Sender, frameInfo = FrameInfo, bitmapInfo = BitmapInfo };
                OnFrameOverlayUsingDIBEvent?.Invoke(this, e);
            }
        }

        private void OnFrameProgressCb(IntPtr Object, IntPtr Sender, long FrameNumber)
        {
            if (OnFrameProgressEvent != null)
            {
                TOnFrameProgressEventArgs e = new TOnFrameProgressEventArgs { sender = Sender, frameNumber = FrameNumber };
                Notify(() => OnFrameProgressEvent?.Invoke(this, e));
            }
        }

        private void OnFrameProgress2Cb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo)
        {
            if (OnFrameProgress2Event != null)
            {
                TOnFrameProgress2EventArgs e = new TOnFrameProgress2EventArgs { sender = Sender, frameInfo = FrameInfo };
                Notify(() => OnFrameProgress2Event?.Invoke(this, e));
            }
        }

        private void OnGraphBuiltCb(IntPtr Object, IntPtr Sender)
        {
            if (OnGraphBuiltEvent != null)
            {
                Notify(() => OnGraphBuiltEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        private void OnInactiveCb(IntPtr Object, IntPtr Sender)
        {
            if (OnInactiveEvent != null)
            {
                Notify(() => OnInactiveEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        private void OnLastCommandCompletedCb(IntPtr Object, IntPtr Sender)
        {
            if (OnLastCommandCompletedEvent != null)
            {
                Notify(() => OnLastCommandCompletedEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        private void OnLogCb(IntPtr Object, IntPtr Sender, TLogType LogType, string Severity, string InfoMsg)
        {
            if (OnLogEvent != null)
            {
                TOnLogEventArgs e = new TOnLogEventArgs { sender = Sender, logType = LogType, severity = Severity, infoMsg = InfoMsg };
                Notify(() => OnLogEvent?.Invoke(this, e));
            }
        }

        private void OnMotionDetectedCb(IntPtr Object, IntPtr Sender, IntPtr MotionReport)
        {
            if (OnMotionDetectedEvent != null)
            {
                TOnMotionDetectedEventArgs e = new TOnMotionDetectedEventArgs { sender = Sender, motionReport = MotionReport };
                Notify(() => OnMotionDetectedEvent?.Invoke(this, e));
            }
        }

        private void OnMotionNotDetectedCb(IntPtr Object, IntPtr Sender, IntPtr MotionReport)
        {
            if (OnMotionNotDetectedEvent != null)
            {
                TOnMotionDetectedEventArgs e = new TOnMotionDetectedEventArgs { sender = Sender, motionReport = MotionReport };
                Notify(() => OnMotionNotDetectedEvent?.Invoke(this, e));
            }
        }

        private void OnMouseDown_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
        {
            if (OnMouseDown_VideoEvent != null)
            {
                TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
                Notify(() => OnMouseDown_VideoEvent?.Invoke(this, e));
            }
        }

        private void OnMouseDown_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
        {
            if (OnMouseDown_WindowEvent != null)
            {
                TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
                Notify(() => OnMouseDown_WindowEvent?.Invoke(this, e));
            }
        }

        private void OnMouseEnterCb(IntPtr Object, IntPtr Sender, int VideoWindow)
        {
            if (OnMouseEnterEvent != null)
            {
                TOnVideoMouseEventEventArgs e = new TOnVideoMouseEventEventArgs { sender = Sender, videoWindow = VideoWindow };
                Notify(() => OnMouseEnterEvent?.Invoke(this, e));
            }
        }

        private void OnMouseLeaveCb(IntPtr Object, IntPtr Sender, int VideoWindow)
        {
            if (OnMouseLeaveEvent != null)
            {
                TOnVideoMouseEventEventArgs e = new TOnVideoMouseEventEventArgs { sender = Sender, videoWindow = VideoWindow };
                Notify(() => OnMouseLeaveEvent?.Invoke(this, e));
            }
        }

        private void OnMouseMove_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
        {
            if (OnMouseMove_VideoEvent != null)
            {
                TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
                Notify(() => OnMouseMove_VideoEvent?.Invoke(this, e));
            }
        }

        private void OnMouseMove_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
        {
            if (OnMouseMove_WindowEvent != null)
            {
                TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
                Notify(() => OnMouseMove_WindowEvent?.Invoke(this, e));
            }
        }

        private void OnMouseUp_VideoCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
        {
            if (OnMouseUp_VideoEvent != null)
            {
                TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
                Notify(() => OnMouseUp_VideoEvent?.Invoke(this, e));
            }
        }

        private void OnMouseUp_WindowCb(IntPtr Object, IntPtr Sender, int VideoWindow, int X, int Y)
        {
            if (OnMouseUp_WindowEvent != null)
            {
                TOnMouseEventArgs e = new TOnMouseEventArgs { sender = Sender, videoWindow = VideoWindow, x = X, y = Y };
                Notify(() => OnMouseUp_WindowEvent?.Invoke(this, e));
            }
        }

        private void OnMouseWheelCb(IntPtr Object, IntPtr Sender, int VideoWindow, bool DirectionUp, int X, int Y)
        {
            if (OnMouseWheelEvent != null)
            {
                TOnMouseWheelEventArgs e = new TOnMouseWheelEventArgs { sender = Sender, videoWindow = VideoWindow, directionUp = DirectionUp, x = X, y = Y };
                Notify(() => OnMouseWheelEvent?.Invoke(this, e));
            }
        }

        private void OnMultipurposeEncoderCompletedCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
        {
            if (OnMultipurposeEncoderCompletedEvent != null)
            {
                TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
                Notify(() => OnMultipurposeEncoderCompletedEvent?.Invoke(this, e));
            }
        }

        private void OnMultipurposeEncoderErrorCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
        {
            if (OnMultipurposeEncoderErrorEvent != null)
            {
                TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
                Notify(() => OnMultipurposeEncoderErrorEvent?.Invoke(this, e));
            }
        }

        private void OnMultipurposeEncoderProgressCb(IntPtr Object, IntPtr Sender, TMultipurposeEncoderInstance Instance)
        {
            if (OnMultipurposeEncoderProgressEvent != null)
            {
                TOnMultipurposeEncoderNotificationEventArgs e = new TOnMultipurposeEncoderNotificationEventArgs { sender = Sender, multipurposeEncoderInstance = Instance };
                Notify(() => OnMultipurposeEncoderProgressEvent?.Invoke(this, e));
            }
        }

        private void OnNoVideoDevicesCb(IntPtr Object, IntPtr Sender)
        {
            if (OnNoVideoDevicesEvent != null)
            {
                Notify(() => OnNoVideoDevicesEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        private void OnPlayerBufferingDataCb(IntPtr Object, IntPtr Sender, int Percent)
        {
            if (OnPlayerBufferingDataEvent != null)
            {
                TOnPlayerBufferingDataEventArgs e = new TOnPlayerBufferingDataEventArgs { sender = Sender, percent = Percent };
                Notify(() => OnPlayerBufferingDataEvent?.Invoke(this, e));
            }
        }

        private void OnPlayerEndOfPlaylistCb(IntPtr Object, IntPtr Sender)
        {
            if (OnPlayerEndOfPlaylistEvent != null)
            {
                Notify(() => OnPlayerEndOfPlaylistEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        private void OnPlayerEndOfStreamCb(IntPtr Object, IntPtr Sender)
        {
            if (OnPlayerEndOfStreamEvent != null)
            {
                Notify(() => OnPlayerEndOfStreamEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        private void OnPlayerOpenedCb(IntPtr Object, IntPtr Sender)
        {
            if (OnPlayerOpenedEvent != null)
            {
                Notify(() => OnPlayerOpenedEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        private void OnPlayerStateChangedCb(IntPtr Object, IntPtr Sender, TPlayerState OldPlayerState, TPlayerState NewPlayerState)
        {
            if (OnPlayerStateChangedEvent != null)
            {
                TOnPlayerStateChangedEventArgs e = new TOnPlayerStateChangedEventArgs { sender = Sender, oldPlayerState = OldPlayerState, newPlayerState = NewPlayerState };
                Notify(() => OnPlayerStateChangedEvent?.Invoke(this, e));
            }
        }

        private void OnPlayerUpdateTrackbarPositionCb(IntPtr Object, IntPtr Sender, long TrackPosition)
        {
            if (OnPlayerUpdateTrackbarPositionEvent != null)
            {
                TOnPlayerUpdateTrackbarPositionEventArgs e = new TOnPlayerUpdateTrackbarPositionEventArgs { sender = Sender, track_position = TrackPosition };
                Notify(() => OnPlayerUpdateTrackbarPositionEvent?.Invoke(this, e));
            }
        }

        private void OnPreviewStartedCb(IntPtr Object, IntPtr Sender)
        {
            if (OnPreviewStartedEvent != null)
            {
                Notify(() => OnPreviewStartedEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        private void OnRawAudioSampleCb(IntPtr Object, IntPtr Sender, IntPtr Sample, int Size)
        {
            if (OnRawAudioSampleEvent != null)
            {
                TOnRawSampleEventArgs e = new TOnRawSampleEventArgs { sender = Sender, sample = Sample, size = Size };
                Notify(() => OnRawAudioSampleEvent?.Invoke(this, e));
            }
        }

        private void OnRawVideoSampleCb(IntPtr Object, IntPtr Sender, IntPtr Sample, int Size)
        {
            if (OnRawVideoSampleEvent != null)
            {
                TOnRawSampleEventArgs e = new TOnRawSampleEventArgs { sender = Sender, sample = Sample, size = Size };
                Notify(() => OnRawVideoSampleEvent?.Invoke(this, e));
            }
        }

        private void OnRecordingCompletedCb(IntPtr Object, IntPtr Sender, string FileName, bool Success)
        {
            if (OnRecordingCompletedEvent != null)
            {
                TOnRecordingCompletedEventArgs e = new TOnRecordingCompletedEventArgs { sender = Sender, fileName = FileName, success = Success };
                Notify(() => OnRecordingCompletedEvent?.Invoke(this, e));
            }
        }

        private void OnFrameBitmapCb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo, IntPtr BitmapInfo)
        {
            if (OnFrameBitmapEvent != null)
            {
                TOnFrameBitmapEventArgs e = new TOnFrameBitmapEventArgs { sender = Sender, frameInfo = FrameInfo, bitmapInfo = BitmapInfo };
                OnFrameBitmapEvent?.Invoke(this, e);
            }
        }

        private void OnRecordingStartedCb(IntPtr Object, IntPtr Sender, string FileName)
        {
            if (OnRecordingStartedEvent != null)
            {
                TOnFileNotificationEventArgs e = new TOnFileNotificationEventArgs { sender = Sender, fileName = FileName };
                Notify(() => OnRecordingStartedEvent?.Invoke(this, e));
            }
        }

        // Registration of the callbacks with the engine (a null callback clears it).
        private void _SetOnFrameOverlayUsingDIB(IntPtr vg, TOnFrameOverlayUsingDIBCb cb) => VideoGrabberEngine.SetCallback(vg, "OnFrameOverlayUsingDIB", cb);
        private void _SetOnFrameProgress(IntPtr vg, TOnFrameProgressCb cb) => VideoGrabberEngine.SetCallback(vg, "OnFrameProgress", cb);
        private void _SetOnFrameProgress2(IntPtr vg, TOnFrameProgress2Cb cb) => VideoGrabberEngine.SetCallback(vg, "OnFrameProgress2", cb);
        private void _SetOnGraphBuilt(IntPtr vg, TOnGraphBuiltCb cb) => VideoGrabberEngine.SetCallback(vg, "OnGraphBuilt", cb);
        private void _SetOnInactive(IntPtr vg, TOnInactiveCb cb) => VideoGrabberEngine.SetCallback(vg, "OnInactive", cb);
        private void _SetOnLastCommandCompleted(IntPtr vg, TOnLastCommandCompletedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnLastCommandCompleted", cb);
        private void _SetOnLog(IntPtr vg, TOnLogCb cb) => VideoGrabberEngine.SetCallback(vg, "OnLog", cb);
        private void _SetOnMotionDetected(IntPtr vg, TOnMotionDetectedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMotionDetected", cb);
        private void _SetOnMotionNotDetected(IntPtr vg, TOnMotionNotDetectedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMotionNotDetected", cb);
        private void _SetOnMouseDown_Video(IntPtr vg, TOnMouseDown_VideoCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseDown_Video", cb);
        private void _SetOnMouseDown_Window(IntPtr vg, TOnMouseDown_WindowCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseDown_Window", cb);
        private void _SetOnMouseEnter(IntPtr vg, TOnMouseEnterCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseEnter", cb);
        private void _SetOnMouseLeave(IntPtr vg, TOnMouseLeaveCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseLeave", cb);
        private void _SetOnMouseMove_Video(IntPtr vg, TOnMouseMove_VideoCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseMove_Video", cb);
        private void _SetOnMouseMove_Window(IntPtr vg, TOnMouseMove_WindowCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseMove_Window", cb);
        private void _SetOnMouseUp_Video(IntPtr vg, TOnMouseUp_VideoCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseUp_Video", cb);
        private void _SetOnMouseUp_Window(IntPtr vg, TOnMouseUp_WindowCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseUp_Window", cb);
        private void _SetOnMouseWheel(IntPtr vg, TOnMouseWheelCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMouseWheel", cb);
        private void _SetOnMultipurposeEncoderCompleted(IntPtr vg, TOnMultipurposeEncoderCompletedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMultipurposeEncoderCompleted", cb);
        private void _SetOnMultipurposeEncoderError(IntPtr vg, TOnMultipurposeEncoderErrorCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMultipurposeEncoderError", cb);
        private void _SetOnMultipurposeEncoderProgress(IntPtr vg, TOnMultipurposeEncoderProgressCb cb) => VideoGrabberEngine.SetCallback(vg, "OnMultipurposeEncoderProgress", cb);
        private void _SetOnNoVideoDevices(IntPtr vg, TOnNoVideoDevicesCb cb) => VideoGrabberEngine.SetCallback(vg, "OnNoVideoDevices", cb);
        private void _SetOnPlayerBufferingData(IntPtr vg, TOnPlayerBufferingDataCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerBufferingData", cb);
        private void _SetOnPlayerEndOfPlaylist(IntPtr vg, TOnPlayerEndOfPlaylistCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerEndOfPlaylist", cb);
        private void _SetOnPlayerEndOfStream(IntPtr vg, TOnPlayerEndOfStreamCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerEndOfStream", cb);
        private void _SetOnPlayerOpened(IntPtr vg, TOnPlayerOpenedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerOpened", cb);
        private void _SetOnPlayerStateChanged(IntPtr vg, TOnPlayerStateChangedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerStateChanged", cb);
        private void _SetOnPlayerUpdateTrackbarPosition(IntPtr vg, TOnPlayerUpdateTrackbarPositionCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPlayerUpdateTrackbarPosition", cb);
        private void _SetOnPreviewStarted(IntPtr vg, TOnPreviewStartedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnPreviewStarted", cb);
        private void _SetOnRawAudioSample(IntPtr vg, TOnRawAudioSampleCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRawAudioSample", cb);
        private void _SetOnRawVideoSample(IntPtr vg, TOnRawVideoSampleCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRawVideoSample", cb);
        private void _SetOnRecordingCompleted(IntPtr vg, TOnRecordingCompletedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRecordingCompleted", cb);
        private void _SetOnFrameBitmap(IntPtr vg, TOnFrameBitmapCb cb) => VideoGrabberEngine.SetCallback(vg, "OnFrameBitmap", cb);
        private void _SetOnRecordingStarted(IntPtr vg, TOnRecordingStartedCb cb) => VideoGrabberEngine.SetCallback(vg, "OnRecordingStarted", cb);

        /// <summary>Frees the handles that kept the callbacks alive for the engine.</summary>
        private void FreeCallbackHandles()
        {
            foreach (GCHandle handle in new[] { m_OnFrameOverlayUsingDIBCbGC, m_OnFrameProgressCbGC, m_OnFrameProgress2CbGC, m_OnGraphBuiltCbGC, m_OnInactiveCbGC, m_OnLastCommandCompletedCbGC, m_OnLogCbGC, m_OnMotionDetectedCbGC, m_OnMotionNotDetectedCbGC, m_OnMouseDown_VideoCbGC, m_OnMouseDown_WindowCbGC, m_OnMouseEnterCbGC, m_OnMouseLeaveCbGC, m_OnMouseMove_VideoCbGC, m_OnMouseMove_WindowCbGC, m_OnMouseUp_VideoCbGC, m_OnMouseUp_WindowCbGC, m_OnMouseWheelCbGC, m_OnMultipurposeEncoderCompletedCbGC, m_OnMultipurposeEncoderErrorCbGC, m_OnMultipurposeEncoderProgressCbGC, m_OnNoVideoDevicesCbGC, m_OnPlayerBufferingDataCbGC, m_OnPlayerEndOfPlaylistCbGC, m_OnPlayerEndOfStreamCbGC, m_OnPlayerOpenedCbGC, m_OnPlayerStateChangedCbGC, m_OnPlayerUpdateTrackbarPositionCbGC, m_OnPreviewStartedCbGC, m_OnRawAudioSampleCbGC, m_OnRawVideoSampleCbGC, m_OnRecordingCompletedCbGC, m_OnFrameBitmapCbGC, m_OnRecordingStartedCbGC })
            {
                if (handle.IsAllocated) handle.Free();
            }
        }
    }
}
