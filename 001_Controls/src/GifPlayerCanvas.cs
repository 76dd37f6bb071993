/*
 * Plays an animated GIF on a Canvas by creating one Image per decoded frame. Each Image is placed
 * at its frame's offset and starts collapsed, and a DispatcherTimer reveals the frames in turn.
 * ResetFrames creates the timer the first time it runs and removes the previous frames, and
 * LoadGif appends a new set and rewinds the index, so ResetFrames has to run before LoadGif. Shown
 * frames stay visible unless the previous frame asks for its background to be restored, which lets
 * partial frames layer over earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.IO;

public sealed partial class GifPlayerCanvas : Canvas
{

    private DispatcherTimer frameTimer;
    /// <summary>
    /// frameCount comes from the last LoadGif; currentFrame is the index of the next frame to
    /// reveal.
    /// </summary>
    private int frameCount;
    private int currentFrame;

    /// <summary>
    /// Parallel lists: index i in both refers to the same decoded frame.
    /// </summary>
    private List<Image> frameImages = new List<Image>();
    private List<GifFrame> frameInfos = new List<GifFrame>();

    public GifPlayerCanvas()
        : base()
    {
    }

    public void ResetFrames()
    {
        if (frameTimer == null)
        {
            frameTimer = new DispatcherTimer();
            frameTimer.Tick += OnFrameTimerTick;
        }
        // Frames are removed from Children and cleared; LoadGif appends new ones without
        // clearing.
        frameTimer.Stop();

        foreach (Image image in frameImages)
        {
            this.Children.Remove(image);
        }
        frameImages.Clear();
        frameInfos.Clear();

    }

    public void SeekFrame(int frameIndex)
    {

    }

    /// <summary>
    /// The timer is stopped while the frame changes and restarted with the delay of the frame just
    /// shown. For three frames, the ticks show 0, 1 and 2; after frame 2 the index wraps to 0 and
    /// frames 1 and 2 are hidden, while frame 0 stays visible as the base.
    /// </summary>
    private void OnFrameTimerTick(object sender, EventArgs e)
    {
        if (frameTimer == null)
        {
            return;
        }

        frameTimer.Stop();

        // The previous frame is checked only when one exists, so frame 0 never hides anything.
        if (currentFrame > 0 && frameInfos[currentFrame - 1].GetDisposal() == FrameDisposal.RestoreBackground)
        {
            frameImages[currentFrame - 1].Visibility = Visibility.Collapsed;
        }
        frameImages[currentFrame].Visibility = Visibility.Visible;
        frameTimer.Interval = frameInfos[currentFrame].GetDelay();

        currentFrame++;
        if (currentFrame == frameCount)
        {
            currentFrame = 0;
            for (int i = 1; i < frameImages.Count; i++)
            {
                VisibilityHelper.Hide(frameImages[i]);
            }
        }

        frameTimer.Start();
    }

    public static bool IsAnimatedGif(string path)
    {
        // && short-circuits, so a decoder is built only when the lowercased extension matches; the
        // file counts as animated only with more than one frame.
        return Path.GetExtension(path).ToLower() == StringTable.Get(-2080722641) && new GifBitmapDecoder(new Uri(path), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default).Frames.Count > 1;
    }

    /// <summary>
    /// Starts from defaults of 100 ms, no disposal, the full frame size and offset 0, then
    /// overrides each value that the metadata contains. The stored delay is multiplied by 10, so a
    /// value of 5 gives 50 ms.
    /// </summary>
    private static GifFrame ReadFrameInfo(BitmapFrame frame)
    {
        GifFrame info = new GifFrame();
        info.SetDelay(TimeSpan.FromMilliseconds(100));
        info.SetDisposal(FrameDisposal.None);
        info.SetWidth(frame.PixelWidth);
        info.SetHeight(frame.PixelHeight);
        info.Left = 0;
        info.Top = 0;
        GifFrame result = info;

        try
        {
            BitmapMetadata metadata = frame.Metadata as BitmapMetadata;
            if (metadata != null)
            {
                if (metadata.ContainsQuery(StringTable.Get(-2080739606)))
                {
                    result.SetDelay(TimeSpan.FromMilliseconds(10 * (UInt16)metadata.GetQuery(StringTable.Get(-2080739606))));
                }
                if (metadata.ContainsQuery(StringTable.Get(-2080739648)))
                {
                    result.SetDisposal((FrameDisposal)(Byte)metadata.GetQuery(StringTable.Get(-2080739648)));
                }

                if (metadata.ContainsQuery(StringTable.Get(-2080739655)))
                {
                    result.SetWidth((UInt16)metadata.GetQuery(StringTable.Get(-2080739655)));
                }
                if (metadata.ContainsQuery(StringTable.Get(-2080739666)))
                {
                    result.SetHeight((UInt16)metadata.GetQuery(StringTable.Get(-2080739666)));
                }
                if (metadata.ContainsQuery(StringTable.Get(-2080739708)))
                {
                    result.Left = (UInt16)metadata.GetQuery(StringTable.Get(-2080739708));
                }
                if (metadata.ContainsQuery(StringTable.Get(-2080741000)))
                {
                    result.Top = (UInt16)metadata.GetQuery(StringTable.Get(-2080741000));
                }
            }
        }
        catch (NotSupportedException)
        {
        }
        // info and result are the same object, so values read before a NotSupportedException stay
        // set and the rest keep their defaults.
        return result;
    }

    public void LoadGif(string path)
    {
        if (frameTimer != null)
        {
            frameTimer.Stop();
        }
        currentFrame = 0;
        // Frames are appended to whatever the lists already hold, while frameCount is replaced, so
        // the tick handler indexes from the start of the lists.
        GifBitmapDecoder decoder = new GifBitmapDecoder(new Uri(path), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);

        frameCount = decoder.Frames.Count;
        for (int i = 0; i < frameCount; i++)
        {
            GifFrame info = ReadFrameInfo(decoder.Frames[i]);
            frameInfos.Add(info);

            Image image = new Image();
            image.Source = decoder.Frames[i];

            frameImages.Add(image);
            this.Children.Add(image);

            // The metadata offsets place each frame's Image on the canvas.
            Canvas.SetLeft(image, info.Left);
            Canvas.SetTop(image, info.Top);
            image.Visibility = Visibility.Collapsed;
        }
    }

    private sealed partial class GifFrame {
        private TimeSpan delay;
        private FrameDisposal disposal;
        private double width;
        private double height;
        private double left;
        private double top;

        /// <summary>
        /// Horizontal offset of the frame on the canvas, filled from the GIF metadata.
        /// </summary>
        public Double Left
        {
            get
            {
                return left;
            }

            set
            {
                left = value;
            }
        }
        public Double Top
        {
            get
            {
                return top;
            }

            set
            {
                top = value;
            }
        }
    }
}
