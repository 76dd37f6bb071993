using System.Windows;

namespace Viewer
{
    /// <summary>
    /// The viewer's start: opens MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
