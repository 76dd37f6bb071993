using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// A screen (the PageProcessor of MainWindow, the Scene of ProjectorWindow): the surface the
/// items sit on, the page's background (a colour, a picture or a video played by the window's
/// media element), its kind and display time, the transition into the next page and the flags
/// that allow its navigation buttons. It is written to the layout file as the first item, under
/// the type code Photo_Background.
/// </summary>
public class DesignSurface : BaseItem
{
    private readonly MediaElement media;
    private readonly Image backgroundPicture = new Image();
    private int backgroundMode;
    private string backgroundSpec = string.Empty;
    private Alignment backgroundAlignment = Alignment.Center;
    private ItemKind itemKind = ItemKind.Normal;
    private double displayTime;
    private double mediaTime;
    private bool showText = true;
    private bool showMainText = true;
    private bool showMainTextColoured = true;
    private int childCount;
    private int transitionType;
    private bool fadeCurrent;
    private bool fadeNext;
    private double transitionSeconds = 0.5;
    private Alignment resetMode = Alignment.Reset;
    private Alignment captureFormat = Alignment.DSC;

    /// <summary>
    /// The canvas the page's items are children of.
    /// </summary>
    public readonly Canvas Surface = new Canvas();
    public Canvas HostCanvas;
    public PreviewAnimator TransitionAnimator;

    /// <summary>
    /// Run at the end of the page's background video (OnAutoAdvance, OnRefreshTick).
    /// </summary>
    public readonly List<EventHandler> AdvanceRequested = new List<EventHandler>();
    public readonly List<EventHandler> RefreshRequested = new List<EventHandler>();

    // Whether the page shows its Cancel (ShowCancel), Back (ShowBack), Next (ShowNext) and OK (ShowOK) buttons, and
    // whether its list shows more entries (ShowMore).
    public bool ShowMore, ShowCancel = true, ShowBack = true, ShowNext = true, ShowOK = true;

    public bool CanClose = true, FillsScreen = true, HasOkButton, HasPage, IsActive = true, IsBusy, IsConfigured,
        IsLastPage, IsReadOnly, IsSuspended, SelectFirstItem;

    /// <summary>
    /// The two scale factors of the page's transition (next, current).
    /// </summary>
    public double SceneOffsetX = 1.0, SceneOffsetY = 1.0;
    public string ItemTag = string.Empty;

    public DesignSurface(MediaElement player)
    {
        media = player;
        CardType = ElementKind.Photo_Background;
        backgroundPicture.Stretch = Stretch.None;
        ItemGrid.Children.Add(backgroundPicture);
        ItemGrid.Children.Add(Surface);
        SetContent(ItemGrid);
        ClipToBounds = true;
        if (media != null)
        {
            media.MediaEnded += OnMediaEnded;
        }
    }

    public Canvas ItemCanvas => Surface;

    /// <summary>
    /// The page's own action, run by a press anywhere on it.
    /// </summary>
    public new ActionCode GetKind() => GetAction();
    public void SetItemKind(ItemKind kind) => itemKind = kind;

    /// <summary>
    /// What the end of the page does: a timed page moves on by itself, also when its countdown
    /// ends (the builder's 3-2-1 screen has no time of its own), any other runs its end action
    /// (ApplyEndAction).
    /// </summary>
    public ToolState GetEndMode() => itemKind == ItemKind.Timed ? ToolState.Completed : ToolState.Active;
    public ToolState GetToolState() => GetEndMode();
    // A counter's end (OnNextClick) moves on from the 3-2-1 screen (Timed) and ends a recording
    // at its length on the recording screens (Normal), as the guest's Next does.
    public new ToolState GetState() => itemKind == ItemKind.Interactive ? GetEndMode() : ToolState.Thumbnail;
    public bool WaitsForChoice => itemKind == ItemKind.Interactive;

    /// <summary>
    /// Seconds the page stays (AddMenuEntry's first offset).
    /// </summary>
    public void SetOffsetX(double seconds) => displayTime = seconds;
    public void SetOffsetY(double seconds) => mediaTime = seconds;
    public double GetDisplayTime() => displayTime;
    public double GetDisplaySeconds() => displayTime;
    public double fzs() => displayTime;

    /// <summary>
    /// Seconds of the page's media: the second offset when set, else the length of its video.
    /// </summary>
    public double GetMediaDuration()
    {
        if (mediaTime > 0.0)
        {
            return mediaTime;
        }
        if (media != null && IsVideoBackground() && media.NaturalDuration.HasTimeSpan)
        {
            return media.NaturalDuration.TimeSpan.TotalSeconds;
        }
        return 0.0;
    }

    public Alignment GetPageType() => IsVideoBackground() ? Alignment.Video_Media : Alignment.Image;
    public void SetShowText(bool value) => showText = value;
    public void SetShowMainText(bool value) => showMainText = value;
    public void SetShowMainTextColoured(bool value) => showMainTextColoured = value;
    public void SetChildCount(int count) => childCount = count;

    // The transition into the next page, as PreviewAnimator.Start takes it.
    public int GetVisibleCount() => transitionType;
    public bool IsFlippedA() => fadeNext;
    public bool IsFlippedB() => fadeCurrent;
    public double GetScaleFactor() => transitionSeconds;

    // The names the screen builder (AppConfig.BuildScreen) sets the page with.
    public void SetTimeoutAction(ActionCode action) => SetAction(action);
    public bool RequiresInput { get => IsLocked; set => IsLocked = value; }
    public bool AutoAdvance { get => SelectFirstItem; set => SelectFirstItem = value; }
    public bool IsFinalScreen { get => IsLastPage; set => IsLastPage = value; }
    public void SetBorderWidth(double width) => SetBorderThickness(width);
    public void UseBackgroundImage(bool value) => SetBackgroundMode(value ? 0 : 1);

    public Alignment GetBackgroundAlignment() => backgroundAlignment;
    public double GetX() => Left;
    public double GetY() => Top;
    public double GetContentWidth() => Width;
    public double GetContentHeight() => Height;

    /// <summary>
    /// The editor's zoom of the whole page, with the frames and handles laid over it on the same
    /// host canvas (their size is divided by the zoom, MainWindow.SizeShape).
    /// </summary>
    public void SetZoom(double zoom) => HostCanvas.LayoutTransform = new ScaleTransform(zoom, zoom);

    #region Background

    /// <summary>
    /// 0 shows the page's own picture or colour, 1 the colour only, 2 the picture named by the
    /// background setting (or the page's picture) looked up in the backgrounds folder too.
    /// </summary>
    public void SetBackgroundMode(int mode)
    {
        backgroundMode = mode;
        UpdateBackground();
    }

    public void SetBackground(string spec)
    {
        backgroundSpec = spec ?? string.Empty;
        UpdateBackground();
    }

    public void ClearBackground()
    {
        backgroundSpec = string.Empty;
        SetBackgroundImage(string.Empty);
        SetBackgroundColor(Colors.Transparent);
    }

    /// <summary>
    /// How the background picture is placed: as it is in the middle, stretched, or tiled.
    /// </summary>
    public void SetAlignment(Alignment alignment)
    {
        backgroundAlignment = alignment;
        UpdateBackground();
    }

    private string BackgroundFile()
    {
        string file = backgroundMode == 2 && backgroundSpec != string.Empty ? backgroundSpec : GetBackgroundImage();
        if (backgroundMode == 1 || file == string.Empty)
        {
            return string.Empty;
        }
        if (!File.Exists(file) && AppConfig.BackgroundsFolder != null && File.Exists(AppConfig.BackgroundsFolder + file))
        {
            file = AppConfig.BackgroundsFolder + file;
        }
        return File.Exists(file) ? file : string.Empty;
    }

    private bool IsVideoBackground()
    {
        string file = BackgroundFile();
        return file != string.Empty && !AppConfig.IsImageFile(file);
    }

    /// <summary>
    /// The page paints its colour, then its picture as the background alignment says.
    /// </summary>
    protected override void UpdateBackground()
    {
        Background = new SolidColorBrush(GetBackgroundColor());
        backgroundPicture.Source = null;
        string file = BackgroundFile();
        if (file == string.Empty || IsVideoBackground())
        {
            return;
        }
        ImageSource picture = DrawingHelpers.LoadImage(file);
        if (backgroundAlignment == Alignment.Tile && picture != null)
        {
            Background = new ImageBrush(picture)
            {
                TileMode = TileMode.Tile,
                Stretch = Stretch.None,
                ViewportUnits = BrushMappingMode.Absolute,
                Viewport = new Rect(0, 0, picture.Width, picture.Height)
            };
            return;
        }
        backgroundPicture.Source = picture;
        backgroundPicture.Stretch = backgroundAlignment == Alignment.Stretch ? Stretch.Fill : backgroundAlignment == Alignment.None ? Stretch.Uniform : Stretch.None;
    }

    #endregion

    /// <summary>
    /// A page with a video background plays it in the window's media element once it shows.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
        if (media != null && IsVideoBackground())
        {
            media.Source = new Uri(BackgroundFile());
            media.Play();
        }
    }

    public override void ResetImages()
    {
        if (media != null && IsVideoBackground())
        {
            media.Stop();
        }
        base.ResetImages();
    }

    private void OnMediaEnded(object sender, RoutedEventArgs e)
    {
        if (!IsVideoBackground())
        {
            return;
        }
        foreach (EventHandler handler in AdvanceRequested.ToArray())
        {
            handler(this, EventArgs.Empty);
        }
        foreach (EventHandler handler in RefreshRequested.ToArray())
        {
            handler(this, EventArgs.Empty);
        }
    }

    public override void OnWidthChanged(double width)
    {
        base.OnWidthChanged(width);
        Surface.Width = Width;
    }

    public override void OnHeightChanged(double height)
    {
        base.OnHeightChanged(height);
        Surface.Height = Height;
    }

    public override string DescribeState()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine(base.DescribeState());
        Line(text, "BackgroundMode", backgroundMode);
        Line(text, "BackgroundSpec", backgroundSpec);
        Line(text, "BackgroundAlignment", (int)backgroundAlignment);
        Line(text, "ItemKind", (int)itemKind);
        Line(text, "DisplayTime", displayTime);
        Line(text, "MediaTime", mediaTime);
        Line(text, "ShowText", showText);
        Line(text, "ShowMainText", showMainText);
        Line(text, "ShowMainTextColoured", showMainTextColoured);
        Line(text, "TransitionType", transitionType);
        Line(text, "FadeCurrent", fadeCurrent);
        Line(text, "FadeNext", fadeNext);
        Line(text, "TransitionSeconds", transitionSeconds);
        Line(text, "NextFactor", SceneOffsetX);
        Line(text, "CurrentFactor", SceneOffsetY);
        Line(text, "ResetMode", (int)resetMode);
        Line(text, "CaptureFormat", (int)captureFormat);
        Line(text, "ShowMore", ShowMore);
        Line(text, "ShowCancel", ShowCancel);
        Line(text, "ShowBack", ShowBack);
        Line(text, "ShowNext", ShowNext);
        Line(text, "ShowOK", ShowOK);
        Line(text, "ReadOnly", IsReadOnly);
        Line(text, "LastPage", IsLastPage);
        Line(text, "SelectFirstItem", SelectFirstItem);
        Line(text, "FillsScreen", FillsScreen);
        Line(text, "Tag", ItemTag);
        return text.ToString().TrimEnd();
    }

    public override void SetProperty(string name, string text)
    {
        switch (name)
        {
            case "BackgroundMode": SetBackgroundMode(Convert.ToInt32(text)); break;
            case "BackgroundSpec": SetBackground(text); break;
            case "BackgroundAlignment": SetAlignment((Alignment)Convert.ToInt32(text)); break;
            case "ItemKind": itemKind = (ItemKind)Convert.ToInt32(text); break;
            case "DisplayTime": displayTime = AppConfig.ParseDouble(text); break;
            case "MediaTime": mediaTime = AppConfig.ParseDouble(text); break;
            case "ShowText": showText = Convert.ToBoolean(text); break;
            case "ShowMainText": showMainText = Convert.ToBoolean(text); break;
            case "ShowMainTextColoured": showMainTextColoured = Convert.ToBoolean(text); break;
            case "TransitionType": transitionType = Convert.ToInt32(text); break;
            case "FadeCurrent": fadeCurrent = Convert.ToBoolean(text); break;
            case "FadeNext": fadeNext = Convert.ToBoolean(text); break;
            case "TransitionSeconds": transitionSeconds = AppConfig.ParseDouble(text); break;
            case "NextFactor": SceneOffsetX = AppConfig.ParseDouble(text); break;
            case "CurrentFactor": SceneOffsetY = AppConfig.ParseDouble(text); break;
            case "ResetMode": resetMode = (Alignment)Convert.ToInt32(text); break;
            case "CaptureFormat": captureFormat = (Alignment)Convert.ToInt32(text); break;
            case "ShowMore": ShowMore = Convert.ToBoolean(text); break;
            case "ShowCancel": ShowCancel = Convert.ToBoolean(text); break;
            case "ShowBack": ShowBack = Convert.ToBoolean(text); break;
            case "ShowNext": ShowNext = Convert.ToBoolean(text); break;
            case "ShowOK": ShowOK = Convert.ToBoolean(text); break;
            case "ReadOnly": IsReadOnly = Convert.ToBoolean(text); break;
            case "LastPage": IsLastPage = Convert.ToBoolean(text); break;
            case "SelectFirstItem": SelectFirstItem = Convert.ToBoolean(text); break;
            case "FillsScreen": FillsScreen = Convert.ToBoolean(text); break;
            case "Tag": ItemTag = text; break;
            default: base.SetProperty(name, text); break;
        }
    }
}
