using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Application = System.Windows.Forms.Application;
using Cursors = System.Windows.Input.Cursors;
using DialogResult = System.Windows.Forms.DialogResult;

namespace App.Controls
{
    public sealed class MainWindow2 : Window, System.Windows.Markup.IComponentConnector
    {
        private string outputFolder;
        private string thumbnailPath;
        private string viewerFileName = StringTable.Get(-2080740667);
        private List<string> mediaFiles = new List<string>();
        private List<int> mediaKinds = new List<int>();
        private bool frameCaptured;
        private bool isExporting;
        private bool cancelRequested;
        private int currentIndex;
        private System.Windows.Threading.DispatcherTimer captureTimer = new System.Windows.Threading.DispatcherTimer();
        private System.Windows.Threading.DispatcherTimer stepTimer = new System.Windows.Threading.DispatcherTimer();
        private DropShadowEffect shadowEffect = new DropShadowEffect();
        private string backgroundImagePath = string.Empty;
        private IndicatorDot[] indicatorDots = new IndicatorDot[5];
        private string sourceFolder = string.Empty;
        internal Canvas RootCanvas;
        internal Label StatusLabel;
        internal System.Windows.Controls.Button ActionButton;
        internal System.Windows.Controls.Button BrowseButton;
        internal Canvas PreviewCanvas;
        internal System.Windows.Controls.MediaElement VideoPlayer;
        internal System.Windows.Controls.Image ImagePreview;
        internal Canvas OverlayCanvas;
        internal Label InfoLabel;
        internal System.Windows.Controls.Button OptionsButton;
        internal System.Windows.Controls.RadioButton SolidRadio;
        internal System.Windows.Controls.RadioButton ImageRadio;
        internal ColorSwatch BackgroundSwatch;
        internal Label HintLabel;
        internal ColorSwatch IndicatorSwatch;
        private bool contentLoaded;
        public MainWindow2()
        {
            InitializeComponent();
            Title = LocalizationHelper.GetString(1350) + StringTable.Get(-2080740682);
            LocalizationHelper.TranslateVisualTree(RootCanvas);
            string str = Path.GetFileNameWithoutExtension(AppConfig.EventFilePath);
            sourceFolder = AppConfig.GetWorkingFilePath();
            if (AppConfig.UseCustomMediaFolder)
            {
                if (Directory.Exists(AppConfig.CustomMediaFolder))
                {
                    sourceFolder = AppConfig.CustomMediaFolder;
                    str = AppConfig.CustomMediaFolder;
                }
                else
                    MessageDialog.Show(LocalizationHelper.GetString(4593) + StringTable.Get(-2080724216) + AppConfig.CustomMediaFolder, false, false);
            }
            Title += str;
            foreach (var file in new DirectoryInfo(sourceFolder).GetFiles().OrderBy(fileinfo =>
            {
                return fileinfo.LastWriteTime;
            }).ToList())
            {
                var path = sourceFolder + file.ToString().ToLower();
                if (!path.Contains(StringTable.Get(-2080719884)))
                {
                    if (AppConfig.IsVideoFile(path))
                    {
                        mediaFiles.Add(path);
                        mediaKinds.Add(1);
                    }
                    else if (AppConfig.IsImageFile(path))
                    {
                        mediaFiles.Add(path);
                        mediaKinds.Add(0);
                    }
                }
            }
            StatusLabel.Content = LocalizationHelper.GetString(1357) + StringTable.Get(-2080740673) + (AppConfig.CountAltFiles() + AppConfig.CountMainFiles()) + StringTable.Get(-2080740694);
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            BackgroundSwatch.SwatchColor = Color.FromRgb(40, 40, 40);
            IndicatorSwatch.SwatchColor = Colors.White;
            VideoPlayer.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
            VideoPlayer.MediaOpened += new RoutedEventHandler(OnMediaOpened);
            VideoPlayer.MediaFailed += (s, a) => frameCaptured = true;
            DrawingHelpers.SetPositionAndSize(ImagePreview, Canvas.GetLeft(VideoPlayer), Canvas.GetTop(VideoPlayer), VideoPlayer.Width, VideoPlayer.Height);
            ImagePreview.Source = DrawingHelpers.LoadImage(AppConfig.ProgramDataFolder + StringTable.Get(-2080740717));
            captureTimer.Tick += new EventHandler(OnCaptureTimerTick);
            captureTimer.Interval = TimeSpan.FromSeconds(0.5);
            stepTimer.Tick += new EventHandler(OnStepTimerTick);
            stepTimer.Interval = TimeSpan.FromSeconds(0.01);
            SolidRadio.IsChecked = true;
            shadowEffect.Direction = -45.0;
            shadowEffect.ShadowDepth = 15.0;
            shadowEffect.BlurRadius = 20.0;
            shadowEffect.Color = Colors.Black;
            ImagePreview.Effect = shadowEffect;
            VideoPlayer.Effect = shadowEffect;
            BrowseButton.Cursor = Cursors.Arrow;
            ActionButton.Cursor = Cursors.Arrow;
            PreviewCanvas.Background = new SolidColorBrush(BackgroundSwatch.SwatchColor);
            for (var index = 0; index < 5; ++index)
            {
                indicatorDots[index] = new IndicatorDot(PreviewCanvas, index);
                indicatorDots[index].SetBounds(440.0, 40 + index * 50, 30.0, 30.0);
                indicatorDots[index].SetColor(IndicatorSwatch.SwatchColor);
            }
        }

        private void OnMediaOpened(object sender, RoutedEventArgs e)
        {
            captureTimer.Start();
        }

        private void OnStepTimerTick(object sender, EventArgs e)
        {
            stepTimer.Stop();
            try
            {
                if (currentIndex < mediaFiles.Count)
                {
                    VisibilityHelper.Hide(OverlayCanvas);
                    VisibilityHelper.Show(ImagePreview);
                    VisibilityHelper.Show(VideoPlayer);
                    StatusLabel.Content = LocalizationHelper.GetString(1358) + StringTable.Get(-2080740729) + (currentIndex + 1) + StringTable.Get(-2080740792) + mediaFiles.Count + StringTable.Get(-2080724216) + outputFolder;
                    File.Copy(mediaFiles[currentIndex], outputFolder + Path.GetFileName(mediaFiles[currentIndex]), true);
                    thumbnailPath = mediaFiles[currentIndex] + StringTable.Get(-2080719884);
                    if (File.Exists(thumbnailPath))
                    {
                        ImagePreview.Source = DrawingHelpers.LoadImage(thumbnailPath);
                        Panel.SetZIndex(ImagePreview, 0);
                    }
                    else if (mediaKinds[currentIndex] == 0)
                    {
                        VisibilityHelper.Show(ImagePreview);
                        AppConfig.SaveResizedImage(mediaFiles[currentIndex], thumbnailPath, 320, 240, ImageFormat.Jpeg, true, 80L, false);
                        ImagePreview.Source = DrawingHelpers.LoadImage(thumbnailPath);
                    }
                    else
                    {
                        frameCaptured = false;
                        Panel.SetZIndex(VideoPlayer, 0);
                        VideoPlayer.Source = new Uri(mediaFiles[currentIndex]);
                        VideoPlayer.Play();
                        frameCaptured = false;
                        do
                        {
                            Application.DoEvents();
                        }
                        while (!frameCaptured && !cancelRequested);
                    }
                    if (File.Exists(thumbnailPath))
                        File.Copy(thumbnailPath, outputFolder + Path.GetFileName(thumbnailPath), true);
                }
            }
            catch (Exception ex)
            {
                isExporting = false;
                cancelRequested = true;
                captureTimer.Stop();
                MessageDialog.Show(LocalizationHelper.GetString(1359) + StringTable.Get(-2080724216) + ex.Message, false, false);
            }
            if (cancelRequested)
            {
                StatusLabel.Content = LocalizationHelper.GetString(1360);
                cancelRequested = false;
                isExporting = false;
                ActionButton.Content = LocalizationHelper.GetString(19);
                Cursor = Cursors.Arrow;
            }
            else
            {
                if (!isExporting)
                    return;
                currentIndex++;
                if (currentIndex == mediaFiles.Count)
                {
                    File.Copy(AppConfig.ProgramDataFolder + viewerFileName, outputFolder + viewerFileName, true);
                    var str = string.Empty;
                    if (ImageRadio.IsChecked.Value && !string.IsNullOrEmpty(backgroundImagePath))
                    {
                        str = outputFolder + StringTable.Get(-2080742031) + Path.GetExtension(backgroundImagePath);
                        File.Copy(backgroundImagePath, str, true);
                    }
                    File.WriteAllText(outputFolder + StringTable.Get(-2080742046), StringTable.Get(-2080742060));
                    File.WriteAllText(outputFolder + StringTable.Get(-2080742098), SolidRadio.IsChecked + StringTable.Get(-2080724216) + BackgroundSwatch.SwatchColor.R + StringTable.Get(-2080719018) + BackgroundSwatch.SwatchColor.G + StringTable.Get(-2080719018) + BackgroundSwatch.SwatchColor.B + StringTable.Get(-2080724216) + IndicatorSwatch.SwatchColor.R + StringTable.Get(-2080719018) + IndicatorSwatch.SwatchColor.G + StringTable.Get(-2080719018) + IndicatorSwatch.SwatchColor.B + StringTable.Get(-2080724216) + Path.GetFileName(str));
                    Cursor = Cursors.Arrow;
                    ActionButton.Content = LocalizationHelper.GetString(19);
                    StatusLabel.Content = LocalizationHelper.GetString(1361);
                    if (MessageDialog.Show(LocalizationHelper.GetString(1362)))
                        Process.Start(outputFolder + viewerFileName);
                    isExporting = false;
                }
                else
                    stepTimer.Start();
            }
        }

        private void OnCaptureTimerTick(object sender, EventArgs e)
        {
            try
            {
                captureTimer.Stop();
                VideoPlayer.Pause();
                RichTextRenderer.SaveElementImage(VideoPlayer, thumbnailPath, 1.0, 0, 90, null);
            }
            catch
            {
            }
            VideoPlayer.Stop();
            VideoPlayer.Close();
            frameCaptured = true;
        }

        private void OnActionButtonClick(object sender, RoutedEventArgs e)
        {
            if (isExporting)
            {
                captureTimer.Stop();
                isExporting = false;
                cancelRequested = true;
            }
            else
                Close();
        }

        private void OnSolidRadioChecked(object sender, RoutedEventArgs e)
        {
            if (!SolidRadio.IsChecked.Value)
                return;
            PreviewCanvas.Background = new SolidColorBrush(BackgroundSwatch.SwatchColor);
            VisibilityHelper.Show(BackgroundSwatch);
            VisibilityHelper.Hide(OptionsButton);
        }

        private void OnIndicatorSwatchClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var colorDialog = new System.Windows.Forms.ColorDialog();
            if (colorDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            IndicatorSwatch.SwatchColor = Color.FromRgb(colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
            for (var index = 0; index < 5; ++index)
                indicatorDots[index].SetColor(IndicatorSwatch.SwatchColor);
        }

        private void OnImageRadioChecked(object sender, RoutedEventArgs e)
        {
            if (!ImageRadio.IsChecked.Value)
                return;
            PreviewCanvas.Background = DrawingHelpers.CreateTiledImageBrush(backgroundImagePath, PreviewCanvas.Width, PreviewCanvas.Height);
            VisibilityHelper.Hide(BackgroundSwatch);
            VisibilityHelper.Show(OptionsButton);
        }

        private void OnBackgroundSwatchClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var colorDialog = new System.Windows.Forms.ColorDialog();
            if (colorDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            BackgroundSwatch.SwatchColor = Color.FromRgb(colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B);
            PreviewCanvas.Background = new SolidColorBrush(BackgroundSwatch.SwatchColor);
        }

        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            captureTimer.Stop();
            isExporting = false;
            cancelRequested = true;
        }

        private void OnOptionsButtonClick(object sender, RoutedEventArgs e)
        {
            var imageDialog = new ImagePickerDialog(AppConfig.ImageLibraryFolder, true, AppConfig.LastImageFolder, true, true, false, true, false, false, false, true, false, 0);
            if (!imageDialog.IsConfirmed)
                return;
            AppConfig.LastImageFolder = imageDialog.currentFolder;
            backgroundImagePath = imageDialog.SelectedFiles[0];
            PreviewCanvas.Background = DrawingHelpers.CreateTiledImageBrush(backgroundImagePath, PreviewCanvas.Width, PreviewCanvas.Height);
        }

        private void OnBrowseButtonClick(object sender, RoutedEventArgs e)
        {
            var browserDialog = new System.Windows.Forms.FolderBrowserDialog()
            {
                Description = LocalizationHelper.GetString(1363),
                ShowNewFolderButton = true
            };
            if (browserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            outputFolder = browserDialog.SelectedPath + StringTable.Get(-2080723137);
            if (!AppConfig.CanWriteToFolder(outputFolder))
            {
                MessageDialog.Show(LocalizationHelper.GetString(1365), false, false);
            }
            else
            {
                isExporting = true;
                StatusLabel.Content = LocalizationHelper.GetString(1364);
                ActionButton.Content = LocalizationHelper.GetString(203);
                VisibilityHelper.Disable(BrowseButton);
                Cursor = Cursors.Wait;
                currentIndex = 0;
                VisibilityHelper.Hide(OverlayCanvas);
                stepTimer.Start();
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
                return;
            contentLoaded = true;
            var uri = new Uri(StringTable.Get(-2080742143), UriKind.Relative);
            System.Windows.Application.LoadComponent(this, uri);
        }

        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode]
        internal Delegate CreateEventDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((MainWindow2)target).Loaded += OnWindowLoaded;
                    ((MainWindow2)target).Closing += OnWindowClosing;
                    break;
                case 2:
                    RootCanvas = (Canvas)target;
                    break;
                case 3:
                    StatusLabel = (Label)target;
                    break;
                case 4:
                    ActionButton = (System.Windows.Controls.Button)target;
                    ActionButton.Click += OnActionButtonClick;
                    break;
                case 5:
                    BrowseButton = (System.Windows.Controls.Button)target;
                    BrowseButton.Click += OnBrowseButtonClick;
                    break;
                case 6:
                    PreviewCanvas = (Canvas)target;
                    break;
                case 7:
                    VideoPlayer = (System.Windows.Controls.MediaElement)target;
                    break;
                case 8:
                    ImagePreview = (System.Windows.Controls.Image)target;
                    break;
                case 9:
                    OverlayCanvas = (Canvas)target;
                    break;
                case 10:
                    InfoLabel = (Label)target;
                    break;
                case 11:
                    OptionsButton = (System.Windows.Controls.Button)target;
                    OptionsButton.Click += OnOptionsButtonClick;
                    break;
                case 12:
                    SolidRadio = (System.Windows.Controls.RadioButton)target;
                    SolidRadio.Checked += OnSolidRadioChecked;
                    break;
                case 13:
                    ImageRadio = (System.Windows.Controls.RadioButton)target;
                    ImageRadio.Checked += OnImageRadioChecked;
                    break;
                case 14:
                    BackgroundSwatch = (ColorSwatch)target;
                    BackgroundSwatch.MouseDown += OnBackgroundSwatchClick;
                    break;
                case 15:
                    HintLabel = (Label)target;
                    break;
                case 16:
                    IndicatorSwatch = (ColorSwatch)target;
                    IndicatorSwatch.MouseDown += OnIndicatorSwatchClick;
                    break;
                default:
                    contentLoaded = true;
                    break;
            }
        }
    }
}
