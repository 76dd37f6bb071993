using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

/// <summary>
/// One item on a kiosk screen (DesignerItem in the editor's files). It sits on the page's surface
/// canvas at Position, is drawn with its own border, background and shadow, and is scaled,
/// rotated, tilted and flipped around its centre. Its settings are written as one "key" +
/// separator + "value" line each by Serialize and read back line by line by SetAttribute.
/// Subclasses override the same step under the names their files use: every name of a step
/// calls the next one, so an override under any of them takes part (see BaseItem.Names.cs).
/// </summary>
public partial class BaseItem : Border
{
    /// <summary>
    /// Where a clip takes its file from (FileItem.LoadSource): a random one from its sound
    /// setting, or the slideshow's default sound.
    /// </summary>
    public enum Src
    {
        scr_Fixed, scr_Default
    }

    /// <summary>
    /// Ready-made content holders; an item puts one of them (or any element) in with SetContent.
    /// </summary>
    public readonly Canvas ContentCanvas = new Canvas();
    public readonly Grid ItemGrid = new Grid();

    /// <summary>
    /// The outline the editor shows around the item on its own canvas; it shares the item's
    /// transform and size, so it follows every move.
    /// </summary>
    public readonly Border Frame = new Border();

    /// <summary>
    /// The item's top-left corner on the page.
    /// </summary>
    public readonly TranslateTransform Position = new TranslateTransform();
    private readonly ScaleTransform flipTransform = new ScaleTransform();
    private readonly SkewTransform tiltTransform = new SkewTransform();
    private readonly ScaleTransform scaleTransform = new ScaleTransform();
    private readonly RotateTransform rotateTransform = new RotateTransform();
    private readonly DropShadowEffect shadow = new DropShadowEffect();
    private ElementKind cardType = ElementKind.First;
    private double scale = 1.0;
    private double angle;
    private double tilt;
    private bool flippedHorizontal;
    private bool flippedVertical;
    private bool showBorder;
    private double borderThickness;
    private Color borderColor = Colors.Black;
    private int borderStyle;
    private double cornerRadius;
    private double padding;
    private bool filled;
    private Color backgroundColor = Colors.Transparent;
    private string backgroundImage = string.Empty;
    private bool showShadow;
    private Color shadowColor = Colors.Black;
    private double shadowDepth = 5.0;
    private double shadowAngle = 315.0;
    private double opacityLevel = 1.0;
    private int zOrder;
    private bool alwaysInFront;
    private bool clickable = true;
    private bool keepAspect = true;
    private bool landscape = true;
    private int fitMode;
    private string source = string.Empty;
    private string value = string.Empty;
    private ActionCode action = ActionCode.Nothing;
    private bool highlighted;

    // Text settings, used by the items that show text.
    private string fontFamily = "Arial";
    private double fontSize = 24.0;
    private bool bold;
    private bool italic;
    private double lineSpacing;
    private int textAlignment = 4;
    private int colorMode;
    private Color foregroundColor = Colors.Black;
    private Color outlineColor = Colors.White;
    private string foregroundImage = string.Empty;
    private int gradientType;
    private int gradientAngle;

    // Media settings, used by the items that play a file.
    private Src sourceType = Src.scr_Fixed;
    private double volume = 1.0;
    protected double speed = 1.0;
    private double delay;
    private bool repeat;
    private bool active = true;
    private bool randomStart;

    // Settings that are kept and written back for the screens and the animator that read them.
    private double fadeInDuration;
    private double fadeOutDuration;
    private double startDelay;
    private double displayDuration;
    private int displayMode;
    private int animationType;
    private int transitionType;
    private int loopCount;
    private double startAngle;
    private int frameIndex;
    private int remaining;
    private int backgroundStyle;
    private string soundPath = string.Empty;
    private Color highlightColor = Colors.Yellow;
    private Color glowColor = Colors.White;

    /// <summary>
    /// Role of the item on its screen (a caption, a name field, ...); None when it has none.
    /// </summary>
    public ElementKind Kind = ElementKind.None;

    /// <summary>
    /// Free state of the item (ImageSlot: 1 when picked, 0 otherwise; FileItem: 3 once a file is
    /// chosen).
    /// </summary>
    public int State;
    public string ActionTag = string.Empty;
    public int LanguageIndex;
    public int RandomTimeSpan;

    /// <summary>
    /// Seconds into a clip where playing starts.
    /// </summary>
    public double StartOffset;
    public bool IsLocked;
    public bool IsFixed;
    public bool VISIBLE;
    public bool HiddenForCapture;
    public bool ExcludeFromSave;
    public int ImageSize;
    public bool IsScalable;
    public bool IsFullScreen;

    /// <summary>
    /// Key of a text the settings may give in place of the item's own (AppConfig.bmz).
    /// </summary>
    public string TextKey = string.Empty;

    public BaseItem()
    {
        TransformGroup transform = new TransformGroup();
        transform.Children.Add(flipTransform);
        transform.Children.Add(tiltTransform);
        transform.Children.Add(scaleTransform);
        transform.Children.Add(rotateTransform);
        transform.Children.Add(Position);
        RenderTransform = transform;
        RenderTransformOrigin = new Point(0.0, 0.0);
        ClipToBounds = false;
        Frame.RenderTransform = transform;
        Frame.IsHitTestVisible = false;
        Frame.BorderThickness = new Thickness(1.0);
        Frame.BorderBrush = Brushes.Transparent;
        Width = 100.0;
        Height = 100.0;
    }

    #region Identity and action

    /// <summary>
    /// The type code this item is written under and created back from.
    /// </summary>
    public ElementKind CardType { get => cardType; set => cardType = value; }

    public ActionCode GetAction() => action;
    public void SetAction(ActionCode value) => action = value;

    /// <summary>
    /// The number the editor counts and filters by: a picture's slot number (ImageSlot.OnLoaded),
    /// 0 for an item with none. A new print layout removes the session's photos, above 1.
    /// </summary>
    public int GetKind() => frameIndex;

    /// <summary>
    /// Set by the editor to mark the selected item; the outline shows while it is set.
    /// </summary>
    public bool Highlighted
    {
        get { return highlighted; }
        set
        {
            highlighted = value;
            Frame.BorderBrush = value ? new SolidColorBrush(highlightColor) : Brushes.Transparent;
        }
    }

    #endregion

    #region Position, size, scale, rotation

    public virtual double Left { get => Position.X; set => Position.X = value; }

    public double Top { get => Position.Y; set => Position.Y = value; }

    /// <summary>
    /// Places the item: position, unscaled size, scale and rotation in degrees.
    /// </summary>
    public void SetBounds(double x, double y, double width, double height, double scale, double rotation)
    {
        Left = x;
        Top = y;
        SetWidth(width);
        SetHeight(height);
        SetScale(scale);
        SetRotation(rotation);
    }

    public virtual void SetWidth(double width) => ArrangeWidth(width);
    public virtual void ArrangeWidth(double width) => SetItemWidth(width);
    public virtual void SetItemWidth(double width) => ViewWidth = width;

    public virtual double ViewWidth { get => Width; set => OnWidthChanged(value); }

    public virtual void OnWidthChanged(double width) => Width = width < 0.0 ? 0.0 : width;
    public virtual void SetHeight(double height) => ArrangeHeight(height);
    public virtual void ArrangeHeight(double height) => SetItemHeight(height);
    public virtual void SetItemHeight(double height) => ViewHeight = height;

    public virtual double ViewHeight { get => Height; set => OnHeightChanged(value); }

    public virtual void OnHeightChanged(double height) => Height = height < 0.0 ? 0.0 : height;
    public double GetItemWidth() => Width;
    public double GetItemHeight() => Height;

    /// <summary>
    /// The size left for the content inside the border.
    /// </summary>
    public double InUsedWidth => Math.Max(0.0, Width - GetFrameThickness() * 2.0 - padding * 2.0);
    public double InUsedHeight => Math.Max(0.0, Height - GetFrameThickness() * 2.0 - padding * 2.0);

    /// <summary>
    /// The smallest size the item accepts from a drag in the editor.
    /// </summary>
    public double GetMinSize() => 10.0;
    public double GetScale() => scale;

    public virtual void SetScale(double value)
    {
        scale = value <= 0.0 ? 1.0 : value;
        UpdateSize();
    }

    public virtual int Rotation { get => (int)Math.Round(angle); set => SetRotation(value); }

    public double GetRotation() => angle;

    public void SetRotation(double value)
    {
        angle = value % 360.0;
        if (angle < 0.0)
        {
            angle += 360.0;
        }
        UpdateSize();
    }

    /// <summary>
    /// Leans the item sideways by the angle; 180 minus an angle leans it the other way.
    /// </summary>
    public virtual void SetTilt(double value)
    {
        tilt = value;
        tiltTransform.AngleX = value % 180.0;
    }

    public virtual void SetMirrored(bool value) => SetFlippedHorizontal(value);

    public virtual void SetFlippedHorizontal(bool value)
    {
        flippedHorizontal = value;
        UpdateSize();
    }

    public virtual void SetFlippedVertical(bool value)
    {
        flippedVertical = value;
        UpdateSize();
    }

    public bool IsFlippedHorizontal() => flippedHorizontal;
    public bool IsFlippedVertical() => flippedVertical;
    public virtual void SetOrientation(bool isLandscape) => landscape = isLandscape;
    public bool GetOrientation() => landscape;

    /// <summary>
    /// A size set straight on Width or Height (the editor does) moves the turning centres too.
    /// </summary>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        if (e.Property == WidthProperty || e.Property == HeightProperty)
        {
            UpdateSize();
        }
    }

    /// <summary>
    /// Flips and tilt turn around the unscaled centre, the scale grows from the top-left corner and
    /// the rotation turns around the scaled centre, so Left and Top stay the corner of the scaled
    /// item.
    /// </summary>
    private void UpdateSize()
    {
        double width = double.IsNaN(Width) ? 0.0 : Width;
        double height = double.IsNaN(Height) ? 0.0 : Height;
        flipTransform.CenterX = width / 2.0;
        flipTransform.CenterY = height / 2.0;
        flipTransform.ScaleX = flippedHorizontal ? -1.0 : 1.0;
        flipTransform.ScaleY = flippedVertical ? -1.0 : 1.0;
        tiltTransform.CenterX = width / 2.0;
        tiltTransform.CenterY = height / 2.0;
        scaleTransform.ScaleX = scale;
        scaleTransform.ScaleY = scale;
        rotateTransform.CenterX = width * scale / 2.0;
        rotateTransform.CenterY = height * scale / 2.0;
        rotateTransform.Angle = angle;
        Frame.Width = width;
        Frame.Height = height;
    }

    #endregion

    #region Content

    /// <summary>
    /// Makes element the item's content, in place of the one before.
    /// </summary>
    public void SetContent(UIElement element) => Child = element;

    /// <summary>
    /// Sizes a content element to the room inside the border.
    /// </summary>
    public void UpdateElementSize(FrameworkElement element)
    {
        if (element == null)
        {
            return;
        }
        element.Width = InUsedWidth;
        element.Height = InUsedHeight;
    }

    /// <summary>
    /// Lays the current content out again after a stretch or size change.
    /// </summary>
    public void displayResize()
    {
        if (Child is FrameworkElement content && !(content is Panel))
        {
            UpdateElementSize(content);
        }
        InvalidateMeasure();
    }

    public void ApplyCursor(FrameworkElement element, Cursor cursor)
    {
        if (element != null)
        {
            element.Cursor = cursor;
        }
    }

    public virtual void SetCursor(Cursor cursor) => ApplyCursor(cursor);
    public virtual void ApplyCursor(Cursor cursor) => Cursor = cursor;

    #endregion

    #region Border, background, shadow

    public virtual void SetShowBorder(bool value)
    {
        showBorder = value;
        UpdateBorder();
    }

    public bool GetShowBorder() => showBorder;
    public bool HasBorder => showBorder;

    public virtual void SetBorderThickness(double value)
    {
        borderThickness = value < 0.0 ? 0.0 : value;
        UpdateBorder();
    }

    public double GetBorderThickness() => borderThickness;

    /// <summary>
    /// The border width that takes room: the thickness while the border shows, else 0.
    /// </summary>
    public double GetFrameThickness() => showBorder ? borderThickness : 0.0;

    public virtual void SetBorderColor(Color value)
    {
        borderColor = value;
        UpdateBorder();
    }

    public Color GetBorderColor() => borderColor;

    /// <summary>
    /// 0 draws a solid border, any other style a dashed one.
    /// </summary>
    public virtual void SetBorderStyle(int value)
    {
        borderStyle = value;
        UpdateBorder();
    }

    public virtual void SetCornerRadius(double value)
    {
        cornerRadius = value < 0.0 ? 0.0 : value;
        UpdateBorder();
    }

    public double GetCornerRadius() => cornerRadius;
    public virtual void SetPadding(double value) => OnMarginChanged(value);

    public virtual void OnMarginChanged(double value)
    {
        padding = value < 0.0 ? 0.0 : value;
        Padding = new Thickness(padding);
    }

    public double GetPadding() => padding;

    private void UpdateBorder()
    {
        BorderThickness = new Thickness(showBorder ? borderThickness : 0.0);
        CornerRadius = new CornerRadius(cornerRadius);
        if (borderStyle == 0)
        {
            BorderBrush = new SolidColorBrush(borderColor);
        }
        else
        {
            // A dotted border: the border colour in every other cell of a tiled pattern.
            DrawingBrush dashes = new DrawingBrush(new GeometryDrawing(new SolidColorBrush(borderColor), null, new RectangleGeometry(new Rect(0, 0, 50, 50))))
            {
                TileMode = TileMode.Tile,
                Viewport = new Rect(0, 0, Math.Max(2.0, borderThickness * 4.0), Math.Max(2.0, borderThickness * 4.0)),
                ViewportUnits = BrushMappingMode.Absolute,
                Viewbox = new Rect(0, 0, 100, 100),
                ViewboxUnits = BrushMappingMode.Absolute
            };
            BorderBrush = dashes;
        }
    }

    public virtual void SetBackgroundColor(Color value)
    {
        backgroundColor = value;
        UpdateBackground();
    }

    public Color GetBackgroundColor() => backgroundColor;

    /// <summary>
    /// Whether the background is painted at all.
    /// </summary>
    public void SetFilled(bool value)
    {
        filled = value;
        UpdateBackground();
    }

    public bool IsFilled() => filled;

    public void SetBackgroundImage(string file)
    {
        backgroundImage = file ?? string.Empty;
        UpdateBackground();
    }

    public string GetBackgroundImage() => backgroundImage;
    public void SetBackgroundStyle(int value) => backgroundStyle = value;

    /// <summary>
    /// An existing background image is drawn stretched over the item; otherwise a filled item
    /// gets its background colour and an unfilled one none.
    /// </summary>
    protected virtual void UpdateBackground()
    {
        if (backgroundImage != string.Empty && File.Exists(backgroundImage))
        {
            Background = new ImageBrush(DrawingHelpers.LoadImage(backgroundImage)) { Stretch = Stretch.Fill };
        }
        else if (filled)
        {
            Background = new SolidColorBrush(backgroundColor);
        }
        else
        {
            Background = null;
        }
    }

    public virtual void SetShowShadow(bool value)
    {
        showShadow = value;
        UpdateShadow();
    }

    public virtual void SetShadowColor(Color value)
    {
        shadowColor = value;
        UpdateShadow();
    }

    public virtual void SetShadowDepth(double value)
    {
        shadowDepth = value;
        UpdateShadow();
    }

    /// <summary>
    /// Direction the shadow falls to, in degrees clockwise from the right edge.
    /// </summary>
    public void SetShadowAngle(double value)
    {
        shadowAngle = value;
        UpdateShadow();
    }

    private void UpdateShadow()
    {
        shadow.Color = shadowColor;
        shadow.ShadowDepth = shadowDepth;
        shadow.Direction = 360.0 - shadowAngle;
        shadow.BlurRadius = shadowDepth;
        Effect = showShadow ? shadow : null;
    }

    public virtual void SetOpacityLevel(double value)
    {
        opacityLevel = value;
        Opacity = value;
    }

    public double GetGlobalOpacity() => opacityLevel;

    public virtual void SetZOrder(int value)
    {
        zOrder = value;
        // Kept under 10,000,000, where SerializeLayout stops, so such items are saved too.
        Panel.SetZIndex(this, alwaysInFront ? 1000000 + value : value);
    }

    /// <summary>
    /// Keeps the item above every other on the page, at the top of the Z order.
    /// </summary>
    public virtual void SetAlwaysInFront(bool value)
    {
        alwaysInFront = value;
        SetZOrder(zOrder);
    }

    public virtual void SetClickable(bool value)
    {
        clickable = value;
        IsHitTestVisible = value;
    }

    public bool IsInteractive { get => clickable; set => SetClickable(value); }

    public virtual void SetLocked(bool value) => IsLocked = value;
    public virtual void SetVisibleInEvent(bool value) => VISIBLE = value;

    public virtual void SetHighlightColor(Color value)
    {
        highlightColor = value;
        Highlighted = highlighted;
    }

    public virtual void SetGlowColor(Color value) => glowColor = value;
    public bool IsHiLightEnabled() => Highlighted;

    #endregion

    #region Text settings

    public virtual void SetFontFamily(string value) => OnFontFamilyChanged(value);
    public virtual void OnFontFamilyChanged(string value) => fontFamily = value;
    public virtual string GetFontFamily() => fontFamily;
    public virtual void SetKeyFontSize(double value) => SetFontSize(value);
    public virtual void SetFontSize(double value) => OnFontSizeChanged(value);
    public virtual void OnFontSizeChanged(double value) => fontSize = value;
    public virtual double GetKeyFontSize() => fontSize;
    public double GetFontSize() => fontSize;
    public virtual void SetKeysVisible(bool value) => SetBold(value);
    public virtual void SetBold(bool value) => OnBoldChanged(value);
    public virtual void OnBoldChanged(bool value) => bold = value;
    public virtual bool GetKeysVisible() => bold;
    public virtual void SetKeysEnabled(bool value) => SetItalic(value);
    public virtual void SetItalic(bool value) => OnItalicChanged(value);
    public virtual void OnItalicChanged(bool value) => italic = value;
    public virtual bool GetKeysEnabled() => italic;
    public virtual void SetLineSpacing(double value) => OnSpacingChanged(value);
    public virtual void OnSpacingChanged(double value) => lineSpacing = value;
    public double GetLineSpacing() => lineSpacing;

    /// <summary>
    /// Text placement in a 3 x 3 grid read row by row: 0 top left, 4 centre, 8 bottom right.
    /// </summary>
    public void SetAlignment(int value) => SetTextAlignment(value);
    public virtual void SetTextAlignment(int value) => OnSlotChanged(value);
    public virtual void OnSlotChanged(int value) => textAlignment = value;
    public int GetAlignment() => textAlignment;

    /// <summary>
    /// 0 paints text in the foreground colour, 1 in a gradient from the foreground to the outline
    /// colour, 2 with the foreground image.
    /// </summary>
    public void SetAccentIndex(int value) => SetColorMode(value);
    public virtual void SetColorMode(int value) => OnColorIndexChanged(value);
    public virtual void OnColorIndexChanged(int value) => colorMode = value;
    public void SetForeground(Color value) => SetForegroundColor(value);
    public virtual void SetForegroundColor(Color value) => OnTextColorChanged(value);

    public virtual void OnTextColorChanged(Color value)
    {
        foregroundColor = value;
    }

    public Color GetForegroundColor() => foregroundColor;
    public virtual void SetOutlineColor(Color value) => OnBrushChanged(value);
    public virtual void OnBrushChanged(Color value) => outlineColor = value;
    public virtual void SetForegroundImage(string value) => OnThemeNameChanged(value);

    public virtual void OnThemeNameChanged(string value)
    {
        foregroundImage = value ?? string.Empty;
    }

    /// <summary>
    /// 0 a linear gradient at the gradient angle, any other value a radial one.
    /// </summary>
    public virtual void SetGradientType(int value) => OnBackgroundIndexChanged(value);
    public virtual void OnBackgroundIndexChanged(int value) => gradientType = value;
    public virtual void SetGradientAngle(int value) => OnAccentIndexChanged(value);
    public virtual void OnAccentIndexChanged(int value) => gradientAngle = value;

    /// <summary>
    /// The brush the text is painted with, from the colour mode and its settings.
    /// </summary>
    public Brush GetForegroundBrush()
    {
        if (colorMode == 1)
        {
            if (gradientType == 0)
            {
                return new LinearGradientBrush(foregroundColor, outlineColor, gradientAngle);
            }
            return new RadialGradientBrush(foregroundColor, outlineColor);
        }
        if (colorMode == 2 && foregroundImage != string.Empty && File.Exists(foregroundImage))
        {
            return new ImageBrush(DrawingHelpers.LoadImage(foregroundImage)) { Stretch = Stretch.UniformToFill };
        }
        return new SolidColorBrush(foregroundColor);
    }

    /// <summary>
    /// The text value. A text item overrides both to show it.
    /// </summary>
    public virtual string GetValue() => value;
    public virtual void SetValue(string text) => value = text ?? string.Empty;
    public void SetCaption(string text) => SetValue(text);

    #endregion

    #region Source and media settings

    public string Source { get => source; set => source = value ?? string.Empty; }

    public void SetSource(string file) => SetSourcePath(file);
    public void SetFile(string file) => SetSourcePath(file);
    public virtual void SetSourcePath(string file) => LoadSource(file);
    public virtual void LoadSource(string file) => SetImagePath(file);
    public virtual void SetImagePath(string file) => ImagePath = file;

    /// <summary>
    /// The file the item shows or plays.
    /// </summary>
    public virtual string ImagePath { get => source; set => source = value ?? string.Empty; }

    public string GetSource() => source;
    public virtual void ReloadSource() => LoadSource(source);
    public Src GetSourceType() => sourceType;
    public virtual void SetVolume(double value) => volume = value;
    public double GetVolume() => volume;
    public virtual void SetSpeed(double value) => SetSpeedRatio(value);
    public virtual void SetSpeedRatio(double value) => speed = value;

    public double SpeedRatio { get => speed; set => speed = value; }

    public double GetSpeed() => speed;
    public virtual void SetDelay(double value) => OnPlaybackDelayChanged(value);

    /// <summary>
    /// Seconds to wait before a clip starts again.
    /// </summary>
    public virtual void OnPlaybackDelayChanged(double value) => delay = value;
    public double GetDelay() => delay;
    public virtual void SetRepeat(bool value) => OnAutoPlayChanged(value);

    /// <summary>
    /// Whether the clip starts again when it ends.
    /// </summary>
    public virtual void OnAutoPlayChanged(bool value) => repeat = value;
    public bool GetRepeat() => repeat;

    /// <summary>
    /// Whether the item plays at all; an inactive item keeps its settings but stays still.
    /// </summary>
    public virtual void OnActiveChanged(bool value) => active = value;
    public new bool IsEnabled() => active;
    public virtual void SetKeepAspect(bool value) => UseUniformStretch = value;

    public virtual bool UseUniformStretch { get => keepAspect; set => OnStretchToFillChanged(value); }

    /// <summary>
    /// True keeps the picture's proportions inside the item, false stretches it to fill.
    /// </summary>
    public virtual void OnStretchToFillChanged(bool value) => keepAspect = value;
    public bool GetKeepAspectRatio() => keepAspect;
    public virtual void SetFitMode(int value) => fitMode = value;
    public int GetFitMode() => fitMode;
    public virtual void OnRandomStartChanged(bool value) => randomStart = value;
    public bool GetRandomStart() => randomStart;
    public virtual void SetSoundPath(string value) => soundPath = value ?? string.Empty;
    public string GetSoundPath() => soundPath;

    #endregion

    #region Timing and animation settings

    public virtual void SetFadeInDuration(double value) => fadeInDuration = value;
    public double GetFadeInDuration() => fadeInDuration;
    public virtual void SetFadeOutDuration(double value) => fadeOutDuration = value;
    public virtual void SetStartDelay(double value) => startDelay = value;
    public virtual void SetDisplayDuration(double value) => displayDuration = value;
    public double GetDisplayDuration() => displayDuration;
    public virtual void SetDisplayMode(int value) => displayMode = value;
    public int GetDisplayMode() => displayMode;
    public virtual void SetAnimationType(int value) => animationType = value;
    public virtual void SetTransitionType(int value) => transitionType = value;
    public virtual void SetLoopCount(int value) => loopCount = value;
    public virtual void SetStartAngle(double value) => startAngle = value;
    public virtual void SetFrameIndex(int value) => frameIndex = value;

    /// <summary>
    /// The number of the photo or frame the item stands for.
    /// </summary>
    public int GetFrameIndex() => frameIndex;

    /// <summary>
    /// The count a countdown starts from (SetIndex in the editor's files).
    /// </summary>
    public virtual void SetRemaining(int count) => remaining = count;
    public int GetRemaining() => remaining;
    public virtual void SetActionText(string value) => ActionTag = value ?? string.Empty;
    public virtual void SetActionTarget(int value) => LanguageIndex = value;

    #endregion

    #region Life cycle

    /// <summary>
    /// Loads the item's content for the page just opened.
    /// </summary>
    public virtual void Refresh() => RefreshPlayback();
    public virtual void RefreshPlayback() => LoadContent();
    public virtual void LoadContent() => RefreshItems();
    public virtual void RefreshItems() => LoadMedia();
    public virtual void LoadMedia() => OnLoaded();

    public virtual void OnLoaded()
    {
    }

    /// <summary>
    /// Starts the item once its page shows (timers, playback, layout of its text).
    /// </summary>
    public virtual void ApplyLayout() => Display();
    public virtual void Display() => Start();
    public virtual void Start() => Activate();

    public virtual void Activate()
    {
    }

    /// <summary>
    /// Stops the item when its page closes.
    /// </summary>
    public virtual void Unload() => ReleaseMedia();
    public virtual void ReleaseMedia() => StopPlayback();
    public virtual void StopPlayback() => DetachChildren();
    public virtual void DetachChildren() => OnUnloaded();
    public virtual void OnUnloaded() => ResetImages();

    public virtual void ResetImages()
    {
    }

    /// <summary>
    /// Puts every setting back to the item's defaults.
    /// </summary>
    public virtual void ResetDefaults() => SetDefaults();
    public virtual void SetDefaults() => ApplyDefaults();
    public virtual void ApplyDefaults() => Reset();
    public virtual void Reset() => ResetPlayback();

    public virtual void ResetPlayback()
    {
        SetScale(1.0);
        SetRotation(0.0);
        SetTilt(0.0);
        SetFlippedHorizontal(false);
        SetFlippedVertical(false);
        SetShowBorder(false);
        SetBorderThickness(0.0);
        SetBorderColor(Colors.Black);
        SetBorderStyle(0);
        SetCornerRadius(0.0);
        SetPadding(0.0);
        SetFilled(false);
        SetBackgroundColor(Colors.Transparent);
        SetBackgroundImage(string.Empty);
        SetShowShadow(false);
        SetOpacityLevel(1.0);
        SetAction(ActionCode.Nothing);
        Kind = ElementKind.None;
        State = 0;
    }

    /// <summary>
    /// Ends a press on the item; a stopped animation runs on.
    /// </summary>
    public void ClearPressed() => Start();

    #endregion

    #region Description and attributes

    /// <summary>
    /// The item as written to a layout file: its type line, then one line per setting.
    /// </summary>
    public string Serialize()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine(StringTable.Get(-2080720802) + Separator + (int)cardType);
        text.AppendLine(SettingsText());
        return text.ToString();
    }

    public virtual string SettingsText() => GetDescription();
    public virtual string GetDescription() => BuildDescription();
    public virtual string BuildDescription() => DescribeState();

    /// <summary>
    /// The settings every item has, one "key" + separator + "value" line each.
    /// </summary>
    public virtual string DescribeState()
    {
        StringBuilder text = new StringBuilder();
        Line(text, "Kind", (int)Kind);
        Line(text, "Left", Left);
        Line(text, "Top", Top);
        Line(text, "Width", Width);
        Line(text, "Height", Height);
        Line(text, "Scale", scale);
        Line(text, "Rotation", angle);
        Line(text, "Tilt", tilt);
        Line(text, "FlipH", flippedHorizontal);
        Line(text, "FlipV", flippedVertical);
        Line(text, "Action", (int)action);
        Line(text, "ActionText", ActionTag);
        Line(text, "ActionTarget", LanguageIndex);
        Line(text, "ShowBorder", showBorder);
        Line(text, "BorderThickness", borderThickness);
        Line(text, "BorderColor", borderColor);
        Line(text, "BorderStyle", borderStyle);
        Line(text, "CornerRadius", cornerRadius);
        Line(text, "Padding", padding);
        Line(text, "Filled", filled);
        Line(text, "BackgroundColor", backgroundColor);
        Line(text, "BackgroundImage", backgroundImage);
        Line(text, "BackgroundStyle", backgroundStyle);
        Line(text, "ShowShadow", showShadow);
        Line(text, "ShadowColor", shadowColor);
        Line(text, "ShadowDepth", shadowDepth);
        Line(text, "ShadowAngle", shadowAngle);
        Line(text, "Opacity", opacityLevel);
        Line(text, "ZOrder", zOrder);
        Line(text, "AlwaysInFront", alwaysInFront);
        Line(text, "Clickable", clickable);
        Line(text, "Locked", IsLocked);
        Line(text, "VisibleInEvent", VISIBLE);
        Line(text, "Highlighted", Highlighted);
        Line(text, "HighlightColor", highlightColor);
        Line(text, "GlowColor", glowColor);
        Line(text, "KeepAspect", keepAspect);
        Line(text, "Landscape", landscape);
        Line(text, "FitMode", fitMode);
        Line(text, "Source", source);
        Line(text, "SourceType", (int)sourceType);
        Line(text, "Volume", volume);
        Line(text, "Speed", speed);
        Line(text, "Delay", delay);
        Line(text, "Repeat", repeat);
        Line(text, "Active", active);
        Line(text, "SoundPath", soundPath);
        Line(text, "FadeIn", fadeInDuration);
        Line(text, "FadeOut", fadeOutDuration);
        Line(text, "StartDelay", startDelay);
        Line(text, "DisplayDuration", displayDuration);
        Line(text, "DisplayMode", displayMode);
        Line(text, "AnimationType", animationType);
        Line(text, "TransitionType", transitionType);
        Line(text, "LoopCount", loopCount);
        Line(text, "StartAngle", startAngle);
        Line(text, "FrameIndex", frameIndex);
        Line(text, "ImageSize", ImageSize);
        Line(text, "State", State);
        Line(text, "Scalable", IsScalable);
        Line(text, "FullScreen", IsFullScreen);
        Line(text, "TextKey", TextKey);
        return text.ToString();
    }

    /// <summary>
    /// The text settings, for the items that show text; TryTextAttribute reads them back.
    /// </summary>
    public string DescribeText()
    {
        StringBuilder text = new StringBuilder();
        Line(text, "FontFamily", fontFamily);
        Line(text, "FontSize", fontSize);
        Line(text, "Bold", bold);
        Line(text, "Italic", italic);
        Line(text, "LineSpacing", lineSpacing);
        Line(text, "Alignment", textAlignment);
        Line(text, "ColorMode", colorMode);
        Line(text, "Foreground", foregroundColor);
        Line(text, "Outline", outlineColor);
        Line(text, "ForegroundImage", foregroundImage);
        Line(text, "GradientType", gradientType);
        Line(text, "GradientAngle", gradientAngle);
        return text.ToString().TrimEnd();
    }

    /// <summary>
    /// The random start settings of a clip; TrySetRandom reads them back.
    /// </summary>
    public string DescribeRandom(bool withSpan)
    {
        StringBuilder text = new StringBuilder();
        Line(text, "RandomStart", randomStart);
        if (withSpan)
        {
            Line(text, "RandomTimeSpan", RandomTimeSpan);
        }
        return text.ToString();
    }

    public bool TrySetRandom(string name, string text)
    {
        switch (name)
        {
            case "RandomStart":
                OnRandomStartChanged(Convert.ToBoolean(text));
                return true;
            case "RandomTimeSpan":
                RandomTimeSpan = Convert.ToInt32(text);
                return true;
        }
        return false;
    }

    public bool TryTextAttribute(string name, string text)
    {
        switch (name)
        {
            case "FontFamily": SetFontFamily(text); return true;
            case "FontSize": SetKeyFontSize(AppConfig.ParseDouble(text)); return true;
            case "Bold": SetKeysVisible(Convert.ToBoolean(text)); return true;
            case "Italic": SetKeysEnabled(Convert.ToBoolean(text)); return true;
            case "LineSpacing": SetLineSpacing(AppConfig.ParseDouble(text)); return true;
            case "Alignment": SetTextAlignment(Convert.ToInt32(text)); return true;
            case "ColorMode": SetColorMode(Convert.ToInt32(text)); return true;
            case "Foreground": SetForegroundColor(ParseColor(text)); return true;
            case "Outline": SetOutlineColor(ParseColor(text)); return true;
            case "ForegroundImage": SetForegroundImage(text); return true;
            case "GradientType": SetGradientType(Convert.ToInt32(text)); return true;
            case "GradientAngle": SetGradientAngle(Convert.ToInt32(text)); return true;
        }
        return false;
    }

    public virtual void SetAttribute(string name, string text) => ApplyAttribute(name, text);
    public virtual void ApplyAttribute(string name, string text) => ApplySetting(name, text);
    public virtual void ApplySetting(string name, string text) => SetProperty(name, text);

    /// <summary>
    /// A key read from a page file in the case this item writes it (SettingsText), since the second
    /// screen reads its keys in lower case (ProjectorWindow.LoadSceneFile); an unknown key stays.
    /// </summary>
    public string WrittenKey(string name)
    {
        foreach (string line in SettingsText().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string key = line.Split(AppConfig.KeyValueSeparator, 2)[0];
            if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
            {
                return key;
            }
        }
        return name;
    }

    /// <summary>
    /// Reads back one line that DescribeState wrote; unknown keys are left alone.
    /// </summary>
    public virtual void SetProperty(string name, string text)
    {
        switch (name)
        {
            case "Kind": Kind = (ElementKind)Convert.ToInt32(text); break;
            case "Left": Left = AppConfig.ParseDouble(text); break;
            case "Top": Top = AppConfig.ParseDouble(text); break;
            case "Width": SetWidth(AppConfig.ParseDouble(text)); break;
            case "Height": SetHeight(AppConfig.ParseDouble(text)); break;
            case "Scale": SetScale(AppConfig.ParseDouble(text)); break;
            case "Rotation": SetRotation(AppConfig.ParseDouble(text)); break;
            case "Tilt": SetTilt(AppConfig.ParseDouble(text)); break;
            case "FlipH": SetFlippedHorizontal(Convert.ToBoolean(text)); break;
            case "FlipV": SetFlippedVertical(Convert.ToBoolean(text)); break;
            case "Action": SetAction((ActionCode)Convert.ToInt32(text)); break;
            case "ActionText": SetActionText(text); break;
            case "ActionTarget": SetActionTarget(Convert.ToInt32(text)); break;
            case "ShowBorder": SetShowBorder(Convert.ToBoolean(text)); break;
            case "BorderThickness": SetBorderThickness(AppConfig.ParseDouble(text)); break;
            case "BorderColor": SetBorderColor(ParseColor(text)); break;
            case "BorderStyle": SetBorderStyle(Convert.ToInt32(text)); break;
            case "CornerRadius": SetCornerRadius(AppConfig.ParseDouble(text)); break;
            case "Padding": SetPadding(AppConfig.ParseDouble(text)); break;
            case "Filled": SetFilled(Convert.ToBoolean(text)); break;
            case "BackgroundColor": SetBackgroundColor(ParseColor(text)); break;
            case "BackgroundImage": SetBackgroundImage(text); break;
            case "BackgroundStyle": SetBackgroundStyle(Convert.ToInt32(text)); break;
            case "ShowShadow": SetShowShadow(Convert.ToBoolean(text)); break;
            case "ShadowColor": SetShadowColor(ParseColor(text)); break;
            case "ShadowDepth": SetShadowDepth(AppConfig.ParseDouble(text)); break;
            case "ShadowAngle": SetShadowAngle(AppConfig.ParseDouble(text)); break;
            case "Opacity": SetOpacityLevel(AppConfig.ParseDouble(text)); break;
            case "ZOrder": SetZOrder(Convert.ToInt32(text)); break;
            case "AlwaysInFront": SetAlwaysInFront(Convert.ToBoolean(text)); break;
            case "Clickable": SetClickable(Convert.ToBoolean(text)); break;
            case "Locked": SetLocked(Convert.ToBoolean(text)); break;
            case "VisibleInEvent": SetVisibleInEvent(Convert.ToBoolean(text)); break;
            case "Highlighted": Highlighted = Convert.ToBoolean(text); break;
            case "HighlightColor": SetHighlightColor(ParseColor(text)); break;
            case "GlowColor": SetGlowColor(ParseColor(text)); break;
            case "KeepAspect": SetKeepAspect(Convert.ToBoolean(text)); break;
            case "Landscape": SetOrientation(Convert.ToBoolean(text)); break;
            case "FitMode": SetFitMode(Convert.ToInt32(text)); break;
            case "Source": SetSourcePath(text); break;
            case "SourceType": sourceType = (Src)Convert.ToInt32(text); break;
            case "Volume": SetVolume(AppConfig.ParseDouble(text)); break;
            case "Speed": SetSpeed(AppConfig.ParseDouble(text)); break;
            case "Delay": SetDelay(AppConfig.ParseDouble(text)); break;
            case "Repeat": SetRepeat(Convert.ToBoolean(text)); break;
            case "Active": OnActiveChanged(Convert.ToBoolean(text)); break;
            case "SoundPath": SetSoundPath(text); break;
            case "FadeIn": SetFadeInDuration(AppConfig.ParseDouble(text)); break;
            case "FadeOut": SetFadeOutDuration(AppConfig.ParseDouble(text)); break;
            case "StartDelay": SetStartDelay(AppConfig.ParseDouble(text)); break;
            case "DisplayDuration": SetDisplayDuration(AppConfig.ParseDouble(text)); break;
            case "DisplayMode": SetDisplayMode(Convert.ToInt32(text)); break;
            case "AnimationType": SetAnimationType(Convert.ToInt32(text)); break;
            case "TransitionType": SetTransitionType(Convert.ToInt32(text)); break;
            case "LoopCount": SetLoopCount(Convert.ToInt32(text)); break;
            case "StartAngle": SetStartAngle(AppConfig.ParseDouble(text)); break;
            case "FrameIndex": SetFrameIndex(Convert.ToInt32(text)); break;
            case "ImageSize": ImageSize = Convert.ToInt32(text); break;
            case "State": State = Convert.ToInt32(text); break;
            case "Scalable": IsScalable = Convert.ToBoolean(text); break;
            case "FullScreen": IsFullScreen = Convert.ToBoolean(text); break;
            case "TextKey": TextKey = text; break;
        }
    }

    /// <summary>
    /// The character between key and value in the layout files, as the loaders split them.
    /// </summary>
    protected static string Separator
    {
        get
        {
            // With no separator set the loaders split at white space, so a space is written.
            if (AppConfig.KeyValueSeparator == null || AppConfig.KeyValueSeparator.Length == 0)
            {
                return " ";
            }
            return AppConfig.KeyValueSeparator[0].ToString();
        }
    }

    protected static void Line(StringBuilder text, string key, object item)
    {
        string shown;
        if (item is double number)
        {
            shown = number.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            shown = Convert.ToString(item, CultureInfo.InvariantCulture);
        }
        text.AppendLine(key + Separator + shown);
    }

    protected static Color ParseColor(string text) => (Color)ColorConverter.ConvertFromString(text);

    #endregion
}
