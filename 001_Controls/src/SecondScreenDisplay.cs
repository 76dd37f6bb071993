using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// One of the kiosk's three second-screen displays (AppConfig.Display1 to Display3; where a capture
/// ends the kiosk calls the same three as TriggerA to TriggerC, and a playing video
/// reaches Display1 as DispSS). Display n shows the last picture the kiosk gave it, full screen on
/// the n-th monitor other than the kiosk's own; it is in use while n is at most
/// AppConfig.SecondScreenCount and that monitor is connected. Its window is made on first use.
/// </summary>
public sealed class SecondScreenDisplay
{
    private readonly int number;
    private Window window;
    private Image picture;
    private string file;

    public SecondScreenDisplay(int number)
    {
        this.number = number;
    }

    /// <summary>
    /// Shows a picture; a name without a folder is in the display folder. A file that is not there
    /// yet (a recording that is only starting) is shown by a later Execute.
    /// </summary>
    public void ShowImage(string file)
    {
        this.file = Path.IsPathRooted(file) ? file : AppConfig.DisplayFolder + @"\" + file;
        Execute();
    }

    /// <summary>
    /// Shows the file last given, when it is a picture that exists and the display is in use.
    /// </summary>
    public void Execute()
    {
        if (file != null && AppConfig.IsImageFile(file) && File.Exists(file) && Open())
        {
            window.Background = Brushes.Black;
            picture.Source = DrawingHelpers.LoadImage(file);
        }
    }

    /// <summary>
    /// Clears the screen and forgets the file given, so a later Execute shows nothing.
    /// </summary>
    public void Reset()
    {
        file = null;
        if (window != null)
        {
            picture.Source = null;
            window.Background = Brushes.Black;
        }
    }

    /// <summary>
    /// A new run of the kiosk starts with a clear screen.
    /// </summary>
    public void Flush() => Reset();

    /// <summary>
    /// A playing video (FileItem paints its player here): it fills the screen in place of the
    /// picture until the next picture.
    /// </summary>
    public Brush MediaBrush
    {
        set
        {
            if (Open())
            {
                picture.Source = null;
                window.Background = value;
            }
        }
    }

    /// <summary>
    /// Places the window on its monitor and shows it; false while the display is not in use.
    /// </summary>
    private bool Open()
    {
        System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
        // The kiosk's monitor is ScreenNumber (from 1); out of range, the kiosk is on the first.
        int own = AppConfig.ScreenNumber >= 1 && AppConfig.ScreenNumber <= screens.Length ? AppConfig.ScreenNumber - 1 : 0;
        int n = 0;
        for (int i = 0; i < screens.Length && number <= AppConfig.SecondScreenCount; i++)
        {
            if (i != own && ++n == number)
            {
                if (window == null)
                {
                    picture = new Image();
                    picture.Stretch = Stretch.Uniform;
                    window = new Window();
                    window.WindowStyle = WindowStyle.None;
                    window.ResizeMode = ResizeMode.NoResize;
                    window.ShowInTaskbar = false;
                    window.WindowStartupLocation = WindowStartupLocation.Manual;
                    window.Background = Brushes.Black;
                    window.Content = picture;
                }
                window.Left = screens[i].Bounds.Left;
                window.Top = screens[i].Bounds.Top;
                window.Width = screens[i].Bounds.Width;
                window.Height = screens[i].Bounds.Height;
                window.Show();
                return true;
            }
        }
        return false;
    }
}
