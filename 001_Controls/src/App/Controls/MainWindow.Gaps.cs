namespace App.Controls
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// The kiosk window's members that its other files use and none of them writes: the fields
    /// that MainWindow.cs declares under other names, the handlers Connect wires, and the steps of
    /// the event flow (HandleCommand, OnPollTick, OnRenameTick) and of the designer.
    /// </summary>
    public sealed partial class MainWindow
    {
        // The rubber band of the designer (MainWindow.Editing.cs) is the group MainWindow.cs declares
        // after recordingSession, the spinner it draws with.
        private bool isSelecting { get => isDragging; set => isDragging = value; }
        private double selectStartX { get => dragOriginX; set => dragOriginX = value; }
        private double selectStartY { get => dragOriginY; set => dragOriginY = value; }
        private double selectLeft { get => dragOffsetX; set => dragOffsetX = value; }
        private double selectTop { get => dragOffsetY; set => dragOffsetY = value; }
        private double selectWidth { get => dragWidth; set => dragWidth = value; }
        private double selectHeight { get => dragHeight; set => dragHeight = value; }

        // The handle drag (MainWindow.Editing.cs) is the group MainWindow.cs declares after totalDragY.
        private double handleLeft { get => startLeft; set => startLeft = value; }
        private double handleTop { get => startTop; set => startTop = value; }
        private double lastMouseX { get => startWidth; set => startWidth = value; }
        private double lastMouseY { get => startHeight; set => startHeight = value; }
        private double currentAngle { get => startAngle; set => startAngle = value; }
        private double handleAngle { get => startScale; set => startScale = value; }
        private FrameworkElement draggedHandle { get => hoverTarget; set => hoverTarget = value; }
        private Rectangle widthHandle { get => resizeHandleWE; set => resizeHandleWE = value; }
        private Rectangle heightHandle { get => resizeHandleNS; set => resizeHandleNS = value; }
        private Rectangle cornerHandle { get => resizeHandleNWSE; set => resizeHandleNWSE = value; }
        private ContextMenu alignMenu { get => contextMenu; set => contextMenu = value; }

        // The flash that OnSlideTick hides and the overlay that OnSecondTick plays are the two
        // items InitializeWorkspace puts over the page.
        private TextElement selectionOverlay => flashElement;
        private TextEditorPanel overlayItem => progressOverlay;

        // The selected items (MainWindow.Pages.cs) are the deck's.
        private Deck selection => deck;

        // The preview bounds that SetDisplayMode stores and MoveToScreen reads.
        private double previewLeft { get => viewLeft; set => viewLeft = value; }
        private double previewTop { get => viewTop; set => viewTop = value; }
        private double previewWidth { get => viewWidth; set => viewWidth = value; }
        private double previewHeight { get => viewHeight; set => viewHeight = value; }
        private int tickCount { get => tickCounter; set => tickCounter = value; }
        private int frameCount;

        // The screen's working area, kept from the first placement (MoveToScreen).
        private double screenLeft;
        private double screenTop;
        private double screenWidth;
        private double screenHeight;
        private bool firstPlacement;

        // With UseFixedSize the canvas keeps the page's own size instead of the screen's.
        private double fixedWidth => PageProcessor.GetWidth();
        private double fixedHeight => PageProcessor.GetHeight();

        // The toolbar drag (BeginLabelDrag, DragCanvas); the Pages.cs handlers store the end
        // position under the names dragX and dragY.
        private double dragLeft;
        private double dragTop;
        private double dragMouseX;
        private double dragMouseY;
        private double dragX => dragLeft;
        private double dragY => dragTop;

        private int cornerClickStep;
        private bool refreshingSelection;
        private bool reactivatePending;
        private int lastSelectedIndex;

        // One flag mutes OnMenuSelectionChanged: the list rebuild (ReloadAndSave) and the moves of
        // an entry (MoveItemUp/MoveItemDown) both set it.
        private bool suppressSelection;
        private bool suppressListEvents { get => suppressSelection; set => suppressSelection = value; }

        // The file that copy (SaveDocument) writes the selected items to and paste (ReloadSaved)
        // reads them from, for this run of the program.
        private readonly string layoutFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

        // The status line over the page's top left corner (RefreshSelectionLayout); it is the text
        // that OpenPage and AppConfig.UpdateStatus write to AppConfig.StatusText.
        private readonly TextBlock statusText = CreateStatusText();

        private static TextBlock CreateStatusText()
        {
            TextBlock text = new TextBlock
            {
                Foreground = Brushes.White,
                Background = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0)),
                IsHitTestVisible = false
            };
            AppConfig.StatusText = text;
            return text;
        }

        private TextBlock statusBadge
        {
            get
            {
                if (statusText.Parent == null)
                {
                    PreviewCanvas.Children.Add(statusText);
                    Panel.SetZIndex(statusText, 10001);
                }
                return statusText;
            }
        }

        private bool badgeHidden
        {
            set => VisibilityHelper.SetVisible(statusBadge, !value);
        }

        #region Handlers wired by Connect

        /// <summary>
        /// In the designer the arrow keys move the selected items by one unit; the move is saved
        /// when the key comes up (HandleKeyDown), as a handle drag is on mouse up.
        /// </summary>
        private void HandleKey(object sender, KeyEventArgs e)
        {
            if (!AppConfig.DesignMode || deck == null || activeItem == null || Keyboard.FocusedElement is TextBoxBase)
            {
                return;
            }
            double dx = 0.0;
            double dy = 0.0;
            switch (e.Key)
            {
                case Key.Left:
                    dx = -1.0;
                    break;
                case Key.Right:
                    dx = 1.0;
                    break;
                case Key.Up:
                    dy = -1.0;
                    break;
                case Key.Down:
                    dy = 1.0;
                    break;
                default:
                    return;
            }
            deck.MoveSelection(dx, dy, false);
            PositionHandles();
            movedByKey = true;
            e.Handled = true;
        }

        /// <summary>
        /// Wired to PreviewKeyUp: ends a keyboard move in the designer, and outside it passes the key
        /// to HandleKeyUp, as the preview window does for keys pressed over the camera picture.
        /// </summary>
        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (movedByKey)
            {
                movedByKey = false;
                AdvancePageIndex();
                return;
            }
            if (!AppConfig.DesignMode)
            {
                HandleKeyUp(e.Key.ToString());
            }
        }

        /// <summary>
        /// When the window comes back from the minimise the Minimize action asked for, the timers
        /// that action stopped run again.
        /// </summary>
        private void OnStateChanged(object sender, EventArgs e)
        {
            if (WindowState != WindowState.Minimized && isMinimizedByUser)
            {
                isMinimizedByUser = false;
                SetTimersEnabled(true);
            }
        }

        /// <summary>
        /// Saves the screen as it is in the designer. On the print layout screen the save also
        /// renews the default picture (AdvanceAfterLoad), which is why its tooltip differs there.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            ApplyViewState();
            SavePages();
        }

        /// <summary>
        /// Writes a picture of the screen to a file the user picks, in the configured image format.
        /// </summary>
        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = NormalizePageName(CurrentMode)
            };
            if (dialog.ShowDialog(this) == true)
            {
                ApplyViewState();
                SavePage(CurrentMode, dialog.FileName, 96, false);
            }
        }

        // The four category radios pick the list of screens (one per display, SetActiveScreen)
        // that the designer shows and edits.
        private void OnFirstCategory(object sender, RoutedEventArgs e) => SelectCategory(1, LeftListBox, ModeRadioA);
        private void OnSecondCategory(object sender, RoutedEventArgs e) => SelectCategory(2, RightListBox, ModeRadioB);
        private void OnThirdCategory(object sender, RoutedEventArgs e) => SelectCategory(3, QueueListBox, ModeRadioC);
        private void OnFourthCategory(object sender, RoutedEventArgs e) => SelectCategory(4, HistoryListBox, ModeRadioD);

        /// <summary>
        /// Shows the category's list alone in the lists' common place and opens its first screen
        /// (RefreshSelectionLayout).
        /// </summary>
        private void SelectCategory(int category, ListBox list, RadioButton radio)
        {
            activeCategory = category;
            activeList = list;
            radio.IsChecked = true;
            VisibilityHelper.SetVisible(LeftListBox, list == LeftListBox);
            VisibilityHelper.SetVisible(RightListBox, list == RightListBox);
            VisibilityHelper.SetVisible(QueueListBox, list == QueueListBox);
            VisibilityHelper.SetVisible(HistoryListBox, list == HistoryListBox);
            RefreshSelectionLayout();
        }

        /// <summary>
        /// The row of category radios above the lists counts as shown when ApplyControlVisibility
        /// has left a second category to pick; with the first alone, the lists take its place.
        /// </summary>
        private bool IsCategoryBarShown()
        {
            return ModeRadioB.Visibility == Visibility.Visible || ModeRadioC.Visibility == Visibility.Visible || ModeRadioD.Visibility == Visibility.Visible;
        }

        #endregion

        #region Event flow

        /// <summary>
        /// The filter screen is part of the flow for the current media: photos follow the second
        /// activity's setting, video, karaoke and question recordings the first's (as the screen
        /// list in RebuildMenuItems enables it).
        /// </summary>
        private bool IsVideoReady()
        {
            return AppConfig.MediaType == ActionCode.Photo ? AppConfig.ActivityBFilterEnabled : AppConfig.ActivityAFilterEnabled;
        }

        /// <summary>
        /// The props screen is part of the flow for the current media, chosen as in IsVideoReady.
        /// </summary>
        private bool IsAudioReady()
        {
            return AppConfig.MediaType == ActionCode.Photo ? AppConfig.ActivityBPropsEnabled : AppConfig.ActivityAPropsEnabled;
        }

        /// <summary>
        /// With auto save the visitor does not wait for the save thread, and the session's file
        /// stays the one recorded (ProcessFileConversion).
        /// </summary>
        private bool CanAutoSave()
        {
            return AppConfig.AutoSave;
        }

        /// <summary>
        /// Converts the recording and copies it out (ProcessFileConversion, CopyFileWithLog) on a
        /// background thread; forceTick stays set until that is done. When the visitor waits for it,
        /// the rename timer moves on from the waiting screen once the thread has finished.
        /// </summary>
        private void StartSaveThread()
        {
            if (forceTick)
            {
                return;
            }
            forceTick = true;
            Thread thread = new Thread(() =>
            {
                ProcessFileConversion();
                CopyFileWithLog();
            });
            // The converter may ask for ffmpeg in a Windows Forms dialog, which needs an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!CanAutoSave())
            {
                renameTimer.Start();
            }
        }

        /// <summary>
        /// While the status helper still writes the recording (isCountingDown), the flow waits on
        /// the screen without a time limit that the save wait uses too; the rename timer takes the
        /// file and routes on from this screen again (ResetSession).
        /// </summary>
        private bool ShowPendingSwitch()
        {
            if (!isCountingDown)
            {
                return false;
            }
            pendingName = CurrentMode;
            nextState = StringTable.Get(-2080724885);
            renameTimer.Start();
            return true;
        }

        /// <summary>
        /// While the save thread runs, the flow waits on the same screen, and the rename timer routes
        /// on when the thread has finished.
        /// </summary>
        private bool TryEnterWaiting()
        {
            if (!forceTick)
            {
                return false;
            }
            nextState = StringTable.Get(-2080724885);
            renameTimer.Start();
            return true;
        }

        /// <summary>
        /// Ends the session and goes back to the first screen of the list (ResetSession2).
        /// </summary>
        private void ApplyNavigation()
        {
            ResetSession2();
        }

        /// <summary>
        /// A cancelled or declined session ends as a finished one does.
        /// </summary>
        private void ApplyNextAction()
        {
            ApplyNavigation();
        }

        /// <summary>
        /// When a page's time runs out, its own action runs, as a press on the page does
        /// (ShowOverlayIfReady). A page that has none moves on as the guest's Next does (a review
        /// goes on to the next photo); one that waits for the guest's choice, or that Next leaves
        /// open (a box or an answer still empty), ends the session, so an idle booth goes back to
        /// the attract screen.
        /// </summary>
        private void ApplyEndAction()
        {
            string page = CurrentMode;
            bool idle = PageProcessor.GetKind() == ActionCode.Nothing;
            if (idle && PageProcessor.WaitsForChoice)
            {
                ApplyNavigation();
                return;
            }
            CurrentKind = idle ? ActionCode.Next : PageProcessor.GetKind();
            currentTag = PageProcessor.ItemTag;
            HandleCommand(false);
            if (idle && CurrentMode == page)
            {
                ApplyNavigation();
            }
        }

        /// <summary>
        /// On a recording screen the recording just made becomes the session's video before the
        /// press is routed, so the conversion and the answer steps find it.
        /// </summary>
        private void AddVideoAnswer()
        {
            if (IsSpecialMode() && !string.IsNullOrEmpty(AppConfig.RecordingPath))
            {
                AppConfig.VideoFile = AppConfig.RecordingPath;
            }
        }

        /// <summary>
        /// A Next press whose item or page names another screen in its tag goes to that screen.
        /// </summary>
        private bool TryNavigateNext()
        {
            if (CurrentKind != ActionCode.Next || string.IsNullOrEmpty(currentTag) || !File.Exists(AppConfig.PagesFolder + NormalizePageName(currentTag) + StringTable.Get(-2080720587)))
            {
                return false;
            }
            RecordHistory();
            OpenPage(currentTag, false);
            return true;
        }

        /// <summary>
        /// A press whose tag lists several screens (separated by FieldSeparator) goes to one of them
        /// at random.
        /// </summary>
        private bool PickRandomTag(ref string tag)
        {
            if (string.IsNullOrEmpty(currentTag))
            {
                return false;
            }
            string[] choices = currentTag.Split(new[] { AppConfig.FieldSeparator }, StringSplitOptions.RemoveEmptyEntries);
            if (choices.Length < 2)
            {
                return false;
            }
            tag = choices[new Random().Next(choices.Length)];
            return true;
        }

        /// <summary>
        /// Stops the one-second timer while a dialog is open or the window is minimised, and starts
        /// it again afterwards (it runs only outside the designer, as SetDisplayMode starts it).
        /// </summary>
        private void SetTimersEnabled(bool enabled)
        {
            if (enabled && !AppConfig.DesignMode)
            {
                photoTimer.Start();
            }
            else
            {
                photoTimer.Stop();
            }
        }

        /// <summary>
        /// Plays another event: its settings file becomes the one in use, and the screens are
        /// listed again and pageName (or the first screen) opened.
        /// </summary>
        private void LoadDocument(string eventFile, string pageName)
        {
            AppConfig.CurrentEventFile = eventFile;
            AppConfig.SettingsFilePath = eventFile;
            AppConfig.LoadSettings();
            ReloadAndSave(pageName);
        }

        /// <summary>
        /// Names the recording about to start (ResumePlayback) with the extension of its recording
        /// method (0 AVI, 1 ASF, else MP4, as BeginCapture sets it); a helper's recording keeps the
        /// extension of the file it wrote (the rename timer).
        /// </summary>
        private void SaveCurrentItem()
        {
            string extension = AppConfig.RecordingMethodIndex == 0 ? ".avi" : AppConfig.RecordingMethodIndex == 1 ? ".wmv" : ".mp4";
            AppConfig.RecordingPath = AppConfig.GetWorkingFilePath() + BuildFileName(AppConfig.EventType.ToString(), AppConfig.SessionPhotos) + extension;
        }

        /// <summary>
        /// The name, without folder and extension, of a file made in the session: the kind word
        /// from the translations, the time and the index.
        /// </summary>
        private string BuildFileName(string kind, int index)
        {
            return kind + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + "_" + index;
        }

        /// <summary>
        /// Notes a file the session made in the program's log.
        /// </summary>
        private void LogEntry(string fileName)
        {
            AppConfig.AddLogEntry(0, 0, fileName);
        }

        /// <summary>
        /// Adds one answer line to the session record, which SaveAll writes to the session file.
        /// </summary>
        private void AppendLog(string line)
        {
            AppConfig.SessionData += line + Environment.NewLine;
        }

        /// <summary>
        /// Keeps a third-size copy of a photo of the session as its caption picture (the slots
        /// ResetState clears); an index outside the slots (no photo yet) keeps nothing.
        /// </summary>
        private void SaveThumbnail(string path, int index)
        {
            if (index < 0 || index >= AppConfig.CaptionFiles.Length)
            {
                return;
            }
            string thumbnail = AppConfig.TempFolder + "thumbnail" + index + System.IO.Path.GetExtension(path);
            AppConfig.ResizeImage(path, thumbnail, Math.Max(1, AppConfig.PhotoWidth / 3), Math.Max(1, AppConfig.PhotoHeight / 3));
            AppConfig.CaptionFiles[index] = thumbnail;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Copies one group of settings (ApplyCategoryProperties) from the page (group 1) or the
        /// selected item (groups 2 to 5) onto the page or the items of its kind, on this screen or
        /// on every screen of the list.
        /// </summary>
        private void LoadSelection(int group, bool allScreens)
        {
            BaseItem source = group == 1 ? (BaseItem)PageProcessor : activeItem;
            if (source == null)
            {
                return;
            }
            pathParts = source.SettingsText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            currentCard = source.CardId;
            cardKind = source.GetCardKind();
            ApplyChoice(group, allScreens);
        }

        /// <summary>
        /// Applies ApplyModeToItems with mode to this screen, or to every screen of the list in
        /// turn, then reopens this one.
        /// </summary>
        private void ApplyChoice(int mode, bool allScreens)
        {
            if (!allScreens)
            {
                ApplyModeToItems(mode);
                return;
            }
            string current = CurrentMode;
            for (int i = 0; i < activeList.Items.Count; i++)
            {
                ListBoxItem entry = (ListBoxItem)activeList.Items[i];
                string name = LocalizationHelper.GetTranslation(entry.Content.ToString());
                if (entry.IsEnabled && name != StringTable.Get(-2080724601))
                {
                    OpenPage(name, true);
                    ApplyModeToItems(mode);
                }
            }
            OpenPage(current, true);
        }

        #endregion
    }
}
