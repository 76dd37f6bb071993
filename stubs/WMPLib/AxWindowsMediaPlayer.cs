// Stand-in for AxWMPLib / WMPLib (the interop wrappers of the Windows Media Player ActiveX control; not
// served by any package registry here). Windows Media Player is a host program, so this is a plain
// stand-in written from the project's calls (VideoPlayerForm.cs; import in MainWindow.States.cs): an empty
// Windows Forms control that keeps what it is given and plays nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace WMPLib
{
    public interface IWMPSettings
    {
        void setMode(string modeName, bool enableMode);
    }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly Settings playerSettings = new Settings();

        /// <summary>The media file or address to play.</summary>
        public string URL { get; set; } = string.Empty;

        public bool stretchToFit { get; set; }

        /// <summary>The control's saved state from the form's resources.</summary>
        public AxHost.State OcxState { get; set; }

        public WMPLib.IWMPSettings settings => playerSettings;

        public void close() { }

        public void BeginInit() { }

        public void EndInit() { }

        private sealed class Settings : WMPLib.IWMPSettings
        {
            public void setMode(string modeName, bool enableMode) { }
        }
    }
}
