using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using VidGrab;
using VideoGrabberNET.Native;

namespace VidGrabNoForm
{
    /// <summary>
    /// The grabber for WPF: every frame the engine renders (preview, recording or player) is copied
    /// into FrameSource, a bitmap that Image elements can show, on the grabber's dispatcher.
    /// </summary>
    public class VideoGrabberWPF : VideoGrabber
    {
        /// <summary>
        /// OnFrameRefresh event argument: the bitmap that now holds the latest frame.
        /// </summary>
        public class TOn_WPF_FrameRefreshArgs : EventArgs
        {
            public TOn_WPF_FrameRefreshArgs(BitmapSource bitmapSource) { BitmapSource = bitmapSource; }

            public BitmapSource BitmapSource { get; }
        }

        private readonly TOnFrameBitmapCb m_OnFrameRenderCb;
        private readonly object pixelLock = new object();
        private byte[] pixels = new byte[0];
        private int frameWidth, frameHeight, frameStride;
        private bool rgb32;
        private int refreshPending;
        private WriteableBitmap frameBitmap;

        public VideoGrabberWPF()
        {
            m_OnFrameRenderCb = OnFrameRenderCb;
            VideoGrabberEngine.SetCallback(m_VideoGrabber, "OnFrameRender", m_OnFrameRenderCb);
        }

        /// <summary>
        /// The bitmap the frames are shown in; null until the first frame arrives, and replaced when
        /// the frame size or format changes (OnFrameSourceAvailable tells of both).
        /// </summary>
        public ImageSource FrameSource => frameBitmap;

        /// <summary>
        /// Occurs when FrameSource is a new bitmap.
        /// </summary>
        public event EventHandler OnFrameSourceAvailable;

        /// <summary>
        /// Occurs when FrameSource holds a new frame.
        /// </summary>
        public event EventHandler<TOn_WPF_FrameRefreshArgs> OnFrameRefresh;

        private void OnFrameRenderCb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo, IntPtr BitmapInfo)
        {
            TFrameBitmapInfo info = (TFrameBitmapInfo)Marshal.PtrToStructure(BitmapInfo, typeof(TFrameBitmapInfo));
            lock (pixelLock)
            {
                rgb32 = FrameGrabberRGBFormat == TFrameGrabberRGBFormat.fgf_RGB32;
                frameWidth = info.bitmapWidth;
                frameHeight = info.bitmapHeight;
                frameStride = (frameWidth * (rgb32 ? 4 : 3) + 3) & ~3;
                if (pixels.Length != frameStride * frameHeight) pixels = new byte[frameStride * frameHeight];
                Marshal.Copy(info.bitmapDataPtr, pixels, 0, pixels.Length);
            }
            // One refresh is queued at a time; it shows whichever frame is latest when it runs.
            if (Interlocked.Exchange(ref refreshPending, 1) == 0) Dispatcher.BeginInvoke(new Action(RefreshFrame));
        }

        private void RefreshFrame()
        {
            bool created = false;
            lock (pixelLock)
            {
                refreshPending = 0;
                PixelFormat format = rgb32 ? PixelFormats.Bgr32 : PixelFormats.Bgr24;
                if (frameBitmap == null || frameBitmap.PixelWidth != frameWidth || frameBitmap.PixelHeight != frameHeight || frameBitmap.Format != format)
                {
                    frameBitmap = new WriteableBitmap(frameWidth, frameHeight, 96, 96, format, null);
                    created = true;
                }
                frameBitmap.WritePixels(new Int32Rect(0, 0, frameWidth, frameHeight), pixels, frameStride, 0);
            }
            if (created) OnFrameSourceAvailable?.Invoke(this, EventArgs.Empty);
            OnFrameRefresh?.Invoke(this, new TOn_WPF_FrameRefreshArgs(frameBitmap));
        }
    }
}
