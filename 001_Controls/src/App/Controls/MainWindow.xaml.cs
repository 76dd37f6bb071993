/*
 * Handles mouse input in the main window, saves numbered page layouts, places the design-time
 * panels, fills the four menu list boxes, switches between design and display modes and writes the
 * page layout out in z order. SetDisplayMode drives setup. It sets the AppConfig mode flags, shows
 * the toolbars or detaches them, rebuilds the menus and opens a page through ReloadAndSave, sizes
 * the window with MoveToScreen and then shows it. Page saving shares currentIndex and
 * remainingFiles: SavePages writes the layout and then the index. Selection changes go through
 * OnMenuSelectionChanged and RefreshSelectionLayout, which share suppressSelection,
 * refreshingSelection and lastSelectedIndex to keep their re-entrant calls short.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App.Controls
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Each press is handled by the first branch that applies. An ink stroke in progress is
        /// ended, and only that branch marks the event handled. A pending focus clears the drag
        /// state instead. Otherwise any rubber band is committed and the press is passed to the
        /// corner gesture.
        /// </summary>
        private void OnWindowMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Ending the stroke consumes the press, so a press that finishes a drawing can never
            // also count as a corner click or open the overlay.
            if (InkOverlay.IsDrawing)
            {
                InkOverlay.EndStroke();
                e.Handled = true;
                return;
            }

            // The flag is cleared here, so only the first press after it is set is swallowed this
            // way.
            if (focusPending)
            {
                ResetDragState();
                focusPending = false;
                return;
            }

            CommitRubberBand();

            // The position is relative to the window and is cut to int by truncation, so 49.9
            // becomes 49 and still counts as inside a 50-pixel corner.
            Point mouseLocation = e.GetPosition(this);
            HandleCornerClick((int)mouseLocation.X, (int)mouseLocation.Y);
            // This is set after HandleCornerClick returns, so ShowOverlayIfReady inside that call
            // still sees the value left by earlier code.
            mouseDownHandled = true;
        }

        /// <summary>
        /// Closing needs a four-click sequence: top-left moves the step from 0 to 1, top-right from
        /// 1 to 2, top-left from 2 to 3, and top-right at 3 closes the window. Any click in the
        /// wrong zone or out of order resets the step to 0. Example: TL, TR, TR leaves the step at
        /// 0, so the next TL starts over at 1. When the gesture is disabled, every click goes
        /// straight to ShowOverlayIfReady.
        /// </summary>
        public void HandleCornerClick(int x, int y)
        {
            if (AppConfig.CornerExitEnabled)
            {
                // The top-left zone is the 50×50 square at the canvas origin. A top-left click at
                // step 1 or 3 falls to the else branch and resets the step to 0.
                if (x < 50 && y < 50)
                {
                    if (cornerClickStep == 0)
                    {
                        cornerClickStep = 1;
                    }

                    else if (cornerClickStep == 2)
                    {
                        cornerClickStep = 3;
                    }

                    else
                    {
                        cornerClickStep = 0;
                    }
                }

                else if (x > mainCanvas.Width - 50 && y < 50)
                {
                    // This is the top-right zone, where x is greater than the canvas width minus
                    // 50. On a 1920-wide canvas that means x > 1870. The edge is measured against
                    // mainCanvas.Width, not the window width.
                    if (cornerClickStep == 1)
                    {
                        cornerClickStep = 2;
                    }

                    else if (cornerClickStep == 3)
                    {
                        // Null sender and args are passed because CloseWindow is also an event
                        // handler. Returning right away skips the overlay for the closing click.
                        CloseWindow(null, null);
                        return;
                    }

                    else
                    {
                        cornerClickStep = 0;
                    }
                }

                else
                {
                    cornerClickStep = 0;
                }

                // While a sequence is in progress, clicks that belong to it must not also open the
                // overlay. A click that resets the step to 0 falls through and can still show it.
                if (cornerClickStep > 0)
                {
                    return;
                }
            }

            ShowOverlayIfReady();
        }

        /// <summary>
        /// Nothing is shown in preview mode. Otherwise the overlay needs all of the following:
        /// display mode, RunMode above 3, an idle PageProcessor, and mouseDownHandled still false.
        /// </summary>
        private void ShowOverlayIfReady()
        {
            if (AppConfig.PreviewMode)
            {
                return;
            }

            if (!AppConfig.DesignMode && AppConfig.RunMode > 3 && !PageProcessor.IsBusy && !mouseDownHandled)
            {
                // The processor's kind and item tag are copied into window fields before
                // HandleCommand(true) runs.
                CurrentKind = PageProcessor.GetKind();
                currentTag = PageProcessor.ItemTag;
                HandleCommand(true);
            }
        }

        /// <summary>
        /// The new value is stored globally before ApplyZoom, and PositionHandles runs last. This
        /// way both read the same, already updated AppConfig.ZoomFactor.
        /// </summary>
        private void OnZoomChanged(NumericUpDown sender, double value, bool fromUser)
        {
            AppConfig.ZoomFactor = value;
            ApplyZoom();
            PositionHandles();
        }

        /// <summary>
        /// Only does work in design mode. ActionButtonA is off on page 0, and ActionButtonB is off
        /// when currentIndex equals remainingFiles. Example: after AdvancePageIndex from 0, both
        /// counters are 1, so A is enabled and B is disabled.
        /// </summary>
        private void RefreshPageLayers()
        {
            if (!AppConfig.DesignMode)
            {
                return;
            }

            if (currentIndex == 0)
            {
                VisibilityHelper.Disable(ActionButtonA);
            }

            else
            {
                VisibilityHelper.Enable(ActionButtonA);
            }

            if (currentIndex == remainingFiles)
            {
                VisibilityHelper.Disable(ActionButtonB);
            }

            else
            {
                VisibilityHelper.Enable(ActionButtonB);
            }
        }

        /// <summary>
        /// File.WriteAllText creates or overwrites the target, so each save replaces that page's
        /// previous layout. It throws if the folder does not exist. The button states are refreshed
        /// only after the write succeeds.
        /// </summary>
        private void SaveStateToFile(string strPath)
        {
            File.WriteAllText(strPath + StringTable.Lookup(-2080724179), SerializeLayout(false));
            RefreshPageLayers();
        }

        /// <summary>
        /// Stores the index as decimal text in a file separate from the layouts. Paths are built by
        /// plain string concatenation, so DataFolder must already end in a separator for the file
        /// to land inside it.
        /// </summary>
        private void SaveIndexFile()
        {
            File.WriteAllText(AppConfig.DataFolder + NormalizePageName(CurrentMode) + StringTable.Lookup(-2080720587), currentIndex.ToString());
        }

        /// <summary>
        /// The page file name is the mode-specific prefix plus the current index, so index 3 gives
        /// a name ending in "3" before SaveStateToFile adds its suffix. The layout is written
        /// before the index file. The method then clears dragMoved, flags the pages as dirty and
        /// calls AdvanceAfterLoad.
        /// </summary>
        public void SavePages()
        {
            string strArea = AppConfig.DataFolder + NormalizePageName(CurrentMode) + StringTable.Lookup(-2080720605) + currentIndex;
            SaveStateToFile(strArea);
            SaveIndexFile();
            dragMoved = false;
            AppConfig.PagesDirty = true;
            AdvanceAfterLoad();
        }

        /// <summary>
        /// Zeroing both counters before saving overwrites page 0 with the current layout and
        /// records index 0.
        /// </summary>
        public void ResetPageIndex()
        {
            remainingFiles = 0;
            currentIndex = 0;
            SavePages();
        }

        /// <summary>
        /// The pre-increment updates currentIndex first, and remainingFiles receives the new value.
        /// Example: index 2 becomes 3 in both fields, and page 3 is saved. The count is set to the
        /// new index even if it was larger, so the new page becomes the last one.
        /// </summary>
        private void AdvancePageIndex()
        {
            remainingFiles = ++currentIndex;
            SavePages();
        }

        /// <summary>
        /// Subscribed to PopupPanel's change event when ShowToolbars creates the panel. Every
        /// change therefore saves the layout as a new page.
        /// </summary>
        private void OnPageAdvanced(object sender, EventArgs e)
        {
            AdvancePageIndex();
        }

        /// <summary>
        /// Negative coordinates become 0. A coordinate at or past the canvas edge is pulled back to
        /// 50 pixels inside it. Example: on a 1920-wide canvas, x = 2000 becomes 1870, while x =
        /// 1900 is kept. Deck also uses this method as its position handler.
        /// </summary>
        private void PlaceElementClamped(FrameworkElement element, double x, double y)
        {
            if (x < 0)
            {
                x = 0;
            }

            if (y < 0)
            {
                y = 0;
            }

            if (x >= mainCanvas.Width)
            {
                x = mainCanvas.Width - 50;
            }

            if (y >= mainCanvas.Height)
            {
                y = mainCanvas.Height - 50;
            }

            DrawingHelpers.SetCanvasPosition(element, x, y);
        }

        /// <summary>
        /// Each panel is added to mainCanvas only when it has no parent, because WPF will not add
        /// an element that already has a parent. This lets the method run more than once.
        /// PopupPanel, deck and sideLayer are created on the first call only. The z indices from
        /// 21003 to 21100 stack the panels, with LeftCanvas on top. Most panels are left hidden,
        /// with their toggles cleared.
        /// </summary>
        private void ShowToolbars()
        {
            if (LeftCanvas.Parent == null)
            {
                mainCanvas.Children.Add(LeftCanvas);
            }
            
            Panel.SetZIndex(LeftCanvas, 21100);
            PlaceElementClamped(LeftCanvas, AppConfig.LeftCanvasPosition.X, AppConfig.LeftCanvasPosition.Y);
            VisibilityHelper.Show(LeftCanvas);

            // On the first call sideLayer is still null here, since it is created near the end of
            // this method. Its position is then set by MoveToScreen in design mode.
            if (sideLayer != null)
            {
                PlaceElementClamped(sideLayer, AppConfig.SideLayerPosition.X, AppConfig.SideLayerPosition.Y);
                VisibilityHelper.Hide(sideLayer);
            }

            if (PopupPanel == null)
            {
                // The change handler is attached only when the panel is created, so repeated
                // ShowToolbars calls never subscribe OnPageAdvanced twice.
                PopupPanel = new InlineEditorPanel(mainCanvas);
                PopupPanel.AddChanged(OnPageAdvanced);
            }

            if (PopupPanel.Parent == null)
            {
                mainCanvas.Children.Add(PopupPanel);
            }
            
            Panel.SetZIndex(PopupPanel, 21005);
            PopupPanel.HidePanel();
            PlaceElementClamped(PopupPanel, AppConfig.PopupPanelPosition.X, AppConfig.PopupPanelPosition.Y);

            if (deck == null)
            {
                // Deck is given PlaceElementClamped so it places itself with the same edge limits.
                // Its close event clears OptionCheckA so the toggle matches the hidden deck.
                deck = new Deck(mainCanvas, PageProcessor.Surface);
                deck.SetPositionHandler(new Deck.PositionHandler(PlaceElementClamped));
                deck.AddClosed(new EventHandler(UncheckSwitch));
            }

            if (deck.Parent == null)
            {
                mainCanvas.Children.Add(deck);
            }
            
            Panel.SetZIndex(deck, 21003);
            // The toggle is cleared in the same step as hiding the deck, so both start in the off
            // state.
            OptionCheckA.IsChecked = false;
            VisibilityHelper.Hide(deck);
            PlaceElementClamped(deck, AppConfig.DeckPosition.X, AppConfig.DeckPosition.Y);

            if (FooterCanvas.Parent == null)
            {
                mainCanvas.Children.Add(FooterCanvas);
            }

            if (BottomCanvas.Parent == null)
            {
                mainCanvas.Children.Add(BottomCanvas);
            }
            
            Panel.SetZIndex(FooterCanvas, 21004);
            Panel.SetZIndex(BottomCanvas, 21005);
            // Each toggle is cleared next to the hide call for its canvas, so both canvases start
            // hidden with their toggles unchecked.
            SkipCheck.IsChecked = false;
            VisibilityHelper.Hide(FooterCanvas);
            OptionCheckB.IsChecked = false;
            VisibilityHelper.Hide(BottomCanvas);
            PlaceElementClamped(FooterCanvas, AppConfig.FooterCanvasPosition.X, AppConfig.FooterCanvasPosition.Y);
            PlaceElementClamped(BottomCanvas, AppConfig.BottomCanvasPosition.X, AppConfig.BottomCanvasPosition.Y);

            if (sideLayer == null)
            {
                // The picker is created once and also stored on AppConfig.ColorPicker so other
                // code can reach the same instance.
                sideLayer = new ColorPickerPanel(mainCanvas);
                AppConfig.ColorPicker = sideLayer;
            }

            if (sideLayer.Parent == null)
            {
                mainCanvas.Children.Add(sideLayer);
            }
            
            Panel.SetZIndex(sideLayer, 21005);
        }

        /// <summary>
        /// Runs when the deck closes, so OptionCheckA stays unchecked while the deck is not shown.
        /// </summary>
        private void UncheckSwitch(object sender, EventArgs e)
        {
            OptionCheckA.IsChecked = false;
        }

        private void ReservedStub()
        {
        }

        /// <summary>
        /// Step 2 only refreshes the items. Any other step adds and saves a new page, then
        /// repositions the handles. Step 1 also opens the entry at the new index and refreshes.
        /// Because SavePages already calls AdvanceAfterLoad, non-2 steps reach it twice: once
        /// inside SavePages and once at the end here.
        /// </summary>
        public void OnActionSelected(int iStep)
        {
            if (iStep == 2)
            {
                RefreshItems();
                return;
            }

            AdvancePageIndex();
            PositionHandles();

            if (iStep == 1)
            {
                OpenEntry(currentIndex);
                RefreshItems();
            }

            AdvanceAfterLoad();
        }

        /// <summary>
        /// Clears and refills the four menu lists in the order given by AppConfig's name lists.
        /// Known names are enabled according to Edition and feature flags. Unknown names are added
        /// enabled, with the third argument true. The entry fetched with key -2080724601 works as a
        /// marker: a few known names insert it after themselves, and when it appears in a
        /// configured list it is skipped, so it appears only through those insertions.
        /// </summary>
        private void RebuildMenuItems()
        {
            LeftListBox.Items.Clear();

            // Each configured name is compared against the known names in turn, and only the first
            // match adds an item.
            for (int leftIndex = 0; leftIndex < AppConfig.LeftListNames.Count; leftIndex++)
            {
                if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723021))
                {
                    // The first three known names are enabled in every edition except 2, provided
                    // their own flag is also set.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723021), AppConfig.Edition != 2 && AppConfig.IntroEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723009))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723009), AppConfig.Edition != 2 && AppConfig.ExtrasEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723027))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723027), AppConfig.Edition != 2 && AppConfig.HasOverlays(), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723072))
                {
                    // This is the only left-list entry that requires Edition 1 exactly.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723072), AppConfig.Edition == 1, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723343))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723343), AppConfig.Edition == 0 && AppConfig.HasTemplates(), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723352))
                {
                    // Enabled when either activity A or activity B is on and that activity's
                    // source mode is 2. The next entry tests the layout mode in the same way.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723352), AppConfig.Edition == 0 && ((AppConfig.ActivityAEnabled && AppConfig.ActivityASourceMode == 2) || (AppConfig.ActivityBEnabled && AppConfig.ActivityBSourceMode == 2)), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723391))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723391), AppConfig.Edition == 0 && ((AppConfig.ActivityAEnabled && AppConfig.ActivityALayoutMode == 2) || (AppConfig.ActivityBEnabled && AppConfig.ActivityBLayoutMode == 2)), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723402))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723402), AppConfig.Edition == 0 && AppConfig.ActivityCEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723413))
                {
                    // Activity C shares A's filter flag, so A or C with that flag is enough, as is
                    // B with its own filter flag. The props entry below follows the same pattern.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723413), AppConfig.Edition == 0 && (((AppConfig.ActivityAEnabled || AppConfig.ActivityCEnabled) && AppConfig.ActivityAFilterEnabled) || (AppConfig.ActivityBEnabled && AppConfig.ActivityBFilterEnabled)), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723429))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723429), AppConfig.Edition == 0 && (((AppConfig.ActivityAEnabled || AppConfig.ActivityCEnabled) && AppConfig.ActivityAPropsEnabled) || (AppConfig.ActivityBEnabled && AppConfig.ActivityBPropsEnabled)), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723445))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723445), AppConfig.Edition == 0 && AppConfig.ActivityEEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723225))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723225), AppConfig.Edition == 0 && AppConfig.ActivityAEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723238))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723238), AppConfig.Edition == 0 && AppConfig.ActivityCEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723249))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723249), AppConfig.Edition == 0 && AppConfig.ActivityBEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723296))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723296), AppConfig.Edition == 0 && (AppConfig.ActivityBEnabled && AppConfig.ActivityBExtraMode == 2), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723308))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723308), AppConfig.Edition == 0 && AppConfig.ActivityDEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723206))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723206), AppConfig.Edition == 0 && AppConfig.ActivityEEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080723321))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080723321), AppConfig.Edition == 0 && (AppConfig.ActivityAEnabled && AppConfig.ActivityAReviewEnabled), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724658))
                {
                    // Needs activity C on and C's review on, and the review must not be marked as
                    // skipped.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724658), AppConfig.Edition == 0 && (AppConfig.ActivityCEnabled && (AppConfig.ActivityCReviewEnabled && !AppConfig.ActivityCReviewSkipped)), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724616))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724616), AppConfig.Edition == 0 && (AppConfig.ActivityBEnabled && AppConfig.ActivityBReviewEnabled), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724631))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724631), AppConfig.Edition == 0 && (AppConfig.ActivityDEnabled && AppConfig.ActivityDReviewEnabled), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724644))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724644), AppConfig.Edition == 0 && (AppConfig.ActivityEEnabled && AppConfig.ActivityEReviewEnabled), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724490))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724490), AppConfig.Edition == 0 && AppConfig.ShareAEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724502))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724502), AppConfig.Edition == 0 && (AppConfig.ShareBEnabled || AppConfig.ActivityBStreamEnabled), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724514))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724514), AppConfig.Edition == 0 && AppConfig.ShareCEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724733))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724733), AppConfig.Edition == 0 && (AppConfig.ActivityBEnabled && (AppConfig.ActivityBCaptureMode == 1 || AppConfig.ActivityBStreamEnabled) && AppConfig.ActivityBPreviewEnabled), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724556))
                {
                    // This entry and the next use the same condition: any share count above zero
                    // or any share channel enabled.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724556), AppConfig.Edition == 0 && (AppConfig.ShareACount > 0 || AppConfig.ShareAEnabled || AppConfig.ShareBCount > 0 || AppConfig.ShareBEnabled || AppConfig.ShareCCount > 0 || AppConfig.ShareCEnabled), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724568))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724568), AppConfig.Edition == 0 && (AppConfig.ShareACount > 0 || AppConfig.ShareAEnabled || AppConfig.ShareBCount > 0 || AppConfig.ShareBEnabled || AppConfig.ShareCCount > 0 || AppConfig.ShareCEnabled), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724720))
                {
                    // This entry and the next share one condition: activity B on, plus capture
                    // mode 1 or any of streaming, trim, speed or sound.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724720), AppConfig.Edition == 0 && (AppConfig.ActivityBEnabled && (AppConfig.ActivityBCaptureMode == 1 || AppConfig.ActivityBStreamEnabled || AppConfig.ActivityBTrimEnabled || AppConfig.ActivityBSpeedEnabled || AppConfig.ActivityBSoundEnabled)), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724703))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724703), AppConfig.Edition == 0 && (AppConfig.ActivityBEnabled && (AppConfig.ActivityBCaptureMode == 1 || AppConfig.ActivityBStreamEnabled || AppConfig.ActivityBTrimEnabled || AppConfig.ActivityBSpeedEnabled || AppConfig.ActivityBSoundEnabled)), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724585))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724585), AppConfig.Edition == 0 && AppConfig.GalleryEnabled, false, false);
                    // The marker follows the gallery entry and is always enabled, whatever the
                    // gallery's own state.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724601), true, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724885))
                {
                    // Requires plugins to exist and feature 1 to be on, checked through
                    // IsFeatureEnabled.
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724885), AppConfig.Edition == 0 && AppConfig.HasPlugins() && AppConfig.IsFeatureEnabled(1, false), false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724906))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724906), AppConfig.Edition == 0, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724866))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724866), AppConfig.Edition != 2 && AppConfig.ExtraPageEnabled, false, false);
                }

                else if (AppConfig.LeftListNames[leftIndex] == StringTable.Lookup(-2080724926))
                {
                    AddListBoxItem(LeftListBox, StringTable.Lookup(-2080724926), AppConfig.Edition == 0, false, false);
                }

                else if (AppConfig.IsFeatureEnabled(1, false) && AppConfig.LeftListNames[leftIndex] != StringTable.Lookup(-2080724601))
                {
                    // In the left list, custom names appear only when feature 1 is on. When it is
                    // off they are dropped, unlike in the other three lists.
                    AddListBoxItem(LeftListBox, AppConfig.LeftListNames[leftIndex], true, true, false);
                }
            }

            // The right list has one known name that adds the marker after itself and three names
            // tied to RightListOption flags. Every other non-marker name is added as custom.
            RightListBox.Items.Clear();

            for (int rightIndex = 0; rightIndex < AppConfig.RightListNames.Count; rightIndex++)
            {
                if (AppConfig.RightListNames[rightIndex] == StringTable.Lookup(-2080724943))
                {
                    AddListBoxItem(RightListBox, StringTable.Lookup(-2080724943), true, false, false);
                    AddListBoxItem(RightListBox, StringTable.Lookup(-2080724601), true, false, false);
                }

                else if (AppConfig.RightListNames[rightIndex] == StringTable.Lookup(-2080724929))
                {
                    AddListBoxItem(RightListBox, StringTable.Lookup(-2080724929), AppConfig.RightListOptionA, false, false);
                }

                else if (AppConfig.RightListNames[rightIndex] == StringTable.Lookup(-2080724969))
                {
                    AddListBoxItem(RightListBox, StringTable.Lookup(-2080724969), AppConfig.RightListOptionB, false, false);
                }

                else if (AppConfig.RightListNames[rightIndex] == StringTable.Lookup(-2080724977))
                {
                    AddListBoxItem(RightListBox, StringTable.Lookup(-2080724977), AppConfig.RightListOptionC, false, false);
                }

                else if (AppConfig.RightListNames[rightIndex] != StringTable.Lookup(-2080724601))
                {
                    AddListBoxItem(RightListBox, AppConfig.RightListNames[rightIndex], true, true, false);
                }
            }

            // Same scheme as the right list, using QueueListNames and the QueueListOption flags.
            QueueListBox.Items.Clear();

            for (int queueIndex = 0; queueIndex < AppConfig.QueueListNames.Count; queueIndex++)
            {
                if (AppConfig.QueueListNames[queueIndex] == StringTable.Lookup(-2080724761))
                {
                    AddListBoxItem(QueueListBox, StringTable.Lookup(-2080724761), true, false, false);
                    AddListBoxItem(QueueListBox, StringTable.Lookup(-2080724601), true, false, false);
                }

                else if (AppConfig.QueueListNames[queueIndex] == StringTable.Lookup(-2080724779))
                {
                    AddListBoxItem(QueueListBox, StringTable.Lookup(-2080724779), AppConfig.QueueListOptionA, false, false);
                }

                else if (AppConfig.QueueListNames[queueIndex] == StringTable.Lookup(-2080724785))
                {
                    AddListBoxItem(QueueListBox, StringTable.Lookup(-2080724785), AppConfig.QueueListOptionB, false, false);
                }

                else if (AppConfig.QueueListNames[queueIndex] == StringTable.Lookup(-2080724823))
                {
                    AddListBoxItem(QueueListBox, StringTable.Lookup(-2080724823), AppConfig.QueueListOptionC, false, false);
                }

                else if (AppConfig.QueueListNames[queueIndex] != StringTable.Lookup(-2080724601))
                {
                    AddListBoxItem(QueueListBox, AppConfig.QueueListNames[queueIndex], true, true, false);
                }
            }

            // Same scheme again, using HistoryListNames and the HistoryListOption flags.
            HistoryListBox.Items.Clear();

            for (int historyIndex = 0; historyIndex < AppConfig.HistoryListNames.Count; historyIndex++)
            {
                if (AppConfig.HistoryListNames[historyIndex] == StringTable.Lookup(-2080724861))
                {
                    AddListBoxItem(HistoryListBox, StringTable.Lookup(-2080724861), true, false, false);
                    AddListBoxItem(HistoryListBox, StringTable.Lookup(-2080724601), true, false, false);
                }

                else if (AppConfig.HistoryListNames[historyIndex] == StringTable.Lookup(-2080724111))
                {
                    AddListBoxItem(HistoryListBox, StringTable.Lookup(-2080724111), AppConfig.HistoryListOptionA, false, false);
                }

                else if (AppConfig.HistoryListNames[historyIndex] == StringTable.Lookup(-2080724117))
                {
                    AddListBoxItem(HistoryListBox, StringTable.Lookup(-2080724117), AppConfig.HistoryListOptionB, false, false);
                }

                else if (AppConfig.HistoryListNames[historyIndex] == StringTable.Lookup(-2080724155))
                {
                    AddListBoxItem(HistoryListBox, StringTable.Lookup(-2080724155), AppConfig.HistoryListOptionC, false, false);
                }

                else if (AppConfig.HistoryListNames[historyIndex] != StringTable.Lookup(-2080724601))
                {
                    AddListBoxItem(HistoryListBox, AppConfig.HistoryListNames[historyIndex], true, true, false);
                }
            }
        }

        /// <summary>
        /// Despite its name, this method only rebuilds the menus and opens a page; it writes
        /// nothing. With an empty area it opens the first category, otherwise the named page.
        /// </summary>
        private void ReloadAndSave(string strArea)
        {
            // Checked by ClearEntries, which skips stopping the timer and unloading entries while
            // this flag is set.
            AppConfig.IsRebuilding = true;
            // Clearing and refilling the list boxes raises SelectionChanged. The flag makes
            // OnMenuSelectionChanged return early, so no page is opened halfway through the
            // rebuild.
            suppressSelection = true;
            RebuildMenuItems();
            suppressSelection = false;

            if (strArea == string.Empty)
            {
                OnFirstCategory(null, null);
            }

            else
            {
                OpenPage(strArea, false);
            }

            AppConfig.IsRebuilding = false;
        }

        /// <summary>
        /// Each panel is detached only if it is attached. PopupPanel and deck are null-checked
        /// because ShowToolbars creates them lazily. itemCanvas is removed from PreviewCanvas, not
        /// from mainCanvas.
        /// </summary>
        private void HidePanels()
        {
            if (LeftCanvas.Parent != null)
            {
                mainCanvas.Children.Remove(LeftCanvas);
            }

            if (FooterCanvas.Parent != null)
            {
                mainCanvas.Children.Remove(FooterCanvas);
            }

            if (BottomCanvas.Parent != null)
            {
                mainCanvas.Children.Remove(BottomCanvas);
            }

            if (PopupPanel != null && PopupPanel.Parent != null)
            {
                mainCanvas.Children.Remove(PopupPanel);
            }

            if (deck != null && deck.Parent != null)
            {
                mainCanvas.Children.Remove(deck);
            }

            if (itemCanvas != null && itemCanvas.Parent != null)
            {
                PreviewCanvas.Children.Remove(itemCanvas);
            }
        }

        /// <summary>
        /// Stores the preview rectangle and sets firstPlacement so MoveToScreen captures the
        /// working area again. Design mode shows the toolbars and list layout. Display mode
        /// detaches them, resets the counters, starts photoTimer and sets zoom to 1. Both modes
        /// then reset element draw states, rebuild the menus, place the window and show it.
        /// </summary>
        public void SetDisplayMode(bool bConf, bool bNew, int iNewX, int iNewY, int iNewWidth, int iNewHeight, string strPath)
        {
            AppConfig.PreviewMode = bNew;
            previewLeft = iNewX;
            previewTop = iNewY;
            previewWidth = iNewWidth;
            previewHeight = iNewHeight;
            firstPlacement = true;
            ClearLists();
            keyIndex = 0;
            AppConfig.DesignMode = bConf;

            if (bConf)
            {
                ApplyControlVisibility();
                // Design mode uses a solid blue-gray background, built from RGB components, in
                // place of the black used for display.
                mainCanvas.Background = new SolidColorBrush(Color.FromRgb(36, 103, 141));
                ShowToolbars();
                AttachOverlay();

                // Both layouts end at the same bottom edge: 44 + 310 and 19 + 335 both equal 354.
                // The list gives up the top space only when the category bar is shown.
                if (IsCategoryBarShown())
                {
                    Canvas.SetTop(LeftListBox, 44);
                    LeftListBox.Height = 310;
                }

                else
                {
                    Canvas.SetTop(LeftListBox, 19);
                    LeftListBox.Height = 335;
                }

                // The other three lists copy LeftListBox's rectangle and sit stacked in the same
                // spot.
                DrawingHelpers.SetPositionAndSize(RightListBox, Canvas.GetLeft(LeftListBox), Canvas.GetTop(LeftListBox), LeftListBox.Width, LeftListBox.Height);
                DrawingHelpers.SetPositionAndSize(QueueListBox, Canvas.GetLeft(LeftListBox), Canvas.GetTop(LeftListBox), LeftListBox.Width, LeftListBox.Height);
                DrawingHelpers.SetPositionAndSize(HistoryListBox, Canvas.GetLeft(LeftListBox), Canvas.GetTop(LeftListBox), LeftListBox.Width, LeftListBox.Height);
                ModeRadioA.IsChecked = true;
                Cursor = Cursors.Arrow;
            }

            else
            {
                HidePanels();
                
                // Run mode 4 keeps the arrow pointer. Every other run mode hides the cursor during
                // display.
                if (AppConfig.RunMode == 4)
                {
                    Cursor = Cursors.Arrow;
                }

                else
                {
                    Cursor = Cursors.None;
                }

                mainCanvas.Background = new SolidColorBrush(Colors.Black);

                // Playback counters restart from zero before photoTimer starts, and zoom is forced
                // back to 1 for display.
                AppConfig.PlayCounter = 0;
                tickCount = 0;
                AppConfig.LoopCounter = 0;
                frameCount = 0;
                photoTimer.Start();
                AppConfig.ZoomFactor = 1;
                ApplyZoom();
            }

            // Only ContentPanel2 instances are changed. LockedItem is tested inside that match, so
            // it gets DrawState 0 only when it is also a ContentPanel2. All other panels get -1.
            for (int i = 0; i < elements.Length; i++)
            {
                if (elements[i] != null)
                {
                    if (elements[i] is ContentPanel2 panel)
                    {
                        if (elements[i] is LockedItem)
                        {
                            panel.DrawState = 0;
                        }

                        else
                        {
                            panel.DrawState = -1;
                        }
                    }
                }
            }

            // An empty area makes ReloadAndSave open the first category instead of a named page.
            ReloadAndSave(string.Empty);

            if (!bConf)
            {
                // In display mode one flush tick runs immediately, without waiting for a timer.
                // Null sender and args are passed.
                OnFlushTick(null, null);
            }

            // ScreenNumber is 1-based and MoveToScreen subtracts 1. Example: with two monitors,
            // ScreenNumber 3 falls back to screen 1.
            if (AppConfig.ScreenNumber <= System.Windows.Forms.Screen.AllScreens.Count())
            {
                MoveToScreen(AppConfig.ScreenNumber);
            }

            else
            {
                MoveToScreen(1);
            }

            // Preview hides the panels even in design mode, uses a dark gray background and shows
            // the window. Returning here skips reselecting strPath and loading the key sequence.
            if (AppConfig.PreviewMode)
            {
                HidePanels();
                Background = new SolidColorBrush(Color.FromRgb(26, 26, 26));
                mainCanvas.Background = new SolidColorBrush(Color.FromRgb(26, 26, 26));
                Show();
                return;
            }

            // Only LeftListBox is searched, comparing each item's translated content with strPath.
            // Assigning SelectedIndex afterwards can raise SelectionChanged. Since
            // suppressSelection is clear by then, OnMenuSelectionChanged may open the same page
            // again.
            if (AppConfig.DesignMode)
            {
                for (int i = 0; i < LeftListBox.Items.Count; i++)
                {
                    if (strPath == LocalizationHelper.GetTranslation(((ListBoxItem)LeftListBox.Items[i]).Content.ToString()))
                    {
                        OpenPage(strPath, false);
                        LeftListBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            // The configured sequence is copied to a char array, and keyIndex was reset to 0
            // earlier in this method.
            keySequence = AppConfig.KeySequence.ToCharArray();
            Show();
        }

        /// <summary>
        /// screenNum is 1-based into Screen.AllScreens, using the WorkingArea. The rectangle is
        /// captured only while firstPlacement is set, so later moves reuse it, although
        /// AppConfig.ScreenWidth and ScreenHeight change on every call. Preview uses its own
        /// rectangle.
        /// </summary>
        private void MoveToScreen(int screenNum)
        {
            System.Drawing.Rectangle wa = System.Windows.Forms.Screen.AllScreens[screenNum - 1].WorkingArea;
            WindowStartupLocation = WindowStartupLocation.Manual;

            if (firstPlacement)
            {
                screenLeft = wa.Left;
                screenTop = wa.Top;
                screenWidth = wa.Width;
                screenHeight = wa.Height;
            }

            AppConfig.ScreenWidth = wa.Width;
            AppConfig.ScreenHeight = wa.Height;

            if (AppConfig.PreviewMode)
            {
                Left = previewLeft;
                Top = previewTop;
                Width = previewWidth;
                Height = previewHeight;
            }

            else
            {
                Left = screenLeft;
                Top = screenTop;
                Width = screenWidth;
                Height = screenHeight;
            }

            LayoutCanvas();

            // firstPlacement is cleared only on the path where ScreenNumber is above 1. On screen
            // 1 it stays set, so each later call captures the working area again.
            if (firstPlacement && AppConfig.ScreenNumber > 1)
            {
                RefreshSelectionLayout();
                firstPlacement = false;
            }

            // Panels are placed again after LayoutCanvas, so the clamp uses whatever canvas size
            // it left. This also gives sideLayer its first position.
            if (AppConfig.DesignMode)
            {
                PlaceElementClamped(LeftCanvas, AppConfig.LeftCanvasPosition.X, AppConfig.LeftCanvasPosition.Y);
                PlaceElementClamped(PopupPanel, AppConfig.PopupPanelPosition.X, AppConfig.PopupPanelPosition.Y);
                PlaceElementClamped(deck, AppConfig.DeckPosition.X, AppConfig.DeckPosition.Y);
                PlaceElementClamped(FooterCanvas, AppConfig.FooterCanvasPosition.X, AppConfig.FooterCanvasPosition.Y);
                PlaceElementClamped(BottomCanvas, AppConfig.BottomCanvasPosition.X, AppConfig.BottomCanvasPosition.Y);
                PlaceElementClamped(sideLayer, AppConfig.SideLayerPosition.X, AppConfig.SideLayerPosition.Y);
                VisibilityHelper.SetVisible(StopButton, AppConfig.AdvancedToolsEnabled);
                VisibilityHelper.SetVisible(PauseButton, AppConfig.AdvancedToolsEnabled);
                VisibilityHelper.SetVisible(SettingsButton, AppConfig.AdvancedToolsEnabled);
                VisibilityHelper.SetVisible(MuteButton, AppConfig.AdvancedToolsEnabled);
                // ScanButton needs both the advanced tools flag and the scan tool flag. The other
                // four buttons need only advanced tools.
                VisibilityHelper.SetVisible(ScanButton, AppConfig.AdvancedToolsEnabled && AppConfig.ScanToolEnabled);
            }
        }

        /// <summary>
        /// Only does work in design mode. With nothing selected, every editing control is disabled
        /// or hidden and the entries are cleared. Feature-gated buttons are disabled only when
        /// their feature is on. With a selection, only two controls are re-enabled and the rest
        /// keep their state.
        /// </summary>
        private void UpdateSelectionControls()
        {
            if (!AppConfig.DesignMode)
            {
                return;
            }

            if (activeList.SelectedIndex == -1)
            {
                VisibilityHelper.Disable(LastPageButton);
                VisibilityHelper.Disable(OptionCheckA);
                VisibilityHelper.Hide(ScaleLabel);
                VisibilityHelper.Hide(ScaleUpDown);
                VisibilityHelper.Hide(OptionsCanvas);
                VisibilityHelper.Hide(BrowseButton);
                VisibilityHelper.Hide(OptionCheckD);
                VisibilityHelper.Hide(OptionCheckE);
                VisibilityHelper.Hide(sideLayer);
                VisibilityHelper.Hide(deck);
                VisibilityHelper.Disable(RotateLeftButton);
                VisibilityHelper.Disable(RotateRightButton);
                VisibilityHelper.Disable(PlayButton);
                VisibilityHelper.Disable(FlipButton);

                if (AppConfig.IsFeatureEnabled(1, false))
                {
                    VisibilityHelper.Disable(MuteButton);
                }

                if (AppConfig.IsFeatureEnabled(2, false))
                {
                    VisibilityHelper.Disable(ToolButton6);
                    VisibilityHelper.Disable(FitButton);
                    VisibilityHelper.Disable(RedoButton);
                    VisibilityHelper.Disable(CropButton);
                    VisibilityHelper.Disable(StopButton);
                }

                if (AppConfig.IsFeatureEnabled(3, false))
                {
                    VisibilityHelper.Disable(RecordButton);
                    VisibilityHelper.Disable(PauseButton);
                    VisibilityHelper.Disable(SettingsButton);
                    VisibilityHelper.Disable(ScanButton);
                }

                VisibilityHelper.Disable(ToolButton15);
                VisibilityHelper.Disable(SaveButton);
                VisibilityHelper.Disable(PrintButton);
                ClearEntries();
                return;
            }

            VisibilityHelper.Enable(LastPageButton);
            VisibilityHelper.Enable(OptionCheckA);
        }

        /// <summary>
        /// The guard stops re-entry. Setting SelectedIndex to -1 raises OnMenuSelectionChanged with
        /// no item, which calls back into this method and returns at once. The first enabled item
        /// is then selected.
        /// </summary>
        private void RefreshSelectionLayout()
        {
            if (refreshingSelection)
            {
                return;
            }

            refreshingSelection = true;
            ResetState();

            for (int i = 0; i < activeList.Items.Count; i++)
            {
                if (((ListBoxItem)activeList.Items[i]).IsEnabled)
                {
                    // Setting -1 first makes the next assignment a real change, so
                    // SelectionChanged fires even when item i was already selected.
                    activeList.SelectedIndex = -1;
                    activeList.SelectedIndex = i;
                    break;
                }
            }

            UpdateSelectionControls();

            // The status badge is shown at the processor's position only in display mode or
            // preview, and only when the badge option is on. Otherwise it is hidden.
            if (AppConfig.ShowStatusBadge && (!AppConfig.DesignMode || AppConfig.PreviewMode))
            {
                badgeHidden = false;
                DrawingHelpers.SetCanvasPosition(statusBadge, PageProcessor.GetX(), PageProcessor.GetY());
            }

            else
            {
                VisibilityHelper.Hide(statusBadge);
            }

            AppConfig.UpdateStatus(false, false);
            refreshingSelection = false;
        }

        /// <summary>
        /// An empty deck is seeded with PageProcessor before being shown, so the deck always opens
        /// with at least one item.
        /// </summary>
        private void ShowGroupPanel(object sender, RoutedEventArgs e)
        {
            if (deck.Items.Count == 0)
            {
                deck.AddItem(PageProcessor);
            }

            VisibilityHelper.Show(deck);
        }

        private void HideGroupPanel(object sender, RoutedEventArgs e)
        {
            VisibilityHelper.Hide(deck);
        }

        /// <summary>
        /// Capturing the mouse on the label keeps delivering moves even when the pointer leaves it.
        /// dragState 3 marks this kind of drag, and both the canvas origin and the pointer are
        /// recorded in mainCanvas coordinates.
        /// </summary>
        private void BeginLabelDrag(Label label, Canvas canvas, MouseButtonEventArgs e)
        {
            Mouse.Capture(label);
            dragState = 3;
            dragLeft = Canvas.GetLeft(canvas);
            dragTop = Canvas.GetTop(canvas);
            dragMouseX = e.GetPosition(mainCanvas).X;
            dragMouseY = e.GetPosition(mainCanvas).Y;
            e.Handled = true;
        }

        /// <summary>
        /// Moves by the change since the last event and then stores the new pointer position.
        /// Example: left 100, pointer moving from 200 to 215 gives left 115. The position is not
        /// clamped here.
        /// </summary>
        private void DragCanvas(Canvas canvas, MouseEventArgs e)
        {
            if (dragState == 3)
            {
                double X = e.GetPosition(mainCanvas).X;
                double Y = e.GetPosition(mainCanvas).Y;

                dragLeft = dragLeft + (X - dragMouseX);
                dragTop = dragTop + (Y - dragMouseY);
                DrawingHelpers.SetCanvasPosition(canvas, dragLeft, dragTop);

                dragMouseX = X;
                dragMouseY = Y;
                e.Handled = true;
            }
        }

        private void CancelDrag(MouseButtonEventArgs e)
        {
            ResetDragState();
            e.Handled = true;
        }

        private void OnDragStartRequested(object sender, MouseButtonEventArgs e)
        {
            BeginLabelDrag(DragLabel, LeftCanvas, e);
        }

        private void OnCanvasMouseMove2(object sender, MouseEventArgs e)
        {
            DragCanvas(LeftCanvas, e);
        }

        /// <summary>
        /// The dropped position is copied into AppConfig and flagged as changed. ShowToolbars and
        /// MoveToScreen later clamp it when they place LeftCanvas again.
        /// </summary>
        private void OnDragReleased(object sender, MouseButtonEventArgs e)
        {
            CancelDrag(e);
            AppConfig.LeftCanvasPosition.X = dragLeft;
            AppConfig.LeftCanvasPosition.Y = dragTop;
            AppConfig.SettingsChanged = true;
        }

        /// <summary>
        /// Opens page strID and configures the processor from the arguments. An empty logo selects
        /// mode 0 with black when BlankBackground is set, otherwise mode 1. A logo is then given
        /// the logo background color. The entry ends up with no action, configured, and with ink
        /// recording off.
        /// </summary>
        public void AddMenuEntry(string strID, global::ItemKind fbPos, Alignment fbAlign, string strLogo, double ddx, double ddy, bool bShowText, bool bShowMainText, bool bShowMainTextWithColour)
        {
            OpenPage(strID, false);

            if (strLogo == string.Empty)
            {
                if (AppConfig.BlankBackground)
                {
                    PageProcessor.SetBackgroundMode(0);
                    PageProcessor.SetBackgroundColor(Colors.Black);
                }

                else
                {
                    PageProcessor.SetBackgroundMode(1);
                }
            }

            else
            {
                // A logo whose one-character prefix matches the looked-up value uses mode 0 and
                // the rest of the string as the image. Any other logo uses mode 2 and the whole
                // string.
                if (AppConfig.GetPrefix(strLogo, 1) == StringTable.Lookup(-2080720595))
                {
                    PageProcessor.SetBackgroundMode(0);
                    PageProcessor.SetBackgroundImage(AppConfig.RemovePrefix(strLogo, 1));
                }
                
                else
                {
                    PageProcessor.SetBackgroundMode(2);
                    PageProcessor.SetBackgroundImage(strLogo);
                }

                PageProcessor.SetBackgroundColor(AppConfig.LogoBackgroundColor);
            }

            PageProcessor.SetAction(ActionCode.Nothing);
            PageProcessor.SetShowText(bShowText);
            PageProcessor.SetShowMainText(bShowMainText);
            PageProcessor.SetShowMainTextColoured(bShowMainTextWithColour);
            PageProcessor.SetAlignment(fbAlign);
            PageProcessor.SetItemKind(fbPos);
            PageProcessor.SetOffsetX(ddx);
            PageProcessor.SetOffsetY(ddy);
            PageProcessor.IsConfigured = true;
            InkOverlay.Recording = false;
        }

        /// <summary>
        /// Despite its name, this method unloads: it stops the pending timer, unloads the processor
        /// and then unloads the first elementCount elements. Every slot below elementCount must be
        /// non-null.
        /// </summary>
        public void RefreshAllEntries()
        {
            StopPendingTimer();
            PageProcessor.Unload();

            for (int i = 0; i < elementCount; i++)
            {
                elements[i].Unload();
            }
        }

        /// <summary>
        /// Outside a menu rebuild, entries are stopped and unloaded before the surface is emptied.
        /// RefreshAllEntries loops over elementCount, so it must run before the counters are zeroed
        /// below.
        /// </summary>
        public void ClearEntries()
        {
            if (!AppConfig.IsRebuilding)
            {
                StopPendingTimer();
                ApplyViewState();
                RefreshAllEntries();
            }

            PageProcessor.Surface.Children.Clear();
            PageProcessor.SetChildCount(0);
            // The chained assignment sets every counter to 0. The elements array itself is left as
            // it is; only the counts are reset.
            elementCount = songCount = videoCount = photoCount = textCount = documentCount = documentSlots = screenCount = listCount = photoSlots = settingsCount = buttonCount = buttonCount = titleCount = 0;
        }

        /// <summary>
        /// Orders the surface children by z index using a repeated minimum search, with Tag as a
        /// visited mark (0 = waiting, 1 = taken). The strict &lt; comparison keeps equal z values
        /// in Children order. Example: z values 5, 2, 2 give the order second, third, first. A
        /// child with z index 10000000 or more is never picked. Any earlier Tag value on these
        /// children is overwritten.
        /// </summary>
        private string SerializeLayout(bool bAll)
        {
            string strState = string.Empty;

            foreach (UIElement child in PageProcessor.Surface.Children)
            {
                ((FrameworkElement)child).Tag = 0;
            }

            List<FrameworkElement> ordered = new List<FrameworkElement>();

            while (true)
            {
                int zIndex = 10000000;
                bool bAvailable = false;
                FrameworkElement current = null;

                foreach (FrameworkElement child in PageProcessor.Surface.Children)
                {
                    if (Convert.ToInt32(child.Tag) == 0 && Panel.GetZIndex(child) < zIndex)
                    {
                        zIndex = Panel.GetZIndex(child);
                        current = child;
                        bAvailable = true;
                    }
                }

                if (!bAvailable)
                {
                    break;
                }

                ordered.Add(current);
                current.Tag = 1;
            }

            // A normal save starts with a header, then the processor's own state, then a
            // separator. With bAll no header is written.
            if (!bAll)
            {
                strState = StringTable.Lookup(-2080720619);
                strState = strState + PageProcessor.Serialize() + StringTable.Lookup(-2080724216);
            }

            for (int z = 0; z < ordered.Count; z++)
            {
                // Ordered children are matched to elements by reference, so surface children
                // outside the first elementCount elements add nothing.
                for (int i = 0; i < elementCount; i++)
                {
                    if (elements[i] == ordered[z])
                    {
                        if (bAll)
                        {
                            for (int h = 0; h < deck.Items.Count; h++)
                            {
                                // With bAll, an element is written only if it is also a deck item
                                // whose Kind is None.
                                if (deck.Items[h].Kind == ElementKind.None && elements[i] == deck.Items[h])
                                {
                                    strState = strState + elements[i].Serialize();
                                }
                            }
                        }

                        else if (!elements[i].ExcludeFromSave)
                        {
                            strState = strState + elements[i].Serialize();
                        }

                        // The exclusion flag is cleared after each pass, so ExcludeFromSave
                        // affects only one serialization.
                        elements[i].ExcludeFromSave = false;
                    }
                }
            }

            return strState;
        }

        /// <summary>
        /// Returns early during a menu rebuild. sender is cast to ListBox, and lastSelectedIndex is
        /// shared by all four lists. Choosing the marker entry restores the previous index. Any
        /// other item opens its page, and in design mode Save and Print are enabled only when the
        /// processor is read-only.
        /// </summary>
        private void OnMenuSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressSelection)
            {
                return;
            }

            ListBox list = sender as ListBox;

            if (list.SelectedItem == null)
            {
                RefreshSelectionLayout();
                return;
            }

            string area = LocalizationHelper.GetTranslation(((ListBoxItem)list.SelectedItem).Content.ToString());

            if (area == StringTable.Lookup(-2080724601))
            {
                // Restoring the index raises SelectionChanged again, so this handler runs once
                // more for the previously selected item.
                list.SelectedIndex = lastSelectedIndex;
                return;
            }

            // This is set to true before OpenPage runs; nothing shown here resets it.
            isBackNavigation = true;
            OpenPage(area, false);
            lastSelectedIndex = list.SelectedIndex;

            if (AppConfig.DesignMode)
            {
                if (PageProcessor.IsReadOnly)
                {
                    VisibilityHelper.Enable(SaveButton);
                    VisibilityHelper.Enable(PrintButton);
                }

                else
                {
                    VisibilityHelper.Disable(SaveButton);
                    VisibilityHelper.Disable(PrintButton);
                }
            }
        }
    }
}
