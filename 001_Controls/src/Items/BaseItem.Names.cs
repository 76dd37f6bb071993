using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// The other names the files give BaseItem's members: the shortened names the item files and
/// MainWindow.StepRules.cs keep from the compiled program, and the readable names each file chose. Each one
/// forwards to the member it stands for, judged from its call sites.
/// </summary>
public partial class BaseItem
{
    // Type code, role and flags.
    public ElementKind PageType { get => CardType; set => CardType = value; }
    public ElementKind stackLevel { get => CardType; set => CardType = value; }
    public ElementKind ElementType => CardType;
    public ElementKind CardId => CardType;

    // Content holders.
    public Grid Grid1 => ItemGrid;
    public Grid ContentGrid => ItemGrid;
    public Grid VisualMedia => ItemGrid;

    // Action and text brush.
    public ActionCode GetActionCode() => GetAction();
    public ActionCode GetCardKind() => GetAction();

    // Content, cursor, layout.
    public void AttachContent(UIElement element) => SetContent(element);
    public void AttachCursor(FrameworkElement element, Cursor cursor) => ApplyCursor(element, cursor);
    public void SetElementCursor(FrameworkElement element, Cursor cursor) => ApplyCursor(element, cursor);

    // Size and position.
    public void Place(double x, double y, double width, double height, double scale, double rotation) => SetBounds(x, y, width, height, scale, rotation);
    public double GetWidth() => Width;
    public double GetHeight() => Height;
    public double GetDisplayWidth() => Width * GetScale();
    public double GetDisplayHeight() => Height * GetScale();
    public void SetDisplayWidth(double width) => SetWidth(width / GetScale());
    public void SetDisplayHeight(double height) => SetHeight(height / GetScale());

    // Border, background, shadow, fades.
    public bool HasFrame() => GetShowBorder();
    public double GetFrameWidth() => GetFrameThickness();
    public double GetBorderWidth() => GetPadding();
    public double GetInnerMargin() => GetPadding();
    public void SetBorderVisible(bool value) => SetShowBorder(value);
    public void SetBorderEnabled(bool value) => SetShowBorder(value);
    public void SetBackground(Color value) => SetBackgroundColor(value);
    public void SetBackgroundEnabled(bool value) => SetFilled(value);
    public void SetShowBackground(bool value) => SetFilled(value);
    public void SetShadowEnabled(bool value) => SetShowShadow(value);
    public void SetFadeInTime(double value) => SetFadeInDuration(value);
    public void SetFadeOutTime(double value) => SetFadeOutDuration(value);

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
    public void ResetScale() => SetScale(1.0);

    // Attributes, source, media.
    public void SetAttributeByName(string name, string text) => SetAttribute(WrittenKey(name), text);
    public string GetSourcePath() => GetSource();
    public string GetSoundName() => GetSoundPath();
    public void SetSoundName(string value) => SetSoundPath(value);
    public void SetStyleIndex(int value) => SetFrameIndex(value);
    public double GetSlideTransition() => GetDelay();
    public bool IsContinuous() => GetRepeat();
    public void PageOpened(object page) => ResetDefaults();
}
