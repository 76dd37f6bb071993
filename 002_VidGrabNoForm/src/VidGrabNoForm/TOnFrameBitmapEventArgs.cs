using System;

namespace VidGrabNoForm
{
    /// <summary>
    /// OnFrameBitmap event argument.
    /// </summary>
    public class TOnFrameBitmapEventArgs : EventArgs
    {
        /// <summary>
        /// Specifies the instance that generates the event.
        /// </summary>
        public IntPtr sender;
        /// <summary>
        /// Describes the frame being buffered.
        /// </summary>
        public IntPtr frameInfo;
        /// <summary>
        /// Pointer to the bitmap bits (actual bitmap data, to get width, height etc use the frameInfo structure). This is in 24bit format.
        /// </summary>
        public IntPtr bitmapInfo;
    }
}

namespace VidGrabNoForm
{
    /// <summary>
    /// OnFrameProgress2 event argument.
    /// </summary>
    public class TOnFrameProgress2EventArgs : EventArgs
    {
        /// <summary>
        /// Specifies the instance that generates the event.
        /// </summary>
        public IntPtr sender;
        /// <summary>
        /// Structure containing all the latest information about the frame that has just been captured. This is the main use of the OnFrameProgress2 event:
        /// To copy all the frame information so you do not have to make property calls every time for each piece of information.
        /// </summary>
        public IntPtr frameInfo;
    }
}
