/*
 * Implements a draggable on-screen keyboard item built from 36 ImageTile keys. Each key click
 * becomes System.Windows.Forms.SendKeys input, or a clipboard image paste, aimed at the main
 * window's focused input. SetDefaults fixes the item's size and calls one of two layouts, chosen
 * by AppConfig.UseModernLayout; each layout places the keys, gives each key up to three caption
 * texts and a DisplayMode, and sets IsEnabled false on some keys. Key_Click dispatches on the
 * pressed key's DisplayMode: mode 0 keys emit their caption, while the shift, symbol, extra-symbol
 * and image modes rewrite captions across all keys and update the shared state flags. Style
 * setters fan out to every key tile, and a timer moves the item while the mouse is held.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
public sealed class OnScreenKeyboard : BaseItem
{
    /// <summary>
    /// One-shot shift: set by a DisplayMode 1 key and cleared by ClearShift after the next key that
    /// reaches it.
    /// </summary>
    private bool shiftOn;
    /// <summary>
    /// True while keys show SecondaryText (the symbol view); it decides which way the next
    /// DisplayMode 5 press flips captions.
    /// </summary>
    private bool symbolsOn;
    /// <summary>
    /// True while keys show TertiaryText; it decides which way the next DisplayMode 6 press flips
    /// captions.
    /// </summary>
    private bool extraSymbolsOn;
    /// <summary>
    /// While true, clicking an enabled key pastes that key's image instead of typing text. It is
    /// set by DisplayMode 7 and cleared by ResetKeys and by the modern-layout symbol toggles.
    /// </summary>
    private bool imageMode;
    /// <summary>
    /// Key 0's background captured at the end of layout; the standard layout restores its shift key
    /// (21) to this brush when shift clears.
    /// </summary>
    private Brush shiftBackground;
    /// <summary>
    /// Next position in imageFiles to hand out; it wraps to 0 and persists between image-key
    /// presses.
    /// </summary>
    private int imageIndex;
    /// <summary>
    /// Mouse position in screen pixels from the previous drag tick, used to compute the per-tick
    /// movement.
    /// </summary>
    private Point lastMousePosition;
    private Canvas hostCanvas;
    /// <summary>
    /// Last DisplayMode among 1, 5, 6 and 7 that was pressed. Mode 0, 2, 3 and 4 keys leave it
    /// alone, so typing images between image-key presses does not restart paging.
    /// </summary>
    private int lastKeyMode;
    /// <summary>
    /// Reused for every key click; SoundLocation is reassigned before each Play.
    /// </summary>
    private System.Media.SoundPlayer keySound=new System.Media.SoundPlayer();
    /// <summary>
    /// Image files are listed once, at construction, from a folder under AppConfig.DataFolder (top
    /// directory only) that match AppConfig.ImageFilePattern. Files added later are not seen.
    /// </summary>
    private string[] imageFiles=AppConfig.GetFiles(AppConfig.DataFolder+LocalizationHelper.GetString(20037)+StringTable.Get(-2080723137), AppConfig.ImageFilePattern, SearchOption.TopDirectoryOnly,0);
    /// <summary>
    /// Gray (150,150,150) brush that ApplyKeyColors paints on the modern layout's function keys.
    /// </summary>
    private Brush inactiveBrush=new SolidColorBrush(Color.FromRgb(150,150,150));
    /// <summary>
    /// Cleared while a symbol view is shown so that mode 0 keys are not upper-cased by shift.
    /// </summary>
    private bool capsAllowed=true;
    /// <summary>
    /// Key meaning depends on the index and the active layout: the same index can be a letter in
    /// one layout and a function key in the other.
    /// </summary>
    private ImageTile[] keys=new ImageTile[36];
    private bool dragEnabled=true;
    /// <summary>
    /// Runs only between a mouse down and the following PreviewMouseUp.
    /// </summary>
    private DispatcherTimer dragTimer=new DispatcherTimer();
/// <summary>
/// Builds the 36 key tiles, hooks the drag handlers and key clicks, and leaves captions and
/// positions to the layout methods run by SetDefaults.
/// </summary>
public OnScreenKeyboard(Canvas host){
hostCanvas=host;
this.MouseDown+=new System.Windows.Input.MouseButtonEventHandler(Keyboard_MouseDown);
this.PreviewMouseUp+=new System.Windows.Input.MouseButtonEventHandler(Keyboard_PreviewMouseUp);
// A 0.01 s interval gives roughly 100 position updates a second while dragging.
dragTimer.Interval=TimeSpan.FromSeconds(0.01);
dragTimer.Tick+=new EventHandler(DragTimer_Tick);
CardType = Card.Keyboard;
// The content canvas is installed first; the key surfaces are added to it below.
SetContent(ContentCanvas);
IsFixed = true;
        for (int i=0; i<36; i++)
        {
keys[i]=new ImageTile();
            ContentCanvas.Children.Add(keys[i].Surface);
// Every key shares Key_Click; the handler finds the pressed key by matching the sender against
// each HitButton.
keys[i].HitButton.Click+=new System.Windows.RoutedEventHandler(Key_Click);
keys[i].SetHeight(42);
        }
}
public bool GetDragEnabled()
{
return dragEnabled;
}
public void SetDragEnabled(bool enabled){
    dragEnabled=enabled;
}
/// <summary>
/// Width of the keyboard item before any border is added: 404 in the modern layout, 454 in the
/// standard one.
/// </summary>
public static int GetExpandedWidth(){
if (AppConfig.UseModernLayout)
{
return 404;
}
return 454;
}
/// <summary>
/// Used by SetHeight as the item's height: 208 in the modern layout, 183 in the standard one.
/// </summary>
public static int GetCompactWidth(){
if (AppConfig.UseModernLayout)
{
return 208;
}
return 183;
}
    /// <summary>
    /// The requested width only gates the call: any value above GetMinSize is replaced by the fixed
    /// expanded width, and values at or below it change nothing. For example, the standard layout
    /// with a border of left thickness 2 gives 454 + 2 * 2 = 458.
    /// </summary>
    public override void SetWidth(double width) {
        if( width > GetMinSize()) {
double size=GetExpandedWidth();
if( HasBorder) { 
    size += BorderThickness.Left * 2;
    }
base.SetWidth(size);
}
    }
    /// <summary>
    /// Same pattern as SetWidth, but the height comes from GetCompactWidth. For example, the modern
    /// layout with a border of left thickness 2 gives 208 + 4 = 212.
    /// </summary>
    public override void SetHeight(double height) {
        if( height > GetMinSize()) {
double size=GetCompactWidth();
if( HasBorder) { 
    size += BorderThickness.Left * 2;
    }
base.SetHeight(size);
}
    }
    /// <summary>
    /// Key 0 stands in for the whole keyboard. The setter applies to every key except the
    /// special-font keys, and key 0 never gets a special font in either layout.
    /// </summary>
    public override string GetFontFamily() {
return keys[0].GetFontFamily();
    }
    public override void SetFontFamily(string fontFamily) {
        for (int i=0; i <36;i++){
// Keys whose family equals either of two table entries keep their font. One of these is the family
// the layouts assign to several function keys, so those glyph keys survive a keyboard-wide font
// change.
if (keys[i].GetFontFamily() != StringTable.Get(-2080738998) && keys[i].GetFontFamily() != StringTable.Get(-2080733819)) {keys[i].SetFontFamily(fontFamily);}}
    }
    /// <summary>
    /// Reads key 0's bold state, which SetKeysVisible sets on all keys.
    /// </summary>
    public override bool GetKeysVisible() {
return keys[0].IsBold();
    }
    public override void SetKeysVisible(bool value) {
        for (int i=0; i<36; i++) { keys[i].SetBold(value); }
    }
    /// <summary>
    /// Reads key 0's italic state, which SetKeysEnabled sets on all keys.
    /// </summary>
    public override bool GetKeysEnabled() {
return keys[0].IsItalic();
    }
    public override void SetKeysEnabled(bool value) {
        for (int i=0; i<36; i++){
keys[i].SetItalic(value);
}
    }
    public override double GetKeyFontSize() {
return keys[0].GetFontSize();
    }
    public override void SetKeyFontSize(double size) {
        for (int i=0; i<36; i++){
keys[i].SetFontSize(size);
}
    }
    /// <summary>
    /// The base stores the color first; each key then gets its own new brush built from the stored
    /// value.
    /// </summary>
    public override void SetForegroundColor(Color color) {
base.SetForegroundColor(color);

for(int i = 0; i<36;i++){
keys[i].SetForeground(new SolidColorBrush(GetForegroundColor()));

        }
    }
    /// <summary>
    /// Stored through the base first, then copied into a fresh fill brush on each key.
    /// </summary>
    public override void SetBackgroundColor(Color color) {
base.SetBackgroundColor(color);
for(int i = 0; i<36;i++){
keys[i].SetFillBrush(new SolidColorBrush(GetBackgroundColor()));

        }
    }
    /// <summary>
    /// Appends one labelled line per keyboard property after the base description, including the
    /// drag flag.
    /// </summary>
    public override string DescribeState() {
StringBuilder text=new StringBuilder();
text.AppendLine(base.DescribeState());
text.AppendLine(StringTable.Get(-2080739016) + GetFontFamily());
text.AppendLine(StringTable.Get(-2080739032) + GetKeyFontSize());
text.AppendLine(StringTable.Get(-2080739048) + GetKeysVisible());
text.AppendLine(StringTable.Get(-2080739064) + GetKeysEnabled());
text.AppendLine(StringTable.Get(-2080738822) + GetBackgroundImage());
text.AppendLine(StringTable.Get(-2080737913) + GetForegroundColor());
text.AppendLine(StringTable.Get(-2080738842) + GetBackgroundColor());
text.AppendLine(StringTable.Get(-2080738851) + dragEnabled);
return text.ToString();
    }
    /// <summary>
    /// Each setting key is compared against a table entry; anything unmatched falls through to the
    /// base. Convert.ToBoolean and ColorConverter.ConvertFromString throw on text they cannot
    /// parse, so a bad value throws out of this call.
    /// </summary>
    public override void ApplySetting(string key, string value) {
if (key == StringTable.Get(-2080720880)) {SetFontFamily(value);}
else if (key == StringTable.Get(-2080720865)) {SetKeyFontSize(AppConfig.ParseDouble(value));}
else if (key == StringTable.Get(-2080721450)) {SetKeysVisible(Convert.ToBoolean(value));}
else if (key == StringTable.Get(-2080721467)) {SetKeysEnabled(Convert.ToBoolean(value));}
else if (key == StringTable.Get(-2080720911)) {SetBackgroundImage(value);}
else if (key == StringTable.Get(-2080721494)) {SetForegroundColor((Color)ColorConverter.ConvertFromString(value));}
else if (key == StringTable.Get(-2080721536)) {SetBackgroundColor((Color)ColorConverter.ConvertFromString(value));}
else if (key == StringTable.Get(-2080738868)) {dragEnabled= Convert.ToBoolean(value);}
else {base.ApplySetting(key, value);}
    }
    public override void SetDefaults() {
// Border visibility and thickness are set before SetWidth and SetHeight so that both add the
// border to the fixed size.
base.SetDefaults();SetBorderVisible(true);
SetBorderStyle(1);
SetBorderColor(Colors.Gray);
SetBackgroundColor(Colors.LightGray);
SetFilled(true);
SetBorderThickness(2);
SetShadowColor(Colors.Black);
SetCornerRadius(8);
dragEnabled = true;
// 1000 is passed only to clear the GetMinSize check. The final size comes from GetExpandedWidth
// and GetCompactWidth.
SetWidth(1000);SetHeight(1000);imageIndex=0;
// The layout must run after the sizing and colors above; it reads the current font family from key
// 0 and, in the modern case, applies key colors.
if (AppConfig.UseModernLayout){LayoutModernKeys();} else {LayoutStandardKeys();}
}
    /// <summary>
    /// Uses the WinForms cursor position, which is in screen pixels, so the drag deltas are screen
    /// pixels too.
    /// </summary>
    public static Point GetMouseScreenPosition() {
var position = System.Windows.Forms.Control.MousePosition;
return new Point(position.X,position.Y);
}
/// <summary>
/// Moves the item by the cursor movement since the last tick. For example, if the cursor went from
/// (100,50) to (104,47), Position shifts by (+4,-3) and the stored point becomes (104,47).
/// </summary>
private void DragTimer_Tick(object sender,EventArgs e){
Point mouse=GetMouseScreenPosition();
double dx=mouse.X-lastMousePosition.X;
double dy=mouse.Y-lastMousePosition.Y;
lastMousePosition.X=mouse.X;
lastMousePosition.Y=mouse.Y;
Position.X=Position.X+dx;
Position.Y=Position.Y+dy;
// Forces the main window to redraw at the new position on every tick.
AppConfig.MainWindow.Refresh();
}
/// <summary>
/// Four rows with 3 px gaps between keys and rows, offset by a 3 px margin. Keys 0 to 10 form row
/// 1, 11 to 20 row 2 (indented 20), 21 to 31 row 3, and 32 to 35 row 4. For example, with 38-wide
/// keys, key 0 sits at left 3 and key 1 at 3 + 38 + 3 = 44.
/// </summary>
private void LayoutStandardKeys() {
int i;
double x,y=0d;
x = 0;
double marginLeft=3;
double marginTop=3;
for (i = 0; i<36; i++)
            {
// Reset runs before each key's settings so that a relayout does not keep captions, modes or widths
// from the other layout.
keys[i].Reset();
keys[i].SetWidth(38);
keys[i].HitButton.Opacity=1;
// The standard layout shows the hit button and hides the frame and its drop shadow; the modern
// layout does the reverse.
keys[i].Frame.Opacity=0;
keys[i].Caption.FontFamily=new FontFamily(GetFontFamily());
keys[i].Frame.Effect=null;
VisibilityHelper.Show(keys[i].Surface);
// Cases with only three texts leave DisplayMode as Reset left it; Key_Click treats DisplayMode 0
// as a key that types its caption.
switch (i) {
case 0:
keys[i].PrimaryText=StringTable.Get(-2080738886);
keys[i].SecondaryText=StringTable.Get(-2080719734);
keys[i].TertiaryText=StringTable.Get(-2080738910);
break;
case 1:
keys[i].PrimaryText=StringTable.Get(-2080738902);
keys[i].SecondaryText=StringTable.Get(-2080718855);
keys[i].TertiaryText=StringTable.Get(-2080738926);
break;
case 2:
keys[i].PrimaryText=StringTable.Get(-2080738918);
keys[i].SecondaryText=StringTable.Get(-2080718879);
keys[i].TertiaryText=StringTable.Get(-2080738942);
break;
case 3:
keys[i].PrimaryText=StringTable.Get(-2080720574);
keys[i].SecondaryText=StringTable.Get(-2080722649);
keys[i].TertiaryText=StringTable.Get(-2080738934);
break;
case 4:
keys[i].PrimaryText=StringTable.Get(-2080739214);
keys[i].SecondaryText=StringTable.Get(-2080763017);
keys[i].TertiaryText=StringTable.Get(-2080724224);
break;
case 5:
keys[i].PrimaryText=StringTable.Get(-2080739206);
keys[i].SecondaryText=StringTable.Get(-2080739230);
keys[i].TertiaryText=StringTable.Get(-2080719362);
break;
case 6:
keys[i].PrimaryText=StringTable.Get(-2080720550);
keys[i].SecondaryText=StringTable.Get(-2080739222);
keys[i].TertiaryText=StringTable.Get(-2080739246);
break;
case 7:
keys[i].PrimaryText=StringTable.Get(-2080739238);
keys[i].SecondaryText=StringTable.Get(-2080739262);
keys[i].TertiaryText=StringTable.Get(-2080723145);
break;
case 8:
keys[i].PrimaryText=StringTable.Get(-2080739254);
keys[i].SecondaryText=StringTable.Get(-2080739278);
keys[i].TertiaryText=StringTable.Get(-2080739270);
break;
case 9:
keys[i].PrimaryText=StringTable.Get(-2080739294);
keys[i].SecondaryText=StringTable.Get(-2080725869);
keys[i].TertiaryText=StringTable.Get(-2080722871);
break;
case 10:
keys[i].PrimaryText=StringTable.Get(-2080739286);
keys[i].DisplayMode=3;
keys[i].SetFontFamily(StringTable.Get(-2080733819));
keys[i].IsEnabled=false;
break;
case 11:
// Starting a row resets x and moves y down one key height plus the 3 px gap, so with 42-high keys
// row 2 sits at top 3 + 45 = 48.
x=20;
y+=keys[0].GetHeight() + 3;
keys[i].PrimaryText=StringTable.Get(-2080739310);
keys[i].SecondaryText=StringTable.Get(-2080724333);
keys[i].TertiaryText=StringTable.Get(-2080724245);
break;
case 12:
keys[i].PrimaryText=StringTable.Get(-2080739302);
keys[i].SecondaryText=StringTable.Get(-2080722552);
keys[i].TertiaryText=StringTable.Get(-2080723137);
break;
case 13:
keys[i].PrimaryText=StringTable.Get(-2080718881);
keys[i].SecondaryText=StringTable.Get(-2080739326);
keys[i].TertiaryText=StringTable.Get(-2080739318);
break;
case 14:
keys[i].PrimaryText=StringTable.Get(-2080739086);
keys[i].SecondaryText=StringTable.Get(-2080739078);
keys[i].TertiaryText=StringTable.Get(-2080724200);
break;
case 15:
keys[i].PrimaryText=StringTable.Get(-2080739102);
keys[i].SecondaryText=StringTable.Get(-2080739094);
keys[i].TertiaryText=StringTable.Get(-2080740980);
break;
case 16:
keys[i].PrimaryText=StringTable.Get(-2080739118);
keys[i].SecondaryText=StringTable.Get(-2080722786);
keys[i].TertiaryText=StringTable.Get(-2080740988);
break;
case 17:
keys[i].PrimaryText=StringTable.Get(-2080739110);
keys[i].SecondaryText=StringTable.Get(-2080739134);
keys[i].TertiaryText=StringTable.Get(-2080739126);
break;
case 18:
keys[i].PrimaryText=StringTable.Get(-2080739149);
keys[i].SecondaryText=StringTable.Get(-2080739141);
keys[i].TertiaryText=StringTable.Get(-2080739165);
break;
case 19:
keys[i].PrimaryText=StringTable.Get(-2080739157);
keys[i].SecondaryText=StringTable.Get(-2080739181);
keys[i].TertiaryText=StringTable.Get(-2080739173);
break;
// Keys with a nonzero DisplayMode are marked IsEnabled false, which keeps them out of image
// assignment and image pasting.
case 20:
keys[i].PrimaryText=StringTable.Get(-2080739197);
keys[i].DisplayMode=2;
keys[i].SetWidth(50);
keys[i].IsEnabled=false;
break;
// Key 21 is the standard layout's shift key (DisplayMode 1), whose visibility the symbol modes
// toggle.
case 21:
x=0;
y+=keys[0].GetHeight() + 3;
keys[i].PrimaryText=StringTable.Get(-2080739187);
keys[i].DisplayMode=1;
keys[i].SetFontFamily(StringTable.Get(-2080733819));
keys[i].IsEnabled=false;
break;
case 22:
keys[i].PrimaryText=StringTable.Get(-2080738443);
keys[i].SecondaryText=StringTable.Get(-2080738435);
keys[i].TertiaryText=StringTable.Get(-2080738459);
break;
case 23:
keys[i].PrimaryText=StringTable.Get(-2080731725);
keys[i].SecondaryText=StringTable.Get(-2080738451);
keys[i].TertiaryText=StringTable.Get(-2080738475);
break;
case 24:
keys[i].PrimaryText=StringTable.Get(-2080738467);
keys[i].SecondaryText=StringTable.Get(-2080738491);
keys[i].TertiaryText=StringTable.Get(-2080723626);
break;
case 25:
keys[i].PrimaryText=StringTable.Get(-2080738483);
keys[i].SecondaryText=StringTable.Get(-2080723626);
keys[i].TertiaryText=StringTable.Get(-2080723626);
break;
case 26:
keys[i].PrimaryText=StringTable.Get(-2080738507);
keys[i].SecondaryText=StringTable.Get(-2080719018);
keys[i].TertiaryText=StringTable.Get(-2080719018);
break;
case 27:
keys[i].PrimaryText=StringTable.Get(-2080738499);
keys[i].SecondaryText=StringTable.Get(-2080720595);
keys[i].TertiaryText=StringTable.Get(-2080720595);
break;
case 28:
keys[i].PrimaryText=StringTable.Get(-2080738523);
keys[i].SecondaryText=StringTable.Get(-2080738515);
keys[i].TertiaryText=StringTable.Get(-2080738515);
break;
case 29:
keys[i].PrimaryText=StringTable.Get(-2080719018);
keys[i].SecondaryText=StringTable.Get(-2080738539);
keys[i].TertiaryText=StringTable.Get(-2080738539);
break;
case 30:
keys[i].PrimaryText=StringTable.Get(-2080723626);
keys[i].SecondaryText=StringTable.Get(-2080720727);
keys[i].TertiaryText=StringTable.Get(-2080720727);
break;
case 31:
keys[i].PrimaryText=StringTable.Get(-2080738531);
keys[i].SecondaryText=StringTable.Get(-2080738555);
keys[i].TertiaryText=StringTable.Get(-2080738547);
break;
case 32:
x=0;
y+=keys[0].GetHeight() + 3;
keys[i].PrimaryText=StringTable.Get(-2080738315);
keys[i].SecondaryText=StringTable.Get(-2080738305);
keys[i].DisplayMode=5;
keys[i].SetWidth(50);
keys[i].IsEnabled=false;
break;
case 33:
keys[i].PrimaryText=StringTable.Get(-2080738327);
keys[i].TertiaryText=StringTable.Get(-2080738305);
keys[i].DisplayMode=6;
keys[i].SetWidth(50);
keys[i].IsEnabled=false;
break;
case 34:
// Key 34 spans 254 px and is disabled but has no DisplayMode of its own here, so a click types its
// caption.
keys[i].SetWidth(254);
keys[i].PrimaryText=StringTable.Get(-2080723596);
keys[i].IsEnabled=false;
break;
case 35:
keys[i].PrimaryText=StringTable.Get(-2080738349);
keys[i].SetFontFamily(StringTable.Get(-2080733819));
keys[i].DisplayMode=4;
keys[i].IsEnabled=false;
break;
}
// x and y hold the position within the keys area; the margin is added only when placing the key.
Canvas.SetLeft(keys[i].Surface,x+marginLeft);
Canvas.SetTop(keys[i].Surface,y+marginTop);
// Advance by this key's actual width, so wider keys push the rest of the row right.
x=x+keys[i].GetWidth() + 3;
keys[i].SetCaption(keys[i].PrimaryText);
keys[i].SetTag(i.ToString());
            }
// Captured after all keys are styled so that ClearShift can restore the shift key's original look.
shiftBackground=keys[0].GetBackground();
}
/// <summary>
/// The modern layout uses 36-wide keys, a 4 px gap, a 10 px row gap and a 4 px margin, with extra 6
/// px gaps before some keys. Keys 0 to 9 form row 1, 10 to 18 row 2, 19 to 27 row 3 and 28 to 33
/// row 4. Key 34 is parked on key 19's spot and key 35 is hidden.
/// </summary>
private void LayoutModernKeys() {
int i;
double x=0,y=0,rowGap,marginLeft=4,marginTop=4,keyGap=4;
rowGap = 10;
for (i = 0; i<36; i++)
            {
keys[i].Reset();
keys[i].SetWidth(36);
// The reverse of the standard layout: the button is invisible and the shadowed frame draws the
// key.
keys[i].HitButton.Opacity=0;
keys[i].Frame.Opacity=1;
keys[i].Caption.FontFamily=new FontFamily(GetFontFamily());
keys[i].Frame.Effect=new DropShadowEffect{Direction=270,ShadowDepth=2,BlurRadius=1,Color=Color.FromRgb(150,150,150)};
// Only key 35 is affected; it is hidden, disabled and has no case below, so it is not part of this
// layout.
if (i > 34) {VisibilityHelper.Hide(keys[i].Surface);keys[i].IsEnabled=false;}
switch (i) {
case 0:
keys[i].PrimaryText=StringTable.Get(-2080738886);
keys[i].SecondaryText=StringTable.Get(-2080719734);
keys[i].TertiaryText=StringTable.Get(-2080738910);
break;
case 1:
keys[i].PrimaryText=StringTable.Get(-2080738902);
keys[i].SecondaryText=StringTable.Get(-2080718855);
keys[i].TertiaryText=StringTable.Get(-2080738926);
break;
case 2:
keys[i].PrimaryText=StringTable.Get(-2080738918);
keys[i].SecondaryText=StringTable.Get(-2080718879);
keys[i].TertiaryText=StringTable.Get(-2080738942);
break;
case 3:
keys[i].PrimaryText=StringTable.Get(-2080720574);
keys[i].SecondaryText=StringTable.Get(-2080722649);
keys[i].TertiaryText=StringTable.Get(-2080738934);
break;
case 4:
keys[i].PrimaryText=StringTable.Get(-2080739214);
keys[i].SecondaryText=StringTable.Get(-2080763017);
keys[i].TertiaryText=StringTable.Get(-2080724224);
break;
case 5:
keys[i].PrimaryText=StringTable.Get(-2080739206);
keys[i].SecondaryText=StringTable.Get(-2080739230);
keys[i].TertiaryText=StringTable.Get(-2080719362);
break;
case 6:
keys[i].PrimaryText=StringTable.Get(-2080720550);
keys[i].SecondaryText=StringTable.Get(-2080739222);
keys[i].TertiaryText=StringTable.Get(-2080739246);
break;
case 7:
keys[i].PrimaryText=StringTable.Get(-2080739238);
keys[i].SecondaryText=StringTable.Get(-2080739262);
keys[i].TertiaryText=StringTable.Get(-2080723145);
break;
case 8:
keys[i].PrimaryText=StringTable.Get(-2080739254);
keys[i].SecondaryText=StringTable.Get(-2080739278);
keys[i].TertiaryText=StringTable.Get(-2080739270);
break;
case 9:
keys[i].PrimaryText=StringTable.Get(-2080739294);
keys[i].SecondaryText=StringTable.Get(-2080725869);
keys[i].TertiaryText=StringTable.Get(-2080722871);
break;
case 10:
// Row 2 is indented 20 px. For example, with 42-high keys it sits at top 4 + 42 + 10 = 56.
x =20;
y += keys[0].GetHeight() + rowGap;
keys[i].PrimaryText=StringTable.Get(-2080739310);
keys[i].SecondaryText=StringTable.Get(-2080724333);
keys[i].TertiaryText=StringTable.Get(-2080724245);
break;
case 11:
keys[i].PrimaryText=StringTable.Get(-2080739302);
keys[i].SecondaryText=StringTable.Get(-2080722552);
keys[i].TertiaryText=StringTable.Get(-2080723137);
break;
case 12:
keys[i].PrimaryText=StringTable.Get(-2080718881);
keys[i].SecondaryText=StringTable.Get(-2080739326);
keys[i].TertiaryText=StringTable.Get(-2080739318);
break;
case 13:
keys[i].PrimaryText=StringTable.Get(-2080739086);
keys[i].SecondaryText=StringTable.Get(-2080739078);
keys[i].TertiaryText=StringTable.Get(-2080724200);
break;
case 14:
keys[i].PrimaryText=StringTable.Get(-2080739102);
keys[i].SecondaryText=StringTable.Get(-2080739094);
keys[i].TertiaryText=StringTable.Get(-2080740980);
break;
case 15:
keys[i].PrimaryText=StringTable.Get(-2080739118);
keys[i].SecondaryText=StringTable.Get(-2080722786);
keys[i].TertiaryText=StringTable.Get(-2080740988);
break;
case 16:
keys[i].PrimaryText=StringTable.Get(-2080739110);
keys[i].SecondaryText=StringTable.Get(-2080739134);
keys[i].TertiaryText=StringTable.Get(-2080739126);
break;
case 17:
keys[i].PrimaryText=StringTable.Get(-2080739149);
keys[i].SecondaryText=StringTable.Get(-2080739141);
keys[i].TertiaryText=StringTable.Get(-2080739165);
break;
case 18:
keys[i].PrimaryText=StringTable.Get(-2080739157);
keys[i].SecondaryText=StringTable.Get(-2080739181);
keys[i].TertiaryText=StringTable.Get(-2080739173);
break;
// Key 19 is the modern shift key (DisplayMode 1); it shares its position with key 34, and the
// symbol modes show one or the other.
case 19:
x =0;
y += keys[0].GetHeight() + rowGap;
keys[i].SetWidth(50);
keys[i].PrimaryText=StringTable.Get(-2080738341);
keys[i].DisplayMode=1;
keys[i].SetFontFamily(StringTable.Get(-2080733819));
keys[i].IsEnabled=false;
break;
case 20:
// The extra 6 px separates the wide shift key from the letters. For example, key 20's x is 0 + 50
// + 4 + 6 = 60, so it sits at left 64.
x += 6;
keys[i].PrimaryText=StringTable.Get(-2080738443);
keys[i].SecondaryText=StringTable.Get(-2080738435);
keys[i].TertiaryText=StringTable.Get(-2080738459);
break;
case 21:
keys[i].PrimaryText=StringTable.Get(-2080731725);
keys[i].SecondaryText=StringTable.Get(-2080738451);
keys[i].TertiaryText=StringTable.Get(-2080738475);
break;
case 22:
keys[i].PrimaryText=StringTable.Get(-2080738467);
keys[i].SecondaryText=StringTable.Get(-2080738491);
keys[i].TertiaryText=StringTable.Get(-2080723626);
break;
case 23:
keys[i].PrimaryText=StringTable.Get(-2080738483);
keys[i].SecondaryText=StringTable.Get(-2080723626);
keys[i].TertiaryText=StringTable.Get(-2080723626);
break;
case 24:
keys[i].PrimaryText=StringTable.Get(-2080738507);
keys[i].SecondaryText=StringTable.Get(-2080719018);
keys[i].TertiaryText=StringTable.Get(-2080719018);
break;
case 25:
keys[i].PrimaryText=StringTable.Get(-2080738499);
keys[i].SecondaryText=StringTable.Get(-2080720595);
keys[i].TertiaryText=StringTable.Get(-2080720595);
break;
case 26:
keys[i].PrimaryText=StringTable.Get(-2080738523);
keys[i].SecondaryText=StringTable.Get(-2080738515);
keys[i].TertiaryText=StringTable.Get(-2080738515);
break;
case 27:
// Key 27 gets the same extra gap before it and, like the shift key, is 50 wide.
x += 6;
keys[i].SetWidth(50);
keys[i].PrimaryText=StringTable.Get(-2080739286);
keys[i].DisplayMode=3;
keys[i].SetFontFamily(StringTable.Get(-2080733819));
keys[i].IsEnabled=false;
break;
case 28:
x =0;
y += keys[0].GetHeight() + rowGap;
keys[i].PrimaryText=StringTable.Get(-2080738315);
keys[i].SecondaryText=StringTable.Get(-2080738305);
keys[i].DisplayMode=5;
keys[i].SetWidth(50);
keys[i].IsEnabled=false;
break;
// Key 29 is the image key (DisplayMode 7), so ApplyKeyColors and Key_Click depend on this index.
case 29:
x += 6;
keys[i].PrimaryText=StringTable.Get(-2080738365);
keys[i].DisplayMode=7;
keys[i].SetFontFamily(StringTable.Get(-2080733819));
keys[i].SetWidth(50);
keys[i].IsEnabled=false;
break;
// Key 30 is a wide disabled key with no DisplayMode of its own; Key_Click rewrites its caption
// text before sending it.
case 30:
keys[i].SetWidth(122);
keys[i].PrimaryText=StringTable.Get(-2080738356);
keys[i].IsEnabled=false;
break;
case 31:
keys[i].PrimaryText=StringTable.Get(-2080723626);
keys[i].SecondaryText=StringTable.Get(-2080720727);
keys[i].TertiaryText=StringTable.Get(-2080720727);
break;
case 32:
keys[i].PrimaryText=StringTable.Get(-2080738531);
keys[i].SecondaryText=StringTable.Get(-2080738555);
keys[i].TertiaryText=StringTable.Get(-2080738547);
break;
case 33:
keys[i].SetWidth(76);
keys[i].PrimaryText=StringTable.Get(-2080738376);
keys[i].DisplayMode=4;
keys[i].IsEnabled=false;
break;
// Key 34 is laid out here only to set its content and width; after the loop it is moved onto key
// 19 and hidden.
case 34:
keys[i].PrimaryText=StringTable.Get(-2080738327);
keys[i].TertiaryText=StringTable.Get(-2080738315);
keys[i].DisplayMode=6;
keys[i].SetWidth(50);
keys[i].IsEnabled=false;
break;
}
Canvas.SetLeft(keys[i].Surface,x+marginLeft);
Canvas.SetTop(keys[i].Surface,y+marginTop);
x = x + keys[i].GetWidth() + keyGap;
keys[i].SetCaption(keys[i].PrimaryText);
keys[i].SetTag(i.ToString());
            }
// Saved as in the standard layout, although the modern ClearShift restores colors through
// ApplyKeyColors instead.
shiftBackground=keys[0].GetBackground();
// Key 34 takes key 19's exact canvas position so the two can swap visibility in the same spot when
// symbols toggle.
DrawingHelpers.SetCanvasPosition(keys[34].Surface,Canvas.GetLeft(keys[19].Surface),Canvas.GetTop(keys[19].Surface));
VisibilityHelper.Hide(keys[34].Surface);
// Paints the function keys gray; this must run after the loop because Reset would otherwise undo
// it.
ApplyKeyColors();
}
private void Keyboard_MouseDown(object sender,System.Windows.Input.MouseButtonEventArgs e){
// While the app is locked, the keyboard cannot be dragged at all.
if (AppConfig.IsLocked){return;};
if (dragEnabled){
// Records the starting cursor position before the timer starts, so the first tick's delta is
// measured from the press.
lastMousePosition=GetMouseScreenPosition();
dragTimer.Start();
}
}
/// <summary>
/// Uses the preview event so the release is seen even if an inner element handles the mouse-up,
/// which stops the drag.
/// </summary>
private void Keyboard_PreviewMouseUp(object sender,System.Windows.Input.MouseButtonEventArgs e){
dragTimer.Stop();
}
/// <summary>
/// Has an effect only in the modern layout, where it paints keys 19, 27, 28, 29 and 34 with the
/// gray inactive brush. The standard layout's shift color is handled in ClearShift instead.
/// </summary>
public void ApplyKeyColors() {
if (AppConfig.UseModernLayout) {
ImageTile shiftKey=keys[19];
ImageTile symbolKey=keys[27];
ImageTile modeKey=keys[28];
ImageTile imageKey=keys[29];

keys[34].SetBackground(inactiveBrush);
imageKey.SetBackground(inactiveBrush);
modeKey.SetBackground(inactiveBrush);
symbolKey.SetBackground(inactiveBrush);
shiftKey.SetBackground(inactiveBrush);
}
}
/// <summary>
/// Lowercases the letter rows and turns shift off. The index ranges skip each layout's function
/// keys: the modern layout lowercases 0-18 and 20-26, the standard one 0-9, 11-19 and 22-28.
/// </summary>
private void ClearShift() {
    for (int i=0;i<10;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToLower());
    }
if (AppConfig.UseModernLayout)
{
shiftOn=false;
// In the modern layout, the white shift highlight is removed by repainting all the function keys
// gray.
ApplyKeyColors();
for (int i=10;i<19;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToLower());
    }
for (int i=20;i<27;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToLower());
    }
}
else {
// In the standard layout, the shift key is returned to the background captured at layout time.
keys[21].SetBackground(shiftBackground);
shiftOn = false;
for (int i = 11; i <20;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToLower());
    }
for (int i = 22; i <29;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToLower());
    }
}
}
    /// <summary>
    /// Returns every key to its primary caption with no image and clears all mode flags. ClearShift
    /// runs last so that shift coloring is also restored.
    /// </summary>
    public void ResetKeys() {
for (int i = 0; i <36;i++)
            {
    keys[i].ClearImage();
keys[i].SetCaption(keys[i].PrimaryText);
            }
imageMode=false;
symbolsOn=shiftOn=false;
capsAllowed=true;
extraSymbolsOn=false;
// Key 33 is reset separately here, as the symbol toggles also do.
keys[33].SetCaption(keys[33].PrimaryText);
// Puts the shift key back, and in the modern layout hides key 34, which occupies the same spot.
if (AppConfig.UseModernLayout)
{
VisibilityHelper.SetVisible(keys[19].Surface,true);
VisibilityHelper.SetVisible(keys[34].Surface,false);
}
else
{
VisibilityHelper.SetVisible(keys[21].Surface,true);
}


ClearShift(); }
/// <summary>
/// Wraps each character that is special to SendKeys in braces. For example, "a+(b)" becomes
/// "a{+}{(}b{)}".
/// </summary>
private static string EscapeSendKeys(string value) {
StringBuilder escaped=new StringBuilder();
foreach (char c in value) {
if ("+^%~(){}[]".IndexOf(c) >= 0) {escaped.Append('{').Append(c).Append('}');}
else {escaped.Append(c);}
}
return escaped.ToString();
}
/// <summary>
/// All work runs inside a try whose empty catch swallows any exception thrown while handling a
/// click.
/// </summary>
private void Key_Click(object sender,System.Windows.RoutedEventArgs e){
try {
string text=string.Empty;
// Sound failures, such as a missing file, are ignored so they never block typing.
if (AppConfig.KeySoundEnabled) {
try {
keySound.SoundLocation=AppConfig.SoundFolder + StringTable.Get(-2080738395);
keySound.Play();
}
catch {
}
}
AppConfig.MainWindow.Refresh();
// Refocuses the target input before sending, since SendKeys delivers to whatever has focus.
if (AppConfig.MainWindow.FocusedInput !=null) {
AppConfig.MainWindow.FocusedInput.Focus();
}
int mode;
ImageTile pressed;
int index;
Button button=(Button)sender;
pressed = null;
// Finds the tile whose HitButton raised the click; pressed stays null if none matches.
for ( index=0; index <36; index++)
            {
            	if( button==keys[index].HitButton){
pressed=keys[index];
            		break;
}
}

mode=pressed.DisplayMode;
switch (mode) {
// DisplayMode 0 types the current caption. Shift already upper-cased the captions, and the check
// here upper-cases the text only while shift is on and no symbol view blocks capitals.
case 0:
text=pressed.GetCaption().ToString();
if (capsAllowed && shiftOn) {
text=text.ToUpper();
}
// Shift is cleared after one typed key, so it affects only the next character.
ClearShift();
break;
// DisplayMode 1 turns shift on and upper-cases the same caption ranges that ClearShift lowercases.
// It then returns without sending any text.
case 1:
shiftOn=true;
for (int i=0;i<10;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToUpper());
    }
if (AppConfig.UseModernLayout)
{
// The modern shift key is shown in white; the standard one in cornflower blue.
keys[19].SetBackground(Brushes.White);
for (int i=10;i<19;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToUpper());
    }
for (int i=20;i<27;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToUpper());
    }
}
else
{
keys[21].SetBackground(Brushes.CornflowerBlue);
for (int i=11;i<20;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToUpper());
    }
for (int i=22;i<29;i++)
    {
keys[i].SetCaption(keys[i].GetCaption().ToUpper());
    }
}

lastKeyMode=mode;
return;
// DisplayModes 2, 3 and 4 send a fixed table string instead of the key's caption.
case 2:
text=StringTable.Get(-2080738408);
break;
case 3:
text=StringTable.Get(-2080738428);
break;
case 4:
text=StringTable.Get(-2080724200);
break;
// DisplayMode 5 toggles the symbol view. Switching on shows each key's SecondaryText where one
// exists (keys without one keep their caption), and switching off restores PrimaryText.
case 5:
if (AppConfig.UseModernLayout)
{
// The modern branch also clears key images and image mode, and swaps key 19 for key 34 in the
// shared spot.
for (int i=0; i<36; i++)
                {
keys[i].ClearImage();
if (symbolsOn)
{
keys[i].SetCaption(keys[i].PrimaryText);
}
else if (keys[i].SecondaryText != string.Empty)
{
keys[i].SetCaption(keys[i].SecondaryText);
}
                }
imageMode=false;
shiftOn=false;
symbolsOn=!symbolsOn;
// Capitals are blocked while the symbol view is shown.
capsAllowed=!symbolsOn;
VisibilityHelper.SetVisible(keys[19].Surface,!symbolsOn);
VisibilityHelper.SetVisible(keys[34].Surface,symbolsOn);
extraSymbolsOn=false;
keys[33].SetCaption(keys[33].PrimaryText);
ClearShift();
lastKeyMode=mode;
return;
}
for (int i=0; i<36; i++)
                {
if (symbolsOn)
{
keys[i].SetCaption(keys[i].PrimaryText);} else if (keys[i].SecondaryText != string.Empty)
{
keys[i].SetCaption(keys[i].SecondaryText);
}
                }

symbolsOn=!symbolsOn;
capsAllowed=!symbolsOn;
// The standard layout just hides its shift key (21) while symbols are shown.
VisibilityHelper.SetVisible(keys[21].Surface,!symbolsOn);
extraSymbolsOn=false;
keys[33].SetCaption(keys[33].PrimaryText);
ClearShift();
lastKeyMode=mode;
return;
// DisplayMode 6 toggles the extra-symbol view based on TertiaryText.
case 6:
if (AppConfig.UseModernLayout)
{
for (int i=0; i<36; i++)
            {
keys[i].ClearImage();
// In the modern layout, turning extra symbols off goes back to SecondaryText, not PrimaryText,
// because this key is reachable only from the symbol view.
if (extraSymbolsOn)
{
if (keys[i].SecondaryText != string.Empty)
{
keys[i].SetCaption(keys[i].SecondaryText);
}
}
else if (keys[i].TertiaryText != string.Empty)
{
keys[i].SetCaption(keys[i].TertiaryText);
}
            }
imageMode=false;
extraSymbolsOn=!extraSymbolsOn;
// Key 34's own caption switches between its tertiary and primary text to show the current state.
if(extraSymbolsOn){keys[34].SetCaption(keys[34].TertiaryText);}else{keys[34].SetCaption(keys[34].PrimaryText);}

ClearShift();
lastKeyMode=mode;
return;
}
// In the standard layout, this toggle switches between PrimaryText and TertiaryText, hides the
// shift key while active and clears the ordinary symbol view.
for (int i=0; i<36; i++)
            {
if (extraSymbolsOn)
{
keys[i].SetCaption(keys[i].PrimaryText);
}
else if (keys[i].TertiaryText != string.Empty)
            {
keys[i].SetCaption(keys[i].TertiaryText);
            }
            }

extraSymbolsOn=!extraSymbolsOn;
capsAllowed=!extraSymbolsOn;
VisibilityHelper.SetVisible(keys[21].Surface,!extraSymbolsOn);
symbolsOn=false;
keys[32].SetCaption(keys[32].PrimaryText);
ClearShift();
lastKeyMode=mode;
return;
case 7:
// DisplayMode 7 works only in the modern layout and only when image files were found; otherwise it
// falls through and sends empty text.
if (AppConfig.UseModernLayout && imageFiles.Length > 0)
{
// Paging restarts from the first image only when the previous mode key was not the image key.
// Pressing it again continues with the next images.
if (lastKeyMode != mode)
{
imageIndex=0;
}
imageMode=true;

for (int i=0; i<36; i++)
            {
if (keys[i].IsEnabled)
{
// Images go to enabled keys only, wrapping around the file list. For example, with 3 files and 5
// enabled keys, the keys get images 0, 1, 2, 0, 1 and imageIndex ends at 2.
keys[i].SetImage(imageFiles[imageIndex++]);
if (imageIndex == imageFiles.Length)
{
imageIndex=0;
}
}
// Captions switch to the symbol texts, matching the symbol view that the flags below enter.
if (keys[i].SecondaryText != string.Empty)
{
keys[i].SetCaption(keys[i].SecondaryText);
}
            }

shiftOn=false;
symbolsOn=true;
capsAllowed=!symbolsOn;
VisibilityHelper.SetVisible(keys[19].Surface,!symbolsOn);
VisibilityHelper.SetVisible(keys[34].Surface,symbolsOn);
extraSymbolsOn=false;
keys[33].SetCaption(keys[33].PrimaryText);
ClearShift();
lastKeyMode=mode;
}
// Unlike the other mode keys, this path breaks instead of returning, so execution continues to the
// send step below.
break;
}
// This one caption, the modern wide key's PrimaryText, is replaced by another table string before
// sending.
if(text == StringTable.Get(-2080738356)){text=StringTable.Get(-2080723596);}
// In image mode, enabled keys paste their image rather than typing. Disabled function keys still
// go through SendKeys.
if (imageMode && pressed.IsEnabled) {
// Puts the pressed key's icon on the clipboard so that the Paste calls below insert it.
DrawingHelpers.CopyElementToClipboard(pressed.Icon,1,3);
// A table string is sent through SendKeys before pasting.
System.Windows.Forms.SendKeys.Send(StringTable.Get(-2080723596));
// Lets pending WinForms messages, including the sent keys, be processed before the paste.
System.Windows.Forms.Application.DoEvents();
// A RichTextBox receives the paste only when the focused item is of a rich text kind; any other
// focused input is treated as a TextBox.
if (AppConfig.MainWindow.FocusedInput is RichTextBox) {
if (AppConfig.MainWindow.FocusedItem.Kind==ElementKind.RichText||AppConfig.MainWindow.FocusedItem.Kind ==ElementKind.ScrollingRichText) {
((RichTextBox)AppConfig.MainWindow.FocusedInput).Paste();
}
}
else {
((TextBox)AppConfig.MainWindow.FocusedInput).Paste();
}
}
else {
// SendKeys gives special meaning to some characters, such as + ^ % ~ and braces. Typed captions
// have them wrapped in braces so they arrive as literal text.
if (mode==0) {text=EscapeSendKeys(text);}
// Mode 0 text has been escaped; strings from modes 2 to 4 are sent as they are, so any SendKeys
// syntax in them takes effect.
System.Windows.Forms.SendKeys.Send(text);
}
}
catch {
}
}
// MainWindow.AddBar sizes the keyboard with these names (BarItem is this class).
public static int GetDefaultWidth() => GetExpandedWidth();
/// <summary>
/// Like GetDefaultWidth, this returns the border-free size: 208 in the modern layout and 183 in the
/// standard one.
/// </summary>
public static int GetDefaultHeight() => GetCompactWidth();
}
