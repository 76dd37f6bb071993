/*
 * Builds, registers and drives the interactive items placed on the page surface, and resets the
 * per-session state around them. CreateItem hands out a lazily created item for an element kind,
 * either one shared instance or the next slot of a fixed array. It records each item in the shared
 * elements array, which HandleCommand, the focus helpers and UpdateVolumes later walk up to
 * elementCount. Commands raised by item panels go through HandleCommand, which may copy or rebuild
 * the output file and finally restarts the poll timer. ResetState, ResetCounters and ResetSession2
 * clear counters, captions and temporary files between sessions, and PlayNextSong and
 * PlayNextVideo step through the placeholder lists.
 */
namespace App.Controls {
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using AppSettings = AppConfig;
    using ResourceLocator = StringTable;
    using ElementInitializer = LocalizationHelper;
    using Preferences = InkOverlay;
    using Animator = VisibilityHelper;
    using ButtonAction = ActionCode;
    using ButtonItem = global::ImageViewer;
    using OutputPaths = global::StatusManager;

    public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Returns the item for the given kind, or null when that kind's slot array is full. Each
        /// kind either reuses one shared field or takes the next entry of its slot array. In both
        /// cases the object is created only the first time, so handlers attached inside these
        /// branches are subscribed once. Some kinds also disable a toolbar button when they are
        /// chosen or when their limit is reached.
        /// </summary>
        private DesignerItem CreateItem(ElementKind kind) {
            DesignerItem item = null;
            if (kind == ElementKind.KioskPhoto) {
                // The shared panel is kept across calls, so every KioskPhoto request returns the
                // same object and also turns recording on and clears decorators.
                if (songPanel == null) {
                    songPanel = new SliderItem();
                }

                item = songPanel;
                Animator.Disable(StopButton);
                Preferences.Recording = true;
                ClearDecorators();
            } else if (kind == ElementKind.KioskVideo) {
                if (videoPanel == null) {
                    videoPanel = new CheckBoxItem();
                }

                item = videoPanel;
                Animator.Disable(PauseButton);
            } else if (kind == ElementKind.Video) {
                if (videoItemPanel == null) {
                    // The tick handler is attached only when the panel is first built, so reusing
                    // it does not subscribe OnModeChanged twice.
                    videoItemPanel = new Effect(PageProcessor.Surface);
                    videoItemPanel.AddTickHandler(OnModeChanged);
                }

                item = videoItemPanel;
            } else if (kind == ElementKind.First) {
                // songCount is the next free index into songSlots, and 20 is both the limit and
                // the array bound.
                if (songCount < 20) {
                    // A slot keeps its object after the count moves past it, so a later call at
                    // the same index reuses that object instead of building a new one.
                    if (songSlots[songCount] == null) {
                        songSlots[songCount] = new DialogButtonItem();
                    }

                    item = songSlots[songCount];
                    songCount++;

                    // Have we hit our First page limit?
                    if (songCount == 20) {
                        // With the ScanButton disabled, the next First request falls into the else
                        // branch and gets null.
                        Animator.Disable(ScanButton);
                    }
                } else {
                    // Returning here skips all the registration below, so a full array adds
                    // nothing to the surface or to elements.
                    return null;
                }
            } else if (kind == ElementKind.Upload) {
                if (videoCount < 20) {
                    if (videoSlots[videoCount] == null) {
                        videoSlots[videoCount] = new TextElement();
                        // The completion handler is attached only at construction, so each Upload
                        // slot raises OnStandardTick once per completion, even after reuse.
                        videoSlots[videoCount].SetCompletedHandler(OnStandardTick);
                    }

                    item = videoSlots[videoCount];
                    videoCount++;

                    // Have we hit our Upload page limit?
                    if (videoCount == 20) {
                        Animator.Disable(PlayButton);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.SwipingNapkin) {
                // SwipingNapkin uses the same pattern with a limit of 4. For example, the fourth
                // call sets photoCount to 4 and disables ToolButton6.
                if (photoCount < 4) {
                    if (menuSlots[photoCount] == null) {
                        menuSlots[photoCount] = new LabelElement();
                        menuSlots[photoCount].SetCompletedHandler(OnStandardTick);
                    }

                    item = menuSlots[photoCount];
                    photoCount++;

                    // Have we hit our SwipingNapkin page limit?
                    if (photoCount == 4) {
                        Animator.Disable(ToolButton6);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.StickerBooth) {
                if (textCount < 4) {
                    if (menuPanelSlots[textCount] == null) {
                        menuPanelSlots[textCount] = new ButtonElement();
                    }

                    item = menuPanelSlots[textCount];
                    textCount++;

                    // Have we hit our StickerBooth page limit?
                    if (textCount == 4) {
                        Animator.Disable(FitButton);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.SignatureScreen) {
                // SignatureScreen allows one item, and its completion goes to OnAltTick rather
                // than OnStandardTick.
                if (titleCount < 1) {
                    if (titleSlots[titleCount] == null) {
                        titleSlots[titleCount] = new MediaElement2();
                        titleSlots[titleCount].SetCompletedHandler(OnAltTick);
                    }

                    item = titleSlots[titleCount];
                    titleCount++;

                    // Have we hit our SignatureScreen page limit?
                    if (titleCount == 1) {
                        Animator.Disable(FitButton);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.WaitingScreen) {
                // Waiting-screen style panels are single shared instances that send commands to
                // HandleCommand. ActivateItem runs on every request, not only when the panel is
                // created.
                if (textPanel == null) {
                    textPanel = new LineItem();
                    textPanel.SetCommandHandler(HandleCommand);
                }

                item = textPanel;
                ActivateItem(textPanel);
            } else if (kind == ElementKind.WhileYouWaitScreen) {
                if (screenPanel == null) {
                    screenPanel = new ArrowItem();
                    screenPanel.SetCommandHandler(HandleCommand);
                }

                item = screenPanel;
                ActivateItem(screenPanel);
            } else if (kind == ElementKind.PrintScreen) {
                if (documentPanel == null) {
                    documentPanel = new DocumentPanel();
                    documentPanel.SetCommandHandler(HandleCommand);
                }

                // The print screen also disables SettingsButton each time it is requested.
                Animator.Disable(SettingsButton);
                item = documentPanel;
                ActivateItem(documentPanel);
            } else if (kind == ElementKind.PrintScreenA) {
                if (listPanel == null) {
                    listPanel = new ConnectorItem();
                    listPanel.SetCommandHandler(HandleCommand);
                }

                item = listPanel;
                ActivateItem(listPanel);
            } else if (kind == ElementKind.Touch) {
                // Touch fields allow six, disable no button and set hasTextSlot. Pressing Enter in
                // one moves focus through FocusNextVisible.
                if (photoSlots < 6) {
                    if (photoSlotsArray[photoSlots] == null) {
                        photoSlotsArray[photoSlots] = new NumberFieldItem();
                        photoSlotsArray[photoSlots].SetEnterHandler(FocusNextVisible);
                    }

                    item = photoSlotsArray[photoSlots];
                    photoSlots++;
                    hasTextSlot = true;
                } else {
                    return null;
                }
            } else if (kind == ElementKind.Picture) {
                // The Picture limit depends on feature 2: it is 1 by default and 4 when enabled.
                // With the feature on, the fourth call raises buttonCount to 4 and disables
                // RotateLeftButton. ResetState walks all four buttonSlots entries.
                int limit = 1;

                if (AppSettings.IsFeatureEnabled(2, false)) {
                    limit = 4;
                }

                if (buttonCount < limit) {
                    if (buttonSlots[buttonCount] == null) {
                        buttonSlots[buttonCount] = new ButtonItem();
                    }

                    item = buttonSlots[buttonCount];
                    buttonCount++;

                    // Have we hit our picture page limit?
                    if (buttonCount == limit) {
                        Animator.Disable(RotateLeftButton);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.SoSoCard) {
                if (settingsCount < 1) {
                    if (settingsSlots[settingsCount] == null) {
                        settingsSlots[settingsCount] = new LabelItem();
                    }

                    item = settingsSlots[settingsCount];
                    settingsCount++;

                    // Have we hit our SoSoCard page limit?
                    if (settingsCount == 1) {
                        Animator.Disable(CropButton);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.Template) {
                // The template bar is stored on AppSettings rather than on this window. It is
                // created with mainCanvas the first time and shared after that.
                if (AppSettings.SharedBar == null) {
                    AppSettings.SharedBar = new BarItem(mainCanvas);
                }

                item = AppSettings.SharedBar;

                Animator.Disable(MuteButton);
            } else if (kind == ElementKind.Survey) {
                if (documentCount < 20) {
                    if (textSlots[documentCount] == null) {
                        textSlots[documentCount] = new ButtonItem2();
                    }

                    item = textSlots[documentCount];
                    documentCount++;

                    // Have we hit our Survey page limit?
                    if (documentCount == 20) {
                        Animator.Disable(FlipButton);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.Photo) {
                if (documentSlots < 1) {
                    if (documentSlotArray[documentSlots] == null) {
                        documentSlotArray[documentSlots] = new BorderElement();
                        documentSlotArray[documentSlots].SetCompletedHandler(OnAltTick);
                    }

                    item = documentSlotArray[documentSlots];
                    documentSlots++;

                    // Have we hit our Photo page limit?
                    if (documentSlots == 1) {
                        Animator.Disable(RotateRightButton);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.Postcard) {
                if (screenCount < 1) {
                    if (screenSlots[screenCount] == null) {
                        // The Postcard item is built around MediaPlayer.
                        screenSlots[screenCount] = new ScreenItem(MediaPlayer);
                    }

                    item = screenSlots[screenCount];
                    screenCount++;

                    // Have we hit our Postcard page limit?
                    if (screenCount == 1) {
                        Animator.Disable(RedoButton);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.Photos) {
                if (listCount < 1) {
                    if (listSlots[listCount] == null) {
                        listSlots[listCount] = new GridElement();
                        // The Photos item's completion handler is OnNextClick, so finishing it can
                        // move to the next page.
                        listSlots[listCount].SetCompletedHandler(OnNextClick);
                    }

                    item = listSlots[listCount];
                    listCount++;

                    // Have we hit our Photos page limit?
                    if (listCount == 1) {
                        Animator.Disable(ToolButton15);
                    }
                } else {
                    return null;
                }
            } else if (kind == ElementKind.Queue) {
                if (menuView == null) {
                    menuView = new MenuView(true);
                }


                item = menuView;

                Animator.Disable(RecordButton);
            }

            // Shared registration for every kind. The item is added to the surface, un-highlighted
            // and appended to elements, which is the list other methods scan up to elementCount.
            PageProcessor.Surface.Children.Add(item);
            item.Highlighted = false;

            elements[elementCount] = item;
            elementCount++;

            // A Frame that already has a parent belongs to an item registered before. Skipping
            // this block for such an item stops the mouse handlers being attached a second time.
            if (item.Frame.Parent == null) {
                itemCanvas.Children.Add(item.Frame);
                item.PreviewMouseDown += OnItemMouseDown;
                item.PreviewMouseMove += OnItemMouseMove;
                item.PreviewMouseUp += OnItemMouseUp;
            }

            // Defaults are reset on every request, so a reused item starts from its default values
            // rather than its previous session's.
            item.ResetDefaults();

            if (AppSettings.IsEditing) {
                // In editing mode the SizeAll cursor shows that the item can be dragged.
                item.SetCursor(System.Windows.Input.Cursors.SizeAll);
            }

            BringToFront(item);
            return item;
        }
        /// <summary>
        /// Calls Prepare on the panel and then Select with -1. Every waiting and print screen
        /// request runs this.
        /// </summary>
        private void ActivateItem(ItemPanel panel) {
            panel.Prepare();
            panel.Select(-1);
        }

        /// <summary>
        /// Handles a command string raised by an item panel. It first acts on the panel's ItemType,
        /// then applies the face overlay logic for document panels, and always ends by restarting
        /// the timer and resetting drag state.
        /// </summary>
        private void HandleCommand(ItemPanel panel, string command) {
            focusPending = true;

            switch (panel.ItemType) {
                case ItemKind.Preview:
                    AppSettings.Player.Play(command);
                    break;
                case ItemKind.Phototarget:
                    // DisplayPhoto runs only when the requested photo differs from the current
                    // one, so repeating the same command does not redraw.
                    if (command != AppSettings.CurrentPhoto) {
                        AppSettings.CurrentPhoto = command;
                        AppSettings.DisplayPhoto(false, false);
                    }

                    break;
                case ItemKind.Phototargeta:
                    karaokeTitle = command;
                    break;
                case ItemKind.Phototargetb:
                    // Outside editing, each TextElement in state 1 is set back to state 0. The
                    // command's file name is read as a number, and the matching work-folder file
                    // is copied over OutputFile. For example, a command ending in 3.jpg gives
                    // copyIndex 3. A non-numeric file name makes Convert.ToInt32 throw before the
                    // try block is reached.
                    if (!AppSettings.IsEditing) {
                        for (int index = 0; index < elementCount; index++) {
                            if (elements[index] is TextElement && elements[index].GetState() == 1) {
                                elements[index].SetState(0);
                                copyIndex = Convert.ToInt32(Path.GetFileNameWithoutExtension(command));

                                try {
                                    // The empty catch swallows copy failures, so Refresh below
                                    // still runs and OutputFile keeps its previous content.
                                    File.Copy(AppSettings.WorkFolder + AppSettings.FormatName(ResourceLocator.GetString(-2080719184), 1) + copyIndex + Path.GetExtension(AppSettings.OutputFile), AppSettings.OutputFile, true);
                                } catch {
                                }

                                elements[index].Refresh();
                            }
                        }
                    }

                    break;
            }

            if (panel is DocumentPanel && !AppSettings.IsEditing) {
                int transferIndex;

                // A command containing that resource string clears every overlay. For any other
                // command, RemoveOverlay is tried first and AddOverlay runs only if nothing was
                // removed, so a repeated command toggles that overlay off and on.
                if (command.ToLower().Contains(ResourceLocator.GetString(-2080720460))) {
                    FaceOverlay.Overlays.Clear();
                } else if (!FaceOverlay.RemoveOverlay(command)) {
                    int scanIndex;
                    bool enabled = false;

                    // enabled becomes true if any TextElement is in state 1, and is passed to
                    // AddOverlay.
                    for (scanIndex = 0; scanIndex < elementCount; scanIndex++) {
                        if (elements[scanIndex] is TextElement && elements[scanIndex].GetState() == 1) {
                            enabled = true;
                            break;
                        }
                    }

                    FaceOverlay.AddOverlay(command, enabled, OutputPaths.ShowStatusOnStart);
                }

                // While an overlay frame is current, each TextElement in state 1 rebuilds the
                // image. It uses altFallbackName when EmailMode is above zero and backupFile
                // otherwise, then copies SourceFile over OutputFile. This copy is not wrapped in
                // try, so an IO failure here propagates out of HandleCommand.
                if (FaceOverlay.CurrentFrame != null) {
                    for (transferIndex = 0; transferIndex < elementCount; transferIndex++) {
                        if (elements[transferIndex] is TextElement && elements[transferIndex].GetState() == 1) {
                            if (AppSettings.EmailMode > 0) {
                                FaceOverlay.ProcessImageFile(altFallbackName);
                            } else {
                                FaceOverlay.ProcessImageFile(backupFile);
                            }

                            File.Copy(AppSettings.SourceFile, AppSettings.OutputFile, true);

                            if (AppSettings.EmailMode > 0) {
                                try {
                                    // In email mode a second copy goes to the work folder with
                                    // index 0. Failures on this copy are ignored.
                                    File.Copy(AppSettings.SourceFile, AppSettings.WorkFolder + ResourceLocator.GetString(-2080719184) + 0 + Path.GetExtension(finalFile), true);
                                } catch {
                                }
                            }

                            // ShotCount - 1 targets the latest shot. For example, with ShotCount 3
                            // the thumbnail is written for index 2.
                            SaveThumbnail(AppSettings.OutputFile, AppSettings.ShotCount - 1);
                            elements[transferIndex].Refresh();
                        }
                    }
                }
            }

            RestartTimer();
            ResetDragState();
        }
        /// <summary>
        /// Restarts the poll timer only if it is already running and the app is not in editing
        /// mode, so a stopped timer stays stopped.
        /// </summary>
        public void RestartTimer() {
            if (!AppSettings.IsEditing && pollTimer.IsEnabled) {
                StopPendingTimer();
                pollTimer.Start();
            }
        }

        /// <summary>
        /// In editing mode, an active Effect has its handles repositioned, and any other active
        /// item is ignored. Outside editing, the reported action becomes CurrentKind.
        /// </summary>
        private void OnModeChanged(ButtonAction action) {
            if (AppSettings.IsEditing) {
                if (activeItem is Effect) {
                    PositionHandles();
                    return;
                }
            } else {
                CurrentKind = action;
            }
        }

        /// <summary>
        /// Completion handler for Upload and SwipingNapkin items. Outside editing, it calls
        /// AdvanceWhenStateSix exactly once whichever mode branch is taken.
        /// </summary>
        private void OnStandardTick(object sender, EventArgs e) {
            if (!AppSettings.IsEditing) {
                if (CurrentMode == ResourceLocator.GetString(-2080723321) && !AppSettings.ModeAEnabled) {
                    AdvanceWhenStateSix();
                    return;
                }

                if (CurrentMode == ResourceLocator.GetString(-2080724658) && !AppSettings.ModeBEnabled) {
                    AdvanceWhenStateSix();
                    return;
                }

                if (CurrentMode == ResourceLocator.GetString(-2080724644) && !AppSettings.ModeCEnabled) {
                    AdvanceWhenStateSix();
                    return;
                }

                AdvanceWhenStateSix();
            }
        }

        /// <summary>
        /// Completion handler for SignatureScreen and Photo items. Outside editing, it calls
        /// AdvanceWhenStateFour exactly once.
        /// </summary>
        private void OnAltTick(object sender, EventArgs e) {
            if (!AppSettings.IsEditing) {
                if (CurrentMode == ResourceLocator.GetString(-2080723321) && !AppSettings.ModeAEnabled) {
                    AdvanceWhenStateFour();
                    return;
                }

                if (CurrentMode == ResourceLocator.GetString(-2080724658) && !AppSettings.ModeBEnabled) {
                    AdvanceWhenStateFour();
                    return;
                }

                if (CurrentMode == ResourceLocator.GetString(-2080724644) && !AppSettings.ModeCEnabled) {
                    AdvanceWhenStateFour();
                    return;
                }

                AdvanceWhenStateFour();
            }
        }

        private void OnNextClick(object sender, EventArgs e) {
            // Runs only outside editing and while the page processor is in the Thumbnail state.
            // The current page is saved first so it can be compared after the Next command is
            // handled.
            if (!AppSettings.IsEditing && PageProcessor.GetState() == ToolState.Thumbnail) {
                string page = CurrentMode;
                CurrentKind = ButtonAction.Next;
                HandleCommand(false);
                // A count that ends on a page that Next leaves open (an answer still empty) ends the
                // session, as a page's time does (ApplyEndAction).
                if (CurrentMode == page) {
                    ApplyNavigation();
                }
            }
        }

        /// <summary>
        /// Enter handler for touch fields that moves focus to another visible NumberFieldItem. If
        /// the sender is not in elements, senderIndex stays 0.
        /// </summary>
        private void FocusNextVisible(object sender, EventArgs e) {
            int index;

            int senderIndex = 0;

            for (int scan = 0; scan < elementCount; scan++) {
                if (elements[scan] == sender) {
                    // A Queue element as sender stops the move entirely.
                    if (elements[scan].ElementType == ElementKind.Queue) {
                        return;
                    } else {
                        senderIndex = scan;
                        break;
                    }
                }
            }

            int start = 0;

            // Find a visible control
            for (int next = senderIndex + 1; next < elementCount; next++) {
                if (elements[next] is NumberFieldItem && elements[next].IsVisible) {
                    start = next;
                    break;
                }
            }

            // Find the next visible touch control on the page
            for (index = start; index < elementCount; index++) {
                // The sender is excluded so that wrapping around does not give focus back to the
                // field that raised the event.
                if (elements[index] is NumberFieldItem && elements[index].IsVisible && elements[index] != sender) {
                    ((NumberFieldItem)elements[index]).Input.Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the translated content of the first enabled LeftListBox item whose Tag differs
        /// from the resource string, or an empty string if no item qualifies.
        /// </summary>
        private string GetSelectedLabel() {
            for (int index = 0; index < LeftListBox.Items.Count; index++) {
                ListBoxItem listItem = (ListBoxItem)LeftListBox.Items[index];

                if (listItem.IsEnabled && listItem.Tag.ToString() != ResourceLocator.GetString(-2080720550)) {
                    return ElementInitializer.GetTranslation(listItem.Content.ToString());
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Starts a new session by reloading settings and clearing session counters, captions,
        /// photos, output paths and temporary files. It then resets the items that already exist
        /// and the face overlays.
        /// </summary>
        private void ResetState() {
            AppSettings.LoadSettings();

            ActionPending = false;

            // This runs after LoadSettings, so bisCount takes the freshly loaded InitialCount.
            bisCount = AppSettings.InitialCount;

            conversionDone = false;

            AppSettings.SessionName = string.Empty;
            AppSettings.SessionIndex = 0;

            // Reset to page 1
            AppSettings.CurrentPage = 1;

            // Clear our list
            AppSettings.ClearList();

            isFirstRun = true;
            hasRepeatGroupA = false;
            completionFlag = false;
            firstPass = false;
            hasRepeatGroupC = false;

            // Captions and CaptionFiles are indexed 0 to 9 here, so both must hold at least ten
            // entries.
            for (int index = 0; index < 10; index++) {
                AppSettings.Captions[index] = string.Empty;
                AppSettings.CaptionFiles[index] = string.Empty;
            }

            AppSettings.ShotCount = 0;
            AppSettings.RetakeCount = 0;
            fallbackState = string.Empty;
            pendingSource = string.Empty;
            lastPrefix = string.Empty;
            AppSettings.Counter1 = 0;
            AppSettings.Counter2 = 0;
            AppSettings.Counter3 = 0;
            AppSettings.Counter4 = 0;
            AppSettings.CurrentPhoto = string.Empty;
            CaptureSession.overlayActive = false;
            AppSettings.SecondaryPhoto = string.Empty;
            AppSettings.OutputFile = string.Empty;
            // This is the AppSettings method, not the DeleteTempFiles method of this window that
            // ResetSession2 calls.
            AppSettings.DeleteTempFiles();
            AppSettings.CurrentAction = ButtonAction.Nothing;
            CurrentKind = ButtonAction.Nothing;

            // The loop bounds match the slot array sizes used in CreateItem: four Picture buttons
            // and six Touch fields. Only slots that were created are reset.
            for (int buttonIndex = 0; buttonIndex < 4; buttonIndex++) {
                if (buttonSlots[buttonIndex] != null) {
                    buttonSlots[buttonIndex].ResetScale();
                }
            }

            for (int fieldIndex = 0; fieldIndex < 6; fieldIndex++) {
                if (photoSlotsArray[fieldIndex] != null) {
                    photoSlotsArray[fieldIndex].SetText(string.Empty);
                }
            }

            ResetCounters();
            FaceOverlay.ClearOverlays(true);
            FaceOverlay.ReleaseResources();
            ResolveMediaType();
        }

        private void ResetCounters() {
            if (videoPanel != null) {
                // Mode 3 is applied to the KioskVideo panel and to every created Upload slot,
                // across all 20 indexes.
                videoPanel.SetMode(3);
            }

            for (int index = 0; index < 20; index++) {
                if (videoSlots[index] != null) {
                    videoSlots[index].SetMode(3);
                }
            }
        }

        /// <summary>
        /// Shows the next placeholder photo unless an overlay is active. In random mode the index
        /// is drawn afresh on each call. Otherwise elapsedSeconds walks the list and wraps to 0.
        /// For example, with three placeholders the indexes go 0, 1, 2, 0.
        /// </summary>
        private void PlayNextSong() {
            if (CaptureSession.overlayActive) {
                return;
            }

            // Do we have placeholders?
            if (AppSettings.PhotoPlaceholders.Count > 0) {
                // Should we display them randomly?
                if (AppSettings.RandomPhotos) {
                    Random random = new Random();

                    // Get a random index number.
                    AppSettings.CurrentPhoto = AppSettings.PhotoPlaceholders[random.Next(AppSettings.PhotoPlaceholders.Count)];

                    // Display the photo.
                    AppSettings.DisplayPhoto(false, false);
                } else {
                    // Display the photo.
                    AppSettings.CurrentPhoto = AppSettings.PhotoPlaceholders[elapsedSeconds];
                    AppSettings.DisplayPhoto(false, false);

                    // Increment our counter.
                    elapsedSeconds++;

                    // Have we hit our maximum?
                    if (elapsedSeconds == AppSettings.PhotoPlaceholders.Count) {
                        elapsedSeconds = 0;
                    }
                }
            }
        }

        private void PlayNextVideo() {
            // Mirrors PlayNextSong for videos. It is skipped while a file is loaded and steps
            // countdownSeconds as the sequential index.
            if (CaptureSession.fileLoaded) {
                return;
            }

            // Do we have placeholders?
            if (AppSettings.VideoPlaceholders.Count > 0) {
                // Should we display them randomly?
                if (AppSettings.RandomVideos) {
                    Random random = new Random();

                    // Get a random index number.
                    AppSettings.Player.Play(AppSettings.VideoPlaceholders[random.Next(AppSettings.VideoPlaceholders.Count)]);

                } else {

                    AppSettings.Player.Play(AppSettings.VideoPlaceholders[countdownSeconds]);

                    // Increment our counter.
                    countdownSeconds++;

                    // Have we hit our maximum?
                    if (countdownSeconds == AppSettings.VideoPlaceholders.Count) {
                        countdownSeconds = 0;
                    }
                }
            }
        }

        private void ClearLists() {
            // Empties the five parallel navigation lists together and resets previousIndex, so the
            // lists stay aligned by index.
            navigationNames.Clear();
            navigationTags.Clear();
            navigationIndexes.Clear();
            navigationPositions.Clear();
            navigationCommands.Clear();
            previousIndex = 0;
        }

        private void DeleteTempFiles() {
            // Only the unique frame mode keeps stored images. In that mode the three names are
            // cleared and the two stored files are deleted.
            if (AppSettings.FrameMode == AppSettings.UniqueFrameMode) {
                // Remove the stored images
                AppSettings.StoredImage1 = string.Empty;
                AppSettings.StoredImage2 = string.Empty;
                AppSettings.StoredImage3 = string.Empty;

                System.IO.File.Delete(AppSettings.StoredImageFile1);
                System.IO.File.Delete(AppSettings.StoredImageFile2);
            }
        }

        private void ResetSession2() {
            // clearRequested is only ever set here, never cleared. The lists, temporary files and
            // selection layout are reset whether or not ClearOnReset is set.
            if (AppSettings.ClearOnReset) {
                clearRequested = true;
            }

            ClearLists();
            DeleteTempFiles();
            RefreshSelectionLayout();
        }

        /// <summary>
        /// Sets the scale of every ButtonItem in elements. The scale is 1 while editing, during a
        /// Photo action or in special mode, and AppSettings.DefaultScale otherwise.
        /// </summary>
        public void UpdateVolumes() {
            for (int index = 0; index < elementCount; index++) {
                if (elements[index] is ButtonItem) {
                    if (AppSettings.IsEditing) {
                        ((ButtonItem)elements[index]).SetScale(1);
                    } else {
                        if (AppSettings.CurrentAction == ButtonAction.Photo || IsSpecialMode()) {
                            ((ButtonItem)elements[index]).SetScale(1);
                        } else {
                            // Reset to default value.
                            ((ButtonItem)elements[index]).SetScale(AppSettings.DefaultScale);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Focuses the visible NumberFieldItem with the smallest Top. A tie keeps the earlier
        /// element, and a field with Top of 100000 or more is never chosen. It returns false when
        /// no field qualifies or when any exception is swallowed.
        /// </summary>
        private bool FocusTopVisible() {
            try {
                double top = 100000;
                int topIndex = -1;

                for (int index = 0; index < elementCount; index++) {
                    if (elements[index] is NumberFieldItem && elements[index].IsVisible && elements[index].Top < top) {
                        top = elements[index].Top;
                        topIndex = index;
                    }
                }

                if (topIndex > -1) {
                    ((NumberFieldItem)elements[topIndex]).Input.Focus();
                    return true;
                }
            } catch {
            }

            return false;
        }
    }
}
