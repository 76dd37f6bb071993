/*
 * Displays one image inside a content canvas. Zoom comes from a shared ScaleTransform centred on
 * the image, and orientation chooses the stretch mode. BeginZoom hides the image, and a
 * half-second timer shows it again. While InkOverlay is recording, mouse down and move positions
 * are mapped from control pixels into capture-frame pixels and fed in as stroke points. In live
 * view the two flip setters are repurposed to store lock flags, which SettingsText then writes
 * out.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;

using System.Windows.Controls;


public sealed class ImageViewer : BaseItem
{
    private Image imgImageView;
    private bool windowsLockSize;
    private bool windowsLockPos;
    /// <summary>
    /// These multiply a mouse position to correct for letterboxing. A value of 1 means no
    /// correction, and UpdateProportions recomputes both before each stroke starts.
    /// </summary>
    private double mWidth = 1;
    private double mHeight = 1;

    private DispatcherTimer Timer = new DispatcherTimer();
    /// <summary>
    /// Because RenderTransformOrigin is 0.5,0.5, SetZoom scales both axes equally around the
    /// image's centre.
    /// </summary>
    private ScaleTransform scaleMosaic = new ScaleTransform();

    /////////////////////////////////////////////////////////////////////////////////////////

    public ImageViewer()
    {
        CardType = Card.ImageView;

        imgImageView = new Image();
        imgImageView.MouseDown += new MouseButtonEventHandler(this.imgImageView_MouseDown);
        imgImageView.MouseMove += new MouseEventHandler(this.imgImageView_MouseMove);
        imgImageView.RenderTransformOrigin = new Point(0.5d, 0.5d);
        imgImageView.RenderTransform = scaleMosaic;
        AppConfig.Capture.AddTargetImage(imgImageView);

        this.ContentCanvas.Children.Add(imgImageView);
        SetContent(this.ContentCanvas);

        // This must come after imgImageView is assigned, because it reaches SetOrientation(true),
        // which returns early while the image is null.
        ApplyDefaults();

        // The timer is only configured here; BeginZoom is what starts it.
        Timer.Interval = TimeSpan.FromSeconds(0.5);
        Timer.Tick += new EventHandler(this.Timer_Tick);
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override void OnLoaded()
    {
        if (AppConfig.bbi && !AppConfig.bbk)
        {
            // Under these two flags the source becomes a cached thumbnail, and Fill replaces the
            // stretch chosen by SetOrientation.
            imgImageView.Source = DrawingHelpers.GetCachedThumbnail(AppConfig.aws + StringTable.Get(-2080750002), 0);
            imgImageView.Stretch = Stretch.Fill;
        }

        base.OnLoaded();
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public void SetZoom(double value)
    {
        scaleMosaic.ScaleX = value;
        scaleMosaic.ScaleY = value;
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public void BeginZoom()
    {
        VisibilityHelper.Hide(imgImageView);
        // Timer_Tick stops the timer and calls Show once, half a second after this call.
        Timer.Start();
    }
    /////////////////////////////////////////////////////////////////////////////////////////

    public override void SetOrientation(bool isLandscape)
    {
        base.SetOrientation(isLandscape);
        // The image field is null until the constructor assigns it, so earlier calls do only the
        // base work.
        if (imgImageView == null)
        {
            return;
        }

        if (isLandscape)
        {
            imgImageView.Stretch = Stretch.Uniform;
        }
        else
        {
            imgImageView.Stretch = Stretch.Fill;
        }

        displayResize();
    }


    /////////////////////////////////////////////////////////////////////////////////////////

    private void UpdateProportions()
    {
        // The values reset to 1, so with no source, or in portrait with Fill, positions map
        // without correction.
        mWidth = 1;
        mHeight = 1;

        if (imgImageView.Source != null)
        {
            double imageWidth = 0;
            double imageHeight = 0;

            // Only the landscape (Uniform) case can letterbox. For example, if FitSize returns
            // 400x225 for a 400x300 area, then mWidth = 1 and mHeight = 300/225 ≈ 1.33.
            if (this.GetOrientation())
            {
                AppConfig.FitSize(imgImageView.Source.Width, imgImageView.Source.Height, this.InUsedWidth, this.InUsedHeight, out imageWidth, out imageHeight);
                mWidth = this.InUsedWidth / imageWidth;
                mHeight = this.InUsedHeight / imageHeight;
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override void OnWidthChanged(double value)
    {
        base.OnWidthChanged(value);
        this.UpdateElementSize(imgImageView);
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override void OnHeightChanged(double value)
    {
        base.OnHeightChanged(value);
        this.UpdateElementSize(imgImageView);
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override string SettingsText()
    {
        StringBuilder settings = new StringBuilder();
        settings.AppendLine(base.SettingsText());

        if (CaptureSession.showLiveView)
        {
            // The lock flags are written only in live view, which is the only mode in which the
            // flip setters store them.
            settings.AppendLine("windowsLockSize = " + windowsLockSize);
            settings.AppendLine("windowsLockPos = " + windowsLockPos);
        }

        return settings.ToString();
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override void ApplyAttribute(string property, string value)
    {
        // Everything is forwarded; the lock flags are not read back here.
        base.ApplyAttribute(property, value);
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override void SetCursor(Cursor value)
    {
        base.SetCursor(value);
        if (this.imgImageView != null)
        {
            this.ApplyCursor(imgImageView, value);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override void ApplyDefaults()
    {
        base.ApplyDefaults();
        // Landscape is the default, which gives Uniform stretch.
        SetOrientation(true);
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override void SetFlippedHorizontal(bool value)
    {
        if (CaptureSession.showLiveView)
        {
            // In live view the horizontal flip value becomes the size-lock flag, and the control
            // itself stays unflipped.
            windowsLockSize = value;
            base.SetFlippedHorizontal(false);
            return;
        }

        if (InkOverlay.Recording)
        {
            // Flipping is forced off while ink is being recorded.
            value = false;
        }

        base.SetFlippedHorizontal(value);
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    public override void SetFlippedVertical(bool value)
    {
        if (CaptureSession.showLiveView)
        {
            // In live view the vertical flip value becomes the position-lock flag instead.
            windowsLockPos = value;
            base.SetFlippedVertical(false);
            return;
        }

        if (InkOverlay.Recording)
        {
            value = false;
        }

        base.SetFlippedVertical(value);
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    private void imgImageView_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // A stroke starts only outside edit mode, while recording, and on a left-button press.
        if (!AppConfig.IsEditing && InkOverlay.Recording && (e.LeftButton == MouseButtonState.Pressed))
        {
            // The stroke bitmap is created on the first stroke, sized to the capture frame.
            if (InkOverlay.StrokeBitmap == null)
            {
                InkOverlay.Initialize(CaptureSession.frameWidth, CaptureSession.frameHeight, true);
            }

            UpdateProportions();

            // The position is scaled from displayed pixels to frame pixels. For example, a click
            // at x 100 on a 400-wide image with a 1920-wide frame and mWidth 1 gives 100/400*1920
            // = 480.
            int xImg = (int)((e.GetPosition(imgImageView).X * this.mWidth) / imgImageView.Width * CaptureSession.frameWidth);
            int yImg = (int)((e.GetPosition(imgImageView).Y * this.mHeight) / imgImageView.Height * CaptureSession.frameHeight);

            // Thickness is scaled by the same ratio: 4 px on a 400-wide image with a 1920-wide
            // frame gives 19.
            InkOverlay.StartStroke(xImg, yImg, (int)((InkOverlay.Host.ThicknessValue * CaptureSession.frameWidth) / imgImageView.Width), InkOverlay.Host.CurrentColor, InkOverlay.Host.SelectedIndex);
            // A second point one pixel diagonally away ensures the stroke has two points even if
            // the mouse never moves.
            InkOverlay.AddPoint(xImg + 1, yImg + 1);
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    private void imgImageView_MouseMove(object sender, MouseEventArgs e)
    {
        // This only extends a stroke that MouseDown started. Marking the event handled stops it
        // from bubbling further.
        if ((e.LeftButton == MouseButtonState.Pressed) && InkOverlay.IsDrawing)
        {
            InkOverlay.AddPoint((int)((e.GetPosition(imgImageView).X * this.mWidth) / imgImageView.Width * CaptureSession.frameWidth), (int)((e.GetPosition(imgImageView).Y * this.mHeight) / imgImageView.Height * CaptureSession.frameHeight));
            e.Handled = true;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////

    private void Timer_Tick(object sender, EventArgs e)
    {
        // Stopping first makes each BeginZoom produce exactly one Show.
        Timer.Stop();
        VisibilityHelper.Show(imgImageView);
    }

}
