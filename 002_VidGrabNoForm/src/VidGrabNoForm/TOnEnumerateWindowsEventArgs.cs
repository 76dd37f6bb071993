using System;

namespace VidGrabNoForm
{
    /// <summary>
    /// OnEnumerateWindows event argument. This event is fired once for every top level window on your PC when the TVidGrabNoForm.EnumerateWindows() method is called.
    /// </summary>
    public class TOnEnumerateWindowsEventArgs : EventArgs
    {
        /// <summary>
        /// Specifies the instance that generates the event.
        /// </summary>
        public IntPtr sender;
        /// <summary>
        /// Current window's handle.
        /// </summary>
        public IntPtr windowHandle;
        /// <summary>
        /// The name of the current window.
        /// </summary>
        public string windowName;
        /// <summary>
        /// The class of the current window.
        /// </summary>
        public string windowClass;
    }
}
