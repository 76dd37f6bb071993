using System.Windows.Forms;

public sealed partial class CaptureSettingsForm : Form
{
    /// <summary>
    /// True while the constructor loads the settings into the controls.
    /// </summary>
    bool loading = true;

    /// <summary>
    /// The secondary display setting as it was when the window opened.
    /// </summary>
    bool initialSecondaryDisplay;

    /// <summary>
    /// Selects the saved camera by name, as PreviewForm and CaptureSession do, then lists its sizes
    /// and subtypes and the frame rates.
    /// </summary>
    void FillVideoDevices()
    {
        videoGrabber.VideoDevice = videoGrabber.FindIndexInListByName(videoGrabber.VideoDevices, AppConfig.VideoDeviceName, false, true);
        FillVideoFormats();
        FillFrameRates();
    }

    /// <summary>
    /// The grabber lists the formats of the microphone it has selected, so the second microphone
    /// (AltAudioDeviceName) is selected for the second list and then the main one for the first.
    /// </summary>
    void FillAudioDevices()
    {
        videoGrabber.AudioDevice = videoGrabber.FindIndexInListByName(videoGrabber.AudioDevices, AppConfig.AltAudioDeviceName, false, true);
        FillSecondAudioFormats();
        videoGrabber.AudioDevice = videoGrabber.FindIndexInListByName(videoGrabber.AudioDevices, AppConfig.AudioDeviceName, false, true);
        FillAudioFormats();
    }

    /// <summary>
    /// Shows the folder the captures are saved in.
    /// </summary>
    void RefreshFolderInfo()
    {
        folderInfoLabel.Text = AppConfig.GetWorkingFilePath();
    }

    /// <summary>
    /// Shows what the capture folder holds: the photo, video and temporary file counts, their size
    /// and the free space (AppConfig.GetStorageReport).
    /// </summary>
    void RefreshFileInfo()
    {
        fileInfoLabel.Text = AppConfig.GetStorageReport();
    }

    /// <summary>
    /// The translation options belong to the language chosen in the list; with none chosen they
    /// are greyed out.
    /// </summary>
    void RefreshLanguageOptions()
    {
        bool chosen = languageComboBox.SelectedIndex != -1;
        translationEnabledCheckBox.Enabled = chosen;
        rightToLeftCheckBox.Enabled = chosen;
        translationViewport.Enabled = chosen;
        translationScrollBar.Enabled = chosen;
    }

    /// <summary>
    /// Shows the opacity percentage after the caption, as OptionsForm shows its factor.
    /// </summary>
    void UpdateOpacityLabel()
    {
        opacityLabel.Text = LocalizationHelper.GetString(4416) + " " + opacityTrackBar.Value + "%";
    }
}
