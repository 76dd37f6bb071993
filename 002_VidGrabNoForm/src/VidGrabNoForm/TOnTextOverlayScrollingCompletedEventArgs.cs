using System;

namespace VidGrabNoForm
{
    /// <summary>
    /// OnTextScrollingCompleted event argument.
    /// </summary>
    public class TOnTextOverlayScrollingCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Specifies the instance that generates the event.
        /// </summary>
        public IntPtr sender;
        /// <summary>
        /// The 0 based index number of the TextOverlay instance that has completedscrolling one single line.
        /// </summary>
        public int textOverlayIndex;
    }
}
