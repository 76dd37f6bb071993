using System.Collections.Generic;
using System.Windows.Media;

// The shared values that the rest of the program reads and writes through AppConfig (and
// its alias AppSettings). Each starts at its type's default unless a line below gives a value.
public static partial class AppConfig
{
	// Screen building (BuildScreen and the screen builders in AppConfig.cs)
	public static bool FrameStyle, IsBuilding, MirrorDisplay, PortraitPreview, SettingsChanged, StretchDisplay,
		SuppressRefresh, UseCustomBackground;
	public static int GridColumns, GridRows, HalfHeight, HalfWidth, LayoutMode, PhotoHeight, PhotoWidth,
		SavedScreenHeight, SavedScreenWidth;
	public static double GridHeight, GridLeft, GridTop, GridWidth, LayoutHeight, LayoutWidth, LayoutX, LayoutY;
	public static string BackgroundName, ErrorText, InfoText, WarningIcon;
	// The designer's new button takes the first build's caption (AppConfig.cs:42) also when the run builds nothing.
	public static string DefaultCaption = StringTable.Get(-2080722975);
	public static System.Windows.Size TextSize;
	// The screens are built for the monitor that the kiosk opens on first (MoveToScreen(1) sets the
	// same size again), at scale 1, with the sizes of BuildScreen's own example (ButtonSize 100).
	public static int ScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
	public static int ScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
	public static int ScaleFactor = 1;
	// The recording screens' counters start at the recording length (AppConfig.cs:608, 855), which
	// ApplyStepRules sets again to bhv on the video screen (MainWindow.StepRules.cs:596); the 3-2-1 has its own 3.
	public static int CountdownSeconds { get => bhv; set => bhv = value; }
	// The photo's countdown screen takes the shot after the builder's 3-2-1 (AppConfig.cs:570), within
	// the screen's own time (UpdateCursorsAndTimers); InitializeTimers starts CountdownDelay from it.
	public static double DefaultCountdownDelay = 3;
	public static int PreviewWidth = 800, PreviewHeight = 600;
	public static double ButtonSize = 100, ButtonSpacing = 20, PreviewLeft = 40, PreviewTop = 120, TextLeft = 40,
		CenteredTextLeft = 40, TitleTop = 40, TitleFontSize = 48;
	public static string StartScreenName = string.Empty;
	// The message screens take no background picture unless one is set.
	public static string MessageBackground = string.Empty;
	// The builder's input fields take a font family as its other texts take DefaultFont, the font
	// that BuildScreen sets first (ApplyFont) and AddImageItem gives the counters.
	public static string InputStyle { get => DefaultFont; set => DefaultFont = value; }
	// The designer's new items are made as the builder makes its own: a button takes the default
	// caption that BuildScreen sets and nothing reads (AppConfig.cs:42), a banner the input fields'
	// font (AddNumberField, the same call as AddInput's), a media view no file of its own.
	public static string DefaultButtonText { get => DefaultCaption; set => DefaultCaption = value; }
	public static string BannerText { get => DefaultFont; set => DefaultFont = value; }
	public static string DefaultText = string.Empty;
	// A new camera panel stands upright when the camera's frame is turned (CaptureSession.cs:427).
	public static int Orientation { get => CameraRotation; set => CameraRotation = value; }
	// BuildScreen's terms text is item -99, which TextEditorPanel fills from bgn when that file
	// exists and from DefaultTermsFile otherwise (TextEditorPanel.cs:244-256).
	public static string CustomTermsFile { get => bgn; set => bgn = value; }
	// No custom terms file until the options pick one (OptionsForm.Handlers.cs:921).
	public static string bgn = string.Empty;
	// The settings form shows the terms file when it exists (CaptureSettingsForm.cs:421), as item -99 reads bgn first.
	public static string TermsFilePath { get => bgn; set => bgn = value; }
	// The screens of the four design lists, in RebuildMenuItems' order (MainWindow.xaml.cs:377).
	public static string[] DefaultItemsA = {
		StringTable.Get(-2080723021), StringTable.Get(-2080723009), StringTable.Get(-2080723027),
		StringTable.Get(-2080723072), StringTable.Get(-2080723343), StringTable.Get(-2080723352),
		StringTable.Get(-2080723391), StringTable.Get(-2080723402), StringTable.Get(-2080723413),
		StringTable.Get(-2080723429), StringTable.Get(-2080723445), StringTable.Get(-2080723225),
		StringTable.Get(-2080723238), StringTable.Get(-2080723249), StringTable.Get(-2080723296),
		StringTable.Get(-2080723308), StringTable.Get(-2080723206), StringTable.Get(-2080723321),
		StringTable.Get(-2080724658), StringTable.Get(-2080724616), StringTable.Get(-2080724631),
		StringTable.Get(-2080724644), StringTable.Get(-2080724490), StringTable.Get(-2080724502),
		StringTable.Get(-2080724514), StringTable.Get(-2080724733), StringTable.Get(-2080724556),
		StringTable.Get(-2080724568), StringTable.Get(-2080724720), StringTable.Get(-2080724703),
		StringTable.Get(-2080724585), StringTable.Get(-2080724885), StringTable.Get(-2080724906),
		StringTable.Get(-2080724866), StringTable.Get(-2080724926) };
	public static string[] DefaultItemsB = { StringTable.Get(-2080724943), StringTable.Get(-2080724929),
		StringTable.Get(-2080724969), StringTable.Get(-2080724977) };
	public static string[] DefaultItemsC = { StringTable.Get(-2080724761), StringTable.Get(-2080724779),
		StringTable.Get(-2080724785), StringTable.Get(-2080724823) };
	public static string[] DefaultItemsD = { StringTable.Get(-2080724861), StringTable.Get(-2080724111),
		StringTable.Get(-2080724117), StringTable.Get(-2080724155) };
	// BuildScreen refills four lists from their defaults in order; the designer's four lists are
	// built from these names (RebuildMenuItems) and written back to them (SyncListsToSettings).
	public static List<string> ItemsA { get => LeftEntries; set => LeftEntries = value; }
	public static List<string> ItemsB { get => RightEntries; set => RightEntries = value; }
	public static List<string> ItemsC { get => QueueEntries; set => QueueEntries = value; }
	public static List<string> ItemsD { get => HistoryEntries; set => HistoryEntries = value; }

	// Start-up, folders, settings file and licence (AppConfig.Folders.cs, AppConfig.LoadSettings.cs, AppConfig.Values.cs, Program, ProcessGuard)
	// NameRequired, IdRequired, ValidateEmail: the form screen's name, id and e-mail checks.
	public static bool LoadingFormShown, auto, auto_resize_image_part, auto_store_image_part, avd, awv, ayk, NameRequired, IdRequired,
		ValidateEmail, bds, bdt, bea, bee, bfg, bgd, bgf, bgm, BrightnessEnabled, ContrastEnabled, HueEnabled, SaturationEnabled, ExposureEnabled, WhiteBalanceEnabled, GainEnabled, bhx, big, bii, ActivityDEnabled, ActivityEEnabled,
		bil, RecordingFolderOnDefaultRoot, bkk, bkl, bll, bls, blt, Flag1, Flag2, Flag3, Flag4, Flag5, Flag6, Flag7, Flag8, Flag9, Flag10,
		Flag11, Flag12, Flag13, Flag14, Flag15, Flag16, Flag17, Flag18, Flag19, Flag20, Flag21, Flag22, Flag23,
		Flag24, Flag25, Flag26, Flag27, Flag28, Flag29, Flag30, Flag31, Flag32, Flag33, Flag34, Flag35, Flag36,
		Flag37, Flag38, Flag39, Flag40, Flag41, Flag42, Flag43, Flag44, Flag45, Flag46, Flag47, Flag48,
		Flag51, Flag52, Flag53, Flag54, Flag55, Flag56, Flag57, Flag58, Flag59, Flag60, Flag61, Flag62,
		Flag63, Flag64, Flag65, Flag66, IsAlternateLicense;
	public static int ImageWidth, ImageHeight, auk, axs, ayt, bbr, bbs, bdy, beb, bed, bfi, bfj, BrightnessValue, ContrastValue, HueValue, SaturationValue, ExposureValue, WhiteBalanceValue,
		GainValue, bhq, blo, blp, blq, blr, currentTheme, LicenseBonus, LicenseLevel, ModeIndex, Value1,
		Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9, Value10, Value11, Value12, Value13,
		Value14, Value15, Value16, Value17, Value18, Value19, Value20, Value21, Value22, Value23, Value24, Value25,
		Value26, Value27, Value28, Value29, Value30, Value31, Value32, Value33, Value34, Value35, Value36, Value37,
		Value38, Value39, Value40, Value41, Value42, Value43, Value44, Value48, Value49,
		Value50;
	public static float DpiScale;
	public static double arm, arn, ImageResolution, Number1, Number2, Number3, Number4;
	// TempFolder: where capture files are built and then moved away. ExtractFolder: the chosen
	// language's content folder, made just before its archive is unpacked into it.
	public static string ass, ast, asu, asw, asx, ata, atb, avw, awp, ProgramName, TempFolder, aws, awt, awu, azn, azp, azq, StoredImageFile1,
		StoredImageFile2, azu, PrimaryReferenceFile, SecondaryReferenceFile, ReferenceSizeFile, azy, azz, bab, bac, bad, ExtractFolder, baf, LastImageFolder, bal, bam, ban, bao, bap, baq, bar, ContentFolder,
		bat, ScreensFolder, bax, bay, baz, DefaultRecordingFolder, bbb, PhotoImagePath, bci, bcj, UserDocumentsFolder, DefaultEventFile, bie, bkx, bmg, ConfigDirectory,
		LicenseFilePath, ModeLabel, Text1, Text2, Text3, Text4, Text5,
		Text6, Text7, Text8, Text9, Text10, Text11, Text12, Text13, Text14, Text15, Text16, Text17, Text18,
		Text19, Text20;
	public static Color ThemeAltColor, ThemeColor;
	public static List<AppConfig.ChoiceItem> Booths;
	public static List<string> Steps = new List<string>();
	public static System.DateTime ReferenceDate;
	public static System.Drawing.Bitmap bbq;
	public static string[] ContentFileNames;
	public static List<ActionCode> ActionCodes = new List<ActionCode>();
	public static List<string> ActionLabels = new List<string>();
	public static List<string> avb = new List<string>();
	public static string[] ShortcutScreens = new string[10];
	public static string[] azi = new string[10];
	public static List<string> bck = new List<string>();
	public static int[] MultiChoiceValues = new int[10];
	public static List<string> PriceEntries = new List<string>();
	public static Dictionary<string, string> Values = new Dictionary<string, string>();

	// Kiosk window (App.Controls.MainWindow and its panels)
	public static bool ActivityAFilterEnabled, ActivityAPropsEnabled,
		ActivityBFilterEnabled, ActivityBPropsEnabled,
		ActivityCReviewSkipped,
		AdvancedToolsEnabled,
		AskName, AutoStart, AskUserName, AskUserId, AskEmail, bbf, beq, ber, bes, bfn, bgj,
		ActivityBSpeedEnabled, bgo, BackgroundChangeAllowed, ActivityBTrimEnabled, bih, bim, bkm, bkn, TemplateAfterSticker, BlankBackground, ReviewAutoRepeatD, ReviewAutoRepeatE, CamerasEnabled, ChargeEnabled,
		ClearOnReset, ConfirmCancel, ConvertEnabled,
		ExitRequested, ExtraPageEnabled, ExtrasEnabled,
		IncludeVideo, IsAddingItem, IsBatchMode, IsBusy, IsEditing,
		IsLoadingPage, IsLocked, IsRebuilding, IsRunning, IsSavingLayout, IsTextInputFocused, KaraokeAudio,
		KaraokeOnly, KeepId, KeepItemsOnCapture, KeepName, LinkOnly, ListsChanged, LockEnabled,
		ModeAEnabled, ModeBEnabled, ModeCEnabled, ModeDEnabled, PagesDirty, PreviewMode, PreviewTransitions,
		PrimaryFlag, QuestionRecording, QuickLoadMode, RandomPhotos, RandomVideos,
		ReviewFirstPhoto, SaveDirectly, SaveLayoutCopies, ScanToolEnabled, SecondaryFlag,
		ShowAlert, ShowGuides, ShowItemsOnCountdown, ShowModeSelection,
		ShowStatusBadge, SkipKaraokeCapture, TertiaryFlag, UseFixedSize, UseMediaTimeout1,
		UseMediaTimeout2, UseMediaTimeout3, UseMediaTimeout4, UseMediaTimeout5, UseMediaTimeout6, UsePreCapture,
		UseShadow, VideoAnswer;
	// RetakeCount: the review screens' retakes, zeroed with the shots by ResetState. PrintQuality: the
	// print screen's dpi, 1 = 150 and 2 = 300.
	public static int   AnswerCount, avj, avk, avl, avm, RetakeCount, axf, StepDepth, PrintQuality, ayz,
		MenuScreenItemCount, AfterPrintItemCount, BaseKindCount, bdz, bec, ben, beo, bep, bfu, bfv, bfw, bgi, VideoConversionMode, IdleSeconds, MaxPhotoMails, MaxMessageMails, MaxVideoMails, MaxPhotoPrints,
		ReviewRepeatCountA, ReviewRepeatCountB, ReviewRepeatCountC, ReviewRepeatCountD, ReviewRepeatCountE, CaptureIndex, CaptureSource, ChargeAmount, CurrentPage, DefaultCategory, DefaultStyle, ElapsedMinutes,
		EmailMode, ExitAction, FaceTriggerCount, FrameMode, ImageFormatIndex,
		InactivityThreshold, LanguageIndex, LoopCounter,
		PhotoSongMode, PhotoVideoMode, PlayCounter,
		PrintCount, ProgressFrames, QuestionPrintCount, RotationMode, SessionPhotos, ShutdownDay, ShutdownHour, ShutdownMinute, ShutdownMinutes, ShutdownMode,
		ShutdownMonth, ShutdownYear, TotalPhotos, UniqueFrameMode,
		VersionIndex, VideoSongMode, VideoVideoMode;
	public static double ConvertFrameRate, CountdownDelay, DefaultScale;
	public static string asv, AudioFile, VideoPath, PrintFilePath, UserName, UserId, UserEmail, QuestionTemplateFile, AnswerFile, aya,
		BackgroundsFolder, BackgroundSpec, bfl, ButtonImagePath, ButtonOverlay, CurrentEventFile,
		CurrentPhoto, DefaultFont, DefaultImagePath,
		LanguageSuffix,
		LastMusicFolder, LastPhotoPath, LastRecordingPath,
		MusicFilter, OutputFile, PrintFile,
		RecordingPath, ReviewTitle, SecondaryPhoto, SessionFile,
		SessionName, SessionNumber, ShareLink, SnapshotPath, StoredImage1, StoredImage2, StoredImage3,
		UploadTitle, VersionName, VideoFile;
	public static ActionCode CurrentAction, MediaType;
	public static AlertForm AlertWindow;
	public static App.Controls.ColorPickerPanel ColorPicker;
	// The one capture session (its state is static): ImageViewer, the wizard and the kiosk use it.
	public static CaptureSession Capture = new CaptureSession();
	public static Color BackgroundColor;
	// A page with a background picture has black behind it, as AddMenuEntry gives a blank one.
	public static Color LogoBackgroundColor = Colors.Black;
	public static DesignerItem SharedBar;
	public static List<string> ReviewOptions, UploadOptions;
	public static List<string> bbm = new List<string>();
	public static List<string> bbn = new List<string>();
	public static PreviewForm Preview;
	public static System.Windows.Controls.TextBlock StatusText;
	public static System.Windows.Point BottomPosition, DeckPosition, EditorPanelPosition, FooterPosition,
		LeftCanvasPosition;
	// The text editor panel is dragged by its title (LiveIndexUI.cs:747) and placed back
	// (MainWindow.xaml.cs:285, 918) under the other name.
	public static System.Windows.Point PopupPanelPosition { get => EditorPanelPosition; set => EditorPanelPosition = value; }
	// LoadSettings2 and SaveSettings keep six points, as MoveToScreen places the designer's six
	// panels in that order (MainWindow.xaml.cs:917-922); the loader sets .X and .Y, so each is the
	// panel's point itself.
	public static ref System.Windows.Point Position1 => ref LeftCanvasPosition;
	public static ref System.Windows.Point Position2 => ref EditorPanelPosition;
	public static ref System.Windows.Point Position3 => ref DeckPosition;
	public static ref System.Windows.Point Position4 => ref FooterPosition;
	public static ref System.Windows.Point Position5 => ref BottomPosition;
	public static ref System.Windows.Point Position6 => ref SideLayerPosition;
	public static bool[] ShortcutFlags;
	public static string[] bbv;
	public static int[] RepeatCounts = new int[10];
	// One slot per photo of a session (PhotoCount 1 to 10, picture slots 2 to 11): ResetState clears
	// ten captions (MainWindow.Session.cs:601), SaveOutput fills the slot of the shot just taken.
	public static string[] Captions = new string[10];
	public static string[] CaptionFiles = new string[10];
	public static string[] CapturedFiles = new string[10];
	public static string[] ExportFiles = new string[10];
	// The second-screen displays; each makes its window when first used.
	public static SecondScreenDisplay Display1 = new SecondScreenDisplay(1);
	public static SecondScreenDisplay Display2 = new SecondScreenDisplay(2);
	public static SecondScreenDisplay Display3 = new SecondScreenDisplay(3);

	// Options, setup wizard, activation and about
	public static bool arx, aup, azk, bcu, bcy, QueueListOptionA, QueueListOptionB, QueueListOptionC, bdc, HistoryListOptionA, HistoryListOptionB, HistoryListOptionC, OptionsEdited, bdu, ActivityBSoundEnabled, beu, bge, bgg,
		bin, bjg, RecordingFolderWarning, bju, bjv, bjw, bkg, bkh, bki, bkj, bku, ReviewAutoRepeatA, ReviewAutoRepeatB, ReviewAutoRepeatC, bmb, bmc, bmf,
		CheckForUpdatesOnStart, IsOnTheScene, ShowInstructions;
	public static int BoothIndex, ayy, bcq, bcr, bcs, bct, bdv, bma, SingleCameraIndex,
		ViewIndex, ZoomIndex;
	public static long bis;
	public static double asp, bbo, bbp, blz;
	public static string WizardPreviewFile, LastBackgroundFolder, OverlaysFolder, bid, WizardBackgroundFile, WizardPrintLayoutFile, bkc, LogoFile;
	// The setup wizard's text colour starts white, its field textColor's start value.
	public static Color WizardTextColor = Colors.White, WizardBackgroundColor;
	// The program's own version, as the about box shows it.
	public static System.Version Version = typeof(AppConfig).Assembly.GetName().Version;
	public static string[] EditionNames;
	public static char[] colon = { ':' };
	public static string FilterPath = string.Empty;
	public static string NameFilter = string.Empty;

	// Capture settings, camera, recording and photo effects
	public static bool AltAudioLevelEnabled, AlwaysOnTop, atl, AudioLevelEnabled, AudioMonitor,
		AudioRecord, AudioVolumeEnabled, RelayHasFourChannels, CalibrationHidden,
		ConfigAutoLoad, ConfigAutoSave, ConfirmStart, CountdownFlash,
		CountdownSound, CriteriaEnabled, DebugMode, DisplayOption1, DisplayOption2,
		DisplayOption3, EffectsOnPreview, EffectsOnPrint, EffectsOnVideo,
		ExternalSourceEnabled, FaceDetectionEnabled, FilterEnabled, FlipHorizontal, FlipVertical, FullScreen,
		HideCursor, IsEnabled,
		KeepOriginal, MuteAudio, PhotoBackgroundEnabled, PhotoCroppingEnabled, PlaySounds, PreviewPaused,
		PreviewResumeAllowed, RightToLeft, SaveOption1, SaveOption2, SaveOption3, SaveOption4,
		SaveOption5, SaveOption6, SaveOption7, ScreensaverEnabled, SecondFilterEnabled, ShareEmail, SharePrint,
		ShareQr, ShareSms, ShareSocial, ShowFlash, ShowPreview, ShutDownWhenFinished, SlideshowEnabled,
		SlideshowShuffle, SoundEnabled, StartDelayEnabled, TranslationEnabled, UploadOption1, UploadOption2,
		UploadOption3, UseAlternateSource, UseCustomShareText, UseExternalCamera, UseSecondaryDisplay, UseWorkingFolder, VideoBackgroundEnabled, VideoCroppingEnabled,
		WatermarkEnabled;
	public static int AltAudioLevel, AsfBitRate, AsfProfileIndex, asr, atk, AudioGain, AudioLevel,
		AudioVolume, bfx, bgz, CameraRotation, CaptureMode, CompressionIndex,
		CountdownStyle, CountdownType,
		FilterMax, FilterMin, PhotoSourceHeight, PhotoSourceWidth,
		PrimaryDimPercent, PrimaryGapFill, PrimaryRunLength, PrimaryThreshold, QualityMode,
		RecordingMethodIndex, RecordingMode, ScreenMode, ScreensaverDelay,
		ScreensaverDuration, ScreensaverMode, ScreensaverSource, SecondaryDimPercent, SecondaryGapFill,
		SecondaryRunLength, SecondaryThreshold, SecondFilterMax, SecondFilterMin, SlideshowFade, SlideshowInterval,
		SlideshowSpeed, SlideshowVolume, StartDelay, StartupScreen, StripLayout, Transition, TransitionDelay,
		TransitionDuration, VideoSourceHeight, VideoSourceWidth, WatermarkSize;
	public static double FrameRate, Opacity, PreviewFrameRate;
	public static string AltAudioDeviceName, asq, atp, AudioCompressor,
		AudioDeviceName, AudioFormat, ayd, CacheFolder,
		CountdownText, CriteriaText, CurrentLanguage, CurrentScreenFile, DefaultFolder, EventName,
		EventTitle, ExternalSourcePath, NoCameraImagePath, OutputFormat,
		SecondAudioFormat, ShareAccount, ShareText, VideoCompressor,
		VideoDeviceName, VideoSubtype;
	public static List<string> Records = new List<string>();
	public static System.Drawing.Image OverlayImage, ScreenImage;

	// Items, dialogs and other windows
	public static bool aym, bbe, bbg, bbi, bbk, bbt, RightListOptionA, RightListOptionB, RightListOptionC, bkq, InvisibleButtons, CanUse_Grabber, HoldPlayback,
		IgnoreUpdate, IsConfigInvalid, IsErrorWindowVisible, IsPaused, IsShuttingDown, IsTextInputActive,
		KeySoundEnabled, ModDoingEvent, NoExternalAudio, PrintFrame, slide_DefaultAudioSameAsSlide, SuspendLoading,
		UseBackgroundThreads, UseCustomMediaFolder, UseModernLayout;
	public static int PhotoCount;
	public static double awg, awh, SecondsPerImage;
	public static string asy, ImageFilePattern, DefaultTermsFile, bak, CurrDir, CustomMediaFolder,
		EmptyText, EventFilePath, FontName, ImageLibraryFolder, imgFile, imgName, imgPath,
		PlaceholderImagePath, ReportFolder, SoundFolder, SoundPath,
		SoundsFolder;
	// No default sound is named in the code: a clip or sound with no file of its own stays empty,
	// which FileItem.LoadSource takes as no source (s != string.Empty) and LoadSounds as no file.
	public static string DefaultAudioFile = string.Empty, DefaultSoundPath = string.Empty;
	public static App.Controls.MainWindow MainWindow;
	public static System.Windows.Point SideLayerPosition;
	// The print frames whose previews the filter panel (ThumbnailCacheBuilder) draws: nothing fills
	// the list, so it starts empty and the panel draws without previews.
	public static string[] PrnFrmName = new string[0];

	// Names that other files use for a value declared above.
	public static bool DesignMode { get => IsEditing; set => IsEditing = value; }
	public static bool ShowStartPage { get => ModeAEnabled; set => ModeAEnabled = value; }
	public static bool ShowSecondPage { get => ModeBEnabled; set => ModeBEnabled = value; }
	public static bool ShowThirdPage { get => ModeCEnabled; set => ModeCEnabled = value; }
	public static string LicenceFilePath { get => LicenseFilePath; set => LicenseFilePath = value; }
	public static bool IsAlternateLicence { get => IsAlternateLicense; set => IsAlternateLicense = value; }
	public static System.Windows.Point FooterCanvasPosition { get => FooterPosition; set => FooterPosition = value; }
	public static System.Windows.Point BottomCanvasPosition { get => BottomPosition; set => BottomPosition = value; }
	public static App.Controls.MainWindow Main { get => MainWindow; set => MainWindow = value; }
	public static CaptureSession Session { get => Capture; set => Capture = value; }

	// Values that nothing else sets: the separator the item state writers use ("ShowSeconds=",
	// ClockWidget.cs:54), with the full-width colon of the corner buttons' lines ("QrZone：",
	// AppConfig.Values.cs:753), and empty lists and players in place of null, which their readers
	// would throw on.
	public static char[] KeyValueSeparator = { '=', '：' };
	// The kiosk opens on the first monitor (screen numbers start at 1), closes by the corner taps
	// (no key sequence is set) and starts with an empty session record.
	public static int ScreenNumber = 1;
	public static bool CornerExitEnabled = true;
	public static string KeySequence = string.Empty;
	public static string SessionData = string.Empty;
	// The JPEG pictures of the pages (SaveBitmap) are written at full quality, as the program's
	// other JPEGs (RotateImage, the setup wizard's previews).
	public static int JpegQuality = 100;
	// The program's field separator: the records that RegisterFile writes with Separator are split
	// at '\u00FF' (CaptureSettingsForm.cs:598), as the stored choices are (AppConfig.LoadSettings.cs:947); the
	// steps (StepFieldSeparator), tags and price lines (FieldSeparator) are written and split by the program too.
	public static string StepFieldSeparator = "\u00FF";
	public static string FieldSeparator = "\u00FF";
	public static string Separator = "\u00FF";
	// The fonts the setup wizard offers: those installed.
	public static List<string> ayn = new List<string>(System.Array.ConvertAll(System.Drawing.FontFamily.Families, f => f.Name));
	// The wizard's font starts as the one its previews draw in for an unknown name (new Font's fallback).
	public static string WizardFontName = System.Drawing.FontFamily.GenericSansSerif.Name;
	// The wizard's font choice writes bkd and WizardFontName together (SetupWizard.cs:1009-1010); the picture
	// picker's badges read bkd (ImagePickerDialog.cs:170).
	public static string bkd { get => WizardFontName; set => WizardFontName = value; }
	public static List<string> HistoryEntries = new List<string>();
	public static List<string> LeftEntries = new List<string>();
	public static List<string> QueueEntries = new List<string>();
	public static List<string> RightEntries = new List<string>();
	public static List<string> PhotoPlaceholders = new List<string>();
	public static List<string> Printers = new List<string>();
	public static List<string> VideoPlaceholders = new List<string>();
	// The groups a look is copied in (ApplyCategoryProperties), by the keys the items write
	// (BaseItem.DescribeState, DescribeText, DesignSurface.DescribeState): the page's own look,
	// place and size, style, the optional keys behind the design check boxes (the keyboard's font
	// and key size, OnScreenKeyboard.ApplySetting, each behind its own box; the sound behind the
	// third), and what stays each item's own; the rest of the keys is group 4.
	public static string[] GeneralKeys = { "BackgroundMode", "BackgroundSpec", "BackgroundAlignment", "BackgroundColor",
		"BackgroundImage", "BackgroundStyle", "ShowText", "ShowMainText", "ShowMainTextColoured", "TransitionType",
		"FadeCurrent", "FadeNext", "TransitionSeconds", "NextFactor", "CurrentFactor" };
	public static string[] LayoutKeys = { "Left", "Top", "Width", "Height", "Scale", "Rotation", "Tilt", "FlipH", "FlipV" };
	public static string[] StyleKeys = { "ShowBorder", "BorderThickness", "BorderColor", "BorderStyle", "CornerRadius",
		"Padding", "Filled", "BackgroundColor", "BackgroundStyle", "ShowShadow", "ShadowColor", "ShadowDepth",
		"ShadowAngle", "Opacity", "HighlightColor", "GlowColor", "FontFamily", "FontSize", "Bold", "Italic",
		"LineSpacing", "Alignment", "ColorMode", "Foreground", "Outline", "GradientType", "GradientAngle" };
	public static string[] OptionalKeys = { StringTable.Get(-2080720880), StringTable.Get(-2080720865), "SoundPath",
		"Volume", "FadeIn", "FadeOut" };
	public static string[] ExcludedKeys = { "Kind", "Action", "ActionText", "ActionTarget", "Source", "SourceType",
		"TextKey", "Tag", "ZOrder", "Locked", "State", "Remaining", "Entries", "Url", "ItemType", "TriggerCode",
		"Header", "ItemKind", "LastPage", "BackgroundImage" };
	public static MediaPlayer MusicPlayer = new MediaPlayer();
	public static MediaPlayer SoundPlayer = new MediaPlayer();
	public static MediaPlayer VideoPlayer = new MediaPlayer();
	public static List<Language> Languages = new List<Language>();
	public static List<Translation> Translations = new List<Translation>();
	public static List<TextOverride> TextOverrides = new List<TextOverride>();
	public static List<TextResource> TextResources = new List<TextResource>();
	public static int PreviewModeIndex;
	// The page is drawn at zoom 1 until the operator zooms (OnZoomWheel, OnZoomChanged), and the
	// design handles keep their size at a handle and interface scale of 1.
	public static double ZoomLevel = 1.0, HandleScale = 1.0, UiScale = 1.0;
	// CheckTempFolder asks at each start whether the pages left in bac are kept, rather than
	// emptying the folder unasked.
	public static bool asa = true;

	// One value under two names: the second name is only read (or only written) where the first is
	// set (or read) in the same job; the evidence is given beside each.
	// Same page files: name + Get(-2080720587) holds the index, name + Get(-2080720605) + index the
	// page (ProjectorWindow.cs:147 reads them under bac).
	public static string DataFolder { get => bac; set => bac = value; }
	public static string PagesFolder { get => bac; set => bac = value; }
	// bbb is azq + Get(-2080734161); LoadSettings2 copies that same file name into SettingsFolder.
	public static string SettingsFilePath { get => bbb; set => bbb = value; }
	public static string SettingsFolder { get => azq; set => azq = value; }
	// The folder of the running program (InitializePaths); SelectedLanguage.ini and the About
	// dialog's files sit there.
	public static string ExecutablePath { get => aws; set => aws = value; }
	public static string AppFolder { get => aws; set => aws = value; }
	// The program's own files sit beside it, as its art does (aws + a hidden name: NoticeForm.cs:32,
	// ImageViewer.cs:59): the language folders and archives (LoadTranslations reads the saved
	// language from ExecutablePath just before), the bundled Printer folder and the rotate cursor.
	public static string FilesPath { get => aws; set => aws = value; }
	public static string MultiLang { get => aws; set => aws = value; }
	public static string CursorFolder { get => aws; set => aws = value; }
	// So do the kiosk screens' icons, the countdown's background, the progress frames and the
	// cancel screen's picture (AppConfig.cs:710, 1269, MainWindow.cs:1004, MainWindow.Editing.cs:538).
	public static string IconFolder { get => aws; set => aws = value; }
	public static string ResourceFolder { get => aws; set => aws = value; }
	public static string MediaFolder { get => aws; set => aws = value; }
	// The shared data folder that the installer fills: InitializePaths reads the project path from
	// it too, and LoadSettings2 copies its settings when the user has none yet.
	public static string InstallSettingsFolder { get => azp; set => azp = value; }
	// Zoom is set as ZoomFactor (OnZoomChanged) and read as ZoomLevel (ApplyZoom); the handles
	// grow as the display is zoomed out (MainWindow.Editing.cs:336), so DisplayScale is the same zoom.
	public static double ZoomFactor { get => ZoomLevel; set => ZoomLevel = value; }
	public static double DisplayScale { get => ZoomLevel; set => ZoomLevel = value; }
	// The gallery export copies the viewer and its picture from the program's files (as
	// ProcessGuard.cs:32 starts its helper program and ImageViewer.cs:59 reads its picture from aws).
	public static string ProgramDataFolder { get => aws; set => aws = value; }
	// Files named Get(-2080719184) + n are copied there and DeleteTempFiles clears them from bab.
	public static string WorkFolder { get => bab; set => bab = value; }
	// The same photo: copied to the display file altFallbackName (MainWindow.cs:579, MainWindow.States.cs:1091).
	public static string PhotoFile { get => LastPhotoPath; set => LastPhotoPath = value; }
	// The step list: MainWindow.States.cs:489-521 and MainWindow.Component.cs:115-136 do the same steps;
	// LoadStep and BuildArgumentString work on Steps, axf and bbv.
	public static int StepIndex { get => axf; set => axf = value; }
	// The session's step, as SessionInfo is its fields: ResetState starts each session at step 0
	// (MainWindow.Session.cs:593), which nothing else does and nothing reads under this name.
	public static int SessionIndex { get => axf; set => axf = value; }
	public static string[] SessionInfo { get => bbv; set => bbv = value; }
	public static string[] MediaSettings { get => bbv; set => bbv = value; }
	public static string[] Arguments { get => bbv; set => bbv = value; }
	// Same tests with the same pages: GetStatusText (MainWindow.Component.cs) and GetInitialState and
	// GetPhotoNextState (MainWindow.States.cs).
	public static bool ShowEndCredit { get => bgo; set => bgo = value; }
	public static int PhotoModeOption { get => bdz; set => bdz = value; }
	public static int PhotoQualityOption { get => bec; set => bec = value; }
	// The activities (HasSessionSteps, ResolveMediaType) by the capture screens GetInitialState opens for each.
	public static bool ActivityAEnabled { get => big; set => big = value; }
	public static bool ActivityBEnabled { get => bii; set => bii = value; }
	public static bool ActivityCEnabled { get => bil; set => bil = value; }
	// The capture session picks the preview size by the activities on, video and karaoke before
	// photo (CaptureSession.cs:364-391), as the design lists do by ActivityA/C and ActivityB.
	public static bool HasVideoActions { get => big; set => big = value; }
	public static bool HasPhotoActions { get => bii; set => bii = value; }
	public static bool HasKaraokeActions { get => bil; set => bil = value; }
	// Review screens: the wizard's option per activity (bkh..bkl as big..bil); its sub-answers ReviewAutoRepeatA..ReviewAutoRepeatE are read there.
	public static bool ActivityAReviewEnabled { get => bkh; set => bkh = value; }
	public static bool VideoEffectEnabled { get => bkh; set => bkh = value; }
	public static bool ActivityBReviewEnabled { get => bki; set => bki = value; }
	public static bool PhotoEffectEnabled { get => bki; set => bki = value; }
	public static bool ActivityDReviewEnabled { get => bkj; set => bkj = value; }
	public static bool QuestionReprintEnabled { get => bkj; set => bkj = value; }
	public static bool ActivityEReviewEnabled { get => bkk; set => bkk = value; }
	public static bool AnswerReprintEnabled { get => bkk; set => bkk = value; }
	public static bool ActivityCReviewEnabled { get => bkl; set => bkl = value; }
	public static bool KaraokeEndEnabled { get => bkl; set => bkl = value; }
	// Choice 2 opens -2080723352/-2080723391: photo bdz/bec (GetStatusText); video bdy/beb, set as their pair.
	public static int ActivityBSourceMode { get => bdz; set => bdz = value; }
	public static int ActivityBLayoutMode { get => bec; set => bec = value; }
	public static int ActivityASourceMode { get => bdy; set => bdy = value; }
	public static int VideoModeOption { get => bdy; set => bdy = value; }
	public static int ActivityALayoutMode { get => beb; set => beb = value; }
	public static int VideoQualityOption { get => beb; set => beb = value; }
	// Share screens: ApplyStepRules shows each button by the same flag, limit and count as CheckPendingMail.
	public static bool ShareAEnabled { get => beq; set => beq = value; }
	public static bool VideoReprintEnabled { get => beq; set => beq = value; }
	public static bool ActivityBStreamEnabled { get => bgj; set => bgj = value; }
	public static bool PhotoReprintEnabled { get => bgj; set => bgj = value; }
	public static bool ShareBEnabled { get => ber; set => ber = value; }
	public static bool PhotoMailEnabled { get => ber; set => ber = value; }
	public static bool ShareCEnabled { get => bes; set => bes = value; }
	public static bool MessageReprintEnabled { get => bes; set => bes = value; }
	public static int VideoMailCount { get => avl; set => avl = value; }
	public static int PhotoPrintCount { get => avm; set => avm = value; }
	public static int PhotoMailCount { get => avj; set => avj = value; }
	public static int MessageMailCount { get => avk; set => avk = value; }
	// ResetState zeroes four session counters with the shots; the share counts avj..avm are the four.
	public static int Counter1 { get => avj; set => avj = value; }
	public static int Counter2 { get => avk; set => avk = value; }
	public static int Counter3 { get => avl; set => avl = value; }
	public static int Counter4 { get => avm; set => avm = value; }
	// Mail modes ben, beo, bep (send screen -2080724568); GetPhotoNextState tests bep's role as GetStatusText beo.
	public static int ShareACount { get => ben; set => ben = value; }
	public static int ShareBCount { get => beo; set => beo = value; }
	public static int ShareCCount { get => bep; set => bep = value; }
	public static int MessageMailMode { get => bep; set => bep = value; }
	// Print mode 1 goes to -2080724703 after the photo (GetStatusText bgi == 1) and after mail.
	public static int PrintMode { get => bgi; set => bgi = value; }
	public static int ActivityBCaptureMode { get => bgi; set => bgi = value; }
	// The screen -2080724733 after a print: the options' azk, loaded with its item count AfterPrintItemCount beside bgj and MaxPhotoPrints.
	public static bool ConfirmPayment { get => azk; set => azk = value; }
	public static bool ActivityBPreviewEnabled { get => azk; set => azk = value; }
	// Mode 1 ends at -2080723072: the options' 3-way axs, loaded and reset with that screen's count MenuScreenItemCount.
	public static int IdentityMode { get => axs; set => axs = value; }
	public static int Edition { get => axs; set => axs = value; }
	// Photos taken: GetStatusText takes more while CaptureIndex < PhotoCount; SaveOutput counts them in CaptureIndex.
	// The same count: a redo takes PhotoIndex one back for the retake and the photo filter saves
	// thumbnail PhotoIndex - 1 (MainWindow.States.cs:1094, 1313), as SaveOutput saves CaptureIndex
	// and then counts it; RecordHistory keeps CurrentStep - 1 as the PhotoIndex that Back puts
	// back (MainWindow.PageView.cs:144, MainWindow.States.cs:366), so the step counts the shots from 1.
	public static int PhotoIndex { get => CaptureIndex; set => CaptureIndex = value; }
	public static int CurrentStep { get => CaptureIndex + 1; set => CaptureIndex = value - 1; }
	// Mode 3 writes a report file: the send screen tests ben, beo, bep with the same three session flags.
	public static int StatusMailMode { get => ben; set => ben = value; }
	public static int ListMailMode { get => beo; set => beo = value; }
	public static int LinkMailMode { get => bep; set => bep = value; }
	// Choice 2 opens the photo's filter screen -2080723296: bed, the options' third 4-way choice with bdz and bec.
	public static int TemplateQuestionOption { get => bed; set => bed = value; }
	public static int ActivityBExtraMode { get => bed; set => bed = value; }
	// The print copies: the wizard's and the options' bis; ResetState takes the print job's copies from it.
	public static int InitialCount { get => (int)bis; set => bis = value; }
	// The picture slots' picker opens as MainWindow2's does, on ImageLibraryFolder and LastImageFolder.
	public static string ImageFolder { get => ImageLibraryFolder; set => ImageLibraryFolder = value; }
	// The animated picture (OrbitAnimator, a picture slot) is picked in the same library
	// (MainWindow.PageView.cs:765-767); the code builds no folder of its own for it.
	public static string AnimationFolder { get => ImageLibraryFolder; set => ImageLibraryFolder = value; }
	// Named working folder + BuildFileName + ImageExtension (GetStatusText), written as JPEG: extension -2080725328 (SaveImageCopy).
	public static string ImageExtension = StringTable.Get(-2080725328);
	// Modes above 3 hide the item arrows (ApplyStepRules) and take a press anywhere: the wizard's screen mode ayy.
	public static int RunMode { get => ayy; set => ayy = value; }
	// The closing screen -2080724585, opened by bgo (ShowEndCredit, GetStatusText).
	public static bool GalleryEnabled { get => bgo; set => bgo = value; }
	// Each session starts on the attract screen that BuildScreen always builds (GetSelectedLabel takes the first).
	public static bool IntroEnabled = true;
	// Items built at size 0 get DefaultFontSize, and WPF takes no size 0; MeasureText measures them at 12.
	public static double DefaultFontSize = 12;
	// The text id offset: LiveIndexUI.cs:619 and TextEditorPanel.cs:211 on the same panel.
	public static int ResourceOffset { get => ayy; set => ayy = value; }
	// The design lists are built from these names and saved back into them (SyncListsToSettings).
	public static List<string> LeftListNames { get => LeftEntries; set => LeftEntries = value; }
	public static List<string> RightListNames { get => RightEntries; set => RightEntries = value; }
	public static List<string> QueueListNames { get => QueueEntries; set => QueueEntries = value; }
	public static List<string> HistoryListNames { get => HistoryEntries; set => HistoryEntries = value; }
	// The kind of the current session (photo, video, question, karaoke), set on the choice page.
	public static ActionCode EventType { get => MediaType; set => MediaType = value; }
	// The capture session under the kiosk window's other names (see CaptureSession's last members).
	public static CaptureSession CameraController { get => Capture; set => Capture = value; }
	public static CaptureSession BackgroundPlayer { get => Capture; set => Capture = value; }
	public static CaptureSession Player { get => Capture; set => Capture = value; }
	// The running kiosk window (PageProcessor is its page surface, which the wizard sizes to the paper); made
	// when first needed, as for the screen builder.
	public static App.Controls.MainWindow avy { get => Screens; set => MainWindow = value; }
	// The session's shot counter: SaveOutput saves thumbnail CaptureIndex and then counts the shot
	// (MainWindow.cs:587), the face overlay saves the latest thumbnail as ShotCount - 1
	// (MainWindow.Session.cs:427), and ResetState sets ShotCount to 0 for the next session.
	public static int ShotCount { get => CaptureIndex; set => CaptureIndex = value; }
	// SaveOutput clears the numbered work files from bab (DeleteTempFiles) and copies file 0 into
	// DisplayFolder (MainWindow.cs:565-568), as the face overlay copies it into WorkFolder
	// (MainWindow.Session.cs:420).
	public static string DisplayFolder { get => bab; set => bab = value; }
	// Where a capture ends (MainWindow.States.cs:350, MainWindow.Component.cs:49) the displays show the file
	// given when it began; a video playing on a page is shown on the first (FileItem.cs:296).
	public static SecondScreenDisplay TriggerA => Display1;
	public static SecondScreenDisplay TriggerB => Display2;
	public static SecondScreenDisplay TriggerC => Display3;
	public static SecondScreenDisplay DispSS => Display1;
	// The mail server and the sign-in that ReportMailer.Send uses (LoadSettings2 sets them) are the
	// ones the report file hands to the helper in mail mode 3 (MainWindow.cs:705).
	public static string MailServer { get => ReportMailer.SmtpHost; set => ReportMailer.SmtpHost = value; }
	public static string MailUser { get => ReportMailer.SenderAddress; set => ReportMailer.SenderAddress = value; }
	public static string MailPassword { get => ReportMailer.SenderPassword; set => ReportMailer.SenderPassword = value; }
	// With no camera (showLiveView, which ResetTargetImages sets while showing NoCameraImagePath)
	// the capture saves the fallback picture in place of a snapshot (MainWindow.cs:466-470).
	public static string FallbackImagePath { get => NoCameraImagePath; set => NoCameraImagePath = value; }
	// The face overlay saves the photo it drew on as ayd (FaceOverlay.ProcessImageFile), the file
	// that the kiosk copies to the output right after that call (MainWindow.cs:517, MainWindow.Session.cs:416).
	public static string ProcessedImagePath { get => ayd; set => ayd = value; }
	public static string SourceFile { get => ayd; set => ayd = value; }
	// The kiosk window, as the drawing palette reaches it (LiveIndexUI.cs:178).
	public static App.Controls.MainWindow DrawingTarget => MainWindow;
	// The browser's redirect list (Redirects.cs), refreshed by RequestHandler (WebBrowser.cs:42).
	public static Redirects WB = new Redirects();

	// The chosen camera (SetupWizard.cs:377, 428), as CaptureForm, CaptureSession and the settings
	// form select it by name.
	public static string CameraName { get => VideoDeviceName; set => VideoDeviceName = value; }
	// The colour lines are followed by two file lines, as the wizard keeps its background file and
	// its button frame after the colour (SetupWizard.cs:890-892).
	public static string Theme2FileName { get => bkc; set => bkc = value; }
	public static string Theme3FileName { get => bid; set => bid = value; }
	// The event's date and time are the one date line LoadSettings2 reads and SaveSettings writes.
	public static int EventYear { get => ReferenceDate.Year; set => ReferenceDate = ReferenceDate.AddYears(value - ReferenceDate.Year); }
	public static int EventMonth { get => ReferenceDate.Month; set => ReferenceDate = ReferenceDate.AddMonths(value - ReferenceDate.Month); }
	public static int EventDay { get => ReferenceDate.Day; set => ReferenceDate = ReferenceDate.AddDays(value - ReferenceDate.Day); }
	public static int EventHour { get => ReferenceDate.Hour; set => ReferenceDate = ReferenceDate.AddHours(value - ReferenceDate.Hour); }
	public static int EventMinute { get => ReferenceDate.Minute; set => ReferenceDate = ReferenceDate.AddMinutes(value - ReferenceDate.Minute); }

	// The settings file's fields under the names the event and capture settings form shows.
	// Licence level 99, as the form greys configEnabled, criteria and their buttons: IsEnabled,
	// ConfigDirectory, then the criteria switch and text.
	public static bool Flag73 { get => CriteriaEnabled; set => CriteriaEnabled = value; }
	public static string Text22 { get => CriteriaText; set => CriteriaText = value; }
	// Licence level 2, bool, int, int twice: the two filters the form greys under feature 2.
	public static bool Flag71 { get => FilterEnabled; set => FilterEnabled = value; }
	public static int Value51 { get => FilterMin; set => FilterMin = value; }
	public static int Value52 { get => FilterMax; set => FilterMax = value; }
	public static bool Flag72 { get => SecondFilterEnabled; set => SecondFilterEnabled = value; }
	public static int Value53 { get => SecondFilterMin; set => SecondFilterMin = value; }
	public static int Value54 { get => SecondFilterMax; set => SecondFilterMax = value; }
	// Modes 1 and 3 need licence level 1 on loading, as the form greys capture modes 1 and 3.
	public static int Value45 { get => CaptureMode; set => CaptureMode = value; }
	// Around ProcessGuard's two switches, as the form loads always-on-top, those two, full screen.
	public static bool Flag49 { get => AlwaysOnTop; set => AlwaysOnTop = value; }
	public static bool Flag50 { get => FullScreen; set => FullScreen = value; }
	// An older true line sets style 2, the second of the form's two style boxes; the countdown
	// type follows.
	public static int Value46 { get => CountdownStyle; set => CountdownStyle = value; }
	public static int Value47 { get => CountdownType; set => CountdownType = value; }
	// Licence level 1, a text and four switches: the share account (its labels hide without
	// feature 1) and the four share boxes the form greys under feature 1, loaded in that order.
	public static string Text21 { get => ShareAccount; set => ShareAccount = value; }
	public static bool Flag67 { get => SharePrint; set => SharePrint = value; }
	public static bool Flag68 { get => ShareQr; set => ShareQr = value; }
	public static bool Flag69 { get => ShareSms; set => ShareSms = value; }
	public static bool Flag70 { get => ShareEmail; set => ShareEmail = value; }
	// The video length the wizard and the options set (5 to 9999 seconds) and the kiosk reads.
	public static int RecordingSeconds { get => bhv; set => bhv = value; }

	// With no terms file the kiosk's terms item shows the file DefaultTermsFile (TextEditorPanel.cs:249-256) and the
	// settings form the terms text (CaptureSettingsForm.cs:425-428), which it writes back (Code.cs:262).
	public static string TermsText { get => System.IO.File.Exists(DefaultTermsFile) ? System.IO.File.ReadAllText(DefaultTermsFile) : string.Empty; set { if (value != TermsText) System.IO.File.WriteAllText(DefaultTermsFile, value); } }
	// The layout previews keep the picture WizardPreviewFile when LoadBackground made it from the chosen background
	// WizardBackgroundFile (SetupWizard.cs:810-813), as the text and buttons previews show it; else the colour WizardBackgroundColor.
	public static bool WizardBackgroundExists => System.IO.File.Exists(WizardBackgroundFile);

	// No settings key keeps the video length, so each start takes the wizard's default (SetupWizard.cs:211).
	public static int bhv = 20;

	/// <summary>
	/// A language the settings form offers; Code is what CurrentLanguage holds.
	/// </summary>
	public sealed class Language
	{
		public string Code;

		public override string ToString()
		{
			return Code;
		}
	}

	/// <summary>
	/// One text of the current language as the settings form lists it.
	/// </summary>
	public sealed class Translation
	{
		public string Key;
		public string Value;
		public string DefaultValue;
	}

	// The design window's check boxes are set from one name and write another (MainWindow.cs
	// ApplyControlVisibility against the handlers MainWindow.Component.cs wires to the same boxes).
	public static bool OptionC { get => LockEnabled; set => LockEnabled = value; }
	public static bool ShowHidden { get => PrimaryFlag; set => PrimaryFlag = value; }
	public static bool AutoSave { get => SecondaryFlag; set => SecondaryFlag = value; }
	public static bool ConfirmActions { get => TertiaryFlag; set => TertiaryFlag = value; }
	// The history records the event file under this name and compares it under CurrentEventFile.
	public static string CurrentEventTag { get => CurrentEventFile; set => CurrentEventFile = value; }
	// Until a settings file says otherwise, frames are 32-bit, the 4 bytes PixelMatcher starts with
	// (LoadSettings2 sets the three together).
	public static bool UseAlphaChannel = true;
	public static int BytesPerPixel = 4;
	// The grabbers take 32-bit frames exactly when the pixel size is 4 bytes (LoadSettings2).
	public static bool Use32BitFrames { get => UseAlphaChannel; set => UseAlphaChannel = value; }
	public static bool UseRgb32 { get => UseAlphaChannel; set => UseAlphaChannel = value; }
	public static bool UseRgb32Frames { get => UseAlphaChannel; set => UseAlphaChannel = value; }

	// The kiosk's three second-screen displays are in use (on the monitors connected) when the
	// settings form's second-display choice, which nothing else reads, is yes.
	public static int SecondScreenCount => UseSecondaryDisplay ? 3 : 0;
	// No edition name is shown while the licence is refused (EditionNames is not in the code;
	// below zero the about box hides the edition).
	public static int EditionIndex = -1;
	// The recording is set up from the names the capture settings form shows: it records at the
	// capture size and frame rate, a photo is a frame of the preview at the preview size
	// (TryCaptureSnapshot), and formats and codecs come from the same device lists.
	public static string VideoSizeName { get => CaptureSize; set => CaptureSize = value; }
	public static string PhotoSizeName { get => PreviewSize; set => PreviewSize = value; }
	// No size until the settings form picks one: SaveResolutionSettings then puts its default in.
	public static string CaptureSize = string.Empty, PreviewSize = string.Empty;
	public static double VideoFrameRate { get => FrameRate; set => FrameRate = value; }
	public static string VideoSubtypeName { get => VideoSubtype; set => VideoSubtype = value; }
	public static string AudioFormatName { get => AudioFormat; set => AudioFormat = value; }
	public static string AltAudioFormatName { get => SecondAudioFormat; set => SecondAudioFormat = value; }
	public static string VideoCompressorName { get => VideoCompressor; set => VideoCompressor = value; }
	public static string AudioCompressorName { get => AudioCompressor; set => AudioCompressor = value; }
	// PreviewForm.StartCapture sets up the same recording as CaptureSession.BeginCapture, step by
	// step: method, AVI compression, ASF bit rate and profile, the centred crop of the source.
	public static int RecordingFormat { get => RecordingMethodIndex; set => RecordingMethodIndex = value; }
	public static int AviCompressionMode { get => CompressionIndex; set => CompressionIndex = value; }
	public static int WmvBitRate { get => AsfBitRate; set => AsfBitRate = value; }
	public static int WmvProfileVersion { get => AsfProfileIndex; set => AsfProfileIndex = value; }
	public static bool CroppingEnabled { get => VideoCroppingEnabled; set => VideoCroppingEnabled = value; }
	public static int VideoWidth { get => VideoSourceWidth; set => VideoSourceWidth = value; }
	public static int VideoHeight { get => VideoSourceHeight; set => VideoSourceHeight = value; }
	// CaptureForm flips the calibration preview as the capture session flips the camera picture
	// (VideoProcessing_FlipHorizontal/Vertical, CaptureSession.cs:275).
	public static bool CameraFlipHorizontal { get => FlipHorizontal; set => FlipHorizontal = value; }
	public static bool CameraFlipVertical { get => FlipVertical; set => FlipVertical = value; }
	// The capture session's editor mode is the screen designer (SetDisplayMode): pages are shown
	// without their action and no capture message is shown while designing.
	public static bool EditorMode { get => IsEditing; set => IsEditing = value; }
	// A recording is named in the project folder (GetWorkingFilePath, MainWindow.Gaps.cs:450).
	public static string RecordingFolder { get => azn; set => azn = value; }
	// The calibration's screens: of the folders InitializeFolders makes in ExtractFolder (+ a translated
	// name), the one that nothing else reads and that holds no folder of its own; the picker opens
	// on it as its own root, as OptionsForm.cs:55 opens ImageLibraryFolder.
	public static string DialogOwner { get => ScreensFolder; set => ScreensFolder = value; }
	// Values that nothing sets: OpenDevice writes an empty start pattern (all channels as cleared),
	// the kiosk run locks the Windows keys (InstallHooks, MainForm.StartKiosk), and the clip player
	// uses the capture library's player for the booth's recordings.
	public static string bmi = string.Empty;
	public static bool bkr = true;
	public static bool UseGrabberPlayer = true;

	// The theme texts BuildScreen keeps on the wizard's build (reloading) are what Finish sets just
	// before it (SetupWizard.cs:889-892): the event name, prefilled with text 134 (SetupWizard.cs:1271)
	// as the title is (AppConfig.cs:39); the background picture, empty at the start as ThemeName is
	// (AppConfig.Folders.cs:473, AppConfig.cs:41); the button frame, whose default is key -2080721010 in
	// both (SetupWizard.cs:184, AppConfig.cs:43).
	public static string PlaceholderText { get => EventName; set => EventName = value; }
	public static string ThemeName { get => bkc; set => bkc = value; }
	public static string MenuImageStyle { get => bid; set => bid = value; }
	// The text colour, white in the wizard and on the first build (SetupWizard.cs:183, AppConfig.cs:40),
	// is the wizard's ThemeColor (kept in the settings), and the colour the builder's texts take.
	public static Color TextColor { get => ThemeColor; set => ThemeColor = value; }
	public static Color DefaultColor { get => TextColor; set => TextColor = value; }

	// A number answer goes to its step as the step's own next step bbv[8] does (MainWindow.States.cs:485-520, MainWindow.Component.cs:115-136):
	// the answers and their steps are the question entry's fields 5 and 6, which nothing else reads (the options
	// grid's two read-only columns between the answer kind and Skip), one answer a line; an answer with no step of
	// its own goes on in order (the key -2080720740 that both places read as the next step).
	public static string[] AnswerTexts => AnswerLines(5);
	public static string[] AnswerTargets => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(AnswerLines(6), System.Linq.Enumerable.Repeat(StringTable.Get(-2080720740), 10)));
	private static string[] AnswerLines(int field) => bbv[field].Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
	// The second-screen window that MainForm shows (ShowProjector), which the kiosk tells of each page it opens.
	public static App.Controls.ProjectorWindow Projector;
}
