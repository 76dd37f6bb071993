/*
 * Plays a multi-frame GIF on a Canvas by decoding each frame into its own hidden Image child and
 * revealing them in turn on a DispatcherTimer. Load fills the parallel frames and framesInfo
 * lists, lays them out through SetStretch, then calls NextFrame directly. Each tick after that
 * shows the next frame on top and waits that frame's interval. On wrap it hides every frame after
 * the first and raises the loop-completed handlers. Reset creates the timer, and NextFrame does
 * nothing without it, so Reset must run before Load for playback to start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

public sealed partial class ImageFileCheck: Canvas
{
    /// <summary>
    /// Handlers raised each time playback wraps past the last frame; changed only through the
    /// lock-free add and remove methods below.
    /// </summary>
    private EventHandler finished;
    /// <summary>
    /// Parallel to framesInfo: the same index always describes the same decoded frame.
    /// </summary>
    private readonly List<Image> frames = new List<Image>();
    private readonly List<FrameInfo> framesInfo = new List<FrameInfo>();
    private DispatcherTimer showTimer;
    /// <summary>
    /// Index of the next frame to show; it equals frames.Count right after the last frame has been
    /// shown.
    /// </summary>
    private int frameIndex = 0;
    /// <summary>
    /// Grows by one per shown frame, so the newest frame sits above all earlier ones; only Reset
    /// sets it back to zero.
    /// </summary>
    private int topZIndex = 0;
    private Stretch stretch = Stretch.Fill;
#region Events

    /// <summary>
    /// Compare-and-swap loop: if another thread replaced finished between the read and the swap, it
    /// retries on the new value so no concurrent add is lost.
    /// </summary>
    public void AddLoopCompleted(EventHandler del)
    {
        EventHandler handler = this.finished;
        EventHandler original;
        do
        {
            original = handler;
            EventHandler value = (EventHandler)Delegate.Combine(original, del);
            handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.finished, value, original);
        }
        while (handler != original);
    }
    /// <summary>
    /// Same retry loop using Delegate.Remove; removing a handler that was never added leaves the
    /// list as it was.
    /// </summary>
    public void RemoveLoopCompleted(EventHandler del)
    {
        EventHandler handler = this.finished;
        EventHandler original;
        do
        {
            original = handler;
            EventHandler value = (EventHandler)Delegate.Remove(original, del);
            handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.finished, value, original);
        }
        while (handler != original);
    }

#endregion

#region Public Functions
    public void Reset()
    {
        // The timer is created once, with NextFrame subscribed, and later Resets reuse it.
        if (this.showTimer == null)
        {
            this.showTimer = new DispatcherTimer();
            this.showTimer.Tick += this.NextFrame;
        }

        this.showTimer.Stop();
        this.topZIndex = 0;
        this.frameIndex = 0;

        this.Children.Clear();

        for (int index = 0; index < this.frames.Count; index++)
        {
            // Sources are dropped before the lists are cleared so the Images stop holding the
            // decoded frames.
            this.frames[index].Source = null;
        }

        this.frames.Clear();
        this.framesInfo.Clear();
    }
    
    private void NextFrame(object sender, EventArgs e)
    {
        if (this.showTimer == null)
        {
            return;
        }

        // Stopped so the interval can be replaced for the frame shown below before restarting.
        this.showTimer.Stop();

        if (this.frameIndex == this.frames.Count)
        {
            // Starts at 1: frame 0 stays visible as the base image for the next loop.
            for (int index = 1; index < this.frames.Count; index++)
            {
                VisibilityHelper.Hide(this.frames[index]);
            }

            this.frameIndex = 0;

            if (this.finished != null)
            {
                this.finished((object)this, new EventArgs());
            }
        }

        // With no frames, frameIndex 0 already equals Count 0, so the loop-completed handlers fire
        // once and the timer is never restarted.
        if (this.frames.Count == 0)
        {
            return;
        }

        // Only the previous frame is hidden, and only when the previous frame's disposal is
        // RestoreBackground. Otherwise earlier frames stay shown underneath.
        if (this.frameIndex > 0 && this.framesInfo[this.frameIndex - 1].GetDisposalMethod() == DisposalMethod.RestoreBackground)
        {
            VisibilityHelper.Hide(this.frames[this.frameIndex - 1]);
        }

        VisibilityHelper.Show(this.frames[this.frameIndex]);

        // With no frames, frameIndex 0 already equals Count 0, so the loop-completed handlers fire
        // once and the timer is never restarted.
        Panel.SetZIndex(this.frames[this.frameIndex], this.topZIndex++);

        // The frame stays on screen for its own interval; for example, a 70 ms frame schedules the
        // next tick 70 ms later.
        this.showTimer.Interval = this.framesInfo[this.frameIndex].GetInterval();
        this.frameIndex++;
        this.showTimer.Start();
    }

    public Stretch GetStretch()
    {
        return this.stretch;
    }

    public void SetStretch(Stretch value)
    {
        this.stretch = value;

        if (this.frames.Count == 0)
        {
            return;
        }

        if (value == Stretch.Fill)
        {
            // The first frame's size acts as the full image area. Example: a 200x100 canvas and a
            // 100x50 first frame give scale 2. A frame at 10,5 sized 20x10 is then placed at 20,10
            // with size 40x20.
            double scaleX = this.Width / this.framesInfo[0].GetWidth();
            double scaleY = this.Height / this.framesInfo[0].GetHeight();

            for (int index = 0; index < this.frames.Count; index++)
            {
                DrawingHelpers.SetPositionAndSize(this.frames[index], this.framesInfo[index].Left * scaleX, this.framesInfo[index].Top * scaleY, this.framesInfo[index].GetWidth() * scaleX, this.framesInfo[index].GetHeight() * scaleY);
            }
        }
        else
        {
            double newWidth, newHeight;

            // For other modes, AppConfig supplies a resized size for the first frame, and the
            // result is centered. Example: Width 200 with newWidth 100 gives renderX 50.
            AppConfig.GetResizedImageSize(this.framesInfo[0].GetWidth(), this.framesInfo[0].GetHeight(), this.Width, this.Height, out newWidth, out newHeight);

            double renderX = (this.Width - newWidth) / 2.0;
            double renderY = (this.Height - newHeight) / 2.0;

            double scaleX = newWidth / this.framesInfo[0].GetWidth();
            double scaleY = newHeight / this.framesInfo[0].GetHeight();

            for (int index = 0; index < this.frames.Count; index++)
            {
                DrawingHelpers.SetPositionAndSize(this.frames[index], renderX + this.framesInfo[index].Left * scaleX, renderY + this.framesInfo[index].Top * scaleY, this.framesInfo[index].GetWidth() * scaleX, this.framesInfo[index].GetHeight() * scaleY);
            }
        }
    }
#endregion

#region Load File
    /// <summary>
    /// Starts from defaults of 100 ms, disposal None, the frame's pixel size and position 0,0. Each
    /// metadata entry that is present overrides one default. A NotSupportedException keeps whatever
    /// was set before it.
    /// </summary>
    private static FrameInfo ReadFrameProperties(BitmapFrame frame)
    {
        FrameInfo frameInfos = new FrameInfo();
        frameInfos.SetInterval(TimeSpan.FromMilliseconds(100));
        frameInfos.SetDisposalMethod(DisposalMethod.None);
        frameInfos.SetWidth(frame.PixelWidth);
        frameInfos.SetHeight(frame.PixelHeight);
        frameInfos.Left = 0;
        frameInfos.Top = 0;
        FrameInfo frameInfo = frameInfos;
        try
        {
            BitmapMetadata metadata = frame.Metadata as BitmapMetadata;

            if (metadata != null)
            {
                if (metadata.ContainsQuery(StringTable.Get(-2080739606)))
                {
                    // The stored value is multiplied by 10, so 7 becomes 70 ms.
                    frameInfo.SetInterval(TimeSpan.FromMilliseconds(10 * (ushort)metadata.GetQuery(StringTable.Get(-2080739606))));
                }

                if (metadata.ContainsQuery(StringTable.Get(-2080739648)))
                {
                    // The raw byte is cast straight to DisposalMethod with no range check.
                    frameInfo.SetDisposalMethod((DisposalMethod)(byte)metadata.GetQuery(StringTable.Get(-2080739648)));
                }

                if (metadata.ContainsQuery(StringTable.Get(-2080739655)))
                {
                    frameInfo.SetWidth((ushort)metadata.GetQuery(StringTable.Get(-2080739655)));
                }

                if (metadata.ContainsQuery(StringTable.Get(-2080739666)))
                {
                    frameInfo.SetHeight((ushort)metadata.GetQuery(StringTable.Get(-2080739666)));
                }

                if (metadata.ContainsQuery(StringTable.Get(-2080739708)))
                {
                    frameInfo.Left = (ushort)metadata.GetQuery(StringTable.Get(-2080739708));
                }

                if (metadata.ContainsQuery(StringTable.Get(-2080741000)))
                {
                    frameInfo.Top = (ushort)metadata.GetQuery(StringTable.Get(-2080741000));
                }
            }
        }
        catch (NotSupportedException)
        {
        }

        return frameInfo;
    }

    public void Load(string fileUri)
    {

        // Each frame becomes an Image with Stretch Fill, so the size set by SetStretch alone
        // controls scaling.
        GifBitmapDecoder gif = new GifBitmapDecoder(new Uri(fileUri), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);

        for (int index = 0; index < gif.Frames.Count; index++)
        {
            FrameInfo frameInfo = ImageFileCheck.ReadFrameProperties(gif.Frames[index]);

            this.framesInfo.Add(frameInfo);
            Image img = new Image
            {
                Stretch = Stretch.Fill,
                Source = gif.Frames[index]
            };

            this.frames.Add(img);
            this.Children.Add(img);
            VisibilityHelper.Hide(img);
        }

        // Layout runs first, then the first frame is shown at once instead of waiting for a tick.
        this.SetStretch(this.stretch);
        this.NextFrame(null, null);
    }
    #endregion

    #region Static Methods

    /// <summary>
    /// The checks short-circuit: a lowercase extension compare, then a file-exists check, and only
    /// then a decode that needs more than one frame.
    /// </summary>
    public static bool IsAnimatedGif(string fileUri)
    {
        return Path.GetExtension(fileUri).ToLower() == StringTable.Get(-2080722641)
            && File.Exists(fileUri)
            && new GifBitmapDecoder(new Uri(fileUri), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default).Frames.Count > 1;
    }

    #endregion
    private sealed partial class FrameInfo
    {
        /// <summary>
        /// Per-frame timing, disposal and placement in pixels; Left and Top are offsets within the
        /// first frame's area.
        /// </summary>
        private TimeSpan interval;
        private DisposalMethod disposalMethod;
        private double width;
        private double height;
        private double left;
        private double top;

        public double Left
        {
            get
            {
                return this.left;
            }
            set
            {
                this.left = value;
            }
        }

        public double Top
        {
            get
            {
                return this.top;
            }
            set
            {
                this.top = value;
            }
        }
    }
}
