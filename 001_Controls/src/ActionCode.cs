/// <summary>
/// Numeric values matter: Print_Copies_1 starts at 80 and SwitchRelays at 100, so adding members
/// before those points shifts the members that follow.
/// </summary>
public enum ActionCode
{
    Nothing, Home, Next, Back, Skip, Next_Item, Previous_Item, Video, Photo, Message, Question, Karaoke,
    OK, Cancel, Redo, Print, Restart, Exit, Yes, No, Agree, Disagree, Mail, Facebook, Video_Answer,
    Text_Answer, More, Keep, Language, Decorator, Menu_Item_1, Menu_Item_2, Menu_Item_3, Menu_Item_4, Menu_Item_5,
    Menu_Item_6, Menu_Item_7, Menu_Item_8, Menu_Item_9, Menu_Item_10, Multi_Choice_1, Multi_Choice_2, Multi_Choice_3, Multi_Choice_4, Multi_Choice_5,
    Multi_Choice_6, Multi_Choice_7, Multi_Choice_8, Multi_Choice_9, Multi_Choice_10, Print_Copies_1 = 80, Print_Copies_2, Print_Copies_3, Print_Copies_4, Print_Copies_5, Print_Copies_6,
    Print_Copies_7, Print_Copies_8, Print_Copies_9, Print_Copies_10, SwitchRelays = 100, RunProgram, RunProgramMax, RunProgramHidden, PlayEvent, ShowScreen, Previous, Minimize,
    Stop, Reprint_Photos,

    // Names of screens, not actions: MainWindow.cs compares CurrentMode with their text.
    Welcome, Preview, Settings, Encoding, Processing, UpdateCheckUrl, Loading, Countdown, Uploading,
    System_Setup, Exif_Align, Capture_Processing, Save_Processing, Camera, Thank_You,

    // Other names for values above: the window's click handling asks for "no action" as
    // Unmapped and for the ten multiple-choice answers as a Thumbnail range.
    Unmapped = Nothing, Thumbnail1MultiValueDifferenceBaseProperty = Multi_Choice_1,
    Thumbnail10MultiValueDifferenceBaseProperty = Multi_Choice_10
}
