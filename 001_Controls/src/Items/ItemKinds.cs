// The kiosk's screen items go by other names in several files. Each line below joins such a name
// to the class it stands for, judged from the callers (constructor arguments, slot counts, the
// members called and the screen builder calls that line up with MainWindow's Add... methods).
global using DesignerItem = BaseItem;
global using ItemPanel = ContentPanel;
global using Board = DesignSurface;
global using Card = ElementKind;
global using NumberFieldItem = EditorItem;
global using ButtonItem2 = TextEditorPanel;
global using BarItem = OnScreenKeyboard;
global using ScreenItem = MediaElementPlayer;
global using Effect = OrbitAnimator;
global using GridElement = LockedItem;
global using DialogButtonItem = ImagePreview;
global using TextElement = ImageSlot;
global using CheckBoxItem = ScaleItem;
global using BorderElement = FileItem;
global using ButtonElement = TextPanel;
global using LabelItem = ClockWidget;
global using LabelElement = VideoItem;
global using MediaElement2 = AudioItem;
global using MenuView = ButtonItem;
global using LineItem = ThumbnailGenerator;
global using ArrowItem = BannerItem;
global using DocumentPanel = ThumbnailCacheBuilder;
global using ConnectorItem = TextBlock2;

/// <summary>
/// What an item is. Values 0 to 22 and 99 are the type codes written to and read back from the
/// layout files (Card is the same enum): each item class sets its own in its constructor and
/// MainWindow.CreateItem (ProjectorWindow.AddElement on the second screen) builds the class back
/// from it, so each code stands for one class; the names on one line are the names the files use
/// for that code. The other values are the roles the screen builders give items (Kind); -1 is no
/// role.
/// </summary>
public enum ElementKind
{
    First = 0, DialogButton = 0, Bubble_Effect = 0,                 // ImagePreview
    Upload = 1, TextLabel = 1, t4 = 1,                              // ImageSlot
    Survey = 2, Button = 2, t1 = 2, Text = 2,                       // TextEditorPanel
    StickerBooth = 3, List = 3, tvg = 3,                            // TextPanel
    SoSoCard = 4, Label = 4, tvgt = 4, Clock = 4,                   // ClockWidget
    Photo = 5, TextItem = 5, tg1 = 5,                               // FileItem
    Photos = 6, Image = 6, tgp1 = 6, Countdown = 6,                 // LockedItem
    Picture = 7, Panel = 7, tv1 = 7, ImageView = 7,                 // ImageViewer
    Queue = 8, Spacer = 8, c4 = 8,                                  // ButtonItem
    Template = 9, Bar = 9, Keyboard = 9,                            // OnScreenKeyboard
    Touch = 10, NumberField = 10,                                   // EditorItem
    KioskPhoto = 11, Slider = 11,                                   // SliderItem
    KioskVideo = 12, CheckBox = 12,                                 // ScaleItem
    SwipingNapkin = 13, tgp4 = 13,                                  // VideoItem
    SignatureScreen = 14, tvga = 14, Audio = 14,                    // AudioItem
    Postcard = 15,                                                  // MediaElementPlayer
    Video = 16, Orbit = 16,                                         // OrbitAnimator
    WaitingScreen = 17, Line = 17, MoviePlayer = 17,                // ThumbnailGenerator
    WhileYouWaitScreen = 18, Arrow = 18, Banner = 18,               // BannerItem
    PrintScreen = 19, Group = 19, Grayscale = 19,                   // ThumbnailCacheBuilder
    PrintScreenA = 20, Connector = 20,                              // TextBlock2
    ShowChromakeyInformation = 21,
    Click2CallHelpPage = 22,
    Photo_Background = 99, s = 99,                                  // DesignSurface (the page)

    None = -1,
    Balloon = 100, Balloon_Text, Canvas, Caption, Changer_Warter_Mark, Choice_Multi_Text, Choice_Single_Text,
    Clip_Image, CommentInput, ConfirmText, Connect_Password, Decoration, Decoration_Number, Default,
    E_Mail_Address, Effect_Image, EmailField, EmailInput, EmailLabel, ExitCategoryButton, Frame, FramePicker,
    Frame_Button, Game_Banner, Game_Button, Generic, Go_Change_Background, Guide_Image, IdField, Intro_Image,
    KaraokeIcon, KaraokeText, KeyboardPanel, Keyboard_1_Button, Keyboard_Button, Keyboard_Button_1,
    Lasy_Eye_Check_Box, Lasy_Eye_Check_Box_Plus, Lasy_Eye_Grid, Lasy_Eye_Number, MenuIcon, MenuText,
    MessageIcon, MessageInput, MessageText, Mini_Game_Share_Button, Multy_Line_Text, MusicSelector, Music_List,
    NameField, NameInput, NameLabel, Notes, One_Line_Text, One_Line_Timer_Text, PhoneInput, PhoneLabel,
    PhotoDisplay, PhotoIcon, PhotoText, Photoworks_Size_Adjustment, Picture_Size_Adjustment, Placed_Picture,
    PreviewInput, PrintPreview, PrintText, Print_Layout, Print_Number_Button, QuestionIcon, QuestionText,
    ReviewCategoryButton, ReviewItem, ReviewText, RichText, ScrollingRichText, Select_All, Share_URL,
    StartItem, Static_Gift_Image, StickerPicker, UploadCategoryButton, VideoIcon, VideoPlayback, VideoText, Viewer_Text
}

/// <summary>
/// A screen's kind (Normal, Interactive, Timed: AddMenuEntry) and what a thumbnail panel sends
/// its picked entry to (Preview to the player, Phototarget to the current photo, Phototargeta to
/// the karaoke title, Phototargetb to the print copy).
/// </summary>
public enum ItemKind
{
    Normal, Interactive, Timed, Preview, Phototarget, Phototargeta, Phototargetb, StartItem
}

/// <summary>
/// Small page settings that the files all name Alignment: how the background image is placed
/// (None to Tile), what the page shows (Image, Video_Media), how a reset goes back (Reset,
/// Deep_Reset, Deep_Return) and the capture file format (DSC, GIF, MOV).
/// </summary>
public enum Alignment
{
    None, Center, Stretch, Tile, Image, Video_Media, Reset, Deep_Reset, Deep_Return, DSC, GIF, MOV
}

/// <summary>
/// What a page does when its time runs out or its countdown ends.
/// </summary>
public enum ToolState
{
    Active, Completed, Thumbnail
}

/// <summary>
/// How a GIF frame is cleared before the next one (the value of its disposal metadata).
/// </summary>
public enum DisposalMethod
{
    None = 0,
    RestoreBackground = 2
}
