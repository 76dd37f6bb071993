/*
 * Shows a full-screen browser for the image and video files stored beside the executable: a grid
 * of cached thumbnails, and a viewer layer that fades in over the grid to show one file.
 * Window_Loaded reads settings.txt, lists the media files, builds the fixed thumbnail slots and
 * controls, and then calls ShowThms for the first page. ShowThms creates any missing ".thm"
 * thumbnail next to its media file before showing it; for videos it plays the file in
 * capturePlayer and waits for CaptureTimer_Tick to save a frame. Whether the viewer canvas is
 * hit-testable is the shared flag that tells the close, back and forward handlers whether they act
 * on the open file or on the thumbnail page.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Media;
using System.Windows.Input;
using System.Linq;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Drawing.Imaging;

namespace Viewer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    
    // Manages a viewer for image and video files
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Folder of the running assembly, with a trailing backslash; settings, media and thumbnail
        /// paths are all built by appending to it.
        /// </summary>
        private string path = "";
        private bool hasBackgroundFile = false;
        private string backgroundFile = "";
        private ImageBrush backgroundBrush = new ImageBrush();

        /// <summary>
        /// Pixel size of the image most recently decoded by LoadImage; CreateImageBrush reads it
        /// for tiled backgrounds.
        /// </summary>
        private int loadImagePixelWidth = 1;
        private int loadImagePixelHeight = 1;

        private double screenW = SystemParameters.PrimaryScreenWidth;
        private double screenH = SystemParameters.PrimaryScreenHeight;

        /// <summary>
        /// Vertical offset in pixels of the thumbnail grid and the title area.
        /// </summary>
        private int top = 40;
        /// <summary>
        /// Tells FadeTimer_Tick whether the fade that just ended was the viewer closing (true) or
        /// opening (false).
        /// </summary>
        private bool fadeOut = false;
        private double fadeTime = 0.5;
        
        Canvas canvas = new Canvas();
        Image image = new Image();
        MediaElement videoPlayer = new MediaElement();
        MediaElement capturePlayer = new MediaElement();
        /// <summary>
        /// Fixed pool of 20 slots, so thmCount must never exceed 20; the slots are refilled page by
        /// page rather than recreated.
        /// </summary>
        Image[] thm = new Image[20];
        ViewerButton[] icon = new ViewerButton[20];

        private string thmFile = "";
        /// <summary>
        /// Full lowercased paths of the media files; thmType holds 0 for an image and 1 for a video
        /// at the same index.
        /// </summary>
        private List<string> thms = new List<string>();
        private List<int> thmType = new List<int>();
        private double thmW;
        private double thmH;
        private int layout;
        private int margin = 15;
        private int thmCount = 20;
        private int colCount;
        /// <summary>
        /// Index in thms of the first entry on the current page; it moves in steps of thmCount.
        /// </summary>
        private int thmPtr;
        /// <summary>
        /// Index in thms of the file open in the viewer.
        /// </summary>
        private int currentThm;

        /// <summary>
        /// One animation shared by every fade; HoldEnd keeps the target opacity once it has
        /// finished.
        /// </summary>
        DoubleAnimation fadeA = new DoubleAnimation();

        private DispatcherTimer sliderTimer = new DispatcherTimer();
        private DispatcherTimer fadeTimer = new DispatcherTimer();
        private DispatcherTimer captureTimer = new DispatcherTimer();
        private bool snapshotTaken = false;
        private Canvas controlCanvas = new Canvas();
        private DropShadowEffect shadow = new DropShadowEffect();

        private Slider slider = new Slider();
        private bool draggingSlider = false;
        private ViewerButton fwd;
        private ViewerButton back;
        private ViewerButton close;
        private ViewerButton play;
        private ViewerButton pause;
        private ViewerButton wait;
        private Color col1;
        private Color col2;

        public MainWindow()
        {
            InitializeComponent();
        }
        
        private void Fade(UIElement e, double from, double to)
        {
            fadeA.From = from;
            fadeA.To = to;
            fadeA.Duration = TimeSpan.FromSeconds(fadeTime);
            e.BeginAnimation(UIElement.OpacityProperty, fadeA);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            path = System.IO.Path.GetDirectoryName(System.Reflection.
                Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + "\\";

            if (File.Exists(path + "settings.txt"))
            {
                string[] lines = File.ReadAllLines(path + "settings.txt");
                // The first line is the exporter's solid-colour choice, so "false" asks for the
                // background picture.
                hasBackgroundFile = lines[0].ToLower() == "false";
                // Only a four-line file names a background picture, so backgroundFile stays empty
                // with three lines.
                if (lines.Count() == 4) { backgroundFile = path + lines[3]; }

                // Lines two and three are "r,g,b" triples such as "40,40,40"; Convert.ToByte
                // throws on text or on values above 255.
                string[] p = lines[1].Split(',');
                col1 = Color.FromRgb(Convert.ToByte(p[0]), Convert.ToByte(p[1]), Convert.ToByte(p[2]));
                p = lines[2].Split(',');
                col2 = Color.FromRgb(Convert.ToByte(p[0]), Convert.ToByte(p[1]), Convert.ToByte(p[2]));   
            } else
            {
                hasBackgroundFile = false;
                backgroundFile = "";
                col1 = Color.FromRgb(40,40,40);
                col2 = Colors.White;
            }
            fadeA.FillBehavior = FillBehavior.HoldEnd;

            sliderTimer.Tick += new EventHandler(SliderTimer_Tick);
            sliderTimer.Interval = TimeSpan.FromSeconds(1);

            fadeTimer.Tick += new EventHandler(FadeTimer_Tick);
            // The interval equals the fade duration, so the tick marks the end of a fade.
            fadeTimer.Interval = TimeSpan.FromSeconds(fadeTime);

            captureTimer.Tick += new EventHandler(CaptureTimer_Tick);
            captureTimer.Interval = TimeSpan.FromSeconds(0.5);

            shadow.Direction = -45;
            shadow.ShadowDepth = 15;
            shadow.BlurRadius = 20;
            shadow.Color = Colors.Black;
            
            SetThmSizes();

            // Files are listed oldest first by last write time, which sets the order of the
            // thumbnails and of forward and back.
            List<FileInfo> files = new DirectoryInfo(path).GetFiles().OrderBy(f => f.LastWriteTime).ToList();
            for (int i = 0; i < files.Count(); i++)
            {
                // The test is a substring match on the lowercased full path, so an extension
                // anywhere in the name counts; the ".thm" test drops the cached thumbnails, which
                // are named media path plus ".thm".
                string fileCheck = path + files[i].ToString().ToLower();
                if (!fileCheck.Contains("background.") && !fileCheck.Contains(".thm"))
                {
                    if (fileCheck.Contains(".avi") ||
                        fileCheck.Contains(".wmv") ||
                        fileCheck.Contains(".mov") ||
                        fileCheck.Contains(".mp4"))
                    {
                        thms.Add(fileCheck);
                        thmType.Add(1);
                    }
                    else if (fileCheck.Contains(".jpg") ||
                        fileCheck.Contains(".png") ||
                        fileCheck.Contains(".bmp") ||
                        fileCheck.Contains(".gif"))
                    {
                        thms.Add(fileCheck);
                        thmType.Add(0);
                    }
                }
            }
            double x = 0;
            double y = top;
            for (int i = 0; i < thmCount; i++)
            {
                thm[i] = new Image();
                thm[i].Effect = shadow;
                thm[i].Stretch = Stretch.Uniform;
                // Integer division gives the row: with 5 columns, slot 7 lands in column 2 of row
                // 1, at x = 2·thmW and y = top + thmH.
                x = (i % colCount) * thmW;
                y = top + (i / colCount) * thmH;
                if (layout == 0)  
                {
                    Global.SetPositionAndSize(thm[i], x + margin, y, thmW - margin * 2, thmH - margin * 2);
                } else
                {
                    // The second layout shifts the grid right by two fifths of the screen, leaving
                    // that strip for the title.
                    Global.SetPositionAndSize(thm[i], x + margin + screenW * (2.0 / 5.0), y, thmW - margin * 2, thmH - margin * 2);
                }
                thm[i].MouseUp += new MouseButtonEventHandler(thumbnail_MouseUp);
                mainCanvas.Children.Add(thm[i]);

                icon[i] = new ViewerButton(mainCanvas, 3);
                icon[i].Position(Canvas.GetLeft(thm[i])+thm[i].Width/2 - 15, Canvas.GetTop(thm[i]) + thm[i].Height - 25, 30, 25);
                // The badge ignores hit testing, so a click on it reaches the thumbnail
                // underneath.
                icon[i].IsHitTestVisible = false;
            }
            
            #region mainCanvas
            if (hasBackgroundFile)
            {
                // The background is stretched to fill the screen (fit 3); the viewer canvas shares
                // the brush, so it hides the grid once it is opaque.
                if (CreateImageBrush(backgroundFile, ref backgroundBrush, 3))
                {
                    this.Background = backgroundBrush;
                    canvas.Background = backgroundBrush;
                }
            } else
            {
                this.Background = new SolidColorBrush(col1);
                canvas.Background = new SolidColorBrush(col1);
            }
            
            title.Text = "";
            title.FontSize = 80;
            title.FontWeight = FontWeights.Bold;
            title.TextAlignment = TextAlignment.Center;
            Global.SetPositionAndSize(title, 20, top, screenW * 2 / 5 - 40, screenH - top * 2);
            Global.Hide(title);

            Global.SetPositionAndSize(canvas, 0, 0, screenW, screenH);
            Global.SetPositionAndSize(image, 0, 0, screenW, screenH);
            Global.SetPositionAndSize(videoPlayer, 0, 0, screenW, screenH);
            
            canvas.Children.Add(image);
            canvas.Children.Add(videoPlayer);
            canvas.Children.Add(controlCanvas);

            canvas.MouseMove += new MouseEventHandler(Canvas_MouseMove);

            // The bar uses col2 with each channel divided by four, so white (255) becomes
            // 63,63,63.
            controlCanvas.Background = new SolidColorBrush(Color.FromRgb((byte)(col2.R/4), (byte)(col2.G/4), (byte)(col2.B/4)));
            // This 50-pixel strip matches the screenH-50 threshold tested in Canvas_MouseMove.
            Global.SetPositionAndSize(controlCanvas, 0, screenH-50, screenW, 50);
            controlCanvas.Opacity = 0;
            controlCanvas.MouseLeave += new MouseEventHandler(ControlCanvas_MouseLeave);            

            mainCanvas.Children.Add(canvas);
            mainCanvas.Children.Add(capturePlayer);
            capturePlayer.LoadedBehavior = MediaState.Manual;
            capturePlayer.MediaOpened += new RoutedEventHandler(CapturePlayer_MediaOpened);
            // A failed open still sets snapshotTaken, so ShowThms's wait loop can end.
            capturePlayer.MediaFailed += (s, ev) => { capturePlayer.Close(); snapshotTaken = true; };
            Global.SetPositionAndSize(capturePlayer, (screenW-320)/2, (screenH-240)/2, 320, 240);
            canvas.Opacity = 0;
            // The viewer starts hidden and unclickable; from here on its IsHitTestVisible is the
            // flag that a file is open.
            canvas.IsHitTestVisible = false;
            Global.Hide(videoPlayer);
            videoPlayer.Stretch = Stretch.Uniform;
            // Manual behaviour lets the Play, Pause, Stop and Close calls drive playback.
            videoPlayer.LoadedBehavior = MediaState.Manual;               
            // Scrubbing makes a paused video show the frame at a newly set Position.
            videoPlayer.ScrubbingEnabled = true;
            #endregion

            #region Control Canvas
            fwd = new ViewerButton(mainCanvas, 0);
            back = new ViewerButton(mainCanvas, 1);
            close = new ViewerButton(mainCanvas, 2);
            play = new ViewerButton(controlCanvas, 5);
            pause = new ViewerButton(controlCanvas, 6);
            wait = new ViewerButton(mainCanvas, 8);
            wait.Position((screenW - 40) / 2, (screenH - 50) / 2, 80, 100);
            wait.HideButton();
            fwd.Position(screenW - 30, (screenH - 30) / 2 + 30, 30, 30);
            back.Position(screenW - 30, (screenH - 30) / 2 - 30, 30, 30);
            close.Position(screenW - 30, 0, 30, 30);
            // Play, pause and slider span 480 pixels: play at 0, pause at +40, slider at +80 and
            // 400 wide, so this start centres the group.
            play.Position((screenW - 480) / 2, 10, 30, 30);
            pause.Position(Canvas.GetLeft(play) + 40, 10, 30, 30);

            fwd.SetColor(col2);
            back.SetColor(col2);
            close.SetColor(col2);
            play.SetColor(col2);
            pause.SetColor(col2);

            controlCanvas.Children.Add(slider);
            Global.SetPositionAndSize(slider, Canvas.GetLeft(pause) + 40,  15,  400, 30);
            // Tunnelling Preview events reach these handlers even when the slider's own parts
            // handle the mouse.
            slider.PreviewMouseDown += new MouseButtonEventHandler(Slider_MouseDown);
            slider.PreviewMouseUp += new MouseButtonEventHandler(Slider_MouseUp);
            slider.Opacity = 0.4;
            slider.MouseLeave += new MouseEventHandler(Slider_MouseLeave);
            slider.MouseEnter += new MouseEventHandler(Slider_MouseEnter);
            #endregion

            #region Events
            fwd.MouseUp += new MouseButtonEventHandler(CanvasFwd_MouseUp);
            back.MouseUp += new MouseButtonEventHandler(CanvasBack_MouseUp);
            close.MouseUp += new MouseButtonEventHandler(Close_MouseUp);
            play.MouseUp += new MouseButtonEventHandler(Play_MouseUp);
            pause.MouseUp += new MouseButtonEventHandler(Pause_MouseUp);
            #endregion

            ShowThms();
        }

        private void Slider_MouseLeave(object sender, MouseEventArgs e)
        {
            slider.Opacity = 0.4;
        }

        private void Slider_MouseEnter(object sender, MouseEventArgs e)
        {
            slider.Opacity = 0.7;
        }

        private void Slider_MouseUp(object sender, MouseButtonEventArgs e)
        {
            draggingSlider = false;
            // Seeks to the slider's value, which SliderTimer_Tick keeps in seconds.
            videoPlayer.Position = TimeSpan.FromSeconds(slider.Value); 
        }

        private void Slider_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // While set, SliderTimer_Tick leaves the slider alone so the drag is not overwritten.
            draggingSlider = true;
        }

        private void SliderTimer_Tick(object sender, EventArgs e)
        {
            if (videoPlayer.Source != null)
            {
                // The duration is unknown until the media has opened, so the slider is not updated
                // before then.
                if (videoPlayer.NaturalDuration.HasTimeSpan)
                {
                    if (!draggingSlider)
                    {
                        slider.Minimum = 0;
                        slider.Maximum = videoPlayer.NaturalDuration.TimeSpan.TotalSeconds;
                        slider.Value = videoPlayer.Position.TotalSeconds;                        
                    }
                }
            }
        }

        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            // Stopping makes the timer fire once per fade.
            fadeTimer.Stop();
            if (fadeOut)
            {
                // After a closing fade the media is released only now, so it stays on screen until
                // the canvas is fully transparent.
                canvas.IsHitTestVisible = false;
                sliderTimer.Stop();
                image.Source = null;
                videoPlayer.Stop();
                videoPlayer.Close();
                Global.Hide(videoPlayer);
                Global.Hide(image);
            } else
            {
                // After an opening fade the viewer accepts clicks only once fully shown.
                canvas.IsHitTestVisible = true;
            }
            CheckShowFwdBack();
        }

        private bool ShowFwd
        {
            set
            {
                if (value) fwd.ShowButton(); else fwd.HideButton();
            }
        }

        private bool ShowBack
        {
            set
            {
                if (value) back.ShowButton(); else back.HideButton();
            }
        }
        
        private void Pause_MouseUp(object sender, MouseButtonEventArgs e)
        {
            videoPlayer.Pause();
        }

        private void Play_MouseUp(object sender, MouseButtonEventArgs e)
        {
            videoPlayer.Play();
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (videoPlayer.Visibility == Visibility.Visible)
            {
                // The bar fades in only when it is fully hidden and the pointer is within the
                // bottom 50 pixels over a visible video.
                if (controlCanvas.Opacity == 0)
                {
                    if (e.GetPosition(canvas).Y > screenH-50)
                    {
                        Fade(controlCanvas, 0, 0.8);
                    }
                }
            }
        }

        private void ControlCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            if (videoPlayer.Visibility == Visibility.Visible)
            {
                // Hides the bar again once the pointer leaves it.
                Fade(controlCanvas, 0.8, 0);
            }
        }

        private void CapturePlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Waits half a second after opening so playback has moved onto a frame before the
            // grab.
            captureTimer.Start();
        }

        private void CaptureTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                captureTimer.Stop();
                capturePlayer.Pause();
                byte[] ba;
                // thmFile was set by ShowThms to the entry being processed.
                ba = ScreenShot.GetScreenShot(capturePlayer, 1, 90);
                BinaryWriter bw;
                bw = new BinaryWriter(new FileStream(thmFile, FileMode.Create, FileAccess.ReadWrite));
                bw.Write(ba);
                bw.Close();
            }
            catch { }
            capturePlayer.Stop();
            capturePlayer.Close();
            // Set in every case, releasing the wait loop in ShowThms.
            snapshotTaken = true;
        }

        private void Close_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (canvas.IsHitTestVisible)
            {
                // With a file open, the viewer fades out and FadeTimer_Tick finishes closing it;
                // with only the grid showing, the window closes.
                Fade(canvas, 1, 0);
                fadeOut = true;
                fadeTimer.Start();
            } else
            {
                this.Close();
            }
        }

        private void CheckShowFwdBack()
        {
            if (canvas.IsHitTestVisible) // a file is shown
            {
                ShowBack = currentThm > 0;
                ShowFwd = currentThm < thms.Count() - 1;
            }
            else
            {
                ShowBack = thmPtr > 0;
                // Forward is offered while a later page exists: with 45 files and 20 per page,
                // pages at 0 and 20 show it, while the page at 40 holds the last 5 and does not.
                ShowFwd = thmPtr < thms.Count() - thmCount;
            }
        }

        private void CanvasBack_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (canvas.IsHitTestVisible)
            {
                if (currentThm > 0)
                {
                    currentThm--;
                    // Moving between files skips the fade because the viewer is already visible.
                    ShowFile(false);
                }
            }
            else
            {
                // Pages move by a whole page; the arrow is visible only when thmPtr is above 0.
                thmPtr -= thmCount;
                ShowThms();
            }
        }

        private void CanvasFwd_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (canvas.IsHitTestVisible)
            {
                if (currentThm < thms.Count - 1)
                {
                    currentThm++;
                    ShowFile(false);
                }
            }
            else
            {
                thmPtr += thmCount;
                ShowThms();
            }
        }

        private void ShowFile(bool doFade)
        {
            // An image stops and closes any playing video and stops the slider timer; a video
            // starts the slider timer and plays from its path.
            if (thmType[currentThm]==0)
            {
                sliderTimer.Stop();
                videoPlayer.Stop();
                videoPlayer.Close();
                image.Source = LoadImage(thms[currentThm]);
                Global.Show(image);
                Global.Hide(videoPlayer);
            } else
            {
                sliderTimer.Start();
                videoPlayer.Source = new Uri(thms[currentThm]);
                videoPlayer.Play();
                Global.Show(videoPlayer);
                Global.Hide(image);
            }
            // Only an open from the grid fades the viewer in and arms fadeTimer with fadeOut
            // cleared.
            if (doFade)
            {
                fadeOut = false;
                Fade(canvas, 0, 1);
                fadeTimer.Start();
            }
            CheckShowFwdBack();
        }

        private void thumbnail_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Tag holds the media path stored by ShowThms, and a linear search turns it back into
            // an index in thms.
            string tag = ((Image)sender).Tag.ToString();
            for (int i = 0; i < thms.Count(); i++)
            {
                if (tag == thms[i]) {
                    currentThm = i;
                    break;
                }
            }            
            ShowFile(true);
        }
        
        public ImageSource LoadImage(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    // The bytes are read first, so the bitmap decodes from memory instead of from
                    // the file path.
                    byte[] imageData = File.ReadAllBytes(filename);

                    MemoryStream ms = new MemoryStream(imageData);

                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = ms;
                    image.EndInit();
                    // Freezing makes the bitmap read-only, so it can be shared.
                    image.Freeze();
                    // Recorded for CreateImageBrush's tiled mode.
                    loadImagePixelWidth = image.PixelWidth;
                    loadImagePixelHeight = image.PixelHeight;
                    return image;
                } else
                {
                    return null;
                }
            }
            catch { return null; }
        }

        public bool CreateImageBrush(string source, ref ImageBrush brush, int fit)
        {
            // fit 0: Center; Original Size
            // fit 1: Center; Stretched uniform
            // fit 2: Center; Stretched to fill
            // fit 3: Full Screen; Stretched to fill
            // fit 4: Full screen; Tiled; Stretched uniform
            if (!File.Exists(source)) return false;
            brush.ImageSource = LoadImage(source);
            // For fits 0–3 the viewport covers the whole target area; fit 4 sets its own below.
            if (fit < 4) brush.Viewport = new Rect(0, 0, 1, 1);
            switch (fit)
            {
                case 0: brush.TileMode = TileMode.None;
                    brush.Stretch = Stretch.None;
                    break;
                case 1: brush.TileMode = TileMode.None;
                    brush.Stretch = Stretch.Uniform;
                    break;
                case 2: brush.TileMode = TileMode.None;
                    brush.Stretch = Stretch.UniformToFill;
                    break;
                case 3: brush.TileMode = TileMode.None;
                    brush.Stretch = Stretch.Fill;
                    break;
                case 4: brush.TileMode = TileMode.Tile;
                    brush.Stretch = Stretch.Uniform;
                    // Each tile is sized relative to the screen: a 480×270 image on a 1920×1080
                    // screen gives tiles of 0.25 × 0.25, a 4 by 4 pattern.
                    brush.Viewport = new Rect(0, 0, (double)loadImagePixelWidth / (double)screenW, (double)loadImagePixelHeight / (double)screenH);
                    break;
            }
            // The result is false only for a missing file; a file that fails to decode still
            // returns true with no image.
            return true;
        }

        private void SetThmSizes()
        {
            switch (layout)
            {
                case 0:
                    // On a 1920×1080 screen, both layouts give 378-pixel-wide cells ((1920−30)/5)
                    // and 255-pixel-tall cells ((1080−40−20)/4); layout 1 uses 3 columns of that
                    // width in three fifths of the screen, so it holds 12 cells.
                    thmW = (screenW - 30) / 5;
                    thmH = (screenH - top - 20) / 4;
                    thmCount = 20;
                    colCount = 5;
                    break;
                case 1:
                    thmW = ((screenW - 30) * 3 / 5) / 3;
                    thmH = (screenH - top - 20) / 4;
                    thmCount = 12;
                    colCount = 3;
                    break;
            }
        }

        private void ShowThms()
        {
            // Input is blocked and the cursor shows wait, because generating thumbnails can run
            // long.
            mainCanvas.IsHitTestVisible = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            int j = thmPtr;
            int thmX = 0;
            // hide previous thumbs
            for (int i = 0; i < thmCount; i++)
            {
                // Clears every slot first, so nothing from the previous page remains.
                thm[i].Source = null;
                Global.Hide(thm[i]);
                icon[i].HideButton();
            }
            do
            {
                if (j < thms.Count())
                {
                    // The cached thumbnail sits next to its media file; it is built only when
                    // missing, so later visits just load it.
                    thmFile = thms[j] + ".thm";
                    if (!File.Exists(thmFile))
                    {
                        wait.ShowButton();
                        mainCanvas.Opacity = 0.4;
                        // Pumping messages here lets the wait indicator and dimming draw before
                        // the slow work starts.
                        System.Windows.Forms.Application.DoEvents();
                        if (thmType[j] == 0)
                        {
                            // Images are shrunk to fit 320×240 and saved as JPEG.
                            Global.ResizeImageAspectFileToFile(thms[j], thmFile, 320, 240, ImageFormat.Jpeg, 80);
                        }
                        else
                        {
                            snapshotTaken = false;
                            Global.Show(capturePlayer);
                            // The video opens in the centred 320×240 player;
                            // CapturePlayer_MediaOpened and CaptureTimer_Tick then grab and save a
                            // frame.
                            capturePlayer.Source = new Uri(thms[j]);
                            capturePlayer.Play();
                            snapshotTaken = false;
                            do
                            {
                                // DoEvents keeps the message loop running, so the media events and
                                // capture timer can fire while this loop spins.
                                System.Windows.Forms.Application.DoEvents();
                                // need to wait until snapshot is done until setting file to null
                            } while (!snapshotTaken);
                            Global.Hide(capturePlayer);
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    thm[thmX].Source = LoadImage(thmFile);
                    thm[thmX].Tag = thms[j];
                    Global.Show(thm[thmX]);
                    icon[thmX].ShowButton();
                    // The badge follows the entry's type: 3 for an image, 4 for a video.
                    icon[thmX].SetIcon(thmType[j] + 3);
                }
                else
                {
                    thm[thmX].Source = null;
                    Global.Hide(thm[thmX]);
                    icon[thmX].HideButton();
                }
                j++;
                thmX++;
            } while (thmX < thmCount);
            // The arrows are updated for the new page before input is enabled again.
            CheckShowFwdBack();
            Global.Hide(capturePlayer);
            mainCanvas.IsHitTestVisible = true;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            wait.HideButton();
            mainCanvas.Opacity = 1;
        }
    }
}
