using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace VidGrab
{
    /// <summary>
    /// This class provides list of settings and methods for transferring video and audio streams from video source to video consumer, such as a file or a video renderer filter.  It also provides methods for monitoring and controlling performance.
    /// </summary>
    public partial class VideoGrabber : UserControl, IDisposable
    {
        #region events

        /// <summary>
        /// Specifies logging events. This callback is invoked when log message is output.
        /// </summary>
        public event OnLogEventHandler OnLog
        {
            // Subscribing registers the managed wrapper with the native engine, so the engine
            // holds a function pointer into this object. Adding a handler twice adds it twice to
            // OnLog_, but the native side always gets the same single wrapper.
            add
            {
                // While m_OnLogHandlers is non-null the whole add is skipped. The handler is then neither
                // stored nor registered, and the call raises no error.
                if (m_OnLogHandlers == null)
                {
                    // The handler joins the managed list before the native side is told about the
                    // wrapper. A log message raised as soon as registration completes therefore
                    // already finds this handler.
                    OnLog_ += value;
                    // The wrapper delegate is created only once and reused by later subscribers.
                    // The native side then keeps one stable pointer instead of a new one for each
                    // subscriber.
                    if (m_OnLogCb == null)
                    {
                        // The delegate is kept in a field because the native engine holds only the
                        // raw function pointer. Without a managed reference the collector could
                        // reclaim the delegate, and the next native call would jump into freed
                        // memory.
                        m_OnLogCb = OnLogCb;
                        // A GCHandle gives the delegate a root that does not depend on this
                        // control's own fields. It lives as long as the handle is allocated.
                        m_OnLogCbGC = GCHandle.Alloc(m_OnLogCb);
                        GC.KeepAlive(m_OnLogCbGC);
                    }
                    // Registration runs on every add, not only the first one. Re-registering the
                    // same wrapper leaves the native side in the same state it was in before.
                    _SetOnLog(m_VideoGrabber, m_OnLogCb);
                }
            }
            // Removing a handler unregisters the native callback only when no subscribers remain.
            // The handlers still in OnLog_ keep receiving log messages.
            remove
            {
                OnLog_ -= value;
                // The native side is detached once the last handler is gone.
                if (m_OnLogHandlers == null)
                {
                    _SetOnLog(m_VideoGrabber, null);
                    if (m_OnLogCbGC.IsAllocated) m_OnLogCbGC.Free();
                    // Clearing the field makes the next add create and register a fresh wrapper
                    // delegate.
                    m_OnLogCb = null;
                }
            }
        }

        /// <summary>
        /// Specifies motion detection events. This callback is called when motion is detected on the video frame.
        /// </summary>
        public event OnMotionDetectedEventHandler OnMotionDetected
        {
            // The native engine keeps one wrapper pointer, the managed list may hold many
            // handlers, and a removal stops delivery to all of them.
            add
            {
                // When m_OnMotionDetectedHandlers is non-null the subscription is ignored without any error.
                if (m_OnMotionDetectedHandlers == null)
                {
                    OnMotionDetected_ += value;
                    if (m_OnMotionDetectedCb == null)
                    {
                        // The wrapper field is the reference that keeps the delegate reachable for
                        // as long as native code may call it.
                        m_OnMotionDetectedCb = OnMotionDetectedCb;
                        m_OnMotionDetectedCbGC = GCHandle.Alloc(m_OnMotionDetectedCb);
                        GC.KeepAlive(m_OnMotionDetectedCbGC);
                    }
                    // The wrapper has to be assigned before this call, so the native side is never
                    // given a null pointer during an add.
                    _SetOnMotionDetected(m_VideoGrabber, m_OnMotionDetectedCb);
                }
            }
            remove
            {
                // Native delivery stops first. Only then are the handler and the wrapper reference
                // dropped.
                _SetOnMotionDetected(m_VideoGrabber, null);
                OnMotionDetected_ -= value;
                if (m_OnMotionDetectedCbGC.IsAllocated) m_OnMotionDetectedCbGC.Free();
                m_OnMotionDetectedCb = null;
            }
        }

        /// <summary>
        /// This callback is called when motion is no more detected on the video frame.
        /// </summary>
        public event OnMotionNotDetectedEventHandler OnMotionNotDetected
        {
            // Same pattern as OnMotionDetected. Only the callback slot on the native side differs.
            add
            {
                // When m_OnMotionNotDetectedHandlers is non-null the add has no effect.
                if (m_OnMotionNotDetectedHandlers == null)
                {
                    OnMotionNotDetected_ += value;
                    if (m_OnMotionNotDetectedCb == null)
                    {
                        // The first subscriber creates the wrapper, and later subscribers reuse
                        // it.
                        m_OnMotionNotDetectedCb = OnMotionNotDetectedCb;
                        m_OnMotionNotDetectedCbGC = GCHandle.Alloc(m_OnMotionNotDetectedCb);
                        GC.KeepAlive(m_OnMotionNotDetectedCbGC);
                    }
                    _SetOnMotionNotDetected(m_VideoGrabber, m_OnMotionNotDetectedCb);
                }
            }
            remove
            {
                // Unregistering clears the native slot even if other handlers remain subscribed.
                _SetOnMotionNotDetected(m_VideoGrabber, null);
                OnMotionNotDetected_ -= value;
                if (m_OnMotionNotDetectedCbGC.IsAllocated) m_OnMotionNotDetectedCbGC.Free();
                m_OnMotionNotDetectedCb = null;
            }
        }

        /// <summary>
        /// Specifies video preview mouse events. This callback is called when mouse is down over the preview region.
        /// </summary>
        public event OnMouseDownEventHandler OnMouseDown
        {
            // This event receives mouse-down callbacks from the native preview through one shared
            // wrapper delegate.
            add
            {
                // When m_OnMouseDownHandlers is non-null the handler is dropped without any notice.
                if (m_OnMouseDownHandlers == null)
                {
                    OnMouseDown_ += value;
                    if (m_OnMouseDownCb == null)
                    {
                        // The delegate is held in a field and also rooted by a GCHandle, because
                        // the native side keeps only its function pointer.
                        m_OnMouseDownCb = OnMouseDownCb;
                        m_OnMouseDownCbGC = GCHandle.Alloc(m_OnMouseDownCb);
                        GC.KeepAlive(m_OnMouseDownCbGC);
                    }
                    // Registration comes after the handler is added, so the first native call
                    // already reaches it.
                    _SetOnMouseDown(m_VideoGrabber, m_OnMouseDownCb);
                }
            }
            remove
            {
                // Removing one handler stops native mouse-down delivery for every subscriber.
                _SetOnMouseDown(m_VideoGrabber, null);
                OnMouseDown_ -= value;
                if (m_OnMouseDownCbGC.IsAllocated) m_OnMouseDownCbGC.Free();
                m_OnMouseDownCb = null;
            }
        }

        /// <summary>
        /// This callback is called when mouse is down over the video.
        /// </summary>
        public event OnMouseDown_VideoEventHandler OnMouseDown_Video
        {
            // Same rules as OnMouseDown, for mouse presses over the video area.
            add
            {
                // When m_OnMouseDown_VideoHandlers is non-null the add is skipped.
                if (m_OnMouseDown_VideoHandlers == null)
                {
                    OnMouseDown_Video_ += value;
                    if (m_OnMouseDown_VideoCb == null)
                    {
                        // The wrapper is created once and shared until a remove clears it.
                        m_OnMouseDown_VideoCb = OnMouseDown_VideoCb;
                        m_OnMouseDown_VideoCbGC = GCHandle.Alloc(m_OnMouseDown_VideoCb);
                        GC.KeepAlive(m_OnMouseDown_VideoCbGC);
                    }
                    _SetOnMouseDown_Video(m_VideoGrabber, m_OnMouseDown_VideoCb);
                }
            }
            remove
            {
                // Native unregistration comes before the managed list changes.
                _SetOnMouseDown_Video(m_VideoGrabber, null);
                OnMouseDown_Video_ -= value;
                if (m_OnMouseDown_VideoCbGC.IsAllocated) m_OnMouseDown_VideoCbGC.Free();
                m_OnMouseDown_VideoCb = null;
            }
        }

        /// <summary>
        /// This callback is called when mouse is down over the preview window (outside region visible by a video).
        /// </summary>
        public event OnMouseDown_WindowEventHandler OnMouseDown_Window
        {
            // Same rules as OnMouseDown, for presses over the window area outside the video.
            add
            {
                // When m_OnMouseDown_WindowHandlers is non-null the handler is not registered.
                if (m_OnMouseDown_WindowHandlers == null)
                {
                    OnMouseDown_Window_ += value;
                    if (m_OnMouseDown_WindowCb == null)
                    {
                        m_OnMouseDown_WindowCb = OnMouseDown_WindowCb;
                        m_OnMouseDown_WindowCbGC = GCHandle.Alloc(m_OnMouseDown_WindowCb);
                        GC.KeepAlive(m_OnMouseDown_WindowCbGC);
                    }
                    // Re-registering the same wrapper on later adds is harmless.
                    _SetOnMouseDown_Window(m_VideoGrabber, m_OnMouseDown_WindowCb);
                }
            }
            remove
            {
                // After any removal no window mouse-down callbacks arrive until another add.
                _SetOnMouseDown_Window(m_VideoGrabber, null);
                OnMouseDown_Window_ -= value;
                if (m_OnMouseDown_WindowCbGC.IsAllocated) m_OnMouseDown_WindowCbGC.Free();
                m_OnMouseDown_WindowCb = null;
            }
        }

        /// <summary>
        /// This callback is called when cursor moves into the preview area.
        /// </summary>
        public event OnMouseEnterEventHandler OnMouseEnter
        {
            // Mouse-enter notifications from the native preview use the shared-wrapper pattern.
            add
            {
                // When m_OnMouseEnterHandlers is non-null the add does nothing.
                if (m_OnMouseEnterHandlers == null)
                {
                    OnMouseEnter_ += value;
                    if (m_OnMouseEnterCb == null)
                    {
                        // The field reference keeps the delegate alive while native code holds its
                        // pointer.
                        m_OnMouseEnterCb = OnMouseEnterCb;
                        m_OnMouseEnterCbGC = GCHandle.Alloc(m_OnMouseEnterCb);
                        GC.KeepAlive(m_OnMouseEnterCbGC);
                    }
                    _SetOnMouseEnter(m_VideoGrabber, m_OnMouseEnterCb);
                }
            }
            remove
            {
                // Detaching here silences the event for all remaining handlers.
                _SetOnMouseEnter(m_VideoGrabber, null);
                OnMouseEnter_ -= value;
                if (m_OnMouseEnterCbGC.IsAllocated) m_OnMouseEnterCbGC.Free();
                m_OnMouseEnterCb = null;
            }
        }

        /// <summary>
        /// This callback is called when mouse leaves the preview area.
        /// </summary>
        public event OnMouseLeaveEventHandler OnMouseLeave
        {
            // Mouse-leave notifications follow the same pattern as OnMouseEnter.
            add
            {
                // When m_OnMouseLeaveHandlers is non-null the subscription is ignored.
                if (m_OnMouseLeaveHandlers == null)
                {
                    OnMouseLeave_ += value;
                    if (m_OnMouseLeaveCb == null)
                    {
                        m_OnMouseLeaveCb = OnMouseLeaveCb;
                        m_OnMouseLeaveCbGC = GCHandle.Alloc(m_OnMouseLeaveCb);
                        GC.KeepAlive(m_OnMouseLeaveCbGC);
                    }
                    _SetOnMouseLeave(m_VideoGrabber, m_OnMouseLeaveCb);
                }
            }
            remove
            {
                // Native delivery stops before the handler list is changed.
                _SetOnMouseLeave(m_VideoGrabber, null);
                OnMouseLeave_ -= value;
                if (m_OnMouseLeaveCbGC.IsAllocated) m_OnMouseLeaveCbGC.Free();
                m_OnMouseLeaveCb = null;
            }
        }
        
        /// <summary>
        /// This callback is called when mouse is moved over the preview region.
        /// </summary>
        public event OnMouseMoveEventHandler OnMouseMove
        {
            // Move events can fire often. One wrapper serves every subscriber, so each native call
            // crosses into managed code once.
            add
            {
                // When m_OnMouseMoveHandlers is non-null the add is skipped.
                if (m_OnMouseMoveHandlers == null)
                {
                    OnMouseMove_ += value;
                    if (m_OnMouseMoveCb == null)
                    {
                        // The wrapper delegate is created only while the field is null.
                        m_OnMouseMoveCb = OnMouseMoveCb;
                        m_OnMouseMoveCbGC = GCHandle.Alloc(m_OnMouseMoveCb);
                        GC.KeepAlive(m_OnMouseMoveCbGC);
                    }
                    _SetOnMouseMove(m_VideoGrabber, m_OnMouseMoveCb);
                }
            }
            remove
            {
                // Removing any one handler stops mouse-move delivery to the rest.
                _SetOnMouseMove(m_VideoGrabber, null);
                OnMouseMove_ -= value;
                if (m_OnMouseMoveCbGC.IsAllocated) m_OnMouseMoveCbGC.Free();
                m_OnMouseMoveCb = null;
            }
        }

        /// <summary>
        /// This callback is called when mouse is moved over the video.
        /// </summary>
        public event OnMouseMove_VideoEventHandler OnMouseMove_Video
        {
            // Same rules as OnMouseMove, for movement over the video area.
            add
            {
                // When m_OnMouseMove_VideoHandlers is non-null the handler is not added.
                if (m_OnMouseMove_VideoHandlers == null)
                {
                    OnMouseMove_Video_ += value;
                    if (m_OnMouseMove_VideoCb == null)
                    {
                        m_OnMouseMove_VideoCb = OnMouseMove_VideoCb;
                        m_OnMouseMove_VideoCbGC = GCHandle.Alloc(m_OnMouseMove_VideoCb);
                        GC.KeepAlive(m_OnMouseMove_VideoCbGC);
                    }
                    _SetOnMouseMove_Video(m_VideoGrabber, m_OnMouseMove_VideoCb);
                }
            }
            remove
            {
                // The native slot is cleared first, then the handler and the wrapper reference.
                _SetOnMouseMove_Video(m_VideoGrabber, null);
                OnMouseMove_Video_ -= value;
                if (m_OnMouseMove_VideoCbGC.IsAllocated) m_OnMouseMove_VideoCbGC.Free();
                m_OnMouseMove_VideoCb = null;
            }
        }

        /// <summary>
        /// This callback is called when mouse is moved over the preview window (outside region visible by a video).
        /// </summary>
        public event OnMouseMove_WindowEventHandler OnMouseMove_Window
        {
            // Same rules as OnMouseMove, for movement over the window area outside the video.
            add
            {
                // When m_OnMouseMove_WindowHandlers is non-null the add has no effect.
                if (m_OnMouseMove_WindowHandlers == null)
                {
                    OnMouseMove_Window_ += value;
                    if (m_OnMouseMove_WindowCb == null)
                    {
                        m_OnMouseMove_WindowCb = OnMouseMove_WindowCb;
                        m_OnMouseMove_WindowCbGC = GCHandle.Alloc(m_OnMouseMove_WindowCb);
                        GC.KeepAlive(m_OnMouseMove_WindowCbGC);
                    }
                    _SetOnMouseMove_Window(m_VideoGrabber, m_OnMouseMove_WindowCb);
                }
            }
            remove
            {
                // After this call the native side holds no pointer for this event.
                _SetOnMouseMove_Window(m_VideoGrabber, null);
                OnMouseMove_Window_ -= value;
                if (m_OnMouseMove_WindowCbGC.IsAllocated) m_OnMouseMove_WindowCbGC.Free();
                m_OnMouseMove_WindowCb = null;
            }
        }

        /// <summary>
        /// This callback is called when mouse is up over the preview region.
        /// </summary>
        public event OnMouseUpEventHandler OnMouseUp
        {
            // Mouse-up notifications from the preview use one shared wrapper delegate.
            add
            {
                // When m_OnMouseUpHandlers is non-null the subscription is dropped.
                if (m_OnMouseUpHandlers == null)
                {
                    OnMouseUp_ += value;
                    if (m_OnMouseUpCb == null)
                    {
                        m_OnMouseUpCb = OnMouseUpCb;
                        m_OnMouseUpCbGC = GCHandle.Alloc(m_OnMouseUpCb);
                        GC.KeepAlive(m_OnMouseUpCbGC);
                    }
                    _SetOnMouseUp(m_VideoGrabber, m_OnMouseUpCb);
                }
            }
            remove
            {
                // Any removal stops mouse-up delivery for all handlers.
                _SetOnMouseUp(m_VideoGrabber, null);
                OnMouseUp_ -= value;
                if (m_OnMouseUpCbGC.IsAllocated) m_OnMouseUpCbGC.Free();
                m_OnMouseUpCb = null;
            }
        }

        /// <summary>
        /// This callback is called when mouse is up over the video.
        /// </summary>
        public event OnMouseUp_VideoEventHandler OnMouseUp_Video
        {
            // Same rules as OnMouseUp, for releases over the video area.
            add
            {
                // When m_OnMouseUp_VideoHandlers is non-null the add is skipped.
                if (m_OnMouseUp_VideoHandlers == null)
                {
                    OnMouseUp_Video_ += value;
                    if (m_OnMouseUp_VideoCb == null)
                    {
                        m_OnMouseUp_VideoCb = OnMouseUp_VideoCb;
                        m_OnMouseUp_VideoCbGC = GCHandle.Alloc(m_OnMouseUp_VideoCb);
                        GC.KeepAlive(m_OnMouseUp_VideoCbGC);
                    }
                    _SetOnMouseUp_Video(m_VideoGrabber, m_OnMouseUp_VideoCb);
                }
            }
            remove
            {
                // Native unregistration comes before the managed state changes.
                _SetOnMouseUp_Video(m_VideoGrabber, null);
                OnMouseUp_Video_ -= value;
                if (m_OnMouseUp_VideoCbGC.IsAllocated) m_OnMouseUp_VideoCbGC.Free();
                m_OnMouseUp_VideoCb = null;
            }
        }

        /// <summary>
        /// This callback is called when mouse is up over the preview window (outside region visible by a video).
        /// </summary>
        public event OnMouseUp_WindowEventHandler OnMouseUp_Window
        {
            // Same rules as OnMouseUp, for releases outside the video area.
            add
            {
                // When m_OnMouseUp_WindowHandlers is non-null the handler is ignored.
                if (m_OnMouseUp_WindowHandlers == null)
                {
                    OnMouseUp_Window_ += value;
                    if (m_OnMouseUp_WindowCb == null)
                    {
                        m_OnMouseUp_WindowCb = OnMouseUp_WindowCb;
                        m_OnMouseUp_WindowCbGC = GCHandle.Alloc(m_OnMouseUp_WindowCb);
                        GC.KeepAlive(m_OnMouseUp_WindowCbGC);
                    }
                    _SetOnMouseUp_Window(m_VideoGrabber, m_OnMouseUp_WindowCb);
                }
            }
            remove
            {
                // This clears the native callback regardless of how many handlers remain.
                _SetOnMouseUp_Window(m_VideoGrabber, null);
                OnMouseUp_Window_ -= value;
                if (m_OnMouseUp_WindowCbGC.IsAllocated) m_OnMouseUp_WindowCbGC.Free();
                m_OnMouseUp_WindowCb = null;
            }
        }
        
        /// <summary>
        /// This event is called when mouse wheel motion is detected.
        /// </summary>
        public event OnMouseWheelEventHandler OnMouseWheel
        {
            // Wheel notifications follow the same single-wrapper pattern.
            add
            {
                // When m_OnMouseWheelHandlers is non-null the add does nothing.
                if (m_OnMouseWheelHandlers == null)
                {
                    OnMouseWheel_ += value;
                    if (m_OnMouseWheelCb == null)
                    {
                        m_OnMouseWheelCb = OnMouseWheelCb;
                        m_OnMouseWheelCbGC = GCHandle.Alloc(m_OnMouseWheelCb);
                        GC.KeepAlive(m_OnMouseWheelCbGC);
                    }
                    _SetOnMouseWheel(m_VideoGrabber, m_OnMouseWheelCb);
                }
            }
            remove
            {
                // Wheel delivery stops for every subscriber after any removal.
                _SetOnMouseWheel(m_VideoGrabber, null);
                OnMouseWheel_ -= value;
                if (m_OnMouseWheelCbGC.IsAllocated) m_OnMouseWheelCbGC.Free();
                m_OnMouseWheelCb = null;
            }
        }

        /// <summary>
        /// This callback is invoked when multipurpose encoding is completed.
        /// </summary>
        public event OnMultipurposeEncoderCompletedEventHandler OnMultipurposeEncoderCompleted
        {
            // Encoder completion is reported through one wrapper delegate shared by all handlers.
            add
            {
                // When m_OnMultipurposeEncoderCompletedHandlers is non-null the subscription is not made.
                if (m_OnMultipurposeEncoderCompletedHandlers == null)
                {
                    OnMultipurposeEncoderCompleted_ += value;
                    if (m_OnMultipurposeEncoderCompletedCb == null)
                    {
                        // The wrapper must stay reachable for as long as encoding can still report
                        // completion.
                        m_OnMultipurposeEncoderCompletedCb = OnMultipurposeEncoderCompletedCb;
                        m_OnMultipurposeEncoderCompletedCbGC = GCHandle.Alloc(m_OnMultipurposeEncoderCompletedCb);
                        GC.KeepAlive(m_OnMultipurposeEncoderCompletedCbGC);
                    }
                    _SetOnMultipurposeEncoderCompleted(m_VideoGrabber, m_OnMultipurposeEncoderCompletedCb);
                }
            }
            remove
            {
                // A handler removed mid-encode means no completion callback arrives for the others
                // either.
                _SetOnMultipurposeEncoderCompleted(m_VideoGrabber, null);
                OnMultipurposeEncoderCompleted_ -= value;
                if (m_OnMultipurposeEncoderCompletedCbGC.IsAllocated) m_OnMultipurposeEncoderCompletedCbGC.Free();
                m_OnMultipurposeEncoderCompletedCb = null;
            }
        }

        /// <summary>
        /// This event specifies multipurpose encoder error events.
        /// </summary>
        public event OnMultipurposeEncoderErrorEventHandler OnMultipurposeEncoderError
        {
            // Encoder errors use the same pattern as encoder completion.
            add
            {
                // When m_OnMultipurposeEncoderErrorHandlers is non-null the add is skipped.
                if (m_OnMultipurposeEncoderErrorHandlers == null)
                {
                    OnMultipurposeEncoderError_ += value;
                    if (m_OnMultipurposeEncoderErrorCb == null)
                    {
                        m_OnMultipurposeEncoderErrorCb = OnMultipurposeEncoderErrorCb;
                        m_OnMultipurposeEncoderErrorCbGC = GCHandle.Alloc(m_OnMultipurposeEncoderErrorCb);
                        GC.KeepAlive(m_OnMultipurposeEncoderErrorCbGC);
                    }
                    _SetOnMultipurposeEncoderError(m_VideoGrabber, m_OnMultipurposeEncoderErrorCb);
                }
            }
            remove
            {
                // After this call, encoder errors reach no managed handler.
                _SetOnMultipurposeEncoderError(m_VideoGrabber, null);
                OnMultipurposeEncoderError_ -= value;
                if (m_OnMultipurposeEncoderErrorCbGC.IsAllocated) m_OnMultipurposeEncoderErrorCbGC.Free();
                m_OnMultipurposeEncoderErrorCb = null;
            }
        }

        /// <summary>
        /// This event allows to track multipurpose encoder progress.
        /// </summary>
        public event OnMultipurposeEncoderProgressEventHandler OnMultipurposeEncoderProgress
        {
            // Progress callbacks may arrive repeatedly. One wrapper forwards them to every
            // handler.
            add
            {
                // When m_OnMultipurposeEncoderProgressHandlers is non-null the handler is not registered.
                if (m_OnMultipurposeEncoderProgressHandlers == null)
                {
                    OnMultipurposeEncoderProgress_ += value;
                    if (m_OnMultipurposeEncoderProgressCb == null)
                    {
                        m_OnMultipurposeEncoderProgressCb = OnMultipurposeEncoderProgressCb;
                        m_OnMultipurposeEncoderProgressCbGC = GCHandle.Alloc(m_OnMultipurposeEncoderProgressCb);
                        GC.KeepAlive(m_OnMultipurposeEncoderProgressCbGC);
                    }
                    _SetOnMultipurposeEncoderProgress(m_VideoGrabber, m_OnMultipurposeEncoderProgressCb);
                }
            }
            remove
            {
                // Removing one handler stops progress reporting to all of them.
                _SetOnMultipurposeEncoderProgress(m_VideoGrabber, null);
                OnMultipurposeEncoderProgress_ -= value;
                if (m_OnMultipurposeEncoderProgressCbGC.IsAllocated) m_OnMultipurposeEncoderProgressCbGC.Free();
                m_OnMultipurposeEncoderProgressCb = null;
            }
        }

        /// <summary>
        /// Specifies 'No video devices found' event. This event is invoked when no video sources found.
        /// </summary>
        public event EventHandler OnNoVideoDevices
        {
            // This is a plain EventHandler event. The native wrapper adapts the engine's callback
            // to it.
            add
            {
                // When m_OnNoVideoDevicesHandlers is non-null the add has no effect.
                if (m_OnNoVideoDevicesHandlers == null)
                {
                    OnNoVideoDevices_ += value;
                    if (m_OnNoVideoDevicesCb == null)
                    {
                        m_OnNoVideoDevicesCb = OnNoVideoDevicesCb;
                        m_OnNoVideoDevicesCbGC = GCHandle.Alloc(m_OnNoVideoDevicesCb);
                        GC.KeepAlive(m_OnNoVideoDevicesCbGC);
                    }
                    _SetOnNoVideoDevices(m_VideoGrabber, m_OnNoVideoDevicesCb);
                }
            }
            remove
            {
                // The native slot is cleared before the handler is removed.
                _SetOnNoVideoDevices(m_VideoGrabber, null);
                OnNoVideoDevices_ -= value;
                if (m_OnNoVideoDevicesCbGC.IsAllocated) m_OnNoVideoDevicesCbGC.Free();
                m_OnNoVideoDevicesCb = null;
            }
        }

        /// <summary>
        /// This event allows to track status of internal player buffer.
        /// </summary>
        public event OnPlayerBufferingDataEventHandler OnPlayerBufferingData
        {
            // Buffering status follows the same single-wrapper rules.
            add
            {
                // When m_OnPlayerBufferingDataHandlers is non-null the subscription is ignored.
                if (m_OnPlayerBufferingDataHandlers == null)
                {
                    OnPlayerBufferingData_ += value;
                    if (m_OnPlayerBufferingDataCb == null)
                    {
                        m_OnPlayerBufferingDataCb = OnPlayerBufferingDataCb;
                        m_OnPlayerBufferingDataCbGC = GCHandle.Alloc(m_OnPlayerBufferingDataCb);
                        GC.KeepAlive(m_OnPlayerBufferingDataCbGC);
                    }
                    _SetOnPlayerBufferingData(m_VideoGrabber, m_OnPlayerBufferingDataCb);
                }
            }
            remove
            {
                // Any removal ends buffering notifications for every subscriber.
                _SetOnPlayerBufferingData(m_VideoGrabber, null);
                OnPlayerBufferingData_ -= value;
                if (m_OnPlayerBufferingDataCbGC.IsAllocated) m_OnPlayerBufferingDataCbGC.Free();
                m_OnPlayerBufferingDataCb = null;
            }
        }

        /// <summary>
        /// This callback is called when end of the playlist is reached during the playback.
        /// </summary>
        public event EventHandler OnPlayerEndOfPlaylist
        {
            // End-of-playlist is a plain EventHandler fed by one native wrapper.
            add
            {
                // When m_OnPlayerEndOfPlaylistHandlers is non-null the add is skipped.
                if (m_OnPlayerEndOfPlaylistHandlers == null)
                {
                    OnPlayerEndOfPlaylist_ += value;
                    if (m_OnPlayerEndOfPlaylistCb == null)
                    {
                        m_OnPlayerEndOfPlaylistCb = OnPlayerEndOfPlaylistCb;
                        m_OnPlayerEndOfPlaylistCbGC = GCHandle.Alloc(m_OnPlayerEndOfPlaylistCb);
                        GC.KeepAlive(m_OnPlayerEndOfPlaylistCbGC);
                    }
                    _SetOnPlayerEndOfPlaylist(m_VideoGrabber, m_OnPlayerEndOfPlaylistCb);
                }
            }
            remove
            {
                // Native delivery stops before the managed list changes.
                _SetOnPlayerEndOfPlaylist(m_VideoGrabber, null);
                OnPlayerEndOfPlaylist_ -= value;
                if (m_OnPlayerEndOfPlaylistCbGC.IsAllocated) m_OnPlayerEndOfPlaylistCbGC.Free();
                m_OnPlayerEndOfPlaylistCb = null;
            }
        }

        /// <summary>
        /// This callback is raised when the end of media resource is reached.
        /// </summary>
        public event EventHandler OnPlayerEndOfStream
        {
            // End-of-stream uses the same pattern as end-of-playlist.
            add
            {
                // When m_OnPlayerEndOfStreamHandlers is non-null the handler is dropped.
                if (m_OnPlayerEndOfStreamHandlers == null)
                {
                    OnPlayerEndOfStream_ += value;
                    if (m_OnPlayerEndOfStreamCb == null)
                    {
                        m_OnPlayerEndOfStreamCb = OnPlayerEndOfStreamCb;
                        m_OnPlayerEndOfStreamCbGC = GCHandle.Alloc(m_OnPlayerEndOfStreamCb);
                        GC.KeepAlive(m_OnPlayerEndOfStreamCbGC);
                    }
                    _SetOnPlayerEndOfStream(m_VideoGrabber, m_OnPlayerEndOfStreamCb);
                }
            }
            remove
            {
                // After any removal no end-of-stream callbacks arrive.
                _SetOnPlayerEndOfStream(m_VideoGrabber, null);
                OnPlayerEndOfStream_ -= value;
                if (m_OnPlayerEndOfStreamCbGC.IsAllocated) m_OnPlayerEndOfStreamCbGC.Free();
                m_OnPlayerEndOfStreamCb = null;
            }
        }

        /// <summary>
        /// This event informs an application that the player has opened a media resource.
        /// </summary>
        public event EventHandler OnPlayerOpened
        {
            // Player-opened is a plain EventHandler fed by a shared wrapper.
            add
            {
                // When m_OnPlayerOpenedHandlers is non-null the add does nothing.
                if (m_OnPlayerOpenedHandlers == null)
                {
                    OnPlayerOpened_ += value;
                    if (m_OnPlayerOpenedCb == null)
                    {
                        m_OnPlayerOpenedCb = OnPlayerOpenedCb;
                        m_OnPlayerOpenedCbGC = GCHandle.Alloc(m_OnPlayerOpenedCb);
                        GC.KeepAlive(m_OnPlayerOpenedCbGC);
                    }
                    _SetOnPlayerOpened(m_VideoGrabber, m_OnPlayerOpenedCb);
                }
            }
            remove
            {
                // Unregistering here affects all remaining subscribers.
                _SetOnPlayerOpened(m_VideoGrabber, null);
                OnPlayerOpened_ -= value;
                if (m_OnPlayerOpenedCbGC.IsAllocated) m_OnPlayerOpenedCbGC.Free();
                m_OnPlayerOpenedCb = null;
            }
        }

        /// <summary>
        /// This event notifies user that player state has been changed, for example, it has been switched to the playing state.
        /// </summary>
        public event OnPlayerStateChangedEventHandler OnPlayerStateChanged
        {
            // State changes are forwarded through one wrapper delegate.
            add
            {
                // When m_OnPlayerStateChangedHandlers is non-null the subscription is skipped.
                if (m_OnPlayerStateChangedHandlers == null)
                {
                    OnPlayerStateChanged_ += value;
                    if (m_OnPlayerStateChangedCb == null)
                    {
                        m_OnPlayerStateChangedCb = OnPlayerStateChangedCb;
                        m_OnPlayerStateChangedCbGC = GCHandle.Alloc(m_OnPlayerStateChangedCb);
                        GC.KeepAlive(m_OnPlayerStateChangedCbGC);
                    }
                    _SetOnPlayerStateChanged(m_VideoGrabber, m_OnPlayerStateChangedCb);
                }
            }
            remove
            {
                // Native unregistration comes first, then the list update.
                _SetOnPlayerStateChanged(m_VideoGrabber, null);
                OnPlayerStateChanged_ -= value;
                if (m_OnPlayerStateChangedCbGC.IsAllocated) m_OnPlayerStateChangedCbGC.Free();
                m_OnPlayerStateChangedCb = null;
            }
        }

        /// <summary>
        /// This callback notifies user about the progress of playback.
        /// </summary>
        public event OnPlayerUpdateTrackbarPositionEventHandler OnPlayerUpdateTrackbarPosition
        {
            // Trackbar updates can fire frequently during playback. One wrapper serves all
            // handlers.
            add
            {
                // When m_OnPlayerUpdateTrackbarPositionHandlers is non-null the add has no effect.
                if (m_OnPlayerUpdateTrackbarPositionHandlers == null)
                {
                    OnPlayerUpdateTrackbarPosition_ += value;
                    if (m_OnPlayerUpdateTrackbarPositionCb == null)
                    {
                        m_OnPlayerUpdateTrackbarPositionCb = OnPlayerUpdateTrackbarPositionCb;
                        m_OnPlayerUpdateTrackbarPositionCbGC = GCHandle.Alloc(m_OnPlayerUpdateTrackbarPositionCb);
                        GC.KeepAlive(m_OnPlayerUpdateTrackbarPositionCbGC);
                    }
                    _SetOnPlayerUpdateTrackbarPosition(m_VideoGrabber, m_OnPlayerUpdateTrackbarPositionCb);
                }
            }
            remove
            {
                // Any removal stops position updates for every subscriber.
                _SetOnPlayerUpdateTrackbarPosition(m_VideoGrabber, null);
                OnPlayerUpdateTrackbarPosition_ -= value;
                if (m_OnPlayerUpdateTrackbarPositionCbGC.IsAllocated) m_OnPlayerUpdateTrackbarPositionCbGC.Free();
                m_OnPlayerUpdateTrackbarPositionCb = null;
            }
        }

        /// <summary>
        /// This event is invoked when preview starts.
        /// </summary>
        public event EventHandler OnPreviewStarted
        {
            // Preview-started is a plain EventHandler fed by one native wrapper.
            add
            {
                // When m_OnPreviewStartedHandlers is non-null the handler is ignored.
                if (m_OnPreviewStartedHandlers == null)
                {
                    OnPreviewStarted_ += value;
                    if (m_OnPreviewStartedCb == null)
                    {
                        m_OnPreviewStartedCb = OnPreviewStartedCb;
                        m_OnPreviewStartedCbGC = GCHandle.Alloc(m_OnPreviewStartedCb);
                        GC.KeepAlive(m_OnPreviewStartedCbGC);
                    }
                    _SetOnPreviewStarted(m_VideoGrabber, m_OnPreviewStartedCb);
                }
            }
            remove
            {
                // The native slot is cleared before the handler is removed.
                _SetOnPreviewStarted(m_VideoGrabber, null);
                OnPreviewStarted_ -= value;
                if (m_OnPreviewStartedCbGC.IsAllocated) m_OnPreviewStartedCbGC.Free();
                m_OnPreviewStartedCb = null;
            }
        }

        /// <summary>
        /// This callback is called when an audio frame is received from the video source.
        /// </summary>
        public event OnRawAudioSampleEventHandler OnRawAudioSample
        {
            // Audio frames arrive per sample from native code. Keeping the wrapper rooted is
            // critical, because calls are continuous while capture runs.
            add
            {
                // When m_OnRawAudioSampleHandlers is non-null the add is skipped.
                if (m_OnRawAudioSampleHandlers == null)
                {
                    OnRawAudioSample_ += value;
                    if (m_OnRawAudioSampleCb == null)
                    {
                        m_OnRawAudioSampleCb = OnRawAudioSampleCb;
                        m_OnRawAudioSampleCbGC = GCHandle.Alloc(m_OnRawAudioSampleCb);
                        GC.KeepAlive(m_OnRawAudioSampleCbGC);
                    }
                    _SetOnRawAudioSample(m_VideoGrabber, m_OnRawAudioSampleCb);
                }
            }
            remove
            {
                // Removing any handler stops audio frame delivery to all of them.
                _SetOnRawAudioSample(m_VideoGrabber, null);
                OnRawAudioSample_ -= value;
                if (m_OnRawAudioSampleCbGC.IsAllocated) m_OnRawAudioSampleCbGC.Free();
                m_OnRawAudioSampleCb = null;
            }
        }

        /// <summary>
        /// This callback is called when a video frame is received from the video source.
        /// </summary>
        public event OnRawVideoSampleEventHandler OnRawVideoSample
        {
            // Video frames arrive per frame from native code. The wrapper must stay reachable for
            // as long as the source runs.
            add
            {
                // When m_OnRawVideoSampleHandlers is non-null the subscription is not made.
                if (m_OnRawVideoSampleHandlers == null)
                {
                    OnRawVideoSample_ += value;
                    if (m_OnRawVideoSampleCb == null)
                    {
                        m_OnRawVideoSampleCb = OnRawVideoSampleCb;
                        m_OnRawVideoSampleCbGC = GCHandle.Alloc(m_OnRawVideoSampleCb);
                        GC.KeepAlive(m_OnRawVideoSampleCbGC);
                    }
                    _SetOnRawVideoSample(m_VideoGrabber, m_OnRawVideoSampleCb);
                }
            }
            remove
            {
                // Native delivery stops before the handler list is changed.
                _SetOnRawVideoSample(m_VideoGrabber, null);
                OnRawVideoSample_ -= value;
                if (m_OnRawVideoSampleCbGC.IsAllocated) m_OnRawVideoSampleCbGC.Free();
                m_OnRawVideoSampleCb = null;
            }
        }

        /// <summary>
        /// This callback is called when recording process is complete (recording stopped).
        /// </summary>
        public event OnRecordingCompletedEventHandler OnRecordingCompleted
        {
            // Recording completion uses the same single-wrapper pattern.
            add
            {
                // When m_OnRecordingCompletedHandlers is non-null the add does nothing.
                if (m_OnRecordingCompletedHandlers == null)
                {
                    OnRecordingCompleted_ += value;
                    if (m_OnRecordingCompletedCb == null)
                    {
                        m_OnRecordingCompletedCb = OnRecordingCompletedCb;
                        m_OnRecordingCompletedCbGC = GCHandle.Alloc(m_OnRecordingCompletedCb);
                        GC.KeepAlive(m_OnRecordingCompletedCbGC);
                    }
                    _SetOnRecordingCompleted(m_VideoGrabber, m_OnRecordingCompletedCb);
                }
            }
            remove
            {
                // After any removal no completion callback reaches the other handlers.
                _SetOnRecordingCompleted(m_VideoGrabber, null);
                OnRecordingCompleted_ -= value;
                if (m_OnRecordingCompletedCbGC.IsAllocated) m_OnRecordingCompletedCbGC.Free();
                m_OnRecordingCompletedCb = null;
            }
        }
        
        /// <summary>
        /// This callback is called when the recording has been paused.
        /// </summary>
        public event EventHandler OnRecordingPaused
        {
            // Recording-paused is a plain EventHandler fed by one native wrapper.
            add
            {
                // When m_OnRecordingPausedHandlers is non-null the handler is dropped.
                if (m_OnRecordingPausedHandlers == null)
                {
                    OnRecordingPaused_ += value;
                    if (m_OnRecordingPausedCb == null)
                    {
                        m_OnRecordingPausedCb = OnRecordingPausedCb;
                        m_OnRecordingPausedCbGC = GCHandle.Alloc(m_OnRecordingPausedCb);
                        GC.KeepAlive(m_OnRecordingPausedCbGC);
                    }
                    _SetOnRecordingPaused(m_VideoGrabber, m_OnRecordingPausedCb);
                }
            }
            remove
            {
                // Unregistering silences the event for all subscribers.
                _SetOnRecordingPaused(m_VideoGrabber, null);
                OnRecordingPaused_ -= value;
                if (m_OnRecordingPausedCbGC.IsAllocated) m_OnRecordingPausedCbGC.Free();
                m_OnRecordingPausedCb = null;
            }
        }

        /// <summary>
        /// This callback is called when the video grabber has been ready to start recording.
        /// </summary>
        public event EventHandler OnRecordingReadyToStart
        {
            // Ready-to-start follows the same plain EventHandler pattern.
            add
            {
                // When m_OnRecordingReadyToStartHandlers is non-null the add is skipped.
                if (m_OnRecordingReadyToStartHandlers == null)
                {
                    OnRecordingReadyToStart_ += value;
                    if (m_OnRecordingReadyToStartCb == null)
                    {
                        m_OnRecordingReadyToStartCb = OnRecordingReadyToStartCb;
                        m_OnRecordingReadyToStartCbGC = GCHandle.Alloc(m_OnRecordingReadyToStartCb);
                        GC.KeepAlive(m_OnRecordingReadyToStartCbGC);
                    }
                    _SetOnRecordingReadyToStart(m_VideoGrabber, m_OnRecordingReadyToStartCb);
                }
            }
            remove
            {
                // The native slot is cleared first, then the handler and the wrapper reference.
                _SetOnRecordingReadyToStart(m_VideoGrabber, null);
                OnRecordingReadyToStart_ -= value;
                if (m_OnRecordingReadyToStartCbGC.IsAllocated) m_OnRecordingReadyToStartCbGC.Free();
                m_OnRecordingReadyToStartCb = null;
            }
        }

        /// <summary>
        /// This callback is called when recording has been started.
        /// </summary>
        public event OnRecordingStartedEventHandler OnRecordingStarted
        {
            // Recording-started uses one shared wrapper for all handlers.
            add
            {
                // When m_OnRecordingStartedHandlers is non-null the subscription is ignored.
                if (m_OnRecordingStartedHandlers == null)
                {
                    OnRecordingStarted_ += value;
                    if (m_OnRecordingStartedCb == null)
                    {
                        m_OnRecordingStartedCb = OnRecordingStartedCb;
                        m_OnRecordingStartedCbGC = GCHandle.Alloc(m_OnRecordingStartedCb);
                        GC.KeepAlive(m_OnRecordingStartedCbGC);
                    }
                    _SetOnRecordingStarted(m_VideoGrabber, m_OnRecordingStartedCb);
                }
            }
            remove
            {
                // Any removal stops recording-started delivery to every remaining handler.
                _SetOnRecordingStarted(m_VideoGrabber, null);
                OnRecordingStarted_ -= value;
                if (m_OnRecordingStartedCbGC.IsAllocated) m_OnRecordingStartedCbGC.Free();
                m_OnRecordingStartedCb = null;
            }
        }
        #endregion
    }
}
