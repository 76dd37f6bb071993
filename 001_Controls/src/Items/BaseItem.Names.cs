using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// The other names the files give BaseItem's members: the shortened names the item files and
/// MainWindow.5 keep from the compiled program, and the readable names each file chose. Each one
/// forwards to the member it stands for, judged from its call sites.
/// </summary>
public partial class BaseItem
{
    // Type code, role and flags.
    public ElementKind cfj { get => CardType; set => CardType = value; }
    public ElementKind PageType { get => CardType; set => CardType = value; }
    public ElementKind stackLevel { get => CardType; set => CardType = value; }
    public ElementKind ElementType => CardType;
    public ElementKind CardId => CardType;
    public ElementKind cff { get => Kind; set => Kind = value; }
    public bool cfg { get => IsFixed; set => IsFixed = value; }
    public bool cfh { get => IsLocked; set => IsLocked = value; }
    public bool cfi { get => IsScalable; set => IsScalable = value; }
    public string cdn => TextKey;

    // Content holders.
    public Canvas cdl => ContentCanvas;
    public Grid Grid1 => ItemGrid;
    public Grid ContentGrid => ItemGrid;
    public Grid VisualMedia => ItemGrid;

    // Action and text brush.
    public ActionCode fzx() => GetAction();
    public ActionCode GetActionCode() => GetAction();
    public ActionCode GetCardKind() => GetAction();
    public void chg(ActionCode value) => SetAction(value);
    public Brush fzy() => GetForegroundBrush();

    // Content, cursor, layout.
    public void dtc(UIElement element) => SetContent(element);
    public void AttachContent(UIElement element) => SetContent(element);
    public void chg(FrameworkElement element) => UpdateElementSize(element);
    public void chg(FrameworkElement element, Cursor cursor) => ApplyCursor(element, cursor);
    public void AttachCursor(FrameworkElement element, Cursor cursor) => ApplyCursor(element, cursor);
    public void SetElementCursor(FrameworkElement element, Cursor cursor) => ApplyCursor(element, cursor);
    public void chk() => displayResize();
    public double chl() => GetMinSize();
    public int chh() => GetFrameIndex();
    public bool chh(string name, string text) => TryTextAttribute(name, text);
    public string chp() => DescribeText();

    // Size and position.
    public void Place(double x, double y, double width, double height, double scale, double rotation) => SetBounds(x, y, width, height, scale, rotation);
    public double GetWidth() => Width;
    public double GetHeight() => Height;
    public double GetDisplayWidth() => Width * GetScale();
    public double GetDisplayHeight() => Height * GetScale();
    public void SetDisplayWidth(double width) => SetWidth(width / GetScale());
    public void SetDisplayHeight(double height) => SetHeight(height / GetScale());
    public double __n22be929143aaa79fba8d1973() => Width;
    public void __n22be929143aaa79fba8d1973(double height) => SetHeight(height);
    public void __n87fe8d3dacdc009179a2972a(double width) => SetWidth(width);
    public double __nb434cee65a34e22ec55370e5() => Height;

    // Border, background, shadow, fades.
    public bool HasFrame() => GetShowBorder();
    public double GetFrameWidth() => GetFrameThickness();
    public double GetBorderWidth() => GetPadding();
    public double GetInnerMargin() => GetPadding();
    public void SetBorderVisible(bool value) => SetShowBorder(value);
    public void SetBorderEnabled(bool value) => SetShowBorder(value);
    public bool __n2544fd63f028592c41b1fc6a() => GetShowBorder();
    public void __n2544fd63f028592c41b1fc6a(bool value) => SetShowBorder(value);
    public void __n2544fd63f028592c41b1fc6a(string text) => SetValue(text);
    public double __n0d262f0d019f69c249cb1843() => GetBorderThickness();
    public double __n33879b508325fb57095d560a() => GetPadding();
    public void SetBackground(Color value) => SetBackgroundColor(value);
    public void SetBackgroundEnabled(bool value) => SetFilled(value);
    public void SetShowBackground(bool value) => SetFilled(value);
    public Color __nb9f1fb4b47dd13e108590ba9() => GetBackgroundColor();
    public Color __ne653bf3ddfff9f788321c374() => GetBackgroundColor();
    public void __ne653bf3ddfff9f788321c374(Color value) => SetBackgroundColor(value);
    public void SetShadowEnabled(bool value) => SetShowShadow(value);
    public void SetFadeInTime(double value) => SetFadeInDuration(value);
    public void SetFadeOutTime(double value) => SetFadeOutDuration(value);

    // Text settings.
    public string __ndb0ecc7833244d04c4af614a() => GetFontFamily();
    public void __ndb0ecc7833244d04c4af614a(string value) => SetFontFamily(value);
    public double __na77b368f61c8c8e51e2b36e6() => GetFontSize();
    public int __nd064176c5b7307d8b2e294ba() => GetAlignment();
    public void __n2df58ca4778618567b886695(bool value) => OnItalicChanged(value);
    public void __n2df58ca4778618567b886695(int value) => OnColorIndexChanged(value);
    public Color __n6b6d794dc5f2a491bea9b8e3() => GetForegroundColor();
    public void __n6b6d794dc5f2a491bea9b8e3(Color value) => SetForegroundColor(value);

    // State and counts.
    public bool MarkedForRemoval { get => ExcludeFromSave; set => ExcludeFromSave = value; }
    public int GetSlotState() => State;
    // The picture in state 1 that a filter or face overlay pick redraws (HandleCommand) is the
    // builder's slot 1 (AddPicture(..., 1) through SetStyleIndex), the photo just taken.
    public int GetState() => GetFrameIndex();
    public void SetState(int value) => State = value;
    public void SetMode(int value) => State = value;
    public int GetEntryCount() => GetRemaining();
    public void SetIndex(int count) => SetRemaining(count);
    public void __n986fd50371833af54c45b3d5(int count) => SetRemaining(count);
    public void ResetScale() => SetScale(1.0);

    // Attributes, source, media.
    public void __nbb90f9c3010e172d07af3abd(string name, string text) => SetAttribute(WrittenKey(name), text);
    public void __nbb90f9c3010e172d07af3abd(string file) => SetSourcePath(file);
    public int __nbb90f9c3010e172d07af3abd() => ImageSize;
    public void __nbb90f9c3010e172d07af3abd(int value) => ImageSize = value;
    public void __nbb90f9c3010e172d07af3abd(double seconds) => SetStartDelay(seconds);
    public void __n3c54d97759d3c8db4d085318(double seconds) => SetFadeInDuration(seconds);
    public string GetSourcePath() => GetSource();
    public string GetSoundName() => GetSoundPath();
    public void SetSoundName(string value) => SetSoundPath(value);
    public void SetStyleIndex(int value) => SetFrameIndex(value);
    public void chg(double x, double y, double width, double height, double scale, double rotation) => SetBounds(x, y, width, height, scale, rotation);
    public double GetSlideTransition() => GetDelay();
    public bool IsContinuous() => GetRepeat();
    public void PageOpened(object page) => ResetDefaults();
}
