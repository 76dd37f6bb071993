using System;

namespace VidGrabNoForm
{
    /// <summary>
    /// OnMouseWheelEvent event argument.
    /// </summary>
    public class TOnMouseWheelEventArgs : EventArgs
    {
        /// <summary>
        /// Specifies the instance that generates the event.
        /// </summary>
        public IntPtr sender;
        /// <summary>
        /// The Video Window number set in the SetMouseWheelEventNotification method.
        /// </summary>
        public int videoWindow;
        /// <summary>
        /// True if the mouse wheel was scrooled up, else false (scrolled down).
        /// </summary>
        public bool directionUp;
        /// <summary>
        /// The X co-ordinate of the mouse pointer at the time the event was fired.
        /// </summary>
        public int x;
        /// <summary>
        /// The Y co-ordinate of the mouse pointer at the time the event was fired.
        /// </summary>
        public int y;
    }
}
