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
        /// Adds a handler to a delegate field without locking, by retrying until no other thread
        /// has replaced the field between reading and writing it. T is only constrained to class,
        /// so the casts go through object. A T that is not a delegate type fails at run time with
        /// InvalidCastException.
        /// </summary>
        private static void CombineEventHandler<T>(ref T field, T value) where T : class
        {
            // One plain read seeds the loop. A stale value only costs one extra retry, because the
            // exchange rejects it.
            T current = field;
            T previous;
            do
            {
                previous = current;
                // Delegate.Combine treats a null side as empty, so the first subscriber becomes
                // the whole list. Adding null leaves the list unchanged. A new list is always
                // built, because delegates are immutable and the field must never be modified in
                // place.
                T combined = (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)value);
                // CompareExchange installs the new list only if the field still holds the list
                // this pass was built from. If another thread changed the field in the meantime,
                // the current value comes back, and the loop rebuilds from it. This way no
                // concurrent subscription is lost without taking a lock.
                current = Interlocked.CompareExchange(ref field, combined, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Removes a handler from a delegate field without locking, using the same
        /// compare-and-retry loop as CombineEventHandler so that adds and removes on one field
        /// never overwrite each other.
        /// </summary>
        private static void RemoveEventHandler<T>(ref T field, T value) where T : class
        {
            T current = field;
            T previous;
            do
            {
                previous = current;
                // Delegate.Remove drops the last matching occurrence only, so a handler added
                // twice must be removed twice. If the handler is absent, the same list comes back
                // and the exchange still succeeds. Removing the final handler yields null, which
                // leaves the field empty.
                T remaining = (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)value);
                current = Interlocked.CompareExchange(ref field, remaining, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Every event below stores its handlers in its own backing field and routes add and remove
        /// through the lock-free helpers. Each event must keep a distinct field, or two events
        /// would share one invocation list.
        /// </summary>
        private event EventHandler OnDeviceLost_
        {
            add { CombineEventHandler(ref kb, value); }
            remove { RemoveEventHandler(ref kb, value); }
        }

        private event EventHandler OnDeviceReconnected_
        {
            add { CombineEventHandler(ref kc, value); }
            remove { RemoveEventHandler(ref kc, value); }
        }

        private event EventHandler OnDeviceReconnecting_
        {
            add { CombineEventHandler(ref kd, value); }
            remove { RemoveEventHandler(ref kd, value); }
        }

        private event OnDirectNetworkStreamingHostUrlEventHandler OnDirectNetworkStreamingHostUrl_
        {
            add { CombineEventHandler(ref ke, value); }
            remove { RemoveEventHandler(ref ke, value); }
        }

        private event EventHandler OnDiskFull_
        {
            add { CombineEventHandler(ref kf, value); }
            remove { RemoveEventHandler(ref kf, value); }
        }

        private event OnDVCommandCompletedEventHandler OnDVCommandCompleted_
        {
            add { CombineEventHandler(ref kg, value); }
            remove { RemoveEventHandler(ref kg, value); }
        }

        private event OnDVDiscontinuityEventHandler OnDVDiscontinuity_
        {
            add { CombineEventHandler(ref kh, value); }
            remove { RemoveEventHandler(ref kh, value); }
        }

        private event OnEnumerateWindowsEventHandler OnEnumerateWindows_
        {
            add { CombineEventHandler(ref ki, value); }
            remove { RemoveEventHandler(ref ki, value); }
        }

        private event OnFilterSelectedEventHandler OnFilterSelected_
        {
            add { CombineEventHandler(ref kj, value); }
            remove { RemoveEventHandler(ref kj, value); }
        }

        private event EventHandler OnFirstFrameReceived_
        {
            add { CombineEventHandler(ref kk, value); }
            remove { RemoveEventHandler(ref kk, value); }
        }

        private event OnFrameBitmapEventHandler OnFrameBitmap_
        {
            add { CombineEventHandler(ref kl, value); }
            remove { RemoveEventHandler(ref kl, value); }
        }

        private event OnFrameCaptureCompletedEventHandler OnFrameCaptureCompleted_
        {
            add { CombineEventHandler(ref km, value); }
            remove { RemoveEventHandler(ref km, value); }
        }

        private event OnFrameOverlayUsingDCEventHandler OnFrameOverlayUsingDC_
        {
            add { CombineEventHandler(ref kn, value); }
            remove { RemoveEventHandler(ref kn, value); }
        }

        private event OnFrameOverlayUsingDIBEventHandler OnFrameOverlayUsingDIB_
        {
            add { CombineEventHandler(ref ko, value); }
            remove { RemoveEventHandler(ref ko, value); }
        }

        private event OnFrameProgressEventHandler OnFrameProgress_
        {
            add { CombineEventHandler(ref kp, value); }
            remove { RemoveEventHandler(ref kp, value); }
        }

        private event OnFrameProgress2EventHandler OnFrameProgress2_
        {
            add { CombineEventHandler(ref kq, value); }
            remove { RemoveEventHandler(ref kq, value); }
        }

        private event EventHandler OnGraphBuilt_
        {
            add { CombineEventHandler(ref kr, value); }
            remove { RemoveEventHandler(ref kr, value); }
        }

        private event EventHandler OnInactive_
        {
            add { CombineEventHandler(ref ks, value); }
            remove { RemoveEventHandler(ref ks, value); }
        }

        private event EventHandler OnLastCommandCompleted_
        {
            add { CombineEventHandler(ref kt, value); }
            remove { RemoveEventHandler(ref kt, value); }
        }

        private event OnLogEventHandler OnLog_
        {
            add { CombineEventHandler(ref ku, value); }
            remove { RemoveEventHandler(ref ku, value); }
        }

        private event OnMotionDetectedEventHandler OnMotionDetected_
        {
            add { CombineEventHandler(ref kv, value); }
            remove { RemoveEventHandler(ref kv, value); }
        }

        private event OnMotionNotDetectedEventHandler OnMotionNotDetected_
        {
            add { CombineEventHandler(ref kw, value); }
            remove { RemoveEventHandler(ref kw, value); }
        }

        private event OnMouseDown_VideoEventHandler OnMouseDown_Video_
        {
            add { CombineEventHandler(ref kx, value); }
            remove { RemoveEventHandler(ref kx, value); }
        }

        private event OnMouseDown_WindowEventHandler OnMouseDown_Window_
        {
            add { CombineEventHandler(ref ky, value); }
            remove { RemoveEventHandler(ref ky, value); }
        }

        private event OnMouseEnterEventHandler OnMouseEnter_
        {
            add { CombineEventHandler(ref kz, value); }
            remove { RemoveEventHandler(ref kz, value); }
        }
        private event OnMouseLeaveEventHandler OnMouseLeave_
        {
            add { CombineEventHandler(ref la, value); }
            remove { RemoveEventHandler(ref la, value); }
        }
        private event OnMouseMove_VideoEventHandler OnMouseMove_Video_
        {
            add { CombineEventHandler(ref lb, value); }
            remove { RemoveEventHandler(ref lb, value); }
        }
        private event OnMouseMove_WindowEventHandler OnMouseMove_Window_
        {
            add { CombineEventHandler(ref lc, value); }
            remove { RemoveEventHandler(ref lc, value); }
        }
        private event OnMouseUp_VideoEventHandler OnMouseUp_Video_
        {
            add { CombineEventHandler(ref ld, value); }
            remove { RemoveEventHandler(ref ld, value); }
        }
        private event OnMouseUp_WindowEventHandler OnMouseUp_Window_
        {
            add { CombineEventHandler(ref le, value); }
            remove { RemoveEventHandler(ref le, value); }
        }
        private event OnMouseWheelEventHandler OnMouseWheel_
        {
            add { CombineEventHandler(ref lf, value); }
            remove { RemoveEventHandler(ref lf, value); }
        }

        private event OnMultipurposeEncoderCompletedEventHandler OnMultipurposeEncoderCompleted_
        {
            add { CombineEventHandler(ref lg, value); }
            remove { RemoveEventHandler(ref lg, value); }
        }
    }
}
