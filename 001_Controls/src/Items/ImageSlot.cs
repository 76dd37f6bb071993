using System;
using System.Windows.Media;

/// <summary>
/// A picture on the page (TextElement in the editor's files): a still image, or an animated GIF
/// that plays in a loop. It raises its finished handlers each time a GIF has played through.
/// </summary>
public class ImageSlot : BaseItem
{
    private readonly HitTestImage picture = new HitTestImage();
    private readonly ImageFileCheck animation = new ImageFileCheck();
    private EventHandler finished;
    private string shown = string.Empty;
    private bool playing = true;

    public ImageSlot()
    {
        CardType = ElementKind.TextLabel;
        ItemGrid.Children.Add(picture);
        ItemGrid.Children.Add(animation);
        SetContent(ItemGrid);
        animation.Reset();
        animation.AddLoopCompleted((sender, e) => finished?.Invoke(this, EventArgs.Empty));
        VisibilityHelper.Hide(animation);
        SetStretch(Stretch.Uniform);
    }

    public void AddSizeChangedHandler(EventHandler handler) => finished += handler;
    public void RemoveSizeChangedHandler(EventHandler handler) => finished -= handler;
    public void SetCompletedHandler(EventHandler handler) => AddSizeChangedHandler(handler);

    /// <summary>
    /// Shows a file without making it the item's own picture (a slide, a thumbnail).
    /// </summary>
    public void ShowFile(string file)
    {
        shown = file ?? string.Empty;
        animation.Reset();
        picture.ClearSource();
        if (ImageFileCheck.IsAnimatedGif(shown))
        {
            VisibilityHelper.Hide(picture);
            VisibilityHelper.Show(animation);
            if (playing)
            {
                animation.Load(shown);
            }
        }
        else
        {
            VisibilityHelper.Hide(animation);
            VisibilityHelper.Show(picture);
            if (shown != string.Empty)
            {
                picture.LoadImage(shown, ImageSize);
            }
        }
    }

    /// <summary>
    /// Makes file the item's picture (kept in the layout) and shows it.
    /// </summary>
    public void SetImage(string file) => SetImagePath(file);

    public override string ImagePath
    {
        set
        {
            base.ImagePath = value;
            ShowFile(value);
        }
    }

    public void SetStretch(Stretch stretch)
    {
        picture.Stretch = stretch;
        animation.SetStretch(stretch);
    }

    public override void OnStretchToFillChanged(bool keepAspect)
    {
        base.OnStretchToFillChanged(keepAspect);
        SetStretch(keepAspect ? Stretch.Uniform : Stretch.Fill);
    }

    /// <summary>
    /// A GIF stops when playing is off and starts over when it is turned on again.
    /// </summary>
    public virtual void IsPlaying(bool value)
    {
        playing = value;
        if (value)
        {
            ShowFile(shown);
        }
        else
        {
            animation.Reset();
        }
    }

    /// <summary>
    /// Shows the item's own picture or, with none, the session's picture its number stands for:
    /// 1 the photo just taken, 2 to 11 the session's photos in turn (their caption pictures,
    /// which ApplyStepRules hides past the photo count), 12 the print image (GetStatusText), as
    /// the builder numbers the photo review's and the share screen's pictures.
    /// </summary>
    public override void OnLoaded()
    {
        base.OnLoaded();
        // In the designer a picture with no file of its own still takes the clicks on its area.
        ItemGrid.Background = AppConfig.DesignMode && GetSource() == string.Empty ? Brushes.Transparent : null;
        int slot = GetFrameIndex();
        if (GetSource() != string.Empty)
        {
            ShowFile(GetSource());
        }
        else if (slot == 1)
        {
            ShowFile(AppConfig.PhotoFile);
        }
        else if (slot >= 2 && slot < 12)
        {
            ShowFile(AppConfig.CaptionFiles[slot - 2]);
        }
        else if (slot == 12)
        {
            ShowFile(AppConfig.VideoPath);
        }
    }

    public override void Reset()
    {
        base.Reset();
        ShowFile(string.Empty);
    }
}
