    /*
     * Page loading, navigation, editing and shutdown handlers for the main window. LoadFile reads
     * a page layout and sets up the toolbar for the current mode. OpenEntry and the previous/next
     * handlers step through numbered page files. Most add-element handlers follow one sequence:
     * set AppConfig.IsAddingItem, create the element centered on the PageProcessor canvas, clear
     * the flag, then call AdvancePageIndex and OpenPage(CurrentMode, false) to redraw. Many
     * actions first pass AppConfig.CheckEdition at level 1, 2 or 3. ApplyModeToItems and
     * ApplyCategoryProperties push parsed key/value attributes from pathParts onto elements,
     * filtered by category and by the three AppConfig flags toggled here.
     */
    #pragma warning disable 1591

    namespace App.Controls
    {
        public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
        {
            /// <summary>
            /// Appends a StringTable suffix to the given base path and acts only if that file
            /// exists. It then clears the current entries and loads the file as the layout, with
            /// the extra setup chosen by AppConfig.QuickLoadMode and then AppConfig.DesignMode. The
            /// decorator, zoom, view-state and layer steps at the end run even when the file is
            /// missing, but not on the quick-load path.
            /// </summary>
            public void LoadFile(string path)
            {
                // Set before any path work, so it is already true while LoadLayout runs in every
                // branch below.
                AppConfig.IsLoadingPage = true;
                // Callers pass the path without this suffix: OpenEntry builds folder + name +
                // separator + index, and the suffix is added only here.
                path += StringTable.Get(-2080724179);
                if (System.IO.File.Exists(path))
                {
                    // Quick-load skips the tool buttons and step rules and returns right after
                    // LoadLayout, so the decorator, zoom, view-state and layer calls after the
                    // existence check do not run for it.
                    if (AppConfig.QuickLoadMode)
                    {
                        ClearEntries();
                        LoadLayout(path);
                        return;
                    }
                    else if (AppConfig.DesignMode)
                    {
                        // In design mode the default apply/cancel tooltips and both option check
                        // boxes are restored on every load, before the mode-specific overrides
                        // below adjust them again.
                        ClearEntries();
                        ShowToolButtons();
                        LoadLayout(path);
                        ApplyStepRules();
                        ApplyButton.ToolTip = LocalizationHelper.GetString(715);
                        CancelButton.ToolTip = LocalizationHelper.GetString(716);
                        VisibilityHelper.Show(OptionCheckC);
                        VisibilityHelper.Show(OptionCheckB);
                        // For this one StringTable mode, the page gets its own tooltips, hides
                        // both option checks and disables a fixed group of toolbar buttons. The
                        // disabled buttons are not re-enabled anywhere in this method.
                        if (CurrentMode == StringTable.Get(-2080724720))
                        {
                            ApplyButton.ToolTip = LocalizationHelper.GetString(717);
                            CancelButton.ToolTip = LocalizationHelper.GetString(718);
                            VisibilityHelper.Hide(OptionCheckC);
                            VisibilityHelper.Hide(OptionCheckB);
                            VisibilityHelper.Disable(RotateLeftButton);
                            VisibilityHelper.Disable(RotateRightButton);
                            VisibilityHelper.Disable(ToolButton6);
                            VisibilityHelper.Disable(FitButton);
                            VisibilityHelper.Disable(RedoButton);
                            VisibilityHelper.Disable(ToolButton15);
                            VisibilityHelper.Disable(CropButton);
                            VisibilityHelper.Disable(StopButton);
                            VisibilityHelper.Disable(PauseButton);
                            VisibilityHelper.Disable(RecordButton);
                            VisibilityHelper.Disable(MuteButton);
                            VisibilityHelper.Disable(SettingsButton);
                            VisibilityHelper.Disable(ScanButton);
                        }
                        else if (!PageProcessor.FillsScreen)
                        {
                            // For any other mode, OptionCheckC stays visible only when the page
                            // processor fills the screen.
                            VisibilityHelper.Hide(OptionCheckC);
                        }
                    }
                    else
                    {
                        // Normal runtime mode: no tool buttons or tooltip changes, only the layout
                        // and step rules.
                        ClearEntries();
                        LoadLayout(path);
                        ApplyStepRules();
                    }
                    AppConfig.IsLoadingPage = false;
                }
                // Reached whether or not the layout file existed, so a recording overlay always
                // drops its decorators on a page change.
                if (InkOverlay.Recording)
                {
                    ClearDecorators();
                }
                ApplyZoom();
                ApplyViewState();
                RefreshPageLayers();
                // Reset after every load that reaches this point.
                itemClicked = false;
            }

            /// <summary>
            /// Returns true when CurrentMode equals any of three StringTable values. The outer test
            /// rejects the first two; when neither matches, the third comparison alone decides the
            /// result.
            /// </summary>
            public bool IsSpecialMode()
            {
                if (CurrentMode != StringTable.Get(-2080723225) && CurrentMode != StringTable.Get(-2080723238))
                {
                    return CurrentMode == StringTable.Get(-2080723206);
                }
                return true;
            }

            private void OpenEntry(int index)
            {
                // The path is pages folder + normalized mode name + a StringTable separator + the
                // numeric index; LoadFile adds the file suffix. For index 3 the base path ends
                // with the separator followed by 3. The index file is saved after each load, even
                // if the page file was missing.
                LoadFile(AppConfig.PagesFolder + NormalizePageName(CurrentMode) + StringTable.Get(-2080720605) + index);
                SaveIndexFile();
            }

            private void GoPrevious(object sender, System.Windows.RoutedEventArgs e)
            {
                // Stops at 0. The counter is decremented before OpenEntry so the page for the new
                // index is loaded, and cursors and timers are updated after it.
                if (currentIndex > 0)
                {
                    currentIndex--;
                    OpenEntry(currentIndex);
                    UpdateCursorsAndTimers();
                }
            }

            private void GoNext(object sender, System.Windows.RoutedEventArgs e)
            {
                // The upper bound is remainingFiles itself, so indexes 0 through remainingFiles
                // inclusive are reachable. With remainingFiles 2, Next moves 0 to 1 to 2 and then
                // stops.
                if (currentIndex < remainingFiles)
                {
                    currentIndex++;
                    OpenEntry(currentIndex);
                    UpdateCursorsAndTimers();
                }
            }

            private void SaveDocument()
            {
                // The save is refused silently unless edition level 1 passes. A whole-page
                // selection, or any selected item whose kind is not -1, shows a localized message
                // through OpenFile instead of writing.
                if (!AppConfig.CheckEdition(1, true))
                {
                    return;
                }
                if (selection.WholePage)
                {
                    OpenFile(LocalizationHelper.GetString(855));
                    return;
                }
                // A single selected item whose kind is not -1 blocks the save. An empty selection
                // passes this loop and saves.
                for (int i = 0; i < selection.Items.Count; i++)
                {
                    if (selection.Items[i].Kind != (ElementKind)(-1))
                    {
                        OpenFile(LocalizationHelper.GetString(856));
                        return;
                    }
                }
                // SerializeLayout(true) output replaces the whole file. The flash is reached only
                // if WriteAllText does not throw.
                System.IO.File.WriteAllText(layoutFilePath, SerializeLayout(true));
                VisibilityHelper.Flash(FirstPageButton);
            }

            private void ReloadSaved()
            {
                // Does nothing unless edition level 1 passes and the saved layout file exists.
                // View state is applied before loading, then the page index advances and the
                // current page is reopened so the reloaded layout is drawn.
                if (AppConfig.CheckEdition(1, true) && System.IO.File.Exists(layoutFilePath))
                {
                    ApplyViewState();
                    LoadLayout(layoutFilePath);
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private void RemoveMarked(object sender, System.Windows.RoutedEventArgs e)
            {
                if (!AppConfig.CheckEdition(1, true))
                {
                    return;
                }
                // The confirmation text is the mode name, a StringTable separator and localized
                // string 857. If the whole page is not selected or the user declines, execution
                // falls through to the per-item loop.
                if (selection.WholePage && MessageDialog.Confirm(CurrentMode + StringTable.Get(-2080724216) + LocalizationHelper.GetString(857)))
                {
                    // Removes the selected entry from the active list, then relays out the
                    // selection and returns without touching individual items.
                    activeList.Items.RemoveAt(activeList.SelectedIndex);
                    RefreshSelectionLayout();
                    return;
                }
                // flag records that at least one item was marked for removal, flag2 that at least
                // one selected item was refused. Both can be true after one pass.
                bool flag = false;
                bool flag2 = false;
                for (int i = 0; i < selection.Items.Count; i++)
                {
                    // Text panels are removable when their ResourceIndex is 117 or their kind is
                    // -1. Other elements are removable when their kind is -1 or they are
                    // OnScreenKeyboard instances. Everything else sets flag2.
                    if (selection.Items[i] is TextEditorPanel textPanel)
                    {
                        if (textPanel.ResourceIndex == 117)
                        {
                            selection.Items[i].MarkedForRemoval = true;
                            flag = true;
                        }
                        else if (selection.Items[i].Kind == (ElementKind)(-1))
                        {
                            selection.Items[i].MarkedForRemoval = true;
                            flag = true;
                        }
                        else
                        {
                            flag2 = true;
                        }
                    }
                    else if (selection.Items[i].Kind == (ElementKind)(-1) || selection.Items[i] is OnScreenKeyboard)
                    {
                        selection.Items[i].MarkedForRemoval = true;
                        flag = true;
                    }
                    else
                    {
                        flag2 = true;
                    }
                }
                if (flag)
                {
                    // After marking, the page index advances, all entries refresh, the lists are
                    // flagged as changed, and the current entry is reloaded from disk via
                    // OpenEntry before RefreshItems.
                    AdvancePageIndex();
                    RefreshAllEntries();
                    AppConfig.ListsChanged = true;
                    OpenEntry(currentIndex);
                    RefreshItems();
                }
                if (flag2)
                {
                    // The refusal message is shown once per call, even when other items in the
                    // same selection were removed.
                    OpenFile(LocalizationHelper.GetString(858));
                }
                // Runs on both paths of the loop result, including when nothing was selected.
                UpdateSelectionControls();
            }

            private void SyncListsToSettings()
            {
                // Rebuilds the four AppConfig entry lists from the four list boxes in display
                // order. Each stored value is the item's content passed through GetTranslation,
                // and each list is cleared first so it ends up mirroring its list box. Every item
                // must be a ListBoxItem, otherwise the cast throws.
                AppConfig.LeftEntries.Clear();
                for (int i = 0; i < LeftListBox.Items.Count; i++)
                {
                    AppConfig.LeftEntries.Add(LocalizationHelper.GetTranslation(((System.Windows.Controls.ListBoxItem)LeftListBox.Items[i]).Content.ToString()));
                }
                AppConfig.RightEntries.Clear();
                for (int i = 0; i < RightListBox.Items.Count; i++)
                {
                    AppConfig.RightEntries.Add(LocalizationHelper.GetTranslation(((System.Windows.Controls.ListBoxItem)RightListBox.Items[i]).Content.ToString()));
                }
                AppConfig.QueueEntries.Clear();
                for (int i = 0; i < QueueListBox.Items.Count; i++)
                {
                    AppConfig.QueueEntries.Add(LocalizationHelper.GetTranslation(((System.Windows.Controls.ListBoxItem)QueueListBox.Items[i]).Content.ToString()));
                }
                AppConfig.HistoryEntries.Clear();
                for (int i = 0; i < HistoryListBox.Items.Count; i++)
                {
                    AppConfig.HistoryEntries.Add(LocalizationHelper.GetTranslation(((System.Windows.Controls.ListBoxItem)HistoryListBox.Items[i]).Content.ToString()));
                }
            }

            private void RestoreActivation()
            {
                // The flag is cleared before the status call and Activate, so the work runs once
                // per pending request and later calls do nothing until reactivatePending is set
                // again.
                if (reactivatePending)
                {
                    reactivatePending = false;
                    StatusManager.GetCombinedStatus();
                    Activate();
                }
            }

            public void SaveAll()
            {
                // Called by CloseWindow before the window is hidden. It stops all playback, the
                // photo timer, the camera and the preview, and copies the list boxes into
                // AppConfig through SyncListsToSettings. It then persists the session and releases
                // the input hooks last.
                FaceOverlay.ReleaseResources();
                RestoreActivation();
                ResetCounters();
                ClearEntries();
                AppConfig.MusicPlayer.Stop();
                AppConfig.VideoPlayer.Stop();
                AppConfig.SoundPlayer.Stop();
                SyncListsToSettings();
                photoTimer.Stop();
                AppConfig.CameraController.Stop();
                // Preview is assigned in ShowHostWindow and may still be null here.
                if (AppConfig.Preview != null)
                {
                    AppConfig.Preview.StopAndHide();
                }
                // An empty session string deletes the session file instead of writing an empty
                // one. Any other value replaces the file contents.
                if (AppConfig.SessionData == string.Empty)
                {
                    AppConfig.DeleteFile(AppConfig.SessionFile);
                }
                else
                {
                    System.IO.File.WriteAllText(AppConfig.SessionFile, AppConfig.SessionData);
                }
                InputLockdown.ReleaseHooks();
            }

            public void CloseWindow(object sender, System.Windows.RoutedEventArgs e)
            {
                // The whole shutdown is skipped while forceTick is set. Otherwise design state is
                // saved first in design mode, then SaveAll, then the window is hidden.
                if (!forceTick)
                {
                    if (AppConfig.DesignMode)
                    {
                        AppConfig.SaveDesignState();
                    }
                    SaveAll();
                    Hide();
                    // The players were already stopped in SaveAll; they are closed only after the
                    // window is hidden, and IsRunning is cleared last.
                    AppConfig.MusicPlayer.Close();
                    AppConfig.VideoPlayer.Close();
                    AppConfig.SoundPlayer.Close();
                    AppConfig.IsRunning = false;
                }
            }

            private void OpenCenteredDialog(object sender, System.Windows.RoutedEventArgs e)
            {
                // The camera is stopped before the panel is added and started again for
                // CurrentMode after it.
                AppConfig.CameraController.Stop();
                AppConfig.IsAddingItem = true;
                // Adds a kind -1 panel centered on the canvas: 640x480 when Orientation is 0, and
                // 480x640 otherwise. On a 1920x1080 canvas with orientation 0, the left is
                // (1920-640)/2 = 640 and the top is (1080-480)/2 = 300.
                if (AppConfig.Orientation == 0)
                {
                    AddPanel((ElementKind)(-1), (PageProcessor.GetWidth() - 640.0) / 2.0, (PageProcessor.GetHeight() - 480.0) / 2.0, 640.0, 480.0, false, true);
                }
                else
                {
                    AddPanel((ElementKind)(-1), (PageProcessor.GetWidth() - 480.0) / 2.0, (PageProcessor.GetHeight() - 640.0) / 2.0, 480.0, 640.0, false, true);
                }
                AppConfig.CameraController.Start(CurrentMode, ActionCode.Nothing);
                // IsAddingItem brackets only the creation and camera calls. It is cleared before
                // AdvancePageIndex and OpenPage, the same order used by every add handler below.
                AppConfig.IsAddingItem = false;
                AdvancePageIndex();
                OpenPage(CurrentMode, false);
            }

            private void OpenSmallDialog(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.IsAddingItem = true;
                // A 320x240 text item holding AppConfig.DefaultText, centered: on 1280x720 its
                // left is 480 and its top is 240.
                AddTextItem((ElementKind)(-1), (PageProcessor.GetWidth() - 320.0) / 2.0, (PageProcessor.GetHeight() - 240.0) / 2.0, 320.0, 240.0, AppConfig.DefaultText, false);
                AppConfig.IsAddingItem = false;
                AdvancePageIndex();
                OpenPage(CurrentMode, false);
            }

            private void OpenPanelDialog(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.IsAddingItem = true;
                // An empty 300x225 text label, centered the same way. On 1200x900 its left is 450
                // and its top is 337.5.
                AddTextLabel((ElementKind)(-1), string.Empty, (PageProcessor.GetWidth() - 300.0) / 2.0, (PageProcessor.GetHeight() - 225.0) / 2.0, 300.0, 225.0, false, 0);
                AppConfig.IsAddingItem = false;
                AdvancePageIndex();
                OpenPage(CurrentMode, false);
            }

            private void OpenWideDialog(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.IsAddingItem = true;
                // A button with AppConfig.DefaultButtonText. It is horizontally centered for a
                // width of 500, so on a 1000-wide canvas its left is 250.
                AddButton((ElementKind)(-1), -1, false, AppConfig.DefaultButtonText, (PageProcessor.GetWidth() - 500.0) / 2.0, (PageProcessor.GetHeight() - 100.0) / 2.0, 500.0, 200.0, 0.0, 4, false, ActionCode.Nothing);
                AppConfig.IsAddingItem = false;
                AdvancePageIndex();
                OpenPage(CurrentMode, false);
            }

            private void OpenSquareDialog(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.IsAddingItem = true;
                // A 200x200 image item centered on the canvas. On 1000x600 its left is 400 and its
                // top is 200.
                AddImageItem((ElementKind)(-1), 5, (PageProcessor.GetWidth() - 200.0) / 2.0, (PageProcessor.GetHeight() - 200.0) / 2.0, 200.0, 200.0, 200.0);
                AppConfig.IsAddingItem = false;
                AdvancePageIndex();
                OpenPage(CurrentMode, false);
            }

            private void OpenTypedPanel(object sender, System.Windows.RoutedEventArgs e)
            {
                // Requires edition level 2. It creates the item for card value 13, sets a centered
                // 300x225 box with the trailing values 1.0 and 0.0 as given, and sets a border
                // thickness of 4.
                if (AppConfig.CheckEdition(2, true))
                {
                    AppConfig.IsAddingItem = true;
                    BaseItem item = CreateItem((Card)13);
                    item.SetBounds((PageProcessor.GetWidth() - 300.0) / 2.0, (PageProcessor.GetHeight() - 225.0) / 2.0, 300.0, 225.0, 1.0, 0.0);
                    item.SetBorderThickness(4.0);
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private void OpenColoredPanel(object sender, System.Windows.RoutedEventArgs e)
            {
                // Same sequence as OpenTypedPanel for card value 14. The foreground is set to
                // AppConfig.BackgroundColor before the bounds are applied.
                if (AppConfig.CheckEdition(2, true))
                {
                    AppConfig.IsAddingItem = true;
                    BaseItem item = CreateItem((Card)14);
                    item.SetForegroundColor(AppConfig.BackgroundColor);
                    item.SetBounds((PageProcessor.GetWidth() - 300.0) / 2.0, (PageProcessor.GetHeight() - 225.0) / 2.0, 300.0, 225.0, 1.0, 0.0);
                    item.SetBorderThickness(4.0);
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private void OpenAltPanel(object sender, System.Windows.RoutedEventArgs e)
            {
                // Same sequence for card value 15, with no color change.
                if (AppConfig.CheckEdition(2, true))
                {
                    AppConfig.IsAddingItem = true;
                    BaseItem item = CreateItem((Card)15);
                    item.SetBounds((PageProcessor.GetWidth() - 300.0) / 2.0, (PageProcessor.GetHeight() - 225.0) / 2.0, 300.0, 225.0, 1.0, 0.0);
                    item.SetBorderThickness(4.0);
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private bool ToggleCheckBox(System.Windows.Controls.CheckBox checkBox, int editionLevel)
            {
                // A checked box stays checked only if the edition check for editionLevel passes;
                // otherwise it is unchecked here. An unchecked box is left alone. Callers act only
                // on a true return. IsChecked.Value throws if the box is in the null
                // (indeterminate) state.
                if (checkBox.IsChecked.Value)
                {
                    checkBox.IsChecked = AppConfig.CheckEdition(editionLevel, true);
                }
                return checkBox.IsChecked.Value;
            }

            private void ShowOptionPanel(object sender, System.Windows.RoutedEventArgs e)
            {
                // FooterCanvas is shown only when SkipCheck is checked and still checked after the
                // level-1 edition check.
                if (ToggleCheckBox(SkipCheck, 1))
                {
                    VisibilityHelper.Show(FooterCanvas);
                }
            }

            private void TurnOnOptionX(object sender, System.Windows.RoutedEventArgs e)
            {
                // Guides are switched on. View state is applied and the page is reopened so the
                // change is drawn; TurnOffOptionX mirrors this with false.
                AppConfig.ShowGuides = true;
                ApplyViewState();
                OpenPage(CurrentMode, false);
            }

            private void TurnOffOptionX(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.ShowGuides = false;
                ApplyViewState();
                OpenPage(CurrentMode, false);
            }

            private void HideOptionPanel(object sender, System.Windows.RoutedEventArgs e)
            {
                // Hides the footer canvas with no edition check, so unchecking always succeeds.
                VisibilityHelper.Hide(FooterCanvas);
            }

            private void MoveItemUp(object sender, System.Windows.RoutedEventArgs e)
            {
                // suppressListEvents is true while the selected item is removed and reinserted,
                // and is reset at the end whether or not the item moved.
                suppressListEvents = true;
                int num = activeList.SelectedIndex;
                if (num > 0)
                {
                    var selectedItem = (System.Windows.Controls.ListBoxItem)activeList.SelectedItem;
                    activeList.Items.RemoveAt(num);
                    // Walks upward from the removed position. It stops at index 0, at the first
                    // enabled entry whose content is not the first StringTable marker, or at an
                    // entry whose translation equals the second marker. The item is then inserted
                    // in front of that entry. Example: with [A, B, C] and C selected, removal
                    // gives [A, B] and num 1; B is enabled and unmarked, so C goes in at 1, giving
                    // [A, C, B].
                    do
                    {
                        num--;
                        if (num == 0)
                        {
                            break;
                        }
                        var listBoxItem = (System.Windows.Controls.ListBoxItem)activeList.Items[num];
                        if (listBoxItem.IsEnabled && listBoxItem.Content.ToString() != StringTable.Get(-2080724601))
                        {
                            break;
                        }
                    }
                    while (!(LocalizationHelper.GetTranslation(((System.Windows.Controls.ListBoxItem)activeList.Items[num]).Content.ToString()) == StringTable.Get(-2080724585)));
                    activeList.Items.Insert(num, selectedItem);
                    // Selection follows the moved item to its new index.
                    activeList.SelectedIndex = num;
                }
                suppressListEvents = false;
            }

            private void MoveItemDown(object sender, System.Windows.RoutedEventArgs e)
            {
                suppressListEvents = true;
                int num = activeList.SelectedIndex;
                // The last item cannot move down. For the others, the selected item is removed and
                // the walk starts at its old index, which now holds the entry that was below it.
                if (num < activeList.Items.Count - 1)
                {
                    var selectedItem = (System.Windows.Controls.ListBoxItem)activeList.SelectedItem;
                    activeList.Items.RemoveAt(num);
                    System.Windows.Controls.ListBoxItem listBoxItem;
                    // Each pass reads the entry at num and steps past it. The walk continues while
                    // that entry is disabled or its translation equals the StringTable marker, and
                    // reaching the end of the list appends the item. Example: with [A, B, C] and A
                    // selected, removal gives [B, C]; B is read, num becomes 1, and B is enabled
                    // and unmarked, so A is inserted at 1, giving [B, A, C].
                    do
                    {
                        if (num == activeList.Items.Count)
                        {
                            break;
                        }
                        listBoxItem = (System.Windows.Controls.ListBoxItem)activeList.Items[num];
                        num++;
                    }
                    while (!listBoxItem.IsEnabled || !(LocalizationHelper.GetTranslation(listBoxItem.Content.ToString()) != StringTable.Get(-2080724585)));
                    activeList.Items.Insert(num, selectedItem);
                    activeList.SelectedIndex = num;
                }
                suppressListEvents = false;
            }

            private bool ContainsItemName(System.Windows.Controls.ListBox listBox, string name)
            {
                // Case-insensitive match: both the name and each item's translated content are
                // lowercased with ToLower. Returns at the first hit, and false for an empty list.
                name = name.ToLower();
                for (int i = 0; i < listBox.Items.Count; i++)
                {
                    if (name == LocalizationHelper.GetTranslation(((System.Windows.Controls.ListBoxItem)listBox.Items[i]).Content.ToString()).ToLower())
                    {
                        return true;
                    }
                }
                return false;
            }

            private bool ValidateNewName(string name)
            {
                // Accepts a new entry name only if, after trimming, it is non-empty, can be
                // written as a file in TempFolder, does not start with either of two StringTable
                // prefixes, and is not already in any of the four list boxes. Each rejection shows
                // a localized message through OpenFile and returns false. The trimmed value is
                // used only inside this method; callers keep their own untrimmed text.
                name = name.Trim();
                if (name == string.Empty)
                {
                    OpenFile(LocalizationHelper.GetString(859));
                    return false;
                }
                try
                {
                    // Probe write: creating an empty file named after the candidate plus the
                    // layout suffix fails for names the file system rejects. Any exception counts
                    // as an invalid name. The probe file is left in TempFolder.
                    System.IO.File.WriteAllText(AppConfig.TempFolder + name + StringTable.Get(-2080724179), string.Empty);
                }
                catch
                {
                    OpenFile(LocalizationHelper.GetString(860));
                    return false;
                }
                bool flag = false;
                // IndexOf(...) == 0 means the lowercased name begins with the prefix. The string
                // overload of IndexOf compares using the current culture.
                if (name.ToLower().IndexOf(StringTable.Get(-2080720424)) == 0)
                {
                    flag = true;
                }
                else if (name.ToLower().IndexOf(StringTable.Get(-2080720441)) == 0)
                {
                    flag = true;
                }
                // The four lists are checked in order, and each check runs only while no match has
                // been found.
                if (!flag)
                {
                    flag = ContainsItemName(LeftListBox, name);
                }
                if (!flag)
                {
                    flag = ContainsItemName(RightListBox, name);
                }
                if (!flag)
                {
                    flag = ContainsItemName(QueueListBox, name);
                }
                if (!flag)
                {
                    flag = ContainsItemName(HistoryListBox, name);
                }
                if (flag)
                {
                    OpenFile(LocalizationHelper.GetString(861));
                    return false;
                }
                return true;
            }

            public void SetActiveScreen(int screenNumber, bool fillsScreen)
            {
                // screenNumber is 1-based, and a value above the number of screens falls back to
                // screen 1. With two screens, 3 becomes 1 and reads AllScreens[0].
                if (screenNumber > System.Linq.Enumerable.Count(System.Windows.Forms.Screen.AllScreens))
                {
                    screenNumber = 1;
                }
                var workingArea = System.Windows.Forms.Screen.AllScreens[screenNumber - 1].WorkingArea;
                PageProcessor.FillsScreen = fillsScreen;
                // Each dimension is applied only when positive, so a zero-size working area leaves
                // the previous width or height in place. FillsScreen is updated regardless.
                if (workingArea.Width > 0)
                {
                    PageProcessor.SetWidth(workingArea.Width);
                }
                if (workingArea.Height > 0)
                {
                    PageProcessor.SetHeight(workingArea.Height);
                }
            }

            private void AddNewEntry(object sender, System.Windows.RoutedEventArgs e)
            {
                // Searches upward from 1 for the first number whose file does not exist in
                // PagesFolder. The file name is the localized base name, a separator, the number
                // and a StringTable suffix. With files 1 and 2 present, num ends at 3 and the
                // proposed name ends in 3.
                int num = 1;
                while (true)
                {
                    if (!System.IO.File.Exists(AppConfig.PagesFolder + LocalizationHelper.GetString(751) + StringTable.Get(-2080723596) + num + StringTable.Get(-2080720587)))
                    {
                        break;
                    }
                    num++;
                }
                string text = LocalizationHelper.GetString(751) + StringTable.Get(-2080723596) + num;
                // Stops if the dialog does not return OK or if the edited name fails
                // ValidateNewName. Because of short-circuiting, validation and its messages run
                // only after OK. The value 15 is passed to the dialog as given.
                if (AppConfig.ShowInputDialog(LocalizationHelper.GetString(862), LocalizationHelper.GetString(863), 15, ref text) != System.Windows.Forms.DialogResult.OK || !ValidateNewName(text))
                {
                    return;
                }
                // The untrimmed dialog text is used for both the list item and the menu entry.
                AddListBoxItem(activeList, text, true, true, true);
                AddMenuEntry(text, (ItemKind)0, (Alignment)1, string.Empty, 60.0, 0.0, true, true, true);
                PageProcessor.HasPage = true;
                // activeCategory is passed as the 1-based screen number, and CamerasEnabled as the
                // fills-screen flag.
                SetActiveScreen(activeCategory, AppConfig.CamerasEnabled);
                AdvancePageIndex();
                // When cameras are enabled they are reset and then started again with the fixed
                // set of flags shown.
                if (AppConfig.CamerasEnabled)
                {
                    AppConfig.ResetCameras();
                    AppConfig.StartCameras(true, true, true, false);
                }
                // Selection is reset to the first list entry, not to the entry just added.
                activeList.SelectedIndex = 0;
                UpdateSelectionControls();
            }

            private void StartDragFromList(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                // A drag starting on the footer label moves FooterCanvas, and mouse moves
                // reposition it through DragCanvas. The next pair does the same for the media
                // label and BottomCanvas.
                BeginLabelDrag(FooterLabel, FooterCanvas, e);
            }

            private void HandleListMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
            {
                DragCanvas(FooterCanvas, e);
            }

            private void HandleSecondListMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                BeginLabelDrag(MediaLabel, BottomCanvas, e);
            }

            private void HandleSecondListMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
            {
                DragCanvas(BottomCanvas, e);
            }

            private void HandleCanvasMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                // Ends the drag and stores the last dragX/dragY as the footer position, marking
                // the settings as changed. HandleBackCanvasMouseDown does the same for the bottom
                // position.
                CancelDrag(e);
                AppConfig.FooterPosition.X = dragX;
                AppConfig.FooterPosition.Y = dragY;
                AppConfig.SettingsChanged = true;
            }

            private void OpenHelpTopic(object sender, System.Windows.RoutedEventArgs e)
            {
                // Opens help topic 9003.
                AppConfig.ShowHelpTopic(9003);
            }

            private void ClearPreviewChecked(object sender, System.Windows.RoutedEventArgs e)
            {
                // Unchecks OptionCheckB, which in turn is the box ShowPreviewGroup checks before
                // showing BottomCanvas.
                OptionCheckB.IsChecked = false;
            }

            private void ShowPreviewGroup(object sender, System.Windows.RoutedEventArgs e)
            {
                // BottomCanvas is shown only if OptionCheckB is checked and survives the level-1
                // edition check.
                if (ToggleCheckBox(OptionCheckB, 1))
                {
                    VisibilityHelper.Show(BottomCanvas);
                }
            }

            private void HidePreviewGroup(object sender, System.Windows.RoutedEventArgs e)
            {
                VisibilityHelper.Hide(BottomCanvas);
            }

            private void HandleBackCanvasMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                CancelDrag(e);
                AppConfig.BottomPosition.X = dragX;
                AppConfig.BottomPosition.Y = dragY;
                AppConfig.SettingsChanged = true;
            }

            private void ResetTabOne(object sender, System.Windows.RoutedEventArgs e)
            {
                // View state is applied before selection 1 is loaded with true.
                ApplyViewState();
                LoadSelection(1, true);
            }

            private void AddTextBox(object sender, System.Windows.RoutedEventArgs e)
            {
                // Requires edition level 2. It adds a 340x80 label and applies its layout through
                // the BaseItem cast before the page is redrawn.
                if (AppConfig.CheckEdition(2, true))
                {
                    AppConfig.IsAddingItem = true;
                    ((BaseItem)AddLabel((ElementKind)(-1), (PageProcessor.GetWidth() - 170.0) / 2.0, (PageProcessor.GetHeight() - 40.0) / 2.0, 340.0, 80.0)).ApplyLayout();
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private void SetPageTwoHidden(object sender, System.Windows.RoutedEventArgs e)
            {
                // Each SetPage…Hidden and SetPage…Visible handler calls LoadSelection with its
                // page number and false or true respectively. Pages 2 to 5 are covered, with page
                // 5's visible handler further down.
                LoadSelection(2, false);
            }

            private void SetPageTwoVisible(object sender, System.Windows.RoutedEventArgs e)
            {
                LoadSelection(2, true);
            }

            private void SetPageThreeHidden(object sender, System.Windows.RoutedEventArgs e)
            {
                LoadSelection(3, false);
            }

            private void SetPageThreeVisible(object sender, System.Windows.RoutedEventArgs e)
            {
                LoadSelection(3, true);
            }

            private void SetPageFourHidden(object sender, System.Windows.RoutedEventArgs e)
            {
                LoadSelection(4, false);
            }

            private void SetPageFourVisible(object sender, System.Windows.RoutedEventArgs e)
            {
                LoadSelection(4, true);
            }

            private void SetPageFiveHidden(object sender, System.Windows.RoutedEventArgs e)
            {
                LoadSelection(5, false);
            }

            private void ApplyLockOnCheck(object sender, System.Windows.RoutedEventArgs e)
            {
                // LockEnabled is set only when OptionCheckC stays checked after the level-2 check.
                // If the check fails, the box is unchecked and LockEnabled is not changed here;
                // ClearLockFlag turns it off.
                if (ToggleCheckBox(OptionCheckC, 2))
                {
                    AppConfig.LockEnabled = true;
                }
            }

            private void ClearLockFlag(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.LockEnabled = false;
            }

            private void EnablePrimaryFlag(object sender, System.Windows.RoutedEventArgs e)
            {
                // The primary, secondary and tertiary flags set and cleared by these handlers
                // decide which optional keys ApplyCategoryProperties applies in category 5.
                AppConfig.PrimaryFlag = true;
            }

            private void DisablePrimaryFlag(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.PrimaryFlag = false;
            }

            private void ClearSecondaryFlag(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.SecondaryFlag = false;
            }

            private void ClearTertiaryFlag(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.TertiaryFlag = false;
            }

            private void SetTertiaryFlag(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.TertiaryFlag = true;
            }

            private void SetSecondaryFlag(object sender, System.Windows.RoutedEventArgs e)
            {
                AppConfig.SecondaryFlag = true;
            }

            private void ShowSizedPreview(object sender, System.Windows.RoutedEventArgs e)
            {
                // Maps PrintQuality to the DPI passed to SavePage: 1 gives 150, 2 gives 300, and
                // any other value keeps 96.
                int defaultDpi = 96;
                if (AppConfig.PrintQuality == 1)
                {
                    defaultDpi = 150;
                }
                else if (AppConfig.PrintQuality == 2)
                {
                    defaultDpi = 300;
                }
                // Saves the page for the StringTable mode to PrintFilePath at that DPI. A PrintJob
                // is then constructed with 1, the inverse of OptionCheckD and the state of
                // OptionCheckE. The instance is not stored.
                SavePage(StringTable.Get(-2080724720), AppConfig.PrintFilePath, defaultDpi, false);
                new PrintJob(AppConfig.PrintFilePath, 1, !OptionCheckD.IsChecked.Value, OptionCheckE.IsChecked.Value);
            }

            private void AddPlaceholderBox(object sender, System.Windows.RoutedEventArgs e)
            {
                // Requires edition level 2; AddSlider receives 20, 20 and 1 as given.
                if (!AppConfig.CheckEdition(2, true))
                {
                    return;
                }
                AppConfig.IsAddingItem = true;
                AddSlider(20.0, 20.0, 1.0);
                AppConfig.IsAddingItem = false;
                AdvancePageIndex();
                OpenPage(CurrentMode, false);
            }

            private void SetPageFiveVisible(object sender, System.Windows.RoutedEventArgs e)
            {
                LoadSelection(5, true);
            }

            private void OnClosingGuard(object sender, System.ComponentModel.CancelEventArgs e)
            {
                // Shuts down CefSetup and leaves e.Cancel untouched, so this handler never stops
                // the close.
                CefSetup.Shutdown();
            }

            private void AddPanelTwo(object sender, System.Windows.RoutedEventArgs e)
            {
                // Requires edition level 3. It adds a 500-wide spacer centered horizontally and
                // disables RecordButton after the page is reopened.
                if (!AppConfig.CheckEdition(3, true))
                {
                    return;
                }
                AppConfig.IsAddingItem = true;
                AddSpacer((ElementKind)(-1), (PageProcessor.GetWidth() - 500.0) / 2.0, (PageProcessor.GetHeight() - 200.0) / 2.0, 500.0, 400.0);
                AppConfig.IsAddingItem = false;
                AdvancePageIndex();
                OpenPage(CurrentMode, false);
                VisibilityHelper.Disable(RecordButton);
            }

            private void AddCircleShape(object sender, System.Windows.RoutedEventArgs e)
            {
                // Requires edition level 3. It adds an 80x80 dialog button centered by subtracting
                // half its size from the canvas midpoint, using the current button image and
                // overlay from AppConfig. On 1280x720 its left is 600 and its top is 320.
                if (AppConfig.CheckEdition(3, true))
                {
                    AppConfig.IsAddingItem = true;
                    AddDialogButton((ElementKind)(-1), AppConfig.ButtonImagePath, AppConfig.ButtonOverlay, ActionCode.Nothing, PageProcessor.GetWidth() / 2.0 - 40.0, PageProcessor.GetHeight() / 2.0 - 40.0, 80.0, 80.0);
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private void AddBanner(object sender, System.Windows.RoutedEventArgs e)
            {
                // Requires edition level 3. It adds a 600x80 field of kind 201 holding BannerText,
                // centered horizontally with its top at 30 + height/2 - 40. On 1280x720 its left
                // is 640 - 300 = 340 and its top is 30 + 360 - 40 = 350.
                if (AppConfig.CheckEdition(3, true))
                {
                    AppConfig.IsAddingItem = true;
                    AddNumberField((ElementKind)201, PageProcessor.GetWidth() / 2.0 - 300.0, 30.0 + PageProcessor.GetHeight() / 2.0 - 40.0, 600.0, 80.0, AppConfig.BannerText, 0, 0, 1);
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private void RenameSelectedEntry(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {
                // Renames the current page only when a page exists. It asks for a new name,
                // validates it, renames the matching page files, updates CurrentMode and the
                // selected list item, and finally replaces the name in the AppConfig list for the
                // active category.
                if (PageProcessor.HasPage)
                {
                    System.Collections.Generic.List<string> list = null;
                    // The old name is lowercased once and used both for the file search and for
                    // matching the AppConfig list entry below.
                    string oldName = CurrentMode.ToLower();
                    string text = CurrentMode;
                    if (AppConfig.ShowInputDialog(LocalizationHelper.GetString(864), LocalizationHelper.GetString(865), 15, ref text) != System.Windows.Forms.DialogResult.OK || !ValidateNewName(text))
                    {
                        return;
                    }
                    // GetFiles searches with a pattern made of the lowercased old name plus a
                    // StringTable pattern.
                    string[] files = System.IO.Directory.GetFiles(AppConfig.PagesFolder, oldName + StringTable.Get(-2080720821));
                    for (int i = 0; i < System.Linq.Enumerable.Count(files); i++)
                    {
                        // Each full path is lowercased before Replace, so the lowercase old name
                        // is found. Replace substitutes every occurrence in the path, and contents
                        // holds the destination path passed to File.Move.
                        files[i] = files[i].ToLower();
                        string contents = files[i].Replace(oldName, text);
                        System.IO.File.Move(files[i], contents);
                    }
                    CurrentMode = text;
                    ((System.Windows.Controls.ListBoxItem)activeList.SelectedItem).Content = text;
                    // activeCategory values 1 to 4 select the left, right, queue or history list
                    // in AppConfig.
                    if (activeCategory == 1)
                    {
                        list = AppConfig.LeftEntries;
                    }
                    else if (activeCategory == 2)
                    {
                        list = AppConfig.RightEntries;
                    }
                    else if (activeCategory == 3)
                    {
                        list = AppConfig.QueueEntries;
                    }
                    else if (activeCategory == 4)
                    {
                        list = AppConfig.HistoryEntries;
                    }
                    for (int j = 0; j < System.Linq.Enumerable.Count(list); j++)
                    {
                        // Compared against the lowercased old name; only the first equal entry is
                        // replaced.
                        if (list[j] == oldName)
                        {
                            list[j] = text;
                            break;
                        }
                    }
                }
            }

            private void AddFramePanel(object sender, System.Windows.RoutedEventArgs e)
            {
                if (AppConfig.CheckEdition(3, true))
                {
                    AppConfig.IsAddingItem = true;
                    AddCheckBox((PageProcessor.GetWidth() - 500.0) / 2.0, (PageProcessor.GetHeight() - 400.0) / 2.0, 500.0, 400.0, false, 0);
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private void OnSelectedVersionChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
            {
                // View state is applied before the version changes. The control value is 1-based
                // and is stored as a 0-based VersionIndex, so NewValue 3 gives VersionIndex 2.
                ApplyViewState();
                AppConfig.VersionIndex = System.Convert.ToInt32(e.NewValue) - 1;
                AppConfig.ApplyVersion();
                OpenPage(CurrentMode, false);
                // ScaleLabel is rebuilt after the page reopens: one of two localized strings
                // chosen by mode, then a StringTable separator, then AppConfig.VersionName.
                if (CurrentMode == StringTable.Get(-2080723445))
                {
                    ScaleLabel.Content = LocalizationHelper.GetString(711);
                }
                else
                {
                    ScaleLabel.Content = LocalizationHelper.GetString(719);
                }
                ScaleLabel.Content = ScaleLabel.Content + StringTable.Get(-2080720842) + AppConfig.VersionName;
            }

            private void SaveAndRefresh(object sender, System.Windows.RoutedEventArgs e)
            {
                // SaveDocument runs first, then RemoveMarked with null sender and args. Each does
                // its own edition check, and RemoveMarked never reads its arguments.
                SaveDocument();
                RemoveMarked(null, null);
            }

            private void AddWideBox(object sender, System.Windows.RoutedEventArgs e)
            {
                // Requires edition level 3. AddGroup receives 50, 50, 100 and the screen height
                // minus 50, and the returned element's Width is then set to 120.
                if (AppConfig.CheckEdition(3, true))
                {
                    AppConfig.IsAddingItem = true;
                    AddGroup(50.0, 50.0, 100.0, AppConfig.ScreenHeight - 50.0).Width = 120.0;
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                }
            }

            private void SaveShortcut(object sender, System.Windows.RoutedEventArgs e)
            {
                // This handler and ReloadShortcut are wrappers with no logic of their own.
                SaveDocument();
            }

            private void ReloadShortcut(object sender, System.Windows.RoutedEventArgs e)
            {
                ReloadSaved();
            }

            /// <summary>
            /// "occurrence" is 1-based: 1 returns the first element of the kind, and a count that is too
            /// large returns null.
            /// </summary>
            public BaseItem FindNthItemOfKind(int kind, int occurrence)
            {
                // Scans the first elementCount entries of elements in order, counting matches of
                // the kind. For kinds [4, 7, 4], kind 4 with occurrence 2 returns the third
                // element. Occurrence 0 or less never equals the count after it is incremented, so
                // it returns null.
                int num = 0;
                for (int i = 0; i < elementCount; i++)
                {
                    if (elements[i].GetKind() == kind)
                    {
                        num++;
                        if (num == occurrence)
                        {
                            return elements[i];
                        }
                    }
                }
                return null;
            }

            private void ShowHelpMessage(object sender, System.Windows.RoutedEventArgs e)
            {
                // Shows localized message 813 through OpenFile and applies choice -1 unless
                // MessageDialog.Cancelled is set afterwards.
                OpenFile(LocalizationHelper.GetString(813));
                if (!MessageDialog.Cancelled)
                {
                    ApplyChoice(-1, true);
                }
            }

            private void EditLayoutTemplate(object sender, System.Windows.RoutedEventArgs e)
            {
                // In this StringTable mode a LayoutDialog sized to the canvas picks a layout. In
                // every other mode an ImagePickerDialog picks a background spec instead.
                if (CurrentMode == StringTable.Get(-2080724720))
                {
                    LayoutDialog layoutDialog = new LayoutDialog(PageProcessor.GetWidth(), PageProcessor.GetHeight());
                    layoutDialog.ShowDialog();
                    // Confirmed is read from the LayoutDialog type, not from the instance just
                    // shown.
                    if (!LayoutDialog.Confirmed)
                    {
                        return;
                    }
                    bool flag = false;
                    // The selection is rebuilt from every element whose kind exceeds BaseKindCount
                    // + 1, after RefreshKindLimits, so RemoveMarked can treat them as an ordinary
                    // selection. With BaseKindCount 10, kinds 12 and above are selected.
                    selection.Items.Clear();
                    selection.WholePage = false;
                    AppConfig.RefreshKindLimits();
                    for (int i = 0; i < elementCount; i++)
                    {
                        if (elements[i].GetKind() > AppConfig.BaseKindCount + 1)
                        {
                            selection.Items.Add(elements[i]);
                            flag = true;
                        }
                    }
                    if (flag)
                    {
                        RemoveMarked(null, null);
                    }
                    // The new layout's slots replace the old ones, unless the edition kept those (RemoveMarked).
                    if (!flag || AppConfig.CheckEdition(1, false))
                    {
                        AddLayoutSlots(layoutDialog);
                    }
                    // Runs whether or not slots were added.
                    OnActionSelected(1);
                    return;
                }
                var screenBackgroundColor = new ImagePickerDialog(AppConfig.BackgroundsFolder, true, AppConfig.LastBackgroundFolder, true, true, true, true, true, false, false, true, true, 0);
                // Nothing changes unless the picker is confirmed. The picker's current folder is
                // remembered for the next time it opens.
                if (screenBackgroundColor.IsConfirmed)
                {
                    AppConfig.LastBackgroundFolder = screenBackgroundColor.currentFolder;
                    // The first selected spec is split on '#'. Parts 1, 2 and 3 become the
                    // background color, the button image name resolved through FindMatchingFile,
                    // and the overlay, while the whole spec is kept as BackgroundSpec. A spec with
                    // fewer than four parts makes the indexing throw.
                    string[] array = screenBackgroundColor.SelectedFiles[0].Split('#');
                    AppConfig.BackgroundSpec = screenBackgroundColor.SelectedFiles[0];
                    AppConfig.BackgroundColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(array[1]);
                    AppConfig.ButtonImagePath = AppConfig.FindMatchingFile(array[2]);
                    AppConfig.ButtonOverlay = array[3];
                    // ApplyModeToItems mode 0 reads BackgroundSpec, BackgroundColor,
                    // ButtonImagePath and ButtonOverlay as set here.
                    ApplyChoice(0, true);
                }
            }

            private void AddHeaderBar(object sender, System.Windows.RoutedEventArgs e)
            {
                // Requires edition level 1. It places a bar of kind 301 centered on the screen
                // width using the keyboard's expanded width, 150 above the screen height less the
                // keyboard's compact width. MuteButton is then disabled.
                if (AppConfig.CheckEdition(1, true))
                {
                    AppConfig.IsAddingItem = true;
                    AddBar((AppConfig.ScreenWidth - OnScreenKeyboard.GetExpandedWidth()) / 2.0, AppConfig.ScreenHeight - OnScreenKeyboard.GetCompactWidth() - 150.0, 1.0, (ElementKind)301);
                    AppConfig.IsAddingItem = false;
                    AdvancePageIndex();
                    OpenPage(CurrentMode, false);
                    VisibilityHelper.Disable(MuteButton);
                }
            }

            private void ApplyCategoryProperties(BaseItem item, int category)
            {
                // Applies key/value pairs from pathParts to item, filtered by category. Category 1
                // uses general keys and 2 uses layout keys. Category 3 uses style keys, but only
                // when the item's card kind equals cardKind. Category 4 takes every key outside
                // the layout, style, optional and excluded lists. Category 5 takes optional keys
                // gated by the three flags. Any other category applies nothing. The loop bound
                // skips the last element of pathParts.
                for (int i = 0; i < System.Linq.Enumerable.Count(pathParts) - 1; i++)
                {
                    // The split stops at the first separator (count 2), so a value may itself
                    // contain the separator. Entries without a separator are skipped.
                    string[] array = pathParts[i].Split(AppConfig.KeyValueSeparator, 2);
                    if (array.Length != 2)
                    {
                        continue;
                    }
                    switch (category)
                    {
                        case 1:
                            {
                                if (!System.Linq.Enumerable.Contains(AppConfig.GeneralKeys, array[0]))
                                {
                                    // Inside the switch, continue moves straight to the next pair;
                                    // since nothing follows the switch, this has the same effect
                                    // as break.
                                    continue;
                                }
                                item.ApplyAttribute(array[0], array[1]);
                                break;
                            }
                        case 2:
                            {
                                if (!System.Linq.Enumerable.Contains(AppConfig.LayoutKeys, array[0]))
                                {
                                    continue;
                                }
                                item.ApplyAttribute(array[0], array[1]);
                                break;
                            }
                        case 3:
                            {
                                if (!System.Linq.Enumerable.Contains(AppConfig.StyleKeys, array[0]) || item.GetCardKind() != cardKind)
                                {
                                    continue;
                                }
                                item.ApplyAttribute(array[0], array[1]);
                                break;
                            }
                        case 4:
                            {
                                // For these two item types one StringTable key is applied at once
                                // and the filter below is skipped, even if that key is also in one
                                // of the excluded lists.
                                if (item is OrbitAnimator || item is ImagePreview)
                                {
                                    if (array[0] == StringTable.Get(-2080720863))
                                    {
                                        item.ApplyAttribute(array[0], array[1]);
                                        continue;
                                    }
                                }
                                // Category 4 applies only keys that appear in none of the four
                                // lists.
                                if (System.Linq.Enumerable.Contains(AppConfig.LayoutKeys, array[0]) || System.Linq.Enumerable.Contains(AppConfig.StyleKeys, array[0]) || System.Linq.Enumerable.Contains(AppConfig.OptionalKeys, array[0]) || System.Linq.Enumerable.Contains(AppConfig.ExcludedKeys, array[0]))
                                {
                                    continue;
                                }
                                item.ApplyAttribute(array[0], array[1]);
                                break;
                            }
                        case 5:
                            {
                                if (!System.Linq.Enumerable.Contains(AppConfig.OptionalKeys, array[0]))
                                {
                                    continue;
                                }
                                // The first two optional keys depend on PrimaryFlag and
                                // SecondaryFlag; every other optional key depends on TertiaryFlag.
                                if (array[0] == StringTable.Get(-2080720880))
                                {
                                    if (AppConfig.PrimaryFlag)
                                    {
                                        item.ApplyAttribute(array[0], array[1]);
                                    }
                                }
                                else if (array[0] == StringTable.Get(-2080720865))
                                {
                                    if (AppConfig.SecondaryFlag)
                                    {
                                        item.ApplyAttribute(array[0], array[1]);
                                    }
                                }
                                else if (AppConfig.TertiaryFlag)
                                {
                                    item.ApplyAttribute(array[0], array[1]);
                                }
                                break;
                            }
                    }
                }
            }

            /// <summary>
            /// Mode 0 resets the background to the chosen spec and recolors text, locked, preview
            /// and viewer elements. Mode 1 clears the background and applies category 1 attributes
            /// to PageProcessor itself, changing no elements. Modes above 1 apply that category to
            /// elements on currentCard whose card kind matches cardKind in being zero or nonzero.
            /// Mode -1 touches neither the background nor the elements.
            /// </summary>
            private void ApplyModeToItems(int mode)
            {
                // color is read only in mode 0, which sets it to BackgroundColor first.
                System.Windows.Media.Color color = System.Windows.Media.Colors.Black;
                switch (mode)
                {
                    case 0:
                        PageProcessor.ClearBackground();
                        PageProcessor.SetBackgroundMode(2);
                        PageProcessor.SetBackground(AppConfig.BackgroundSpec);
                        color = AppConfig.BackgroundColor;
                        break;
                    case 1:
                        PageProcessor.ClearBackground();
                        ApplyCategoryProperties(PageProcessor, 1);
                        break;
                    case -1:
                        break;
                }
                for (int i = 0; i < elementCount; i++)
                {
                    if (mode == 0)
                    {
                        // Text and locked elements get accent index 0 and the background color as
                        // foreground. Previews get the button image and overlay, and viewers get
                        // the color as background.
                        if (elements[i] is TextEditorPanel || elements[i] is LockedItem)
                        {
                            elements[i].SetAccentIndex(0);
                            elements[i].SetForegroundColor(color);
                        }
                        else if (elements[i] is ImagePreview)
                        {
                            elements[i].SetImagePath(AppConfig.ButtonImagePath);
                            ((ImagePreview)elements[i]).SetOverlay(AppConfig.ButtonOverlay);
                        }
                        else if (elements[i] is ImageViewer)
                        {
                            elements[i].SetBackgroundColor(color);
                        }
                    }
                    else
                    {
                        // Modes 1 and -1, as well as elements on other cards, skip the element.
                        if (mode <= 1 || elements[i].CardId != currentCard)
                        {
                            continue;
                        }
                        // flag is true when cardKind and the element's card kind are both 0 or
                        // both nonzero. cardKind 2 with element kind 5 matches; cardKind 0 with
                        // element kind 5 does not.
                        bool flag = false;
                        if ((int)cardKind == 0 && (int)elements[i].GetCardKind() == 0)
                        {
                            flag = true;
                        }
                        if ((int)cardKind != 0 && (int)elements[i].GetCardKind() != 0)
                        {
                            flag = true;
                        }
                        if (flag)
                        {
                            ApplyCategoryProperties(elements[i], mode);
                        }
                    }
                }
                // Runs once after the loop for every mode, including -1.
                AdvancePageIndex();
            }

            public void SetOwnerWindow(System.Windows.Forms.Form owner)
            {
                // Makes the Windows Forms form the native owner of this WPF window by assigning
                // the form's Handle through WindowInteropHelper.
                var windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(System.Windows.Window.GetWindow(this));
                windowInteropHelper.Owner = owner.Handle;
            }

            private void ShowHostWindow(object sender, System.Windows.RoutedEventArgs e)
            {
                // The new PreviewForm replaces any previous AppConfig.Preview, which SaveAll later
                // stops and hides. EnsureHandle creates this window's handle if it does not exist
                // yet, so the attach works before the window is shown.
                AppConfig.Preview = new PreviewForm();
                AppConfig.Preview.AttachToParent(new System.Windows.Interop.WindowInteropHelper(System.Windows.Window.GetWindow(this)).EnsureHandle());
            }

            private void SetCanvasSize(double width, double height)
            {
                // Both canvas dimensions are set before the page index advances.
                PageProcessor.SetWidth(width);
                PageProcessor.SetHeight(height);
                AdvancePageIndex();
            }
        }
    }

    #pragma warning restore 1591
