/*
 * Gives the component's private events subscription without locks. Each event's add and remove
 * accessors pass their own m_…Handlers field by reference to one of two generic helpers. The
 * helper builds a new delegate list and publishes it with a compare-and-swap retry loop. The
 * stored delegate is replaced, never edited in place, so a thread that already read a field keeps
 * an invocation list that does not change under it. Concurrent adds and removes need no ordering
 * between them: each retries until its own update lands.
 */
using System;
using VidGrab;
using System.Runtime.CompilerServices;
using VideoGrabberNET.Multipurpose;
using VideoGrabberNET.Snapshot;
using VideoGrabberNET.Native;
using VideoGrabberNET.Native.DirectShow.FilterInfo;
using VideoGrabberNET.Native.DirectShow;
using System.Windows.Threading;
using System.Threading;
using VideoGrabberNET.Native.DirectShow.FilterIdentifiers;
using System.Windows;
using System.Windows.Forms;

namespace VidGrabNoForm
{
    /// <summary>
    ///   VideoGrabber's main component, you should work with it. See the properties, methods and events of this class to know the possibilities offered by VideoGrabber.
    /// </summary>
    public partial class VideoGrabberBase : DependencyObject, IDisposable
    {
        /// <summary>
        /// Reads the field, combines the snapshot with the new handler, and stores the result only
        /// if the field still holds that snapshot. Otherwise it retries with the value another
        /// thread wrote. Example: the field is null and threads add A and B at once. Both read null
        /// and thread 1 stores A. Thread 2's exchange returns A, which differs from null, so it
        /// loops and stores A+B. Adding the same handler twice lists it twice.
        /// </summary>
        private static void CombineEventHandler<T>(ref T field, T value) where T : class
        {
            T current = field;
            T previous;
            do
            {
                previous = current;
                // The casts go through object because the constraint is only class, not Delegate.
                // A T that is not a delegate type fails here at run time with
                // InvalidCastException. Combining with a null snapshot yields the handler itself.
                T combined = (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)value);
                // CompareExchange returns the field's value before the call, so a result equal to
                // previous means this thread's swap took effect.
                current = Interlocked.CompareExchange(ref field, combined, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Mirrors CombineEventHandler with the same snapshot-and-retry loop, so a removal racing
        /// with an add on another thread loses neither change.
        /// </summary>
        private static void RemoveEventHandler<T>(ref T field, T value) where T : class
        {
            T current = field;
            T previous;
            do
            {
                previous = current;
                // Delegate.Remove drops the last occurrence of the handler. It returns the list
                // unchanged when the handler is absent, and null when the only handler is removed,
                // so the field returns to its empty state.
                T remaining = (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)value);
                // When nothing was removed, the same reference is written back, the exchange still
                // succeeds and the loop ends after one pass.
                current = Interlocked.CompareExchange(ref field, remaining, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Every event from here to the end of the class has this shape: add calls
        /// CombineEventHandler and remove calls RemoveEventHandler on a field used by that event
        /// alone. Subscribers to different events therefore never retry against each other.
        /// </summary>
        private event EventHandler OnDeviceLost_
        {
            add { CombineEventHandler(ref m_OnDeviceLostHandlers, value); }
            remove { RemoveEventHandler(ref m_OnDeviceLostHandlers, value); }
        }

        private event EventHandler OnDeviceReconnected_
        {
            add { CombineEventHandler(ref m_OnDeviceReconnectedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnDeviceReconnectedHandlers, value); }
        }

        private event EventHandler OnDeviceReconnecting_
        {
            add { CombineEventHandler(ref m_OnDeviceReconnectingHandlers, value); }
            remove { RemoveEventHandler(ref m_OnDeviceReconnectingHandlers, value); }
        }

        /// <summary>
        /// T is inferred from the field here as OnDirectNetworkStreamingHostUrlEventHandler, so the
        /// backing field must be of exactly the event's delegate type for the call to compile.
        /// </summary>
        private event OnDirectNetworkStreamingHostUrlEventHandler OnDirectNetworkStreamingHostUrl_
        {
            add { CombineEventHandler(ref m_OnDirectNetworkStreamingHostUrlHandlers, value); }
            remove { RemoveEventHandler(ref m_OnDirectNetworkStreamingHostUrlHandlers, value); }
        }

        private event EventHandler OnDiskFull_
        {
            add { CombineEventHandler(ref m_OnDiskFullHandlers, value); }
            remove { RemoveEventHandler(ref m_OnDiskFullHandlers, value); }
        }

        private event OnDVCommandCompletedEventHandler OnDVCommandCompleted_
        {
            add { CombineEventHandler(ref m_OnDVCommandCompletedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnDVCommandCompletedHandlers, value); }
        }

        private event OnDVDiscontinuityEventHandler OnDVDiscontinuity_
        {
            add { CombineEventHandler(ref m_OnDVDiscontinuityHandlers, value); }
            remove { RemoveEventHandler(ref m_OnDVDiscontinuityHandlers, value); }
        }

        private event OnEnumerateWindowsEventHandler OnEnumerateWindows_
        {
            add { CombineEventHandler(ref m_OnEnumerateWindowsHandlers, value); }
            remove { RemoveEventHandler(ref m_OnEnumerateWindowsHandlers, value); }
        }

        private event OnFilterSelectedEventHandler OnFilterSelected_
        {
            add { CombineEventHandler(ref m_OnFilterSelectedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnFilterSelectedHandlers, value); }
        }

        /// <summary>
        /// Raising code that reads this field once and invokes that copy sees a stable list even
        /// while handlers are being added or removed.
        /// </summary>
        private event EventHandler OnFirstFrameReceived_
        {
            add { CombineEventHandler(ref m_OnFirstFrameReceivedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnFirstFrameReceivedHandlers, value); }
        }

        /// <summary>
        /// As with the other custom delegate types, the handler signature comes from
        /// OnFrameBitmapEventHandler, while the storage and swapping logic stays the same generic
        /// code.
        /// </summary>
        private event OnFrameBitmapEventHandler OnFrameBitmap_
        {
            add { CombineEventHandler(ref m_OnFrameBitmapHandlers, value); }
            remove { RemoveEventHandler(ref m_OnFrameBitmapHandlers, value); }
        }

        private event OnFrameCaptureCompletedEventHandler OnFrameCaptureCompleted_
        {
            add { CombineEventHandler(ref m_OnFrameCaptureCompletedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnFrameCaptureCompletedHandlers, value); }
        }

        private event OnFrameOverlayUsingDCEventHandler OnFrameOverlayUsingDC_
        {
            add { CombineEventHandler(ref m_OnFrameOverlayUsingDCHandlers, value); }
            remove { RemoveEventHandler(ref m_OnFrameOverlayUsingDCHandlers, value); }
        }

        private event OnFrameOverlayUsingDIBEventHandler OnFrameOverlayUsingDIB_
        {
            add { CombineEventHandler(ref m_OnFrameOverlayUsingDIBHandlers, value); }
            remove { RemoveEventHandler(ref m_OnFrameOverlayUsingDIBHandlers, value); }
        }

        private event OnFrameProgressEventHandler OnFrameProgress_
        {
            add { CombineEventHandler(ref m_OnFrameProgressHandlers, value); }
            remove { RemoveEventHandler(ref m_OnFrameProgressHandlers, value); }
        }

        private event OnFrameProgress2EventHandler OnFrameProgress2_
        {
            add { CombineEventHandler(ref m_OnFrameProgress2Handlers, value); }
            remove { RemoveEventHandler(ref m_OnFrameProgress2Handlers, value); }
        }

        /// <summary>
        /// A null field here means no subscriber; the helpers pass null through Delegate.Combine
        /// and Delegate.Remove without special handling.
        /// </summary>
        private event EventHandler OnGraphBuilt_
        {
            add { CombineEventHandler(ref m_OnGraphBuiltHandlers, value); }
            remove { RemoveEventHandler(ref m_OnGraphBuiltHandlers, value); }
        }

        private event EventHandler OnInactive_
        {
            add { CombineEventHandler(ref m_OnInactiveHandlers, value); }
            remove { RemoveEventHandler(ref m_OnInactiveHandlers, value); }
        }

        private event EventHandler OnLastCommandCompleted_
        {
            add { CombineEventHandler(ref m_OnLastCommandCompletedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnLastCommandCompletedHandlers, value); }
        }

        private event OnLogEventHandler OnLog_
        {
            add { CombineEventHandler(ref m_OnLogHandlers, value); }
            remove { RemoveEventHandler(ref m_OnLogHandlers, value); }
        }

        private event OnMotionDetectedEventHandler OnMotionDetected_
        {
            add { CombineEventHandler(ref m_OnMotionDetectedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMotionDetectedHandlers, value); }
        }

        private event OnMotionNotDetectedEventHandler OnMotionNotDetected_
        {
            add { CombineEventHandler(ref m_OnMotionNotDetectedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMotionNotDetectedHandlers, value); }
        }

        /// <summary>
        /// The mouse events come in separate _Video and _Window variants, each with its own field
        /// and delegate type. Subscribing to one variant does not register a handler on the other.
        /// </summary>
        private event OnMouseDown_VideoEventHandler OnMouseDown_Video_
        {
            add { CombineEventHandler(ref m_OnMouseDown_VideoHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseDown_VideoHandlers, value); }
        }

        private event OnMouseDown_WindowEventHandler OnMouseDown_Window_
        {
            add { CombineEventHandler(ref m_OnMouseDown_WindowHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseDown_WindowHandlers, value); }
        }

        private event OnMouseEnterEventHandler OnMouseEnter_
        {
            add { CombineEventHandler(ref m_OnMouseEnterHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseEnterHandlers, value); }
        }
        /// <summary>
        /// The accessors carry no lock, so subscribing from a thread other than the one that raises
        /// the event relies only on the exchange loop for consistency.
        /// </summary>
        private event OnMouseLeaveEventHandler OnMouseLeave_
        {
            add { CombineEventHandler(ref m_OnMouseLeaveHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseLeaveHandlers, value); }
        }
        private event OnMouseMove_VideoEventHandler OnMouseMove_Video_
        {
            add { CombineEventHandler(ref m_OnMouseMove_VideoHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseMove_VideoHandlers, value); }
        }
        private event OnMouseMove_WindowEventHandler OnMouseMove_Window_
        {
            add { CombineEventHandler(ref m_OnMouseMove_WindowHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseMove_WindowHandlers, value); }
        }
        private event OnMouseUp_VideoEventHandler OnMouseUp_Video_
        {
            add { CombineEventHandler(ref m_OnMouseUp_VideoHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseUp_VideoHandlers, value); }
        }
        private event OnMouseUp_WindowEventHandler OnMouseUp_Window_
        {
            add { CombineEventHandler(ref m_OnMouseUp_WindowHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseUp_WindowHandlers, value); }
        }
        private event OnMouseWheelEventHandler OnMouseWheel_
        {
            add { CombineEventHandler(ref m_OnMouseWheelHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMouseWheelHandlers, value); }
        }

        /// <summary>
        /// Removing a handler that was never added leaves this field unchanged, because of the
        /// pass-through behaviour of RemoveEventHandler.
        /// </summary>
        private event OnMultipurposeEncoderCompletedEventHandler OnMultipurposeEncoderCompleted_
        {
            add { CombineEventHandler(ref m_OnMultipurposeEncoderCompletedHandlers, value); }
            remove { RemoveEventHandler(ref m_OnMultipurposeEncoderCompletedHandlers, value); }
        }
    }
}
