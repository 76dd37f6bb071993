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
/// for that code. The other values are the roles the screen builders give items (Kind), which the
/// layout files keep by number too; -1 is no role.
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
    Balloon = 100, Balloon_Text, Canvas, Changer_Warter_Mark, Choice_Multi_Text, Choice_Single_Text,
    Clip_Image, ConfirmText, Connect_Password, Decoration, Decoration_Number, Default, E_Mail_Address,
    Effect_Image, ExitCategoryButton, Frame, Frame_Button, Game_Banner, Game_Button, Generic,
    Go_Change_Background, Guide_Image, Intro_Image, Keyboard_1_Button, Keyboard_Button,
    Keyboard_Button_1, Lasy_Eye_Check_Box, Lasy_Eye_Check_Box_Plus, Lasy_Eye_Grid, Lasy_Eye_Number,
    Mini_Game_Share_Button, Multy_Line_Text, MusicSelector, Music_List, One_Line_Text,
    One_Line_Timer_Text, Photoworks_Size_Adjustment, Picture_Size_Adjustment, Placed_Picture,
    PrintPreview, Print_Layout, Print_Number_Button, ReviewCategoryButton, ReviewItem, ReviewText,
    RichText, ScrollingRichText, Select_All, StartItem = Select_All + 2, Static_Gift_Image,
    UploadCategoryButton, Viewer_Text,

    // One role under the builder's name (AppConfig.BuildScreen) and the kiosk's (ApplyStepRules,
    // HandleCommand), by the order and count of the builder's calls and the readers' tests.
    // The form's and the message screen's label and box for the name, id and e-mail, hidden in
    // turn by AskUserName, AskUserId, AskEmail (bkm, bkn), checked as name, id and e-mail and filled from UserName, UserId, UserEmail:
    NameLabel = Game_Button, NameInput = One_Line_Text, NameField = One_Line_Text,
    PhoneLabel = Game_Banner, PhoneInput = One_Line_Timer_Text, IdField = One_Line_Timer_Text,
    EmailLabel = Music_List, EmailInput = Multy_Line_Text, EmailField = Multy_Line_Text,
    // The message box (answerBox, QuestionTemplateFile) and the question's answer box (AnswerFile), each its screen's one
    // many-line box:
    MessageInput = Choice_Single_Text, CommentInput = Choice_Multi_Text,
    // The chooser's five buttons (icon, text) in the builder's order video, photo, message,
    // question, karaoke, hidden in turn by big, bii, ActivityDEnabled, ActivityEEnabled, bil; the photo text takes label 61
    // or 62 by the photo count and the question text the step's question (bbv[1]); the chooser's
    // title, label 6, takes the index of the one activity on:
    VideoIcon = Print_Layout, VideoText = Print_Number_Button, PhotoIcon = Balloon, PhotoText = Picture,
    MessageIcon = Balloon_Text, MessageText = Decoration, QuestionIcon = Decoration_Number,
    QuestionText = Frame, KaraokeIcon = Default, KaraokeText = Select_All, Caption = Frame_Button,
    // The ten-entry menu's icon and text, counted against MenuScreenItemCount:
    MenuIcon = Photoworks_Size_Adjustment, MenuText = Canvas,
    // The sticker, frame and song grids, each its picker screen's page (currentPage):
    StickerPicker = Lasy_Eye_Check_Box, FramePicker = Lasy_Eye_Check_Box_Plus, KeyboardPanel = Lasy_Eye_Grid,
    // The print screen's text, label 82 (or 136 by the photo count):
    PrintText = Guide_Image,
    // The message review's box (QuestionTemplateFile), the answer review's box (AnswerFile) and its clip, hidden for a
    // video and for a text answer in turn, and the karaoke screen's clip (the song picked):
    Notes = Effect_Image, PreviewInput = Viewer_Text, PhotoDisplay = E_Mail_Address,
    VideoPlayback = Keyboard_Button_1,
    // The answer screen's camera view, its two labels and its counter, hidden for a text answer
    // (the value after Select_All stays free, so saved pages keep the roles that follow):
    Share_URL = ReviewItem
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
/// Small page settings that the files all name Alignment: what the page shows (Image,
/// Video_Media), and the page's mode, which also places its background picture, under three
/// names: the builder's (AddMenuEntry: None to Tile; a new page gets (Alignment)1), the
/// designer's (SetAlignment: Reset, Deep_Reset, Deep_Return) and the media end tests' (GetBackgroundAlignment: DSC, GIF; MOV,
/// the picture end test, is a mode no page is given, so a looping picture moves no page on).
/// The builder gives Stretch to the pages whose clip end runs the GIF test (the two clip reviews
/// and the karaoke recording), Tile to the recording pages, as SetAlignment gives a video answer's
/// recording page Deep_Return and its review Deep_Reset.
/// </summary>
public enum Alignment
{
    None, Center, Stretch, Tile, Image, Video_Media, MOV, Reset = Center, Deep_Reset = Stretch, Deep_Return = Tile, DSC = Center, GIF = Stretch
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
