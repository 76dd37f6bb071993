/*
 * Shows saved scene layouts full-screen on one chosen monitor and rotates through a list of them.
 * Configure sizes the window to that screen's working area and marks it ready, after which
 * ShowScene reads an index from a layout folder, builds a file path and passes it to DisplayFile.
 * DisplayFile clears the stage, parses the file line by line into pooled elements, restarts the
 * cycle timer with the scene's interval and scales the stage to the window. Each timer tick moves
 * to the next folder in ScreenFiles, HandleKeyState interrupts the rotation with an event's
 * layout, RefreshFrame overlays a live mirror, and ResumeIfSuspended returns to the first layout.
 */
namespace App.Controls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// 在指定屏幕上显示场景布局的窗口。
    /// </summary>
    public sealed partial class ProjectorWindow : System.Windows.Window
    {
        public ProjectorWindow()
        {
            this.InitializeComponent();
            // The window has zero size until Configure copies a screen's working area into it.
            this.Width = 0;
            this.Height = 0;
            // Scene and overlayPanel are attached once; ClearScene only empties Scene.Surface, so
            // both stay in RootCanvas.
            this.RootCanvas.Children.Add(this.Scene);
            this.RootCanvas.Children.Add(this.overlayPanel);
            this.cycleTimer.Tick += new EventHandler(this.CycleTimer_Tick);
            // MainForm keeps this one window: closing it hides it, so the next click shows it again.
            this.Closing += (sender, e) => { e.Cancel = true; this.HideDisplay(); };
        }

        /// <summary>
        /// `new` hides Window.IsActive, so this is a plain switch set by Configure and not the
        /// window's activation state.
        /// </summary>
        public new bool IsActive; // 是否允许显示
        public int ScreenIndex = 1; // 显示所在的屏幕（从1开始）
        /// <summary>
        /// Each entry names a folder under AppConfig.bac. CycleTimer_Tick reads the entry after the
        /// current one, so the list must carry the entry equal to StringTable.Get(-2080724601)
        /// after its last layout.
        /// </summary>
        public List<string> ScreenFiles = null; // 依次显示的布局列表
        public string CurrentFile = null; // 当前显示的布局
        /// <summary>
        /// Only Configure sets this, and only when the window is active and the requested screen
        /// exists.
        /// </summary>
        public bool IsReady; // 由 Configure 设置
        private ButtonItem motionItem = null;
        public bool ShowOverlay = true;
        public bool ShowGuides = true;
        public bool ShowCursor = true;

        /// <summary>
        /// Number of used entries in items; each per-kind count below is both how many of that kind
        /// are on the stage and the index of the next pooled object to hand out.
        /// </summary>
        private int itemCount = 0;
        private int imageSlotCount = 0;
        private int videoItemCount = 0;
        private int textPanelCount = 0;
        private int audioItemCount = 0;
        private int editorPanelCount = 0;
        private int fileItemCount = 0;
        private int lockedItemCount = 0;
        private int clockWidgetCount = 0;
        private int imageViewerCount = 0;

        /// <summary>
        /// Only 2 and 3 are matched in HandleKeyState; any other mode makes every key miss.
        /// </summary>
        private int sceneMode = 0;

        public Board Scene = new Board(null);
        /// <summary>
        /// Every element added since the last ClearScene, in file order, so ResetElements and
        /// ResetAndStart can reach them all.
        /// </summary>
        private BaseItem[] items = new BaseItem[64];
        /// <summary>
        /// Each pool's length is the per-kind limit used by AddElement. Objects are created on
        /// first use and kept after ClearScene, so later layouts reuse them.
        /// </summary>
        private ImageSlot[] imageSlots = new ImageSlot[20];
        private TextEditorPanel[] editorPanels = new TextEditorPanel[20];
        private FileItem[] fileItems = new FileItem[2];
        private LockedItem[] lockedItems = new LockedItem[1];
        private VideoItem[] videoItems = new VideoItem[4];
        private TextPanel[] textPanels = new TextPanel[4];
        private AudioItem[] audioItems = new AudioItem[4];
        private ClockWidget[] clockWidgets = new ClockWidget[1];
        private ImageViewer[] imageViewers = new ImageViewer[4];
        private TextEditorPanel overlayPanel = new TextEditorPanel();

        /// <summary>
        /// Set while an event layout from HandleKeyState is shown and rotation is stopped.
        /// </summary>
        private bool isTemporaryDisplay = false; // Temporary Displaying.
        /// <summary>
        /// Set while the RefreshFrame mirror is shown; together with isTemporaryDisplay it tells
        /// ResumeIfSuspended there is something to resume.
        /// </summary>
        private bool isKeepDisplay = false; // Keep Displaying.

        // 布局轮换计时器
        private System.Windows.Threading.DispatcherTimer cycleTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// 显示或隐藏画面镜像。
        /// </summary>
        /// <param name="show">true 显示镜像，false 隐藏镜像</param>
        public void RefreshFrame(bool show)
        {
            if (this.CanDisplay()) {
                // While editing, the mirror is hidden whatever show asks for, and the suspension
                // flags are left alone.
                if (AppConfig.IsEditing) {
                    this.ScreenRect.Fill = null;
                    VisibilityHelper.Hide(this.ScreenRect);
                    return;
                }
                if (show) {
                    // ResetElements also stops the cycle timer, so rotation pauses for as long as
                    // the mirror is shown.
                    this.ResetElements();

                    DrawingHelpers.SetPositionAndSize(this.ScreenRect, 0, 0, this.Scene.Width, this.Scene.Height);
                    // A VisualBrush over AppConfig.avy.PageProcessor paints a live copy of that visual into
                    // ScreenRect.
                    this.ScreenRect.Fill = new VisualBrush(AppConfig.avy.PageProcessor);
                    this.BringToFront(this.ScreenRect);
                    if (AppConfig.aym) {
                        DrawingHelpers.ConfigureSpinner(this.overlayPanel, this.Scene.Width, this.Scene.Height);
                    }

                    VisibilityHelper.Show(this.ScreenRect);
                    // Marks the rotation as suspended so that hiding the mirror later restarts it
                    // from the first layout.
                    this.isKeepDisplay = true;
                } else {
                    this.ScreenRect.Fill = null;
                    VisibilityHelper.Hide(this.ScreenRect);
                    if (this.isKeepDisplay) {
                        this.ResumeIfSuspended();
                    }
                }
            }
        }

        /// <summary>
        /// 窗口已启用且已配置时返回 true。
        /// </summary>
        public bool CanDisplay() { return this.IsActive && this.IsReady; }

        /// <summary>
        /// 显示列表中的第一个布局并显示窗口。<br />
        /// 如果窗口未启用或尚未调用 Configure，则无任何动作。
        /// </summary>
        public void LoadFirstFile()
        {
            // The cycle timer is not started here directly; DisplayFile starts it through
            // ResetAndStart when the layout file exists.
            if (this.IsActive && this.IsReady) { // Is Ready
                this.CurrentFile = this.ScreenFiles[0]; // Set Default Value

                // The folder holds a small file whose integer content picks which numbered layout
                // file is shown. If it contains 3, the path is AppConfig.bac, the folder, one
                // suffix, "3" and a second suffix. File.ReadAllText throws if the file is missing,
                // and Convert.ToInt32 throws if it is not a number.
                int index = System.Convert.ToInt32(System.IO.File.ReadAllText(AppConfig.bac + this.ScreenFiles[0] + StringTable.Get(-2080720587)));
                this.DisplayFile(AppConfig.bac + this.ScreenFiles[0] + StringTable.Get(-2080720605) + index.ToString() + StringTable.Get(-2080724179));

                this.Show();

            }
        }

        /// <summary>
        /// 收到外部事件时调用，按当前模式和设置临时显示该事件对应的布局。
        /// </summary>
        /// <param name="key">事件名称，同时也是布局所在的文件夹名</param>
        public void HandleKeyState(string key)
        {
            // Only IsActive is checked here; if Configure has not made the window ready,
            // DisplayFile returns without showing anything.
            if (this.IsActive) {
                bool matched = false;
                switch (this.sceneMode) {
                    case 2: // Overall
                        // A key matches only when it equals one of the mode's three names and the
                        // AppConfig option paired with that name is on.
                        matched = (key == StringTable.Get(-2080724929) && AppConfig.RightListOptionA) || (key == StringTable.Get(-2080724969) && AppConfig.RightListOptionB) || (key == StringTable.Get(-2080724977) && AppConfig.RightListOptionC);
                        break;
                    case 3: // Action
                        matched = (key == StringTable.Get(-2080724779) && AppConfig.QueueListOptionA) || (key == StringTable.Get(-2080724785) && AppConfig.QueueListOptionB) || (key == StringTable.Get(-2080724823) && AppConfig.QueueListOptionC);
                        break;
                }
                if (matched) {
                    this.ShowScene(key);
                    // This must follow ShowScene, because DisplayFile restarts the timer through
                    // ResetAndStart; stopping it afterwards keeps the event layout on screen.
                    this.cycleTimer.Stop(); // If Currently Showing, Stop it.
                    this.isTemporaryDisplay = true;
                }
            }
        }

        /// <summary>
        /// 结束临时或持续显示，并从列表中的第一个布局重新开始轮换。
        /// </summary>
        public void ResumeIfSuspended()
        {
            if (this.isTemporaryDisplay || this.isKeepDisplay) { // Currently Displaying
                this.isKeepDisplay = false;
                this.isTemporaryDisplay = false;
                // Rotation always restarts at ScreenFiles[0], not at the layout that was showing
                // when it was suspended.
                this.ShowFirstFile();
            }
        }

        /// <summary>
        /// 显示列表中的第一个布局并启动轮换计时器。
        /// </summary>
        private void ShowFirstFile()
        {
            // Stopping first means the interval is counted afresh, and ResetAndStart inside
            // ShowScene sets the new scene's interval before the timer starts again.
            this.cycleTimer.Stop();
            this.CurrentFile = this.ScreenFiles[0];

            this.ShowScene(this.CurrentFile);

            this.cycleTimer.Start();
        }

        /// <summary>
        /// 读取指定文件夹中的设置，显示其中记录的布局。
        /// </summary>
        /// <param name="name">布局文件夹名</param>
        private void ShowScene(string name)
        {
            // Same index-file lookup as LoadFirstFile. A missing layout file is ignored by
            // DisplayFile, but a missing or non-numeric index file throws here.
            int index = System.Convert.ToInt32(System.IO.File.ReadAllText(AppConfig.bac + name + StringTable.Get(-2080720587)));
            this.DisplayFile(AppConfig.bac + name + StringTable.Get(-2080720605) + index.ToString() + StringTable.Get(-2080724179));
        }

        private void CycleTimer_Tick(object sender, System.EventArgs e)
        {
            // If CurrentFile is not found in the list, next stays 0 and rotation restarts at the
            // first entry.
            int next = 0;
            // The timer is stopped so it does not tick again during the load; ShowScene restarts
            // it with the new scene's interval.
            this.cycleTimer.Stop();
            for (int i = 0; i < this.ScreenFiles.Count; i++) {
                if (this.CurrentFile == this.ScreenFiles[i]) {
                    // Example: with ScreenFiles = [A, B, end], where end is the entry this
                    // compares against, A advances to B, and B sees end after it and wraps to A.
                    if (this.ScreenFiles[i + 1] == StringTable.Get(-2080724601)) {
                        next = 0;
                        break;
                    } else {
                        next = i + 1;
                        break;
                    }
                }
            }
            this.CurrentFile = this.ScreenFiles[next];
            this.ShowScene(this.CurrentFile);
        }


        /// <summary>
        /// 初始化、写入信息
        /// </summary>
        /// <param name="active">是否启用窗口</param>
        /// <param name="screenIndex">窗口所在的屏幕（从1开始）</param>
        /// <param name="mode">场景模式：2 为总体情景，3 为动作情景</param>
        /// <param name="files">依次显示的布局列表</param>
        /// <param name="loadFirst">是否立即显示列表中的第一个布局</param>
        public void Configure(bool active, int screenIndex, int mode, System.Collections.Generic.List<string> files, bool loadFirst)
        {
            // The settings are stored even when the window is inactive or the screen is missing;
            // in that case IsReady keeps its current value and nothing is shown.
            this.IsActive = active;
            this.ScreenIndex = screenIndex;
            this.sceneMode = mode;
            this.ScreenFiles = files;
            // screenIndex is 1-based: 2 requires at least two screens and uses AllScreens[1].
            if (this.IsActive && System.Windows.Forms.Screen.AllScreens.Count() >= screenIndex) {
                // The working area is the part of the screen not taken by docked bars such as the
                // taskbar.
                System.Drawing.Rectangle area = System.Windows.Forms.Screen.AllScreens[screenIndex - 1].WorkingArea;

                this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                this.Top = area.Top;
                this.Left = area.Left;
                this.Width = area.Width;
                this.Height = area.Height;

                // Scene starts with the window's size. DisplayFile scales only when a loaded
                // layout leaves Scene at a different size.
                this.Scene.SetWidth(area.Width);
                this.Scene.SetHeight(area.Height);
                this.RootCanvas.Width = area.Width;
                this.RootCanvas.Height = area.Height;

                this.Scene.SetWidth(area.Width);
                this.Scene.SetHeight(area.Height);
                this.IsReady = true;

                // With loadFirst false, the window is ready but nothing is loaded until another
                // call shows a layout.
                if (loadFirst) {
                    this.ShowFirstFile();
                }
            }
        }

        /// <summary>
        /// 停止显示并隐藏窗口。
        /// </summary>
        public void HideDisplay()
        {
            // Clearing both flags means a later ResumeIfSuspended does nothing until a new
            // suspension starts.
            this.isKeepDisplay = false;
            this.isTemporaryDisplay = false;
            this.ResetElements();
            this.Hide();
        }

        /// <summary>
        /// 停止计时器并重置场景中的全部元素。
        /// </summary>
        public void ResetElements()
        {
            // Stopping the timer here is what pauses rotation for every caller of ResetElements.
            this.cycleTimer.Stop();
            this.Scene.Unload();
            // Only the first itemCount entries are live; later array slots may still hold elements
            // from a larger earlier layout.
            for (int i = 0; i < this.itemCount; i++) {
                this.items[i].Unload();
            }

        }



        /// <summary>
        /// 清空场景并将全部计数归零。
        /// </summary>
        public void ClearScene()
        {
            // Does nothing before Configure, so DisplayFile's checks and this one agree.
            if (this.IsReady) { // Is Ready
                this.cycleTimer.Stop();
                this.ResetElements();
                // Removing the pooled elements from Surface detaches them, so AddElement can add
                // the same objects to it again.
                this.Scene.Surface.Children.Clear();
                this.Scene.SetChildCount(0);

                // Zeroing the counts makes the next load hand out pool objects from index 0 again.
                this.itemCount = this.imageSlotCount = this.videoItemCount = this.textPanelCount = this.audioItemCount = this.editorPanelCount = this.fileItemCount = this.lockedItemCount = this.clockWidgetCount = this.imageViewerCount = 0;
            }
        }



        /// <summary>
        /// 添加一个对象到舞台上
        /// </summary>
        private BaseItem AddElement(Card kind)
        {
            // When a kind's pool is full, or the kind is not handled, the result is null, and
            // LoadSceneFile then ignores that element's attribute lines.
            BaseItem item = null;
            // True only for a newly created object. A reused one keeps its previous attributes
            // unless AppConfig.bbe forces ResetDefaults or the file sets them again.
            bool isNew = false;
            if (kind == Card.t4) {
                if (this.imageSlotCount < 20) {
                    if (this.imageSlots[this.imageSlotCount] == null) {
                        this.imageSlots[this.imageSlotCount] = new ImageSlot();
                        isNew = true;
                    }
                    item = this.imageSlots[this.imageSlotCount];
                    this.imageSlotCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.tgp4) {
                if (this.videoItemCount < 4) {
                    if (this.videoItems[this.videoItemCount] == null) {
                        this.videoItems[this.videoItemCount] = new VideoItem();
                        isNew = true;
                    }
                    item = this.videoItems[this.videoItemCount];
                    this.videoItemCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.tvg) {
                if (this.textPanelCount < 4) {
                    if (this.textPanels[this.textPanelCount] == null) {
                        this.textPanels[this.textPanelCount] = new TextPanel();
                        isNew = true;
                    }
                    item = this.textPanels[this.textPanelCount];
                    this.textPanelCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.tvga) {
                if (this.audioItemCount < 4) {
                    if (this.audioItems[this.audioItemCount] == null) {
                        this.audioItems[this.audioItemCount] = new AudioItem();
                        isNew = true;
                    }
                    item = this.audioItems[this.audioItemCount];
                    this.audioItemCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.tvgt) {
                if (this.clockWidgetCount < 1) {
                    if (this.clockWidgets[this.clockWidgetCount] == null) {
                        this.clockWidgets[this.clockWidgetCount] = new ClockWidget();
                        isNew = true;
                    }
                    item = this.clockWidgets[this.clockWidgetCount];
                    this.clockWidgetCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.t1) {
                if (this.editorPanelCount < 20) {
                    if (this.editorPanels[this.editorPanelCount] == null) {
                        this.editorPanels[this.editorPanelCount] = new TextEditorPanel();
                        isNew = true;
                    }
                    item = this.editorPanels[this.editorPanelCount];
                    this.editorPanelCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.tg1) {
                if (this.fileItemCount < 2) {
                    if (this.fileItems[this.fileItemCount] == null) {
                        this.fileItems[this.fileItemCount] = new FileItem();
                        isNew = true;
                    }
                    item = this.fileItems[this.fileItemCount];
                    this.fileItemCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.tgp1) {
                if (this.lockedItemCount < 1) {
                    if (this.lockedItems[this.lockedItemCount] == null) {
                        this.lockedItems[this.lockedItemCount] = new LockedItem();
                        isNew = true;
                    }
                    item = this.lockedItems[this.lockedItemCount];
                    this.lockedItemCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.tv1) {
                if (this.imageViewerCount < 4) {
                    if (this.imageViewers[this.imageViewerCount] == null) {
                        this.imageViewers[this.imageViewerCount] = new ImageViewer();
                        isNew = true;
                    }
                    item = this.imageViewers[this.imageViewerCount];
                    this.imageViewerCount++;
                } else {
                    return null;
                }
            } else if (kind == Card.c4) {
                // One shared instance with no count or limit: every Card.c4 line in a layout
                // returns this same object.
                if (this.motionItem == null) {
                    this.motionItem = new ButtonItem(false);
                }
                item = this.motionItem;
            } else {
                // A kind the second screen does not show: its lines are skipped, as for a full slot.
                return null;
            }

            // Every element is added and then raised above everything already on the stage, so
            // later lines in the file stack on top of earlier ones.
            this.Scene.Surface.Children.Add(item);
            this.items[this.itemCount] = item;
            if (AppConfig.bbe || isNew) {
                item.ResetDefaults();
            }
            this.itemCount++;

            this.BringToFront(item);

            return item;
        }

        private void BringToFront(System.Windows.FrameworkElement element)
        {
            // Takes the highest Z index among Surface's children, starting from -10000, and places
            // the element one above it. Example: children at 0, 2 and 5 give the element 6.
            int maxZ = -10000;
            int z;
            foreach (System.Windows.FrameworkElement child in this.Scene.Surface.Children) {
                z = System.Windows.Controls.Panel.GetZIndex(child);
                if (z > maxZ) {
                    maxZ = z;
                }
            }

            System.Windows.Controls.Panel.SetZIndex(element, maxZ + 1);
        }



        /// <summary>
        /// Each non-empty line is split on AppConfig.KeyValueSeparator into at most two parts, so a
        /// value may itself contain the separator. Keys are compared in lower case. One key sets
        /// AppConfig.ayz, another starts a new element of the given Card kind, and any other key is
        /// applied to the current element. Lines before the first element line are ignored.
        /// </summary>
        private void LoadSceneFile(string path)
        {
            BaseItem current = null;

            string[] parts;

            InkOverlay.Recording = false;

            using (System.IO.StreamReader reader = System.IO.File.OpenText(path)) {
                string line = null;
                while ((line = reader.ReadLine()) != null) {
                    if (line != string.Empty) {
                        parts = line.Split(AppConfig.KeyValueSeparator, 2);
                        parts[0] = parts[0].ToLower(); // Headlist
                        if (parts[0].ToLower() == StringTable.Get(-2080720816)) {
                            AppConfig.ayz = System.Convert.ToInt32(parts[1]);
                        } else if (parts[0] == StringTable.Get(-2080720802)) {
                            // Type Value
                            Card kind = (Card)System.Convert.ToInt32(parts[1]);

                            // Type Judge
                            if (kind == Card.s) { // Canvas(Stage)
                                // Card.s maps to the stage itself, so the following attribute
                                // lines configure Scene rather than a new element.
                                current = this.Scene;
                            } else { // Other Element
                                current = AddElement(kind);
                            }
                        } else if (current != null) {
                            current.SetAttributeByName(parts[0], parts[1]); // Give Property Value
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Zero start delays and fade-in durations make the scene and every element appear at once.
        /// The rotation interval is the number of seconds returned by Scene.fzs().
        /// </summary>
        public void ResetAndStart()
        {
            this.Scene.SetStartDelay(0d);
            this.Scene.SetFadeInDuration(0d);

            for (int i = 0; i < this.itemCount; i++) {
                this.items[i].Refresh();
                this.items[i].ApplyLayout();
                this.items[i].SetStartDelay(0d);
                this.items[i].SetFadeInDuration(0d);
            }
            this.cycleTimer.Interval = TimeSpan.FromSeconds(this.Scene.fzs());
            this.cycleTimer.Start();
        }

        /// <summary>
        /// 载入并显示指定的布局文件，并按窗口大小缩放居中。
        /// </summary>
        public void DisplayFile(string path)
        {
            // Before Configure, nothing is shown. When the path does not exist, the current scene
            // and timer are left as they are.
            if (!this.IsReady) {
                return;
            }

            if (System.IO.File.Exists(path)) {
                this.ClearScene();
                this.LoadSceneFile(path);
                this.ResetAndStart();

                double tzx;

                System.Windows.Media.TransformGroup t_tg;
                System.Windows.Media.TranslateTransform t_tt;
                System.Windows.Media.ScaleTransform t_s;

                // The larger of the two scene-to-window ratios decides the scale, 1 / tzx, so the
                // whole scene fits. Example: a 1920x1200 scene in a 1920x1080 window gives ratios
                // 1 and about 1.111, so the scale is 0.9 and the scene is drawn 1728x1080.
                double tz1 = this.Scene.Width / this.Width;
                double tz2 = this.Scene.Height / this.Height;
                if (tz1 > tz2) {
                    tzx = tz1;
                } else {
                    tzx = tz2;
                }
                // An exact ratio of 1 removes any transform left from an earlier layout. A ratio
                // below 1 scales a smaller scene up.
                if (tzx == 1) { // no transform needed
                    this.RootCanvas.RenderTransform = null;

                } else {
                    double tz1x, tz2x;
                    AppConfig.FitSize(this.Scene.Width, this.Scene.Height, this.Width, this.Height, out tz1x, out tz2x);
                    // AppConfig.FitSize's outputs are subtracted from the window size and halved,
                    // which centres the scaled scene.
                    tz1x = (this.Width - tz1x) / 2;
                    tz2x = (this.Height - tz2x) / 2;
                    t_tg = new System.Windows.Media.TransformGroup();
                    t_tt = new System.Windows.Media.TranslateTransform();
                    // TransformGroup applies its children in order, so scaling about the origin
                    // comes first and the translation is then in unscaled window units.
                    t_s = new System.Windows.Media.ScaleTransform(1 / tzx, 1 / tzx);
                    t_tg.Children.Add(t_s);
                    t_tg.Children.Add(t_tt);
                    t_tt.X = tz1x;
                    t_tt.Y = tz2x;
                    t_s.CenterX = 0;
                    t_s.CenterY = 0;
                    RootCanvas.RenderTransform = t_tg;
                }

                // The overlay is configured for the current scene size after each load when
                // AppConfig.aym is on, and is hidden otherwise.
                if (AppConfig.aym) {
                    DrawingHelpers.ConfigureSpinner(this.overlayPanel, this.Scene.Width, this.Scene.Height);
                } else {
                    VisibilityHelper.Hide(this.overlayPanel);
                }
            }

        }

    }
}
