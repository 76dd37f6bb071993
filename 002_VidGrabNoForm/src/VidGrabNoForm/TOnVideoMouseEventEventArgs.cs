using System;

namespace VidGrabNoForm
{
    /// <summary>
    /// OnVideoMouseEvent event argument.
    /// </summary>
    public class TOnVideoMouseEventEventArgs : EventArgs
    {
        /// <summary>
        /// Specifies the instance that generates the event.
        /// </summary>
        public IntPtr sender;
        /// <summary>
        /// The Window number as passed into the SetVideoMouseEventNotification method.
        /// </summary>
        public int videoWindow;
    }
}
