namespace App.Controls
{
    using System.Collections.Generic;
    using System.Windows.Controls;

    /// <summary>
    /// The names other files give to the kiosk window's members: AppConfig.BuildScreen builds the
    /// screens through AppConfig.Screens (this window), and the capture classes and the on-screen
    /// keyboard reach it through AppConfig.MainWindow.
    /// </summary>
    public sealed partial class MainWindow
    {
        #region The screen builder's names (AppConfig.BuildScreen)

        /// <summary>
        /// The page being built, which AddScreen has opened.
        /// </summary>
        public DesignSurface Current => PageProcessor;

        /// <summary>
        /// Opens the screen to be built: what an earlier build or the designer saved on it is
        /// cleared, so the builder's items are not added a second time, and the page takes the
        /// size of the screen it is built for.
        /// </summary>
        public void AddScreen(string name, ItemKind kind, Alignment alignment, string background, double x, double y, bool showText, bool showMainText, bool showMainTextColoured)
        {
            AddMenuEntry(name, kind, alignment, background, x, y, showText, showMainText, showMainTextColoured);
            ClearEntries();
            SetCanvasSize(AppConfig.ScreenWidth, AppConfig.ScreenHeight);
        }

        public void CommitScreen() => ResetPageIndex();

        public void SetAutoReturn() => AddStartItem();

        /// <summary>
        /// The page's background picture, read as AddMenuEntry reads a screen's logo: a name with
        /// the theme prefix is a theme picture, any other a picture file; tiled lays it out in tiles.
        /// </summary>
        public void SetBackground(string image, bool tiled)
        {
            if (AppConfig.GetPrefix(image, 1) == StringTable.Get(-2080720595))
            {
                PageProcessor.SetBackgroundMode(0);
                PageProcessor.SetBackgroundImage(AppConfig.RemovePrefix(image, 1));
            }
            else
            {
                PageProcessor.SetBackgroundMode(2);
                PageProcessor.SetBackgroundImage(image);
            }
            if (tiled)
            {
                PageProcessor.SetAlignment(Alignment.Tile);
            }
        }

        public ButtonItem2 AddText(ElementKind kind, int id, bool useOffset, string text, double x, double y, double width, double height, double fontSize, int alignment, bool interactive, ActionCode action) => AddButton(kind, id, useOffset, text, x, y, width, height, fontSize, alignment, interactive, action);

        public ImageViewer AddCameraView(ElementKind kind, double x, double y, double width, double height, bool highlight, bool showBackground) => AddPanel(kind, x, y, width, height, highlight, showBackground);

        public ButtonElement AddTextSequence(List<string> texts, double x, double y, double width, double height, double fontSize, bool allowMultiple, int visibleCount, double itemSpacing, double itemHeight) => AddListItem(texts, x, y, width, height, fontSize, allowMultiple, visibleCount, itemSpacing, itemHeight);

        public GridElement AddCounter(ElementKind kind, int index, double x, double y, double width, double height, double fontSize) => AddImageItem(kind, index, x, y, width, height, fontSize);

        public NumberFieldItem AddInput(ElementKind kind, double x, double y, double width, double height, string fontFamily, int fontSize, int alignment, int maxLength) => AddNumberField(kind, x, y, width, height, fontFamily, fontSize, alignment, maxLength);

        public BorderElement AddMediaView(ElementKind kind, double x, double y, double width, double height, string value, bool highlight) => AddTextItem(kind, x, y, width, height, value, highlight);

        public TextElement AddPicture(ElementKind kind, string source, double x, double y, double width, double height, bool highlight, int styleIndex) => AddTextLabel(kind, source, x, y, width, height, highlight, styleIndex);

        /// <summary>
        /// One picture per photo the layout drew, where it drew it: photo n is slot n + 1, which
        /// shows the session's n-th photo (ImageSlot.OnLoaded); user-added (-1), so a new layout removes it.
        /// </summary>
        public void AddLayoutSlots(LayoutDialog layout)
        {
            foreach (System.Tuple<int, System.Windows.Rect> slot in layout.Slots)
                AddTextLabel((ElementKind)(-1), string.Empty, slot.Item2.X, slot.Item2.Y, slot.Item2.Width, slot.Item2.Height, false, slot.Item1 + 1);
        }

        public DialogButtonItem AddImageButton(ElementKind kind, string source, string overlay, ActionCode action, double x, double y, double width, double height) => AddDialogButton(kind, source, overlay, action, x, y, width, height);

        public LineItem AddSymbolGrid(ElementKind kind, double x, double y, double width, double height) => AddLine(kind, x, y, width, height);

        public ConnectorItem AddTextGrid(ElementKind kind, double x, double y, double width, double height) => AddConnector(kind, x, y, width, height);

        #endregion

        #region The names read through AppConfig.MainWindow

        /// <summary>
        /// The camera pictures of the screen (the picture slots CreateItem fills).
        /// </summary>
        public ImageViewer[] Viewers => buttonSlots;

        public Canvas DisplayCanvas => mainCanvas;

        /// <summary>
        /// The camera keeps its preview while an action is pending (UpdateCursorsAndTimers).
        /// </summary>
        public bool PreviewLocked => ActionPending;

        /// <summary>
        /// The input field the on-screen keyboard types into.
        /// </summary>
        public NumberFieldItem FocusedItem { get => ActiveField; set => ActiveField = value; }

        public Control FocusedInput => ActiveField?.Input;

        /// <summary>
        /// An input field of the page that gets the keyboard focus becomes the field the on-screen
        /// keyboard types into; the keyboard's own keys taking the focus do not change it.
        /// </summary>
        static MainWindow()
        {
            System.Windows.EventManager.RegisterClassHandler(typeof(MainWindow), System.Windows.Input.Keyboard.GotKeyboardFocusEvent, new System.Windows.Input.KeyboardFocusChangedEventHandler(OnInputFocused));
        }

        private static void OnInputFocused(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            MainWindow window = (MainWindow)sender;
            for (int i = 0; i < window.elementCount; i++)
            {
                if (window.elements[i] is NumberFieldItem field && field.Input == e.NewFocus)
                {
                    window.ActiveField = field;
                    return;
                }
            }
        }

        /// <summary>
        /// The on-screen keyboard moved: in the designer the handles follow the selected item.
        /// </summary>
        public void Refresh()
        {
            if (AppConfig.DesignMode && deck != null && activeItem != null)
            {
                PositionHandles();
            }
        }

        /// <summary>
        /// The camera delivers frames: the camera pictures are laid out again to show them.
        /// </summary>
        public void RefreshLiveView()
        {
            for (int i = 0; i < buttonSlots.Length; i++)
            {
                if (buttonSlots[i] != null)
                {
                    buttonSlots[i].ApplyLayout();
                }
            }
        }

        /// <summary>
        /// The recording has started: the seconds that hold back presses and the stop tile on a
        /// recording screen (HandleCommand, OnSecondTick) count from now, and the items hidden
        /// while it started come back (its counter, its Next button), as ResumePlayback brings
        /// them back at once when no recording starts.
        /// </summary>
        public void NotifyRecordingStarted()
        {
            inactivityTicks = 0;
            StopAnimatedItems();
        }

        public void HandleRecordingStarted() => NotifyRecordingStarted();

        /// <summary>
        /// A palette button was released (ColorPaletteControl, as AppConfig.DrawingTarget): a colour
        /// slot (0 or 1) draws on the camera picture again after the suspend button (3) stopped it;
        /// undo (2) and suspend leave drawing as they set it.
        /// </summary>
        public void SetTool(int tool)
        {
            if (tool < 2)
            {
                InkOverlay.Recording = true;
            }
        }

        /// <summary>
        /// A click on the preview window over the camera picture counts as one on the page.
        /// </summary>
        public void HandleMouseUp(int x, int y) => HandleCornerClick(x, y);

        /// <summary>
        /// Outside the designer, typing the key sequence of the settings (AppConfig.KeySequence)
        /// closes the kiosk, as the corner taps do; any other key starts the sequence again.
        /// </summary>
        public void HandleKeyUp(string key)
        {
            if (AppConfig.DesignMode || keySequence == null || keySequence.Length == 0)
            {
                return;
            }
            // Windows Forms adds the modifiers after a comma ("A, Shift").
            key = key.Split(',')[0];
            if (IsKey(keySequence[keyIndex], key))
            {
                keyIndex++;
                if (keyIndex == keySequence.Length)
                {
                    keyIndex = 0;
                    CloseWindow(null, null);
                }
                return;
            }
            keyIndex = IsKey(keySequence[0], key) ? 1 : 0;
        }

        /// <summary>
        /// Key names as WPF and Windows Forms give them: letters upper case, digits D0 to D9 or
        /// NumPad0 to NumPad9.
        /// </summary>
        private static bool IsKey(char c, string key)
        {
            if (char.IsDigit(c))
            {
                return key == "D" + c || key == "NumPad" + c;
            }
            return string.Equals(key, c.ToString(), System.StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
