/*
 * Drives a page-based capture flow whose current page is the string CurrentMode, compared against
 * ActionCode names. A set of DispatcherTimers moves it along. Each tick handler inspects the mode
 * and flags, then either reschedules itself, opens a page, or issues a Next command through
 * HandleCommand. A capture starts in OnStartTick, is polled for in OnCaptureTick when the status
 * path is active, and ends in SaveOutput. SaveOutput writes the image to its final path, copies it
 * to the display folder, shows it on the three AppConfig displays and clears timerStarted.
 * Clearing timerStarted releases OnPollTick, which waits while that flag is set. The window also
 * enables or hides toolbar controls from AppConfig feature flags and steps the left list box
 * through its enabled items.
 */
namespace App.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using ButtonItem = global::ImageViewer;

    public sealed partial class MainWindow : Window, System.Windows.Markup.IComponentConnector
    {
        public List<string> Entries = new List<string>();
        /// <summary>
        /// Both paths are rebuilt by SaveOutput on every capture, in AppConfig.DisplayFolder, as
        /// "display" and "display2" plus the extension of the last photo. Display3 shows backupFile
        /// and Display2 shows altFallbackName.
        /// </summary>
        private string backupFile = string.Empty;
        private string altFallbackName = string.Empty;
        private bool isMinimizedByUser;
        /// <summary>
        /// Set while a capture is in progress and cleared at the end of SaveOutput, or in
        /// OnStartTick when the snapshot fails. While it is true, OnPollTick does not advance the
        /// flow and re-arms itself every 0.1 s instead.
        /// </summary>
        private bool timerStarted;
        private bool autoAdvance;
        /// <summary>
        /// Counted up once per second by OnSecondTick while IsSpecialMode is true, and reset to
        /// zero by ResumePlayback. When deferredRequired is set and the count reaches
        /// AppConfig.IdleSeconds, actionTile is made visible.
        /// </summary>
        private int inactivityTicks;
        private DesignerItem actionTile;
        private bool deferredRequired;
        private int copyIndex;
        private bool itemClicked;
        private bool conversionDone;
        public VisualBrush fadeBrush;
        public bool ActionPending;
        private ItemPanel currentPage;
        public int Value1;
        public int Value2;
        public int Value3;
        public int Value4;
        public int Value5;
        public int Value6;
        public int Value7;
        public int Value8;
        private int pendingReturnCode;
        /// <summary>
        /// Consumed by OnPollTick: when the page end is reached in Exif_Align mode, CurrentMode is
        /// set back to this value instead of the end action running.
        /// </summary>
        private string pendingReturnState;
        private string baseName = string.Empty;
        private int previousIndex;
        private int lastIndex;
        private bool isProgressRunning;
        /// <summary>
        /// When true, OnRenameTick searches for the recorded file on each 1 s tick and gives up
        /// after progressTarget ticks. Only then does it call ResetSession.
        /// </summary>
        private bool isCountingDown;
        /// <summary>
        /// Incremented once per second by OnSecondTick while isProgressRunning is true;
        /// ResumePlayback sets it back to zero before starting the count.
        /// </summary>
        private int progressValue;
        private int progressTarget;
        /// <summary>
        /// Compared with == against progressTarget, so it must start at or below the target for the
        /// timeout in OnRenameTick to fire.
        /// </summary>
        private int progressTicks;
        /// <summary>
        /// The mode name that ResetSession copies into CurrentMode before it issues the Next
        /// command.
        /// </summary>
        private string pendingName = string.Empty;
        private bool suppressNextTransition;
        private bool focusPending;
        /// <summary>
        /// One-shot flag: OnRenameTick clears it before opening the next file, so the review step
        /// runs once per time the flag is set.
        /// </summary>
        private bool needsReview;
        private bool reviewShown;
        /// <summary>
        /// True while OnSecondTick steps progressOverlay down through its frame images. pollTimer
        /// is stopped for that whole time and restarted when the frame counter passes zero.
        /// </summary>
        private bool isProgressAnimating;
        private int progressFrame;
        /// <summary>
        /// Consumed by OnSecondTick on its next tick. Each consumption bumps clearCount, and the
        /// overlay animation starts only on every second request.
        /// </summary>
        private bool clearRequested;
        private bool mouseDownHandled = true;
        /// <summary>
        /// Copy count used in Encoding mode by OnPlayTick. It becomes either that many single-copy
        /// print jobs or one job of this many copies, depending on the PrintJob rotation settings.
        /// </summary>
        private int bisCount = 1;
        private LoadingSpinner recordingSession = new LoadingSpinner();
        private bool isDragging;
        private double dragOriginX;
        private double dragOriginY;
        private double dragOffsetX;
        private double dragOffsetY;
        private double dragWidth;
        private double dragHeight;
        private List<string> navigationNames = new List<string>();
        private List<string> navigationTags = new List<string>();
        private List<int> navigationIndexes = new List<int>();
        private List<int> navigationPositions = new List<int>();
        private List<ActionCode> navigationCommands = new List<ActionCode>();
        private bool isBackNavigation;
        private bool forceTick;
        /// <summary>
        /// Counts 1 s ticks in OnSecondTick. At 60 it is reset and the once-a-minute work runs: the
        /// shutdown check and the periodic status mail.
        /// </summary>
        private int secondsCounter;
        private int tickCounter;
        private int clearCount;
        /// <summary>
        /// Holds the current page name as a string. Every mode test in this class compares it
        /// against ActionCode.X.ToString(), so values must match those names exactly.
        /// </summary>
        public string CurrentMode = string.Empty;
        private string savedState = string.Empty;
        private string pendingSource = string.Empty;
        private string nextState = string.Empty;
        private string fallbackState = string.Empty;
        private string karaokeTitle = string.Empty;
        private string[] pathParts;
        private Card currentCard;
        private ActionCode cardKind;
        private Effect pressedItem;
        private bool hasPressedItem;
        /// <summary>
        /// hasRepeatGroupA, completionFlag and hasRepeatGroupC pick which report OnPlayTick sends
        /// in Settings mode. They are tested in that order with else-if, so only the first true
        /// flag produces a report on a given tick.
        /// </summary>
        private bool hasRepeatGroupA;
        private bool completionFlag;
        private bool hasRepeatGroupC;
        /// <summary>
        /// Consumed by OnPollTick: the first poll after it is set opens the Processing page instead
        /// of issuing a Next command.
        /// </summary>
        private bool firstPass;
        private bool isFirstRun;
        private DateTime lastWriteTime;
        /// <summary>
        /// outputFile is where SaveOutput writes the processed image. It equals finalFile when
        /// AppConfig.SaveDirectly is set; otherwise it is in the temp folder and is moved to
        /// finalFile after processing.
        /// </summary>
        private string outputFile;
        private string finalFile;
        /// <summary>
        /// Its only tick handler stops it, so each Start gives a single tick 0.5 s later and
        /// nothing more.
        /// </summary>
        private DispatcherTimer autoAdvanceTimer = new DispatcherTimer();
        private DispatcherTimer flushTimer = new DispatcherTimer();
        /// <summary>
        /// No interval is set in the constructor. OnCaptureTick sets
        /// PageProcessor.GetDisplaySeconds() before starting it, and OnPollTick uses 0.1 s while it
        /// waits on timerStarted.
        /// </summary>
        private DispatcherTimer pollTimer = new DispatcherTimer();
        /// <summary>
        /// 1 s heartbeat for OnSecondTick; it carries the idle count, progress counters, overlay
        /// animation, alert window and the once-a-minute checks.
        /// </summary>
        private DispatcherTimer photoTimer = new DispatcherTimer();
        /// <summary>
        /// 1 s tick for OnRenameTick, which either waits for a recorded file or decides the next
        /// page after recording.
        /// </summary>
        private DispatcherTimer renameTimer = new DispatcherTimer();
        /// <summary>
        /// OnPlayTick stops this timer before doing anything, so each Start runs the handler once
        /// after about 10 ms.
        /// </summary>
        private DispatcherTimer idleTimer = new DispatcherTimer();
        /// <summary>
        /// Its interval is set outside the constructor. CurrentInterval reports it only in Question
        /// mode, and its tick starts a capture in OnStartTick.
        /// </summary>
        public DispatcherTimer FirstStepTimer = new DispatcherTimer();
        /// <summary>
        /// Polls every 0.1 s for the captured file. With StatusManager.RetryCount at 3, it gives up
        /// after 30 ticks, about 3 s.
        /// </summary>
        private DispatcherTimer captureDelayTimer = new DispatcherTimer();
        /// <summary>
        /// Runs OnSlideTick. Its interval is changed to 0.35 s there for the second half of the
        /// two-step overlay.
        /// </summary>
        private DispatcherTimer secondStepTimer = new DispatcherTimer();
        private int countdownSeconds;
        private int elapsedSeconds;
        /// <summary>
        /// When set, the next OnSlideTick shows the selection overlay and re-arms the timer instead
        /// of hiding flashElement.
        /// </summary>
        private bool secondTimerArmed;
        /// <summary>
        /// Reset to zero by OnStartTick before captureDelayTimer starts. OnCaptureTick compares it
        /// with == against its limit, so the reset is what lets the fallback fire on each capture.
        /// </summary>
        private int captureAttempts;
        private string captureName = string.Empty;
        /// <summary>
        /// Minutes since the last periodic status mail. OnSecondTick resets it only when the mail
        /// is actually sent on the home page.
        /// </summary>
        private int statusMinutes;
        private bool isEditing;
        public FrameworkElement rootElement;
        public NumberFieldItem ActiveField;
        public ActionCode CurrentKind;
        private string currentTag = string.Empty;
        public ActionCode LastNumberKind;
        public ActionCode LastAnswerKind;
        private int languageIndex = AppConfig.LanguageIndex;
        private ActionCode pendingKind;
        private ActionCode fallbackCommand;
        private ListBox activeList;
        private char[] keySequence;
        private int keyIndex;
        private Canvas itemCanvas;
        private int activeCategory = AppConfig.DefaultCategory;
        public DesignerItem[] elements = new DesignerItem[92];
        private DialogButtonItem[] songSlots = new DialogButtonItem[20];
        private TextElement[] videoSlots = new TextElement[20];
        private TextEditorPanel[] textSlots = new TextEditorPanel[20];
        private NumberFieldItem[] photoSlotsArray = new NumberFieldItem[6];
        private BorderElement[] documentSlotArray = new BorderElement[1];
        private ScreenItem[] screenSlots = new ScreenItem[1];
        private GridElement[] listSlots = new GridElement[1];
        public ButtonItem[] buttonSlots = new ButtonItem[4];
        private LabelElement[] menuSlots = new LabelElement[4];
        private ButtonElement[] menuPanelSlots = new ButtonElement[4];
        private LabelItem[] settingsSlots = new LabelItem[1];
        private MediaElement2[] titleSlots = new MediaElement2[1];
        private int dragState;
        private double dragStartX;
        private double dragStartY;
        private double totalDragX;
        private double totalDragY;
        private double startLeft;
        private double startTop;
        private double startWidth;
        private double startHeight;
        private double startAngle;
        private double startScale;
        private DesignerItem activeItem;
        private FrameworkElement captureTarget;
        private FrameworkElement hoverTarget;
        private Ellipse rotateHandle;
        private Rectangle resizeHandleWE;
        private Rectangle resizeHandleNS;
        private Rectangle resizeHandleNWSE;
        private bool dragMoved;
        private bool hasTextSlot;
        private System.Windows.Controls.ContextMenu contextMenu;
        private TextEditorPanel progressOverlay = new TextEditorPanel();
        private TextElement flashElement = new TextElement();
        private Effect videoItemPanel;
        private MenuView menuView;
        private LineItem textPanel;
        private ArrowItem screenPanel;
        private DocumentPanel documentPanel;
        private ConnectorItem listPanel;
        private SliderItem songPanel;
        private CheckBoxItem videoPanel;
        public int elementCount;
        public int songCount;
        public int videoCount;
        public int photoCount;
        public int textCount;
        public int buttonCount;
        public int titleCount;
        public int documentCount;
        public int documentSlots;
        public int screenCount;
        public int listCount;
        public int photoSlots;
        public int settingsCount;
        private ColorPickerPanel sideLayer;
        private Deck deck;
        public InlineEditorPanel PopupPanel;
        private bool isDoubleClick;
        private bool rightClickHeld;
        public DesignSurface PageProcessor;
        public DesignSurface PreviewProcessor;
        private double viewLeft;
        private double viewTop;
        private double viewWidth;
        private double viewHeight;
        private int remainingFiles;
        private int currentIndex;
        private int visibleCount;
        private bool isFlippedA;
        private bool isFlippedB;
        private double scaleFactor;
        private double sceneOffsetX;
        private double sceneOffsetY;
        private bool movedByKey;
        /// <summary>
        /// 0.1 s tick for OnHoldTimerElapsed; it is configured in the constructor but not started
        /// there.
        /// </summary>
        private DispatcherTimer fadeTimer = new DispatcherTimer();
        private string popupBackgroundPath;
        private bool isPopupShown;
        private string lastPrefix = string.Empty;
        private System.Windows.Controls.RichTextBox answerBox;
        private System.Windows.Controls.RichTextBox documentEditor = new System.Windows.Controls.RichTextBox();
        private System.Windows.Media.Color backgroundColor;

        /// <summary>
        /// Every timer's interval and handler is wired here, but none is started. Flow begins only
        /// when other code starts a timer.
        /// </summary>
        public MainWindow()
        {
            // Registers this window in AppConfig before InitializeComponent runs, so
            // AppConfig.MainWindow is already set during initialisation.
            AppConfig.MainWindow = this;
            this.InitializeComponent();
            // Must follow InitializeComponent: mainCanvas and the other named elements are only
            // assigned once the markup has been loaded.
            LocalizationHelper.TranslateVisualTree(this.mainCanvas);
            CefSetup.Initialize();
            this.autoAdvanceTimer.Interval = TimeSpan.FromSeconds(0.5);
            this.autoAdvanceTimer.Tick += new EventHandler(this.OnStartupDelayTick);
            this.FlowDirection = DrawingHelpers.GetFlowDirection();
            this.BuildContextMenu();
            this.CreateHandles();
            this.fadeTimer.Interval = TimeSpan.FromSeconds(0.1);
            this.fadeTimer.Tick += new EventHandler(this.OnHoldTimerElapsed);
            this.popupBackgroundPath = AppConfig.AppFolder + @"\bgr_popup.png";
            // 0.01 s makes OnPlayTick run almost at once after Start. Because the handler stops
            // the timer, it works as a deferred single call.
            this.idleTimer.Interval = TimeSpan.FromSeconds(0.01);
            this.idleTimer.Tick += new EventHandler(this.OnPlayTick);
            this.photoTimer.Interval = TimeSpan.FromSeconds(1.0);
            this.photoTimer.Tick += new EventHandler(this.OnSecondTick);
            // pollTimer gets no interval here; its interval is always set just before a Start
            // elsewhere in this class.
            this.pollTimer.Tick += new EventHandler(this.OnPollTick);
            this.FirstStepTimer.Tick += new EventHandler(this.OnStartTick);
            this.captureDelayTimer.Tick += new EventHandler(this.OnCaptureTick);
            this.captureDelayTimer.Interval = TimeSpan.FromSeconds(0.1);
            this.secondStepTimer.Tick += new EventHandler(this.OnSlideTick);
            this.renameTimer.Interval = TimeSpan.FromSeconds(1.0);
            this.renameTimer.Tick += new EventHandler(this.OnRenameTick);
        }

        /// <summary>
        /// Only the Question page has a timed first step, so every other mode reports
        /// TimeSpan.Zero. The Question case returns whatever interval FirstStepTimer currently
        /// holds.
        /// </summary>
        public TimeSpan CurrentInterval()
        {
            if (CurrentMode == ActionCode.Question.ToString())
            {
                return FirstStepTimer.Interval;
            }
            return TimeSpan.Zero;
        }

        private void OnStartupDelayTick(object sender, EventArgs e)
        {
            autoAdvanceTimer.Stop();
        }

        /// <summary>
        /// Two-phase handler. On the first tick with secondTimerArmed set, it disarms, shows the
        /// selection overlay and restarts with 0.35 s. On the next tick the flag is false, so it
        /// hides flashElement and leaves the timer stopped.
        /// </summary>
        private void OnSlideTick(object sender, EventArgs e)
        {
            secondStepTimer.Stop();
            if (secondTimerArmed)
            {
                secondTimerArmed = false;
                secondStepTimer.Interval = TimeSpan.FromSeconds(0.35);
                ShowSelectionOverlay();
                secondStepTimer.Start();
                return;
            }
            VisibilityHelper.Hide(flashElement);
        }

        /// <summary>
        /// Order matters: checkboxes are first loaded from AppConfig, then the mode radios are
        /// shown or hidden from their own flags, and finally the feature checks override both. For
        /// example, ModeRadioB shown because ModeBEnabled is true is hidden again when feature 2 is
        /// off. FirstPageButton is enabled at the top but hidden when feature 1 is off.
        /// </summary>
        private void ApplyControlVisibility()
        {
            VisibilityHelper.Hide(OcrButton);
            VisibilityHelper.Enable(FirstPageButton);
            OptionCheckC.IsChecked = new bool?(AppConfig.OptionC);
            ShowHiddenCheck.IsChecked = new bool?(AppConfig.ShowHidden);
            AutoSaveCheck.IsChecked = new bool?(AppConfig.AutoSave);
            ConfirmCheck.IsChecked = new bool?(AppConfig.ConfirmActions);
            if (AppConfig.ModeBEnabled)
            {
                VisibilityHelper.Show(ModeRadioB);
            }
            else
            {
                VisibilityHelper.Hide(ModeRadioB);
            }
            if (AppConfig.ModeCEnabled)
            {
                VisibilityHelper.Show(ModeRadioC);
            }
            else
            {
                VisibilityHelper.Hide(ModeRadioC);
            }
            if (AppConfig.ModeDEnabled)
            {
                VisibilityHelper.Show(ModeRadioD);
            }
            else
            {
                VisibilityHelper.Hide(ModeRadioD);
            }
            // When feature 1 is off, SaveButton and PrintButton are both hidden and disabled, so
            // they stay unusable even if later code makes them visible.
            if (!AppConfig.IsFeatureEnabled(1, false))
            {
                VisibilityHelper.Hide(SaveButton);
                VisibilityHelper.Hide(PrintButton);
                VisibilityHelper.Disable(UndoButton);
                VisibilityHelper.Disable(FlipButton);
                VisibilityHelper.Disable(PlayButton);
                VisibilityHelper.Disable(RotateRightButton);
                VisibilityHelper.Hide(CloseButton);
                VisibilityHelper.Hide(NextPageButton);
                VisibilityHelper.Hide(PrevPageButton);
                VisibilityHelper.Hide(FirstPageButton);
                VisibilityHelper.Disable(SkipCheck);
                VisibilityHelper.Disable(OptionCheckB);
                VisibilityHelper.Disable(OptionCheckC);
                VisibilityHelper.Disable(SaveButton);
                VisibilityHelper.Disable(PrintButton);
                VisibilityHelper.Disable(MuteButton);
                VisibilityHelper.Disable(ApplyButton);
                VisibilityHelper.Disable(CancelButton);
            }
            if (!AppConfig.IsFeatureEnabled(2, false))
            {
                VisibilityHelper.Disable(RedoButton);
                VisibilityHelper.Disable(ToolButton6);
                VisibilityHelper.Disable(FitButton);
                VisibilityHelper.Disable(CropButton);
                VisibilityHelper.Disable(StopButton);
                VisibilityHelper.Hide(ModeRadioB);
            }
            if (!AppConfig.IsFeatureEnabled(3, false))
            {
                VisibilityHelper.Disable(RecordButton);
                VisibilityHelper.Disable(PauseButton);
                VisibilityHelper.Disable(SettingsButton);
                VisibilityHelper.Disable(ScanButton);
                VisibilityHelper.Hide(ModeRadioC);
                VisibilityHelper.Hide(ModeRadioD);
            }
        }

        /// <summary>
        /// Steps forward from the current selection, wrapping from the last item to 0 and skipping
        /// disabled items. For example, with five items, item 3 selected and item 4 disabled, it
        /// lands on item 0. The loop ends only on an enabled item, so the list needs at least one.
        /// Every item must be a ListBoxItem or the cast throws. A selection of -1 starts the search
        /// at item 0.
        /// </summary>
        public void SelectNextItem()
        {
            int index = LeftListBox.SelectedIndex;
            do
            {
                index++;
                if (index == LeftListBox.Items.Count)
                {
                    index = 0;
                }
            }
            while (!((System.Windows.Controls.ListBoxItem)LeftListBox.Items[index]).IsEnabled);
            LeftListBox.SelectedIndex = index;
        }

        /// <summary>
        /// Steps backward skipping disabled items, but it does not wrap: reaching -1 is set to 0,
        /// so from item 0 it tests item 0 again. For example, with item 2 selected and item 1
        /// disabled, it selects item 0. As in SelectNextItem, items must be ListBoxItem.
        /// </summary>
        public void SelectPreviousItem()
        {
            int index = LeftListBox.SelectedIndex;
            do
            {
                index--;
                if (index == -1)
                {
                    index = 0;
                }
            }
            while (!((System.Windows.Controls.ListBoxItem)LeftListBox.Items[index]).IsEnabled);
            LeftListBox.SelectedIndex = index;
        }

        /// <summary>
        /// Shows the text in a message dialog, then returns keyboard focus to this window.
        /// </summary>
        private void OpenFile(string message)
        {
            MessageDialog.ShowMessage(message, false, false);
            Focus();
        }

        /// <summary>
        /// Runs every 0.1 s after OnStartTick takes the status path, waiting for StatusManager to
        /// report a usable file. On success the timer stops and the file is optionally archived and
        /// rotated, then saved. pollTimer is then restarted so the page stays on screen for the
        /// processor's display time before advancing.
        /// </summary>
        private void OnCaptureTick(object sender, EventArgs e)
        {
            string capturedFile = StatusManager.FindFirstValidFile();
            if (capturedFile != string.Empty)
            {
                captureDelayTimer.Stop();
                if (StatusManager.ForceRefresh)
                {
                    // The archive copy sits next to outputFile with "_archived" before the
                    // extension, so img.jpg gives img_archived.jpg. The last argument overwrites
                    // an older copy.
                    System.IO.File.Copy(capturedFile, System.IO.Path.GetDirectoryName(outputFile) + @"\" + System.IO.Path.GetFileNameWithoutExtension(outputFile) + "_archived" + System.IO.Path.GetExtension(outputFile), true);
                }
                // RotationMode 1 rotates by 270 and mode 2 by 90, both into
                // StatusManager.OutputPath, which is then saved instead of the raw file. Any other
                // mode saves the captured file unrotated.
                if (AppConfig.RotationMode == 1)
                {
                    AppConfig.RotateImage(capturedFile, StatusManager.OutputPath, 270, true, 100);
                    SaveOutput(StatusManager.OutputPath, true);
                }
                else if (AppConfig.RotationMode == 2)
                {
                    AppConfig.RotateImage(capturedFile, StatusManager.OutputPath, 90, true, 100);
                    SaveOutput(StatusManager.OutputPath, true);
                }
                else
                {
                    SaveOutput(capturedFile, true);
                }
                Thread.Sleep(10);
                // Working files are cleared only after SaveOutput has copied what it needs out of
                // them.
                StatusManager.ClearWorkingFiles();
                pollTimer.Stop();
                pollTimer.Interval = TimeSpan.FromSeconds(PageProcessor.GetDisplaySeconds());
                pollTimer.Start();
            }
            else
            {
                captureAttempts++;
                // The limit is RetryCount * 10 ticks at 0.1 s each, so RetryCount is roughly a
                // timeout in seconds. The fallback image is saved unprocessed, the error is
                // logged, and the flow advances by calling OnPollTick directly.
                if (captureAttempts == StatusManager.RetryCount * 10)
                {
                    captureDelayTimer.Stop();
                    SaveOutput(AppConfig.FallbackImagePath, false);
                    AppConfig.LogEvent(7, 0, StatusManager.LastError);
                    // OnPollTick never reads sender or e, so passing null for both is harmless
                    // here.
                    OnPollTick(null, null);
                }
            }
        }

        /// <summary>
        /// Fires once, because it stops FirstStepTimer first. It names the capture by CaptureIndex
        /// + 1, so the first capture (index 0) is numbered 1, and picks outputFile and finalFile.
        /// It then starts the capture by one of three routes: status polling, a direct snapshot,
        /// or, on snapshot failure, clearing timerStarted so OnPollTick stops waiting.
        /// </summary>
        private void OnStartTick(object sender, EventArgs e)
        {
            FirstStepTimer.Stop();
            captureName = BuildFileName(LocalizationHelper.GetString(850), AppConfig.CaptureIndex + 1);
            finalFile = AppConfig.GetWorkingFilePath() + captureName + AppConfig.ImageExtension;
            if (AppConfig.SaveDirectly)
            {
                outputFile = finalFile;
            }
            else
            {
                outputFile = AppConfig.TempFolder + captureName + AppConfig.ImageExtension;
            }
            string snapshotPath = AppConfig.SnapshotPath;
            // With live view shown, the fallback image path is used as the snapshot target instead
            // of AppConfig.SnapshotPath.
            if (CaptureSession.showLiveView)
            {
                snapshotPath = AppConfig.FallbackImagePath;
            }
            if (StatusManager.ShowStatusOnStart)
            {
                captureAttempts = 0;
                captureDelayTimer.Start();
                // The status route returns at once; the result arrives later through
                // captureDelayTimer and OnCaptureTick, which also calls SaveOutput.
                StatusManager.RefreshStatus(null, true);
            }
            else if (AppConfig.Capture.TryCaptureSnapshot(snapshotPath))
            {
                SaveOutput(snapshotPath, false);
            }
            else
            {
                timerStarted = false;
            }
        }

        /// <summary>
        /// Turns a source image into the stored photo. With processImage it resizes in place,
        /// applies the face overlay or copies plainly, then adds ink or session overlays and
        /// optionally resizes again. Without it, the file is copied or re-encoded. Afterwards it
        /// always logs the file, updates counters, moves it to finalFile and feeds the displays.
        /// </summary>
        private void SaveOutput(string sourcePath, bool processImage)
        {
            if (processImage)
            {
                // The two StatusManager size values are passed in swapped order when RotationMode
                // is non-zero. This matches the width and height swap of a 90 or 270 degree
                // rotation done earlier.
                if (AppConfig.RotationMode == 0)
                {
                    AppConfig.ResizeImage(sourcePath, sourcePath, StatusManager.InitialDelayMs, StatusManager.ShortDelayMs, System.Drawing.Imaging.ImageFormat.Jpeg, false, StatusManager.TickIntervalMs, false);
                }
                else
                {
                    AppConfig.ResizeImage(sourcePath, sourcePath, StatusManager.ShortDelayMs, StatusManager.InitialDelayMs, System.Drawing.Imaging.ImageFormat.Jpeg, false, StatusManager.TickIntervalMs, false);
                }
                // The face overlay writes its result to AppConfig.ProcessedImagePath, so that file
                // is what becomes outputFile. Without overlays the resized source is copied as is.
                if (FaceOverlay.IsConfigured && FaceOverlay.Overlays.Count > 0)
                {
                    if (AppConfig.RotationMode == 0)
                    {
                        FaceOverlay.ConfigureFrame(StatusManager.InitialDelayMs, StatusManager.ShortDelayMs, false);
                    }
                    else
                    {
                        FaceOverlay.ConfigureFrame(StatusManager.ShortDelayMs, StatusManager.InitialDelayMs, false);
                    }
                    FaceOverlay.ProcessImageFile(sourcePath);
                    System.IO.File.Copy(AppConfig.ProcessedImagePath, outputFile, true);
                }
                else
                {
                    System.IO.File.Copy(sourcePath, outputFile, true);
                }
                if (CaptureSession.overlayActive || InkOverlay.HasVisibleStrokes())
                {
                    AppConfig.ApplyOverlay(outputFile, outputFile);
                }
                if (StatusManager.ShowWarnings)
                {
                    if (AppConfig.RotationMode == 0)
                    {
                        AppConfig.ResizeImage(outputFile, outputFile, StatusManager.LongDelayMs, StatusManager.MediumDelayMs, System.Drawing.Imaging.ImageFormat.Jpeg, false, StatusManager.TickIntervalMs);
                    }
                    else
                    {
                        AppConfig.ResizeImage(outputFile, outputFile, StatusManager.MediumDelayMs, StatusManager.LongDelayMs, System.Drawing.Imaging.ImageFormat.Jpeg, false, StatusManager.TickIntervalMs);
                    }
                }
            }
            else if (AppConfig.CaptureSource == 3)
            {
                AppConfig.TryCopyFile(sourcePath, outputFile, true);
            }
            else
            {
                SaveBitmap(outputFile, (BitmapSource)DrawingHelpers.LoadImage(sourcePath));
            }
            LogEntry(captureName + AppConfig.ImageExtension);
            AppConfig.TotalPhotos++;
            AppConfig.SessionPhotos++;
            AppConfig.RegisterFile(outputFile, 1);
            AppConfig.RegisterFile(outputFile, 2);
            // When a temp path was used, the file is copied to finalFile and the temp copy
            // deleted, so only finalFile remains.
            if (outputFile != finalFile)
            {
                AppConfig.TryCopyFile(outputFile, finalFile, true);
                System.IO.File.Delete(outputFile);
            }
            AppConfig.LastPhotoPath = finalFile;
            if (AppConfig.SecondScreenCount > 0)
            {
                // Clearing temp files or copying to the "0" display file may throw; any exception
                // here is ignored so the save continues.
                try
                {
                    AppConfig.DeleteTempFiles();
                    System.IO.File.Copy(finalFile, AppConfig.DisplayFolder + "\\" + 0 + System.IO.Path.GetExtension(finalFile), true);
                }
                catch
                {
                }
            }
            backupFile = AppConfig.DisplayFolder + @"\" + "display" + System.IO.Path.GetExtension(AppConfig.LastPhotoPath);
            altFallbackName = AppConfig.DisplayFolder + @"\" + "display2" + System.IO.Path.GetExtension(AppConfig.LastPhotoPath);
            System.IO.File.Copy(AppConfig.LastPhotoPath, backupFile, true);
            if (AppConfig.SecondScreenCount > 0)
            {
                System.IO.File.Copy(AppConfig.LastPhotoPath, altFallbackName, true);
            }
            // CaptureIndex must be within the bounds of CapturedFiles and ExportFiles. It is
            // incremented only after both slots and the thumbnail are written, so the next capture
            // fills the next slot.
            AppConfig.CapturedFiles[AppConfig.CaptureIndex] = finalFile;
            AppConfig.ExportFiles[AppConfig.CaptureIndex] = AppConfig.AppFolder + @"\" + "usb_export" + AppConfig.CaptureIndex + ".tmp";
            SaveThumbnail(finalFile, AppConfig.CaptureIndex);
            AppConfig.CaptureIndex++;
            AppConfig.Display1.ShowImage(finalFile);
            AppConfig.Display2.ShowImage(altFallbackName);
            AppConfig.Display3.ShowImage(backupFile);
            // Clearing this is what lets a waiting OnPollTick advance to the next page.
            timerStarted = false;
        }

        /// <summary>
        /// Starts a recording unless this is a karaoke event that skips capture. It resets the idle
        /// count, saves the current item and shows the recording path on all three displays. If
        /// status display is always on, it starts the progress count instead of calling
        /// BeginCapture. Karaoke audio is passed to BeginCapture only for karaoke events.
        /// </summary>
        private void ResumePlayback()
        {
            if (AppConfig.EventType == ActionCode.Karaoke && AppConfig.SkipKaraokeCapture)
            {
                StopAnimatedItems();
                return;
            }
            inactivityTicks = 0;
            SaveCurrentItem();
            AppConfig.Display1.ShowImage(AppConfig.RecordingPath);
            AppConfig.Display2.ShowImage(AppConfig.RecordingPath);
            AppConfig.Display3.ShowImage(AppConfig.RecordingPath);
            if (StatusManager.ShowStatusAlways)
            {
                StatusManager.RefreshStatusLabel(null);
                progressValue = 0;
                isProgressRunning = true;
                StopAnimatedItems();
                Activate();
                return;
            }
            AppConfig.Capture.BeginCapture(AppConfig.RecordingPath, AppConfig.EventType == ActionCode.Karaoke && AppConfig.KaraokeAudio);
        }

        /// <summary>
        /// One-shot handler, since it stops idleTimer first. In Welcome or Preview mode it starts
        /// background video and song per event type, and may auto-start recording. Special modes
        /// start recording when AutoStart is off. Settings mode sends one report, and Encoding mode
        /// prints.
        /// </summary>
        private void OnPlayTick(object sender, EventArgs e)
        {
            idleTimer.Stop();
            if (CurrentMode == ActionCode.Welcome.ToString() || CurrentMode == ActionCode.Preview.ToString())
            {
                bool isWelcome = CurrentMode == ActionCode.Welcome.ToString();
                if (AppConfig.EventType == ActionCode.Photo)
                {
                    if (AppConfig.PhotoVideoMode == 1)
                    {
                        PlayNextVideo();
                    }
                    if (AppConfig.PhotoSongMode == 1)
                    {
                        PlayNextSong();
                    }
                    // Photo events clear isWelcome, so the AutoStart check below never fires for
                    // them; only Video, Karaoke and Question events on the Welcome page can
                    // auto-start.
                    isWelcome = false;
                }
                else if (AppConfig.EventType == ActionCode.Video || AppConfig.EventType == ActionCode.Karaoke)
                {
                    if (AppConfig.VideoVideoMode == 1)
                    {
                        PlayNextVideo();
                    }
                    if (AppConfig.VideoSongMode == 1)
                    {
                        PlayNextSong();
                    }
                }
                if (AppConfig.EventType == ActionCode.Question && AppConfig.QuestionRecording)
                {
                    if (AppConfig.VideoVideoMode == 1)
                    {
                        PlayNextVideo();
                    }
                    if (AppConfig.VideoSongMode == 1)
                    {
                        PlayNextSong();
                    }
                }
                if (isWelcome && AppConfig.AutoStart)
                {
                    ResumePlayback();
                    return;
                }
            }
            else if (IsSpecialMode())
            {
                // Question mode goes on only when QuestionRecording is set; other special modes
                // always do. Here ResumePlayback runs when AutoStart is false, which is the
                // reverse of the Welcome branch.
                if (CurrentMode != ActionCode.Question.ToString() || AppConfig.QuestionRecording)
                {
                    if (AppConfig.VideoVideoMode == 1)
                    {
                        PlayNextVideo();
                    }
                    if (AppConfig.VideoSongMode == 1)
                    {
                        PlayNextSong();
                    }
                    if (!AppConfig.AutoStart)
                    {
                        ResumePlayback();
                        return;
                    }
                }
            }
            else if (CurrentMode == ActionCode.Settings.ToString())
            {
                if (hasRepeatGroupA)
                {
                    string statusFile = AppConfig.CreateTempFile();
                    System.IO.File.WriteAllText(statusFile, AppConfig.RecordingPath);
                    // Mail mode 3 writes a report file carrying the mail server settings; every
                    // other mode hands the file to a background send.
                    if (AppConfig.StatusMailMode == 3)
                    {
                        ReportMailer.WriteReportFile(ReportMailer.GetNextLogIndex(), "capture_status", true, statusFile, AppConfig.MailServer, AppConfig.MailUser, AppConfig.MailPassword);
                    }
                    else
                    {
                        ReportMailer.SendInBackground("capture_status", statusFile);
                    }
                }
                else if (completionFlag)
                {
                    // Builds a comma-separated list of the captured photos, plus the video if it
                    // is included and exists. With two photos and a video this gives "p1,p2,v".
                    // With LinkOnly it gives just "v", and with LinkOnly and no video it is empty.
                    string fileList = string.Empty;
                    if (!AppConfig.LinkOnly)
                    {
                        for (int i = 0; i < AppConfig.PhotoCount; i++)
                        {
                            if (i > 0)
                            {
                                fileList += ",";
                            }
                            fileList += AppConfig.CapturedFiles[i];
                        }
                    }
                    if (AppConfig.IncludeVideo && System.IO.File.Exists(AppConfig.VideoPath))
                    {
                        if (!AppConfig.LinkOnly)
                        {
                            fileList += ",";
                        }
                        fileList += AppConfig.VideoPath;
                    }
                    string listFile = AppConfig.CreateTempFile();
                    System.IO.File.WriteAllText(listFile, fileList);
                    if (AppConfig.ListMailMode == 3)
                    {
                        ReportMailer.WriteReportFile(ReportMailer.GetNextLogIndex(), "list", true, listFile, AppConfig.MailServer, AppConfig.MailUser, AppConfig.MailPassword);
                    }
                    else
                    {
                        ReportMailer.SendInBackground("list", listFile);
                    }
                }
                else if (hasRepeatGroupC)
                {
                    if (AppConfig.LinkMailMode == 3)
                    {
                        ReportMailer.WriteReportFile(ReportMailer.GetNextLogIndex(), "share_link", true, AppConfig.ShareLink, AppConfig.MailServer, AppConfig.MailUser, AppConfig.MailPassword);
                    }
                    else
                    {
                        ReportMailer.SendInBackground("share_link", "share_link");
                    }
                }
            }
            else if (CurrentMode == ActionCode.Encoding.ToString())
            {
                AppConfig.PrintCount++;
                AppConfig.Display1.ShowImage("display.jpg");
                AppConfig.Display2.ShowImage("capturing.jpg");
                AppConfig.Display3.ShowImage("ready_default.jpg");
                // With PrintJob rotation mode 2, bisCount separate one-copy jobs are made;
                // otherwise one job of bisCount copies. With the default bisCount of 1, both
                // routes give a single job.
                if (PrintJob.isRotationEnabled && PrintJob.rotationMode == 2)
                {
                    for (int copy = 0; copy < bisCount; copy++)
                    {
                        new PrintJob(AppConfig.VideoPath, 1, true, false);
                    }
                    return;
                }
                new PrintJob(AppConfig.VideoPath, bisCount, true, false);
            }
        }

        /// <summary>
        /// Ends a recording wait: it clears the countdown, stops renameTimer, restores pendingName
        /// as the mode and issues Next. It sets suppressNextTransition and clears forceTick before
        /// the command runs.
        /// </summary>
        private void ResetSession()
        {
            isCountingDown = false;
            suppressNextTransition = true;
            forceTick = false;
            renameTimer.Stop();
            CurrentMode = pendingName;
            CurrentKind = ActionCode.Next;
            HandleCommand(false);
        }

        /// <summary>
        /// While counting down, it waits for the recorded file and moves it into place, or times
        /// out after progressTarget ticks; either way it ends in ResetSession. Otherwise, unless
        /// forceTick keeps the timer idling, it stops and picks the next page. The order is:
        /// pending review, then waiting state, then first-photo review, then Next.
        /// </summary>
        private void OnRenameTick(object sender, EventArgs e)
        {
            if (isCountingDown)
            {
                string recordedFile = StatusManager.FindFirstValidFile();
                if (recordedFile != string.Empty)
                {
                    renameTimer.Stop();
                    // The new path keeps the folder and name of RecordingPath but takes the found
                    // file's extension, so rec.avi plus found clip.mp4 becomes rec.mp4.
                    AppConfig.RecordingPath = System.IO.Path.GetDirectoryName(AppConfig.RecordingPath) + @"\" + System.IO.Path.GetFileNameWithoutExtension(AppConfig.RecordingPath) + System.IO.Path.GetExtension(recordedFile);
                    AppConfig.LastRecordingPath = AppConfig.RecordingPath;
                    // File.Move fails if the destination exists, so an earlier file at the target
                    // path is deleted first.
                    System.IO.File.Delete(AppConfig.RecordingPath);
                    System.IO.File.Move(recordedFile, AppConfig.RecordingPath);
                    ResetSession();
                    return;
                }
                progressTicks++;
                if (progressTicks == progressTarget)
                {
                    ResetSession();
                    return;
                }
            }
            else if (!forceTick)
            {
                renameTimer.Stop();
                if (needsReview)
                {
                    needsReview = false;
                    OpenPage(AdvanceToNextFile(), false);
                    return;
                }
                if (TryEnterWaiting())
                {
                    OpenPage(nextState, false);
                    return;
                }
                if (AppConfig.ReviewFirstPhoto)
                {
                    OpenPage(AppConfig.CapturedFiles[0], false);
                    return;
                }
                CurrentKind = ActionCode.Next;
                HandleCommand(false);
            }
        }

        /// <summary>
        /// Flushes all three displays once; it stops its own timer first, so it does not repeat.
        /// </summary>
        private void OnFlushTick(object sender, EventArgs e)
        {
            flushTimer.Stop();
            AppConfig.Display1.Flush();
            AppConfig.Display2.Flush();
            AppConfig.Display3.Flush();
        }

        /// <summary>
        /// Stops the poll and clears timerStarted together, so OnPollTick's wait cannot re-arm
        /// after this.
        /// </summary>
        private void StopPendingTimer()
        {
            pollTimer.Stop();
            timerStarted = false;
        }

        /// <summary>
        /// While a capture is still running (timerStarted), it re-arms itself at 0.1 s and does
        /// nothing else. Otherwise it stops, then handles the Processing page, the update-check
        /// page, or a page end. If none of those returns, it issues Next.
        /// </summary>
        private void OnPollTick(object sender, EventArgs e)
        {
            if (timerStarted)
            {
                pollTimer.Stop();
                pollTimer.Interval = TimeSpan.FromSeconds(0.1);
                pollTimer.Start();
                return;
            }
            StopPendingTimer();
            if (firstPass)
            {
                firstPass = false;
                OpenPage(ActionCode.Processing.ToString(), false);
                return;
            }
            if (CurrentMode == ActionCode.UpdateCheckUrl.ToString())
            {
                if (ReportMailer.RetryCount == 0)
                {
                    ReportMailer.SendInBackground("app_status", string.Empty);
                }
                ApplyNavigation();
                return;
            }
            // When the page processor reports its end mode active, most listed modes just skip the
            // end action and fall through to Next. Exif_Align also restores pendingReturnState,
            // and Capture_Processing resets the displays and may set a fallback state. Any other
            // mode runs ApplyEndAction unless this is the last page.
            if (PageProcessor.GetEndMode() == ToolState.Active)
            {
                bool applyEnd = true;
                if (CurrentMode == ActionCode.Welcome.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Preview.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Question.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Loading.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Settings.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Countdown.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Uploading.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.System_Setup.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Encoding.ToString())
                {
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Exif_Align.ToString())
                {
                    CurrentMode = pendingReturnState;
                    ReportMailer.MailFailed = false;
                    applyEnd = false;
                }
                else if (CurrentMode == ActionCode.Capture_Processing.ToString())
                {
                    AppConfig.Display1.Reset();
                    AppConfig.Display2.Reset();
                    AppConfig.Display3.Reset();
                    applyEnd = false;
                    if (CheckPendingMail())
                    {
                        fallbackState = ActionCode.Save_Processing.ToString();
                    }
                }
                else if (PageProcessor.IsLastPage)
                {
                    applyEnd = false;
                }
                if (applyEnd)
                {
                    ApplyEndAction();
                    return;
                }
            }
            CurrentKind = ActionCode.Next;
            HandleCommand(false);
        }

        /// <summary>
        /// 1 s heartbeat. It tracks idleness, advances the progress count and can fire a
        /// face-triggered capture, which returns early. It runs the two-step overlay animation and
        /// shows the alert window. Once every 60 ticks it handles shutdown and the periodic status
        /// mail.
        /// </summary>
        private void OnSecondTick(object sender, EventArgs e)
        {
            if (IsSpecialMode())
            {
                inactivityTicks++;
                if (deferredRequired && inactivityTicks >= AppConfig.IdleSeconds)
                {
                    VisibilityHelper.Show(actionTile);
                }
            }
            if (isProgressRunning)
            {
                progressValue++;
            }
            // Once enough faces are seen on the Camera page, recording mode is cleared and the
            // flow advances. Returning here skips the minute counter for this tick.
            if (CurrentMode == ActionCode.Camera.ToString() && CaptureSession.faceTriggerEnabled && FaceOverlay.FaceCount >= AppConfig.FaceTriggerCount)
            {
                AppConfig.Capture.ClearRecordingMode();
                CurrentKind = ActionCode.Next;
                HandleCommand(false);
                return;
            }
            if (clearRequested)
            {
                clearRequested = false;
                clearCount++;
                // On every second clear request, it pauses pollTimer and stretches the overlay
                // over the page at 0.7 opacity. The animation starts at AppConfig.ProgressFrames,
                // and that value grows by 10 for the next run.
                if (clearCount == 2)
                {
                    pollTimer.Stop();
                    clearCount = 0;
                    progressOverlay.Opacity = 0.7;
                    progressOverlay.Place(0.0, 0.0, ((DesignerItem)PageProcessor).GetWidth(), ((DesignerItem)PageProcessor).GetHeight(), 1.0, 0.0);
                    progressOverlay.IsHitTestVisible = true;
                    isProgressAnimating = true;
                    progressFrame = AppConfig.ProgressFrames;
                    AppConfig.ProgressFrames += 10;
                }
            }
            // The frame number counts down one per second. Starting at 5 shows frames 5 to 0 over
            // six ticks; at -1 the spinner is configured and pollTimer is restarted.
            if (isProgressAnimating)
            {
                progressOverlay.SetValue(AppConfig.ResourceFolder + @"\" + LocalizationHelper.GetString(851) + @"\" + progressFrame);
                progressFrame--;
                if (progressFrame == -1)
                {
                    isProgressAnimating = false;
                    DrawingHelpers.ConfigureSpinner(progressOverlay, ((DesignerItem)PageProcessor).GetWidth(), ((DesignerItem)PageProcessor).GetHeight());
                    pollTimer.Start();
                }
            }
            if (AppConfig.ShowAlert)
            {
                if (AppConfig.AlertWindow == null)
                {
                    AppConfig.AlertWindow = new AlertForm();
                }
                AppConfig.AlertWindow.Show();
            }
            secondsCounter++;
            if (secondsCounter < 60)
            {
                return;
            }
            secondsCounter = 0;
            bool shutdownDue = false;
            AppConfig.ElapsedMinutes++;
            // ShutdownMode 1 compares elapsed minutes, so a limit of 120 is due from the 120th
            // minute on. Mode 2 compares the clock with a configured date and time, and an invalid
            // date there makes the DateTime constructor throw.
            if (AppConfig.ShutdownMode == 1)
            {
                if (AppConfig.ElapsedMinutes >= AppConfig.ShutdownMinutes)
                {
                    shutdownDue = true;
                }
            }
            else if (AppConfig.ShutdownMode == 2)
            {
                shutdownDue = (DateTime.Now > new DateTime(AppConfig.ShutdownYear, AppConfig.ShutdownMonth, AppConfig.ShutdownDay, AppConfig.ShutdownHour, AppConfig.ShutdownMinute, 0));
            }
            // The home page is the translated text of the left list's first item; shutdown and
            // status mail act only while CurrentMode equals it.
            string homeMode = LocalizationHelper.GetTranslation(((System.Windows.Controls.ListBoxItem)LeftListBox.Items[0]).Content.ToString());
            if (shutdownDue)
            {
                // If shutdown is due but another page is showing, nothing happens this minute. The
                // check repeats every minute, since elapsed minutes stay at or past the limit.
                if (CurrentMode == homeMode)
                {
                    photoTimer.Stop();
                    AdvanceOrExit();
                    return;
                }
            }
            else if (ReportMailer.RetryCount == 1)
            {
                statusMinutes++;
                if (statusMinutes >= ReportMailer.IntervalMinutes && CurrentMode == homeMode)
                {
                    statusMinutes = 0;
                    ReportMailer.SendInBackground("app_status", string.Empty);
                }
            }
        }

        /// <summary>
        /// A positive ExitAction marks the exit as requested and closes the window; otherwise the
        /// Thank_You page opens.
        /// </summary>
        private void AdvanceOrExit()
        {
            if (AppConfig.ExitAction > 0)
            {
                AppConfig.ExitRequested = true;
                CloseWindow(null, null);
                return;
            }
            OpenPage(ActionCode.Thank_You.ToString(), false);
        }

        /// <summary>
        /// A WPF element can have only one parent, so the canvas is added only while unparented.
        /// The large Z index keeps it above siblings with lower values.
        /// </summary>
        private void AttachOverlay()
        {
            if (itemCanvas.Parent == null)
            {
                PreviewCanvas.Children.Add(itemCanvas);
            }
            DrawingHelpers.SetCanvasPosition(itemCanvas, 0.0, 0.0);
            Panel.SetZIndex(itemCanvas, 10000);
        }

        /// <summary>
        /// Handles stay about 20 screen units wide whatever the display scale. With DisplayScale 2
        /// and UiScale 1, the size is 10 and the stroke 0.5.
        /// </summary>
        private void SizeShape(Shape shape)
        {
            shape.MinWidth = 20.0 / AppConfig.DisplayScale * AppConfig.UiScale;
            shape.MinHeight = 20.0 / AppConfig.DisplayScale * AppConfig.UiScale;
            shape.Width = 20.0 / AppConfig.DisplayScale * AppConfig.UiScale;
            shape.Height = 20.0 / AppConfig.DisplayScale * AppConfig.UiScale;
            shape.StrokeThickness = 1.0 / AppConfig.DisplayScale * AppConfig.UiScale;
        }

        /// <summary>
        /// Applies the same scaled size to all four resize and rotate handles.
        /// </summary>
        private void SizeMarkers()
        {
            SizeShape(resizeHandleWE);
            SizeShape(resizeHandleNS);
            SizeShape(resizeHandleNWSE);
            SizeShape(rotateHandle);
        }

        internal System.Windows.Controls.Canvas mainCanvas;

        internal System.Windows.Controls.Image PreviewImage;

        internal System.Windows.Controls.ScrollViewer PreviewScroller;

        internal System.Windows.Controls.Canvas PreviewCanvas;

        internal System.Windows.Controls.Canvas LeftCanvas;

        internal System.Windows.Controls.Button BrowseButton;

        internal Xceed.Wpf.Toolkit.DecimalUpDown ScaleUpDown;

        internal System.Windows.Controls.Label ScaleLabel;

        internal System.Windows.Controls.Button ClearButton;

        internal System.Windows.Controls.Label DragLabel;

        internal System.Windows.Controls.CheckBox OptionCheckA;

        internal System.Windows.Controls.CheckBox SkipCheck;

        internal System.Windows.Controls.Label InfoLabel;

        internal System.Windows.Controls.Button ActionButtonA;

        internal System.Windows.Controls.Button ActionButtonB;

        internal System.Windows.Controls.Label HeaderLabel;

        internal System.Windows.Controls.RadioButton ModeRadioA;

        internal System.Windows.Controls.RadioButton ModeRadioB;

        internal System.Windows.Controls.RadioButton ModeRadioC;

        internal System.Windows.Controls.RadioButton ModeRadioD;

        /// <summary>
        /// Every item must be a ListBoxItem, since SelectNextItem, SelectPreviousItem and
        /// OnSecondTick cast items to it. OnSecondTick uses item 0's content as the home page name.
        /// </summary>
        internal System.Windows.Controls.ListBox LeftListBox;

        internal System.Windows.Controls.ListBox RightListBox;

        internal NumericUpDown ThumbnailList;

        internal System.Windows.Controls.Button SaveButton;

        internal System.Windows.Controls.Button PrintButton;

        internal System.Windows.Controls.Button CloseButton;

        internal System.Windows.Controls.Button NextPageButton;

        internal System.Windows.Controls.Button PrevPageButton;

        internal System.Windows.Controls.Button FirstPageButton;

        internal System.Windows.Controls.Button LastPageButton;

        internal System.Windows.Controls.Button ExitButton;

        internal System.Windows.Controls.Button HelpButton;

        internal System.Windows.Controls.Canvas OptionsCanvas;

        internal System.Windows.Controls.RadioButton ModeRadioE;

        internal System.Windows.Controls.RadioButton ModeRadioF;

        internal System.Windows.Controls.CheckBox OptionCheckB;

        internal System.Windows.Controls.CheckBox OptionCheckC;

        internal System.Windows.Controls.CheckBox OptionCheckD;

        internal System.Windows.Controls.CheckBox OptionCheckE;

        internal System.Windows.Controls.Button ApplyButton;

        internal System.Windows.Controls.Button CancelButton;

        internal System.Windows.Controls.ListBox QueueListBox;

        internal System.Windows.Controls.ListBox HistoryListBox;

        internal System.Windows.Controls.Canvas FooterCanvas;

        internal System.Windows.Controls.Label FooterLabel;

        internal System.Windows.Controls.Button RotateLeftButton;

        internal System.Windows.Controls.Button RotateRightButton;

        internal System.Windows.Controls.Button FlipButton;

        internal System.Windows.Controls.Button ToolButton6;

        internal System.Windows.Controls.Button ToolButton15;

        internal System.Windows.Controls.Button FitButton;

        internal System.Windows.Controls.Button CropButton;

        internal System.Windows.Controls.Button UndoButton;

        internal System.Windows.Controls.Button RedoButton;

        internal System.Windows.Controls.Button FirstButton;

        internal System.Windows.Controls.Button LastButton;

        internal System.Windows.Controls.Button PlayButton;

        internal System.Windows.Controls.Button StopButton;

        internal System.Windows.Controls.Button PauseButton;

        internal System.Windows.Controls.Button RecordButton;

        internal System.Windows.Controls.Button MuteButton;

        internal System.Windows.Controls.Button ScanButton;

        internal System.Windows.Controls.Button OcrButton;

        internal System.Windows.Controls.Button SettingsButton;

        internal System.Windows.Controls.MediaElement MediaPlayer;

        internal System.Windows.Controls.Canvas BottomCanvas;

        internal System.Windows.Controls.Label MediaLabel;

        internal System.Windows.Controls.Button MediaPlayButton;

        internal System.Windows.Controls.Button MediaPauseButton;

        internal System.Windows.Controls.Button MediaStopButton;

        internal System.Windows.Controls.Button MediaNextButton;

        internal System.Windows.Controls.Button MediaPrevButton;

        internal System.Windows.Controls.Label TimeLabel;

        internal System.Windows.Controls.Button ExportButton;

        internal System.Windows.Controls.Button ImportButton;

        internal System.Windows.Controls.Label NameLabel;

        internal System.Windows.Controls.Button RenameButton;

        internal System.Windows.Controls.Label SizeLabel;

        internal System.Windows.Controls.Button DeleteButton;

        internal System.Windows.Controls.Label DateLabel;

        internal System.Windows.Controls.Button CopyButton;

        internal System.Windows.Controls.Button MoveButton;

        internal System.Windows.Controls.Button OpenButton;

        internal System.Windows.Controls.Label PathLabel;

        internal System.Windows.Controls.CheckBox ShowHiddenCheck;

        internal System.Windows.Controls.Label CountLabel;

        internal System.Windows.Controls.CheckBox AutoSaveCheck;

        internal System.Windows.Controls.CheckBox ConfirmCheck;

        private bool componentLoaded;
    }
}
