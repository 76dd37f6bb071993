/*
 * Handles page navigation, snapshotting and in-window editing for the main window. OpenPage
 * records history and captures the old scene's layout values. It switches CurrentMode, reads the
 * page's stored index file and opens that entry, then finishes in UpdateCursorsAndTimers. That
 * call happens at once, or from OnPreviewTimerTick once the transition animator completes.
 * SavePage can switch to another page to render a snapshot, write layout copies and switch back.
 * The mouse handlers share dragState, dragStartX/Y, captureTarget, isDoubleClick and
 * rightClickHeld: mouse-down selects and captures, mouse-move drags through deck.MoveSelection,
 * and mouse-up ends the drag or runs the item's command. Several methods change
 * AppConfig.ImageFormatIndex for one save and then put the old value back.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;

namespace App.Controls
{
  public sealed partial class MainWindow : Window, IComponentConnector
  {
    /// <summary>
    /// Renders PageProcessor into a bitmap and sets it as the image's source. Measure with
    /// unbounded size and Arrange to the configured screen size run first so the descendant bounds
    /// reflect current layout. At 96 DPI one device-independent unit is one pixel, so the bitmap
    /// matches the bounds; the (int) casts truncate, e.g. 1919.6 becomes 1919. Drawing through a
    /// VisualBrush into a rectangle anchored at (0,0) places the content at the bitmap's origin
    /// even when its bounds are offset.
    /// </summary>
    public void RenderSceneToImage(Image image)
    {
      this.PageProcessor.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
      this.PageProcessor.Arrange(new Rect(new Size(AppConfig.ScreenWidth, AppConfig.ScreenHeight)));
      Rect descendantBounds = VisualTreeHelper.GetDescendantBounds((Visual) this.PageProcessor);
      double num = 96.0;
      RenderTargetBitmap visual = new RenderTargetBitmap((int) descendantBounds.Width, (int) descendantBounds.Height, num, num, PixelFormats.Default);
      DrawingVisual drawingVisual = new DrawingVisual();
      using (DrawingContext drawingContext1 = drawingVisual.RenderOpen())
      {
        VisualBrush visualBrush = new VisualBrush((Visual) this.PageProcessor);
        drawingContext1.DrawRectangle((System.Windows.Media.Brush) visualBrush, (Pen) null, new Rect(new Point(), descendantBounds.Size));
      }
      visual.Render((Visual) drawingVisual);
      image.Source = (ImageSource) visual;
    }

    private void ShowToolButtons()
    {
      // These four buttons are revealed on every call; the edition checks below each add their own
      // group independently of one another.
      VisibilityHelper.Reveal((UIElement) this.RotateLeftButton);
      VisibilityHelper.Reveal((UIElement) this.RotateRightButton);
      VisibilityHelper.Reveal((UIElement) this.PlayButton);
      VisibilityHelper.Reveal((UIElement) this.FlipButton);
      if (AppConfig.IsEditionEnabled(1, false))
        VisibilityHelper.Reveal((UIElement) this.MuteButton);
      if (AppConfig.IsEditionEnabled(2, false))
      {
        VisibilityHelper.Reveal((UIElement) this.ToolButton6);
        VisibilityHelper.Reveal((UIElement) this.FitButton);
        VisibilityHelper.Reveal((UIElement) this.RedoButton);
        VisibilityHelper.Reveal((UIElement) this.CropButton);
        VisibilityHelper.Reveal((UIElement) this.StopButton);
      }
      if (AppConfig.IsEditionEnabled(3, false))
      {
        VisibilityHelper.Reveal((UIElement) this.RecordButton);
        VisibilityHelper.Reveal((UIElement) this.PauseButton);
        VisibilityHelper.Reveal((UIElement) this.SettingsButton);
        VisibilityHelper.Reveal((UIElement) this.ScanButton);
      }
      // Revealed last and unconditionally, whatever the edition checks returned.
      VisibilityHelper.Reveal((UIElement) this.ToolButton15);
    }

        /// <summary>
        /// Reloads the current page from disk: a small index file holds the entry number, and the
        /// entry file name is the normalized page name, a suffix and that number. For example, an
        /// index file holding "2" loads the entry whose name ends in 2. Convert.ToInt32 throws if
        /// the file text is not an integer, and ReadAllText throws if the file is missing.
        /// </summary>
        public void LoadCurrentPage()
        {
            // Entries are cleared and defaults reset before loading, so nothing from the previous
            // page survives into the loaded one.
            ClearEntries();
            PageProcessor.ResetDefaults();
            currentIndex = Convert.ToInt32(File.ReadAllText(AppConfig.PagesFolder + NormalizePageName(CurrentMode) + StringTable.Get(-2080720587)));
            LoadFile(AppConfig.PagesFolder + NormalizePageName(CurrentMode) + StringTable.Get(-2080720605) + currentIndex);
            RefreshItems();
        }

        /// <summary>
        /// Snapshots pageName into imagePath at the given size. If pageName is not the current page
        /// it is loaded first, and with restore set the previous page is loaded back at the end.
        /// </summary>
        public void SavePage(string pageName, string imagePath, int size, bool restore)
        {
            string previousMode = this.CurrentMode;
            if (pageName != this.CurrentMode)
            {
                this.CurrentMode = pageName;
                this.LoadCurrentPage();
            }
            this.SaveSnapshot(imagePath, (double)size);
            if (!AppConfig.IsEditing && AppConfig.SaveLayoutCopies)
            {
                // The template path without any extra suffix is used as the layout file, and the
                // same path with the -2080720398 suffix is used for the image copy.
                string photobooth_out_filename_template = AppConfig.GetWorkingFilePath() + this.BuildFileName(LocalizationHelper.GetString(852), 0) + StringTable.Get(-2080720633);
                this.LogEntry(photobooth_out_filename_template);
                // The copy is always written with format index 1, which SaveBitmap maps to JPEG,
                // and the caller's format is put back right after.
                int previousFormat = AppConfig.ImageFormatIndex;
                AppConfig.ImageFormatIndex = 1;
                this.SaveSnapshot(photobooth_out_filename_template + StringTable.Get(-2080720398), 48.0);
                AppConfig.FinalizeFile(photobooth_out_filename_template + StringTable.Get(-2080720398), 3);
                AppConfig.ImageFormatIndex = previousFormat;
                // IsSavingLayout is set before SerializeLayout runs, so serialization sees the
                // flag, and it is cleared once the layout file has been finalized.
                AppConfig.IsSavingLayout = true;
                File.WriteAllText(photobooth_out_filename_template, this.SerializeLayout(false));
                AppConfig.FinalizeFile(photobooth_out_filename_template, 3);
                AppConfig.IsSavingLayout = false;
            }
            // Nothing to undo when restore is off or no page switch happened; CurrentMode equals
            // pageName here, so comparing it with previousMode detects the switch.
            if (!restore || !(this.CurrentMode != previousMode))
                return;
            this.CurrentMode = previousMode;
            this.LoadCurrentPage();
        }

        /// <summary>
        /// Appends the page being left to five parallel lists, one value per list on each call, so
        /// an index means the same visit in all of them. It must run before CurrentMode changes, as
        /// OpenPage does.
        /// </summary>
        private void RecordHistory()
        {
          // No entry is recorded while editing, during back navigation, or when the current page
          // is one of the five pages listed here.
          if (AppConfig.IsEditing || this.isBackNavigation || (this.CurrentMode == StringTable.Get(-2080724866) || this.CurrentMode == StringTable.Get(-2080723429) || (this.CurrentMode == StringTable.Get(-2080723413) || this.CurrentMode == StringTable.Get(-2080724703))) || this.CurrentMode == StringTable.Get(-2080724568))
            return;
          this.navigationNames.Add(this.CurrentMode);
          this.navigationTags.Add(AppConfig.CurrentEventTag);
          // The step is stored one lower than AppConfig.CurrentStep.
          this.navigationIndexes.Add(AppConfig.CurrentStep - 1);
          this.navigationPositions.Add(this.previousIndex);
          this.navigationCommands.Add(this.pendingKind);
        }

        /// <summary>
        /// Switches to pageName. The outgoing scene's values are read and its snapshot taken before
        /// CurrentMode changes, because the transition animator starts from them. Cursor, camera
        /// and timer setup either follow at once or run when the transition finishes.
        /// </summary>
        public void OpenPage(string pageName, bool skipTransition)
        {
            if (!AppConfig.IsEditing && AppConfig.IsEditionEnabled(3, false))
            {
                AppConfig.StatusText.Text = AppConfig.GetTitlePrefix(false) + StringTable.Get(-2080723596) + pageName;
                Title = StringTable.Get(-2080720387) + pageName;
            }
            // Any pending timer is stopped before leaving so it cannot fire against the new page.
            StopPendingTimer();
            RecordHistory();
            isBackNavigation = false;
            // These six values describe the page being left and are passed unchanged to
            // TransitionAnimator.Start below.
            visibleCount = PageProcessor.GetVisibleCount();
            isFlippedA = PageProcessor.IsFlippedA();
            isFlippedB = PageProcessor.IsFlippedB();
            sceneOffsetX = PageProcessor.SceneOffsetX;
            sceneOffsetY = PageProcessor.SceneOffsetY;
            scaleFactor = PageProcessor.GetScaleFactor();
            if (!AppConfig.IsBatchMode)
            {
                if (PopupPanel != null)
                    PopupPanel.HidePanel();
                // A transition is prepared only when the old page showed something and transitions
                // are not skipped; in editing it also runs when PreviewTransitions is on, even
                // with skipTransition set.
                if (visibleCount > 0 && (!skipTransition || AppConfig.IsEditing && AppConfig.PreviewTransitions))
                {
                    if (AppConfig.IsEditing)
                    {
                        // Moves the editing canvases far to the right (x = 20000) while the
                        // snapshot is taken; UpdateCursorsAndTimers puts them back at their
                        // configured positions in editing mode.
                        Canvas.SetLeft((UIElement)LeftCanvas, 20000.0);
                        Canvas.SetLeft((UIElement)deck, 20000.0);
                        Canvas.SetLeft((UIElement)FooterCanvas, 20000.0);
                        Canvas.SetLeft((UIElement)BottomCanvas, 20000.0);
                    }
                    RenderSceneToImage(PreviewImage);
                    // The animator is created once, and the completion handler is attached only at
                    // creation, so OnPreviewTimerTick is never subscribed twice.
                    if (PageProcessor.TransitionAnimator == null)
                    {
                        PageProcessor.TransitionAnimator = new PreviewAnimator((UIElement)PreviewImage, (UIElement)PreviewCanvas, mainCanvas.Width, mainCanvas.Height);
                        PageProcessor.TransitionAnimator.AddCompleted(new EventHandler(OnPreviewTimerTick));
                    }
                }
            }
            CurrentMode = pageName;
            // The second screen follows the kiosk's state: the page just left ends the layout that
            // it showed there, and a page that its mode lists shows its own (HandleKeyState).
            if (AppConfig.Projector != null)
            {
                AppConfig.Projector.ResumeIfSuspended();
                AppConfig.Projector.HandleKeyState(pageName);
            }
            if (deck != null)
                deck.CurrentPage = pageName;
            // Counts the page's stored files that match the pattern. Zero means the page has never
            // been saved: it starts at entry 0 and writes an index file and an initial state file
            // so later loads find them.
            remainingFiles = Directory.GetFiles(AppConfig.PagesFolder, NormalizePageName(CurrentMode) + StringTable.Get(-2080720403), SearchOption.TopDirectoryOnly).Length;
            if (remainingFiles == 0)
            {
                currentIndex = 0;
                ClearEntries();
                PageProcessor.ResetDefaults();
                SaveIndexFile();
                SaveStateToFile(AppConfig.PagesFolder + NormalizePageName(CurrentMode) + StringTable.Get(-2080720566));
            }
            else
            {
                // For an existing page the stored index picks the entry, and remainingFiles is
                // reduced by one.
                currentIndex = Convert.ToInt32(File.ReadAllText(AppConfig.PagesFolder + NormalizePageName(CurrentMode) + StringTable.Get(-2080720587)));
                --remainingFiles;
            }
            OpenEntry(currentIndex);
            // During shutdown the page is opened but no refresh or timers follow.
            if (AppConfig.IsShuttingDown)
                return;
            for (int index = 0; index < elementCount; ++index)
                elements[index].Refresh();
            // With SuppressRefresh the items are refreshed but cursors, camera, timers and the
            // transition are left untouched.
            if (AppConfig.SuppressRefresh)
                return;
            // No transition runs in these cases, so the finishing steps run at once. Otherwise
            // OnPreviewTimerTick runs them when the animation completes.
            if (AppConfig.IsBatchMode || visibleCount == 0 || skipTransition || AppConfig.IsEditing && !AppConfig.PreviewTransitions)
            {
                UpdateCursorsAndTimers();
                AdvanceAfterLoad();
                return;
            }
            // Reaching this line requires a non-batch run, visibleCount > 0 and no skipTransition,
            // which is the condition under which the animator was created above, so it is not null
            // here.
            if (!AppConfig.IsBatchMode && visibleCount > 0)
                PageProcessor.TransitionAnimator.Start(visibleCount, isFlippedB, isFlippedA, sceneOffsetX, sceneOffsetY, scaleFactor, 0.0);
        }

        /// <summary>
        /// Lowercases the page name. The two names tested here also get AppConfig.LanguageSuffix
        /// appended, so those pages keep separate files per language. Any other name comes back
        /// only lowercased.
        /// </summary>
        private string NormalizePageName(string pageName)
        {
            pageName = pageName.ToLower();
            if (!(pageName == StringTable.Get(-2080720424)) && !(pageName == StringTable.Get(-2080720441)))
              return pageName;
            return "" + pageName + AppConfig.LanguageSuffix;
        }

        /// <summary>
        /// Renders the -2080724720 page to AppConfig.DefaultImagePath at size 96 as a JPEG (format
        /// index 1) and restores both the caller's format and the current page.
        /// </summary>
        private void SaveDefaultImage()
        {
            int previousFormat = AppConfig.ImageFormatIndex;
            AppConfig.ImageFormatIndex = 1;
            SavePage(StringTable.Get(-2080724720), AppConfig.DefaultImagePath, 96, true);
            AppConfig.ImageFormatIndex = previousFormat;
        }

        /// <summary>
        /// Runs after a page finishes loading, only in editing outside batch mode. It keeps the
        /// default image in step with the -2080724720 page.
        /// </summary>
        private void AdvanceAfterLoad()
        {
            if (AppConfig.IsBatchMode || !AppConfig.IsEditing)
                return;
            // On that page itself, items are refreshed first so the snapshot shows current
            // content. SavePage then needs no page switch, because pageName equals CurrentMode.
            if (CurrentMode == StringTable.Get(-2080724720))
            {
                RefreshItems();
                SaveDefaultImage();
            }
            else
            {
                // On the -2080724502 page the default image is produced only when the file does
                // not yet exist. SavePage then switches to the -2080724720 page and back again.
                if (!(CurrentMode == StringTable.Get(-2080724502)) || File.Exists(AppConfig.DefaultImagePath))
                    return;
                SaveDefaultImage();
            }
        }

        /// <summary>
        /// Refreshes every item and then reapplies cursors, camera state and timers for the current
        /// page.
        /// </summary>
        private void RefreshItems()
        {
            for (int index = 0; index < elementCount; ++index)
                elements[index].Refresh();
            UpdateCursorsAndTimers();
        }

        /// <summary>
        /// Completion handler of the transition animator. It stops the animator, hides the preview
        /// and drops its bitmap, then runs the same finishing steps as the no-transition path in
        /// OpenPage.
        /// </summary>
        private void OnPreviewTimerTick(object sender, EventArgs e)
        {
            PageProcessor.TransitionAnimator.Stop();
            VisibilityHelper.Hide((UIElement) PreviewImage);
            PreviewImage.Source = (ImageSource) null;
            UpdateCursorsAndTimers();
            AdvanceAfterLoad();
        }

        /// <summary>
        /// Shows again the items that UpdateCursorsAndTimers hid on capture pages, after reapplying
        /// their layout. Items that were already hidden before capture are not flagged and stay
        /// hidden.
        /// </summary>
        public void StopAnimatedItems()
        {
            for (int index = 0; index < elementCount; ++index)
            {
                if (elements[index].HiddenForCapture)
                {
                    elements[index].ApplyLayout();
                    VisibilityHelper.Show((UIElement) elements[index]);
                }
            }
        }

        /// <summary>
        /// Applies per-page runtime state after a page loads. It starts or stops the camera, sets
        /// cursors and hides items on capture pages. It places editing canvases, arms the poll,
        /// countdown and idle timers, and sets the first selection of content panels.
        /// </summary>
        private void UpdateCursorsAndTimers()
        {
            // Any ImageViewer on the page counts as showing the camera. Outside editing, on the
            // three pages tested, the camera is not started here, but cameraShown still keeps it
            // from being stopped below.
            bool cameraShown = false;
            for (int index = 0; index < elementCount; ++index)
            {
                if (elements[index] is ImageViewer)
                {
                    if (AppConfig.IsEditing || CurrentMode != StringTable.Get(-2080723225) && CurrentMode != StringTable.Get(-2080723238) && CurrentMode != StringTable.Get(-2080723206))
                        AppConfig.CameraController.Start(CurrentMode, AppConfig.MediaType);
                    cameraShown = true;
                }
            }
            // The camera is stopped only when no ImageViewer is on the page and no action is
            // pending.
            if (!(cameraShown || ActionPending))
                AppConfig.CameraController.Stop();

            for (int index = 0; index < elementCount; ++index)
            {
                // Every flag is cleared first, so only items hidden by this pass are marked for
                // StopAnimatedItems.
                elements[index].HiddenForCapture = false;
                if (AppConfig.IsEditing)
                {
                    elements[index].ApplyLayout();
                }
                else
                {
                    // A hand cursor marks items that react to clicks: those with a mapped action,
                    // content panels, and the Click2CallHelpPage card.
                    if (elements[index].GetAction() != ActionCode.Unmapped || elements[index] is ContentPanel || elements[index].CardType == Card.Click2CallHelpPage)
                        elements[index].SetCursor(System.Windows.Input.Cursors.Hand);
                    else
                        elements[index].SetCursor(System.Windows.Input.Cursors.Arrow);

                    // The first two pages always qualify; the third only when ShowItemsOnCountdown
                    // is set, since the && binds only to that test.
                    if (CurrentMode == StringTable.Get(-2080723225) || CurrentMode == StringTable.Get(-2080723238) || (CurrentMode == StringTable.Get(-2080723206) && AppConfig.ShowItemsOnCountdown))
                    {
                        // With KeepItemsOnCapture every item stays laid out; otherwise only camera
                        // viewers stay, and other visible items are hidden and flagged.
                        if (AppConfig.KeepItemsOnCapture)
                            elements[index].ApplyLayout();
                        else if (elements[index] is ImageViewer)
                            elements[index].ApplyLayout();
                        else if (elements[index].Visibility == Visibility.Visible)
                        {
                            elements[index].HiddenForCapture = true;
                            VisibilityHelper.Hide((UIElement)elements[index]);
                        }
                    }
                    else
                        elements[index].ApplyLayout();
                }
            }
            if (AppConfig.IsEditing)
            {
                // Brings the editing canvases back from x = 20000 (set in OpenPage) to their
                // configured positions via PlaceElementClamped.
                PlaceElementClamped((FrameworkElement)LeftCanvas, (double)AppConfig.LeftCanvasPosition.X, (double)AppConfig.LeftCanvasPosition.Y);
                PlaceElementClamped((FrameworkElement)FooterCanvas, (double)AppConfig.FooterPosition.X, (double)AppConfig.FooterPosition.Y);
                PlaceElementClamped((FrameworkElement)BottomCanvas, (double)AppConfig.BottomPosition.X, (double)AppConfig.BottomPosition.Y);
                if (sideLayer != null)
                    PlaceElementClamped((FrameworkElement)sideLayer, (double)AppConfig.SideLayerPosition.X, (double)AppConfig.SideLayerPosition.Y);
                if (deck != null)
                {
                    PlaceElementClamped((FrameworkElement)deck, (double)AppConfig.DeckPosition.X, (double)AppConfig.DeckPosition.Y);
                    deck.Refresh();
                }
            }
            else
            {
                // On a video page with auto advance, the poll timer is set to the media duration
                // and started only when that duration is positive.
                if (autoAdvance && PageProcessor.GetPageType() == Alignment.Video_Media)
                {
                    pollTimer.Interval = TimeSpan.FromSeconds(PageProcessor.GetMediaDuration());
                    if (PageProcessor.GetMediaDuration() > 0.0)
                        pollTimer.Start();
                }
                // On an image page the poll timer uses the page's display time. For one of the six
                // page and setting pairs below, the media duration is used instead. The last pair
                // checks IsAutoMode where the others check autoAdvance.
                if (PageProcessor.GetPageType() == Alignment.Image)
                {
                    bool flag = false;
                    if (CurrentMode == StringTable.Get(-2080723321) && AppConfig.UseMediaTimeout1 && autoAdvance)
                        flag = true;
                    else if (CurrentMode == StringTable.Get(-2080724658) && AppConfig.UseMediaTimeout2 && autoAdvance)
                        flag = true;
                    else if (CurrentMode == StringTable.Get(-2080724616) && AppConfig.UseMediaTimeout3 && autoAdvance)
                        flag = true;
                    else if (CurrentMode == StringTable.Get(-2080724631) && AppConfig.UseMediaTimeout4 && autoAdvance)
                        flag = true;
                    else if (CurrentMode == StringTable.Get(-2080724644) && AppConfig.UseMediaTimeout5 && autoAdvance)
                        flag = true;
                    else if (CurrentMode == StringTable.Get(-2080724585) && AppConfig.IsAutoMode() && AppConfig.UseMediaTimeout6)
                        flag = true;
                    double displayTime = PageProcessor.GetDisplayTime();
                    if (flag)
                        displayTime = PageProcessor.GetMediaDuration();
                    pollTimer.Interval = TimeSpan.FromSeconds(displayTime);
                    // A display time of zero or less leaves the poll timer stopped, so the page
                    // stays until something else moves on.
                    if (displayTime > 0.0)
                        pollTimer.Start();
                }
                // Sets up the two-step timers on the -2080723249 page. With ShowStatusOnStart both
                // fire after 1 ms and the poll timer is stopped.
                if (CurrentMode == StringTable.Get(-2080723249))
                {
                    timerStarted = true;
                    if (StatusManager.ShowStatusOnStart)
                        pollTimer.Stop();
                    if (StatusManager.ShowStatusOnStart)
                    {
                        FirstStepTimer.Interval = TimeSpan.FromMilliseconds(1.0);
                        secondStepTimer.Interval = TimeSpan.FromMilliseconds(1.0);
                    }
                    else
                    {
                        // A configured delay of 0 falls back to the default delay.
                        double num = AppConfig.CountdownDelay;
                        if (num == 0.0)
                            num = AppConfig.DefaultCountdownDelay;
                        // The delay is capped by the display time, and the second timer always
                        // fires 5 to 10 ms before the first. With a 3 s delay and a 5 s display
                        // time, the first fires at 3.01 s and the second at 3 s. With a 2 s
                        // display time they fire at 2 s and 1.995 s.
                        if (num + 0.01 > PageProcessor.GetDisplayTime())
                        {
                            FirstStepTimer.Interval = TimeSpan.FromSeconds(PageProcessor.GetDisplayTime());
                            secondStepTimer.Interval = TimeSpan.FromSeconds(PageProcessor.GetDisplayTime() - 0.005);
                        }
                        else
                        {
                            FirstStepTimer.Interval = TimeSpan.FromSeconds(num + 0.01);
                            secondStepTimer.Interval = TimeSpan.FromSeconds(num);
                        }
                    }
                    FirstStepTimer.Start();
                    // The second timer runs only with UsePreCapture, and secondTimerArmed records
                    // that it was started.
                    if (AppConfig.UsePreCapture)
                    {
                        secondTimerArmed = true;
                        secondStepTimer.Start();
                    }
                }
            }
            PageProcessor.ApplyLayout();
            // Content panels start with their first entry selected when the page asks for it,
            // otherwise with index -1, meaning none.
            for (int index = 0; index < elementCount; ++index)
            {
                if (elements[index] is ContentPanel)
                {
                    if (PageProcessor.SelectFirstItem)
                        ((ContentPanel)elements[index]).SelectIndex(0);
                    else
                        ((ContentPanel)elements[index]).SelectIndex(-1);
                }
            }
            if (AppConfig.IsEditing)
                return;
            // The idle timer runs only outside editing.
            idleTimer.Start();
        }

        /// <summary>
        /// Encodes the bitmap to path in the format chosen by AppConfig.ImageFormatIndex, which
        /// must be 0 to 3. Each case pairs a WPF encoder with the matching System.Drawing
        /// ImageFormat that is passed on to FixImageFile.
        /// </summary>
        private void SaveBitmap(string path, BitmapSource bitmap)
        {
            BitmapEncoder bitmapEncoder = (BitmapEncoder)null;
            ImageFormat imageFormat = (ImageFormat)null;
            switch (AppConfig.ImageFormatIndex)
            {
                case 0:
                    imageFormat = ImageFormat.Png;
                    bitmapEncoder = (BitmapEncoder)new PngBitmapEncoder();
                    break;
                case 1:
                    imageFormat = ImageFormat.Jpeg;
                    bitmapEncoder = (BitmapEncoder)new JpegBitmapEncoder();
                    break;
                case 2:
                    imageFormat = ImageFormat.Gif;
                    bitmapEncoder = (BitmapEncoder)new GifBitmapEncoder();
                    break;
                case 3:
                    imageFormat = ImageFormat.Bmp;
                    bitmapEncoder = (BitmapEncoder)new BmpBitmapEncoder();
                    break;
            }
            bitmapEncoder.Frames.Add(BitmapFrame.Create((BitmapSource)bitmap));
            // Only the JPEG encoder has QualityLevel; WPF accepts 1 to 100 there.
            if (AppConfig.ImageFormatIndex == 1)
                ((JpegBitmapEncoder)bitmapEncoder).QualityLevel = AppConfig.JpegQuality;
            // A failed write stops the pending timer and shows a message with the working path and
            // the exception text. It returns before FixImageFile, so a partly written file is not
            // post-processed.
            try
            {
                using (FileStream fileStream = File.Create(path))
                    bitmapEncoder.Save((System.IO.Stream)fileStream);
            }
            catch (Exception ex)
            {
                StopPendingTimer();
                MessageDialog.Show(LocalizationHelper.GetString(853) + StringTable.Get(-2080724216) + AppConfig.GetWorkingFilePath() + StringTable.Get(-2080723618) + ex.Message + StringTable.Get(-2080723618) + LocalizationHelper.GetString(854), false, false);
                return;
            }
            // Only PNG and BMP output goes through FixImageFile after a successful write.
            if (AppConfig.ImageFormatIndex != 0 && AppConfig.ImageFormatIndex != 3)
                return;
            AppConfig.FixImageFile(path, imageFormat);
        }

        /// <summary>
        /// In editing, each wheel notch changes the zoom by 0.1. The limit is tested before the
        /// step, so the result can pass it by less than one step, e.g. 0.25 becomes 0.15.
        /// </summary>
        private void OnZoomWheel(object sender, MouseWheelEventArgs e)
        {
            if (!AppConfig.IsEditing)
                return;
            if (e.Delta > 0)
            {
                if (AppConfig.ZoomLevel < 8.0)
                    AppConfig.ZoomLevel += 0.1;
            }
            else if (AppConfig.ZoomLevel > 0.2)
                AppConfig.ZoomLevel -= 0.1;
            ThumbnailList.SetValue(AppConfig.ZoomLevel);
            ApplyZoom();
            // Marking the event handled keeps the wheel from also scrolling the surrounding
            // control.
            e.Handled = true;
        }

        /// <summary>
        /// The thumbnail slider is updated by the wheel handler. This pair applies the zoom to the
        /// page and then recomputes which scroll bars show.
        /// </summary>
        private void ApplyZoom()
        {
            PageProcessor.SetZoom(AppConfig.ZoomLevel);
            UpdateScrollBars(AppConfig.ZoomLevel);
        }

        /// <summary>
        /// Picks the axis where content most exceeds the window, comparing content/window ratios.
        /// Both bars are hidden at zoom 1 or less. Above that, the dominant axis always gets a bar,
        /// and the other axis gets one only if its scaled size exceeds the screen.
        /// </summary>
        private void UpdateScrollBars(double zoom)
        {
            double num1 = PageProcessor.GetContentWidth() / Width;
            double num2 = PageProcessor.GetContentHeight() / Height;
            double num3;
            bool flag;
            if (num1 > num2)
            {
                num3 = num1;
                flag = true;
            }
            else
            {
                num3 = num2;
                flag = false;
            }
            if (zoom <= 1.0)
            {
                PreviewScroller.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                PreviewScroller.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            }
            else if (flag)
            {
                PreviewScroller.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                // Example: content 3840x1080 in a 1920x1080 window gives ratios 2 and 1. At zoom
                // 1.5 the height test is 1080*1.5/2 = 810, which is within a 1080 screen height,
                // so the return leaves the vertical bar as it was.
                if ((PageProcessor.GetContentHeight() * zoom / num3 <= AppConfig.ScreenHeight))
                    return;
                PreviewScroller.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            else
            {
                if ((PageProcessor.GetContentWidth() * zoom / num3 > AppConfig.ScreenWidth))
                    PreviewScroller.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                PreviewScroller.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
        }

        /// <summary>
        /// Puts element one z-index above the highest child of the item canvas; with no children it
        /// gets -9999. Each child is cast to FrameworkElement, so a child of another type throws.
        /// </summary>
        private void BringToFront(FrameworkElement element)
        {
          int num1 = -10000;
          foreach (object child in PageProcessor.ItemCanvas.Children)
          {
            int num2 = Panel.GetZIndex((UIElement)(FrameworkElement)child);
            if (num2 > num1)
              num1 = num2;
          }
          Panel.SetZIndex((UIElement) element, num1 + 1);
        }

        /// <summary>
        /// A locked app blocks every item. Outside editing, a ButtonItem that is not active is
        /// blocked as well.
        /// </summary>
        private bool IsInteractionBlocked(object sender)
        {
            if (AppConfig.IsLocked)
                return true;
            return !AppConfig.IsEditing && sender is global::ButtonItem && !((global::ButtonItem)sender).IsActive();
        }

        /// <summary>
        /// Mouse-down on a page item. Outside editing, only Decorator items start a drag; other
        /// items are left for mouse-up to run their command. In editing, a click retargets or opens
        /// the popup, a double-click opens the item's editor, and any click selects the item and
        /// starts a drag.
        /// </summary>
        private void OnItemMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsInteractionBlocked(sender))
            {
                e.Handled = true;
                return;
            }
            if (AppConfig.IsLocked)
                return;
            // While ink is being drawn, item clicks are ignored so the stroke keeps the input.
            if (InkOverlay.IsDrawing)
                return;
            if (sender is ImagePreview || sender is TextEditorPanel)
            {
                // Previews and text editors get the pressed state here; mouse-up releases it.
                SetItemActive((BaseItem)sender, true);
            }
            else if (sender is ContentPanel)
            {
                ((ContentPanel)sender).HandleMouseDown(e);
                itemClicked = true;
            }
            if (!AppConfig.IsEditing)
            {
                dragMoved = false;
                captureTarget = (FrameworkElement)sender;
                for (int index = 0; index < elementCount; ++index)
                {
                    if (elements[index] == captureTarget)
                    {
                        // The break leaves non-Decorator items without capture or handling, so
                        // mouse-up can still map their action to a command.
                        if (elements[index].GetAction() != ActionCode.Decorator)
                            break;
                        deck.SelectItem(elements[index], false);
                        activeItem = elements[index];
                        Mouse.Capture((IInputElement)captureTarget);
                        dragState = 1;
                        // Drag positions are measured relative to PageProcessor, and mouse-move
                        // turns later positions into deltas from this point.
                        dragStartX = e.GetPosition((IInputElement)PageProcessor).X;
                        dragStartY = e.GetPosition((IInputElement)PageProcessor).Y;
                        CaptureCenter();
                        e.Handled = true;
                        break;
                    }
                }
            }
            else
            {
                ClearPendingHighlight();
                // A right-button press in editing only starts fadeTimer and consumes the event,
                // and rightClickHeld makes move and up ignore the rest of the gesture.
                rightClickHeld = e.RightButton == MouseButtonState.Pressed;
                if (rightClickHeld)
                {
                    fadeTimer.Start();
                    e.Handled = true;
                }
                else
                {
                    isDoubleClick = e.ClickCount == 2;
                    if (sender is TextEditorPanel && !(sender is ClockWidget))
                    {
                        var editTarget = (TextEditorPanel)sender;
                        // When the popup is open on another item, RaiseChanged runs before it is
                        // retargeted. A single click then retargets an open popup, while a closed
                        // one opens only on double-click.
                        if (PopupPanel.IsVisible && editTarget != PopupPanel.Target)
                            PopupPanel.RaiseChanged();
                        if (PopupPanel.IsVisible || isDoubleClick)
                            PopupPanel.ShowEditTarget(editTarget);
                    }
                    else if (sender is global::ButtonItem)
                    {
                        var valueSource = (global::ButtonItem)sender;
                        if (PopupPanel.IsVisible && valueSource != PopupPanel.ValueSource)
                            PopupPanel.RaiseChanged();
                        if (PopupPanel.IsVisible || isDoubleClick)
                            PopupPanel.ShowValueSource(valueSource);
                    }
                    else
                        PopupPanel.HidePanel();
                    if (sender is OrbitAnimator && AppConfig.AnimationsEnabled())
                    {
                        pressedItem = (OrbitAnimator)sender;
                        // Pressing an orbit animator stops its animation while animations are
                        // enabled, and the item is remembered in pressedItem.
                        pressedItem.StopAnimation();
                        hasPressedItem = true;
                    }
                    if (isDoubleClick)
                    {
                        focusPending = true;
                        if (sender is ContentPanel)
                        {
                            // The number picks the EditDialog mode: 6 for banners, 3, 4 or 5 for
                            // the review, upload and exit category buttons, and 0 for any other
                            // panel.
                            if (!(sender is ThumbnailCacheBuilder))
                            {
                                ContentPanel panel = (ContentPanel)sender;
                                panel.HandleMouseDown(e);
                                int num = 0;
                                if (panel is BannerItem)
                                    num = 6;
                                else if (panel.Kind == global::ElementKind.ReviewCategoryButton)
                                    num = 3;
                                else if (panel.Kind == global::ElementKind.UploadCategoryButton)
                                    num = 4;
                                else if (panel.Kind == global::ElementKind.ExitCategoryButton)
                                    num = 5;
                                EditDialog dialog = new EditDialog(panel.Entries, num, 0, "", panel.HeaderText, false, 0.5, true, false);
                                dialog.ShowDialog();
                                if (dialog.Accepted)
                                {
                                    // Only the review and upload modes also store the edited title
                                    // and options in AppConfig; every accepted edit updates the
                                    // panel itself.
                                    switch (num)
                                    {
                                        case 3:
                                            AppConfig.ReviewTitle = dialog.HeaderText;
                                            AppConfig.ReviewOptions = new List<string>((IEnumerable<string>)dialog.Entries);
                                            break;
                                        case 4:
                                            AppConfig.UploadTitle = dialog.HeaderText;
                                            AppConfig.UploadOptions = new List<string>((IEnumerable<string>)dialog.Entries);
                                            break;
                                    }
                                    panel.HeaderText = dialog.HeaderText;
                                    panel.SetEntries(dialog.Entries, true);
                                    OnActionSelected(0);
                                }
                            }
                        }
                        else if (sender is ImageSlot)
                        {
                            // Only a slot whose state is 0 opens the picker, and mouse capture is
                            // released first so the modal dialog can take input.
                            if (((BaseItem)sender).GetSlotState() == 0)
                            {
                                Mouse.Capture((IInputElement)null);
                                string folder = AppConfig.ImageFolder;
                                if (sender is OrbitAnimator)
                                    folder = AppConfig.AnimationFolder;
                                ImagePickerDialog picker = new ImagePickerDialog(folder, true, AppConfig.LastImageFolder, true, true, false, true, false, false, false, true, false, 0);
                                if (picker.IsConfirmed)
                                {
                                    AppConfig.LastImageFolder = picker.currentFolder;
                                    ((ImageSlot)sender).SetImage(AppConfig.ResizeImageIfNeeded(picker.SelectedFiles[0]));
                                    OnActionSelected(0);
                                }
                            }
                        }
                        else if (sender is ContentPanel2 && !(sender is LockedItem))
                        {
                            ContentPanel2 contentPanel = (ContentPanel2)sender;
                            int formUsageFlags = 0;
                            // The flag value passed to EditDialog is 1 for video items, 2 for
                            // audio items and 0 for others. On accept every dialog field is copied
                            // back to the panel.
                            if (contentPanel is VideoItem)
                                formUsageFlags = 1;
                            else if (contentPanel is AudioItem)
                                formUsageFlags = 2;
                            EditDialog dialog = new EditDialog(contentPanel.Entries, formUsageFlags, contentPanel.OptionIndex, contentPanel.Caption, contentPanel.HeaderText, contentPanel.OptionA, 0.5, contentPanel.OptionB, contentPanel.OptionC);
                            dialog.ShowDialog();
                            if (dialog.Accepted)
                            {
                                contentPanel.ClearEntries();
                                contentPanel.AddEntries(dialog.Entries);
                                contentPanel.OptionIndex = dialog.OptionIndex;
                                contentPanel.Caption = dialog.Caption;
                                contentPanel.HeaderText = dialog.HeaderText;
                                contentPanel.OptionA = dialog.OptionA;
                                contentPanel.OptionB = dialog.OptionB;
                                contentPanel.OptionC = dialog.OptionC;
                                OnActionSelected(0);
                                ((BaseItem)contentPanel).DescribeState();
                            }
                        }
                        else if (sender is FileItem && ((BaseItem)sender).GetSlotState() == 0)
                        {
                            // A music file is picked only for a file item in state 0. A cancelled
                            // pick returns null and changes nothing; on success the item is set to
                            // state 3.
                            string[] files = AppConfig.PickFiles(ref AppConfig.LastMusicFolder, AppConfig.MusicFilter, false);
                            if (files != null)
                            {
                                FileItem fileItem = (FileItem)sender;
                                fileItem.SetFile(files[0]);
                                fileItem.SetState(3);
                                if (fileItem.Kind == global::ElementKind.MusicSelector)
                                {
                                    // A music selector also stores the file in MediaSettings slot
                                    // 2 and rebuilds the argument string from the settings.
                                    AppConfig.MediaSettings[2] = files[0];
                                    AppConfig.BuildArgumentString();
                                }
                                OnActionSelected(0);
                            }
                        }
                    }
                    // Every editing click, after any editor above, selects the item in the deck,
                    // shows the page and close buttons, and starts a drag.
                    HideHandles();
                    dragMoved = false;
                    captureTarget = (FrameworkElement)sender;
                    for (int index = 0; index < elementCount; ++index)
                    {
                        if (elements[index] == captureTarget)
                        {
                            activeItem = elements[index];
                            deck.SelectItem(elements[index], false);
                            VisibilityHelper.Reveal((UIElement)NextPageButton);
                            VisibilityHelper.Reveal((UIElement)PrevPageButton);
                            VisibilityHelper.Reveal((UIElement)CloseButton);
                            break;
                        }
                    }
                    Mouse.Capture((IInputElement)captureTarget);
                    dragState = 1;
                    dragStartX = e.GetPosition((IInputElement)PageProcessor).X;
                    dragStartY = e.GetPosition((IInputElement)PageProcessor).Y;
                    CaptureCenter();
                    // After a double-click the drag state is reset and handles are shown, so the
                    // double-click does not turn into a move.
                    if (isDoubleClick)
                    {
                        ResetDragState();
                        PositionHandles();
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Tracks the last number action and the last answer action, then updates image previews
        /// for the pressed (true) or released (false) item. The thumbnail test relies on the
        /// Thumbnail1 to Thumbnail10 codes being consecutive in ActionCode.
        /// </summary>
        private void SetItemActive(BaseItem item, bool pressed)
        {
            if (item.GetAction() >= ActionCode.Thumbnail1MultiValueDifferenceBaseProperty && item.GetAction() <= ActionCode.Thumbnail10MultiValueDifferenceBaseProperty)
                LastNumberKind = item.GetAction();
            if (item.GetAction() == ActionCode.Video_Answer || item.GetAction() == ActionCode.Text_Answer)
                LastAnswerKind = item.GetAction();
            // Unmapped items return only after the two trackers above have been updated.
            if (item.GetAction() == ActionCode.Unmapped)
                return;
            for (int index = 0; index < elementCount; ++index)
            {
                // Only previews are affected: the item itself, or every preview when the item is a
                // text editor.
                if (elements[index] is ImagePreview && (item == elements[index] || item is TextEditorPanel))
                {
                    // A preview with the same action shows its preview image while pressed and its
                    // current image on release. Other previews go back to their current image on a
                    // press, except when the action is Next.
                    if (elements[index].GetAction() == item.GetAction())
                    {
                        if (pressed)
                            ((ImagePreview)elements[index]).LoadPreview();
                        else
                            ((ImagePreview)elements[index]).ShowCurrentImage();
                    }
                    else if (pressed && item.GetAction() != ActionCode.Next)
                        ((ImagePreview)elements[index]).ShowCurrentImage();
                }
            }
        }

        /// <summary>
        /// Drags the deck selection while dragState is 1. Each event moves the selection by the
        /// distance from the previous event and stores the new position. For example, from (100,
        /// 50) to (104, 47) the selection moves by (4, -3).
        /// </summary>
        private void OnItemMouseMove(object sender, MouseEventArgs e)
        {
            if (IsInteractionBlocked(sender))
            {
                e.Handled = true;
                return;
            }
            if (AppConfig.IsLocked)
                return;
            if (InkOverlay.IsDrawing)
                return;
            if (AppConfig.IsEditing)
            {
                // In editing, moves are ignored during a right-button hold (consumed) and after a
                // double-click (not consumed).
                if (rightClickHeld)
                {
                    e.Handled = true;
                    return;
                }
                if (isDoubleClick)
                    return;
            }
            if (dragState != 1)
                return;
            double num1 = e.GetPosition((IInputElement)PageProcessor).X;
            double num2 = e.GetPosition((IInputElement)PageProcessor).Y;
            double num3 = num1 - dragStartX;
            dragStartX = num1;
            double num4 = num2 - dragStartY;
            dragStartY = num2;
            // Moves with no change are skipped, so dragMoved is set only by real movement.
            if (num3 != 0.0 || num4 != 0.0)
            {
                dragMoved = true;
                totalDragX += num3;
                totalDragY += num4;
                deck.MoveSelection(num3, num4, false);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Mouse-up on a page item. Blocked items still show the overlay if ready, and ink strokes
        /// end. In editing, the drag ends with the shape mouse-up logic. Outside editing, the
        /// released item's action runs as a command.
        /// </summary>
        private void OnItemMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (IsInteractionBlocked(sender))
            {
                e.Handled = true;
                // mouseDownHandled is reset only when no right-button hold is in progress.
                if (!rightClickHeld)
                    mouseDownHandled = false;
                ShowOverlayIfReady();
            }
            else
            {
                if (AppConfig.IsLocked)
                    return;
                if (InkOverlay.IsDrawing)
                {
                    InkOverlay.EndStroke();
                    e.Handled = true;
                }
                else
                {
                    if (sender is ImagePreview || sender is TextEditorPanel)
                        SetItemActive((BaseItem)sender, false);
                    if (AppConfig.IsEditing)
                    {
                        if (rightClickHeld)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            // The double-click already reset the drag in mouse-down, so only the
                            // flag is cleared here.
                            if (isDoubleClick)
                            {
                                isDoubleClick = false;
                                return;
                            }
                            ResetDragState();
                            // OnShapeMouseUp is called with null sender and null event args, so it
                            // must not depend on them.
                            OnShapeMouseUp((object)null, (MouseButtonEventArgs)null);
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        captureTarget = (FrameworkElement)sender;
                        for (int index = 0; index < elementCount; ++index)
                        {
                            if (elements[index] == captureTarget)
                            {
                                // Keyboards and editor items only ask for focus and run no
                                // command.
                                if (elements[index] is OnScreenKeyboard || elements[index] is EditorItem)
                                {
                                    focusPending = true;
                                    break;
                                }
                                if (elements[index].GetAction() == ActionCode.Unmapped)
                                    break;
                                // The action and its tag are stored in CurrentKind and currentTag
                                // before HandleCommand runs, so the command applies to this item.
                                CurrentKind = elements[index].GetAction();
                                currentTag = elements[index].ActionTag;
                                // For a Decorator this release ends the drag begun in mouse-down
                                // instead of running a command.
                                if (CurrentKind == ActionCode.Decorator)
                                {
                                    ComputeDropTargets();
                                    ResetDragState();
                                }
                                else
                                {
                                    // A language button also stores which language it selects
                                    // before the command runs.
                                    if (CurrentKind == ActionCode.Language)
                                        languageIndex = elements[index].LanguageIndex;
                                    HandleCommand(true);
                                }
                                e.Handled = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void ComputeDropTargets()
        {
            for (int index = 0; index < elementCount; ++index)
            {
                if (elements[index] is ImageSlot && elements[index].GetSlotState() == 1)
                    new Point(elements[index].Left + elements[index].Width / 2.0, elements[index].Top + elements[index].Height / 2.0);
            }
        }

        /// <summary>
        /// Resets horizontal and vertical flipping on every item whose card type is
        /// ShowChromakeyInformation.
        /// </summary>
        private void ClearDecorators()
        {
            for (int index = 0; index < elementCount; ++index)
            {
                if (elements[index].CardType == Card.ShowChromakeyInformation)
                {
                    elements[index].SetFlippedHorizontal(false);
                    elements[index].SetFlippedVertical(false);
                }
            }
        }
  }
}
