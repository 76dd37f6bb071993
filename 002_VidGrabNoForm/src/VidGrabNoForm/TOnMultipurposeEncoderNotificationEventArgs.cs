using System;

namespace VidGrabNoForm
{
    /// <summary>
    /// OnMultipurposeEncoderNotification event argument.
    /// </summary>
    public class TOnMultipurposeEncoderNotificationEventArgs : EventArgs
    {
        /// <summary>
        /// Pointer to the MultipurposeEncoder instance that generated the event.
        /// </summary>
        public IntPtr sender;
        /// <summary>
        /// An instance of a TMultipurposeEncoderInstance structure with information
        /// about the MultipurposeEncoderInstance that generated the event.
        /// </summary>
        public TMultipurposeEncoderInstance multipurposeEncoderInstance;
    }
}
