using System;
using System.Diagnostics;
using System.Drawing;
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

    /// <summary>
    /// Wires every control below parent to ControlChanged, and (for the form itself) the buttons
    /// and the close. The constructor calls it before it loads the values; ControlChanged skips
    /// the changes that loading makes.
    /// </summary>
    void WireControls(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            if (c is CheckBox) ((CheckBox)c).CheckedChanged += ControlChanged;
            else if (c is RadioButton) ((RadioButton)c).CheckedChanged += ControlChanged;
            else if (c is TextBox) ((TextBox)c).TextChanged += ControlChanged;
            else if (c is ComboBox) ((ComboBox)c).SelectedIndexChanged += ControlChanged;
            else if (c is TrackBar) ((TrackBar)c).ValueChanged += ControlChanged;
            else if (c is DateTimePicker) ((DateTimePicker)c).ValueChanged += ControlChanged;
            WireControls(c);
        }
        if (parent != this)
            return;
        Text = titleText;
        FormClosing += (s, e) => { StoreSettings(); AppConfig.SaveSettings(); AppConfig.SaveLanguage(); };
        translationScrollBar.Scroll += (s, e) => translationPanel.Top = -e.NewValue;
        // The buttons of the greyed features show the licence message instead.
        statusTestButton.Click += (s, e) => { if (AppConfig.HasFeature(3, true)) StatusManager.RefreshStatus(printerStatusLabel1, false); };
        statusResetButton.Click += (s, e) => { if (AppConfig.HasFeature(3, true)) StatusManager.ResetStatusFlag(); };
        statusFolderButton.Click += (s, e) => { if (AppConfig.HasFeature(3, true)) Process.Start(StatusManager.WorkingFolder); };
        configDirectoryButton.Click += (s, e) => { if (AppConfig.HasFeature(99, true)) Process.Start(AppConfig.ConfigDirectory); };
        // The criteria text is edited in the program's text prompt; the box takes it back.
        criteriaEditButton.Click += (s, e) =>
        {
            string text = criteriaTextBox.Text;
            if (AppConfig.HasFeature(99, true) && AppConfig.ShowInputDialog(criteriaEditButton.Text, criteriaCheckBox.Text, criteriaTextBox.MaxLength, ref text) == DialogResult.OK)
                criteriaTextBox.Text = text;
        };
        advancedOptionsButton.Click += (s, e) => { if (AppConfig.HasFeature(3, true)) new OptionsForm().ShowDialog(this); };
    }

    /// <summary>
    /// Writes back the value the changed control shows (all of them, in the order the constructor
    /// loads them); a greyed option that is not licensed is undone with the licence message.
    /// </summary>
    void ControlChanged(object sender, EventArgs e)
    {
        if (loading || initializing)
            return;
        CheckBox check = sender as CheckBox;
        RadioButton radio = sender as RadioButton;
        if (((check != null && check.Checked) || (radio != null && radio.Checked)) && ((Control)sender).ForeColor == Color.DimGray)
        {
            MessageDialog.Show(LocalizationHelper.GetString(457), false, false);
            if (check != null) check.Checked = false; else radio.Checked = false;
            return;
        }
        if (sender == languageComboBox)
        {
            AppConfig.SetLanguage(languageComboBox.SelectedIndex);
            BuildTranslationEditor();
            RefreshLanguageOptions();
        }
        else if (sender == interfaceLanguageComboBox && interfaceLanguageComboBox.SelectedIndex >= 0)
        {
            LocalizationHelper.SetLanguageCode(interfaceLanguageComboBox.SelectedIndex);
        }
        else if (sender == frameRateComboBox)
        {
            StoreSettings();
            FillPreviewFrameRates();
        }
        StoreSettings();
        countdownSettingsButton.Enabled = AppConfig.CountdownType > 0;
        UpdateOpacityLabel();
    }

    static int Number(TextBox box, int value)
    {
        int n;
        return int.TryParse(box.Text, out n) ? n : value;
    }

    static int Index(int value, params RadioButton[] buttons)
    {
        int i = Array.FindIndex(buttons, b => b.Checked && b.ForeColor != Color.DimGray);
        return i < 0 ? value : i;
    }

    void StoreSettings()
    {
        AppConfig.CountdownSound = countdownSoundCheckBox.Checked;
        AppConfig.CountdownFlash = countdownFlashCheckBox.Checked;
        AppConfig.StartDelay = Number(startDelayTextBox, AppConfig.StartDelay);
        AppConfig.StartDelayEnabled = startDelayCheckBox.Checked;
        AppConfig.ConfirmStart = confirmStartCheckBox.Checked;
        if (outputFormatDefaultRadioButton.Checked)
            AppConfig.OutputFormat = StringTable.Lookup(-2080719018);
        AppConfig.KeepOriginal = keepOriginalCheckBox.Checked;
        AppConfig.IsEnabled = configEnabledCheckBox.Checked;
        AppConfig.ConfigDirectory = configDirectoryTextBox.Text;
        AppConfig.ConfigAutoLoad = configAutoLoadCheckBox.Checked;
        AppConfig.ConfigAutoSave = configAutoSaveCheckBox.Checked;
        AppConfig.CriteriaEnabled = criteriaCheckBox.Checked;
        AppConfig.CriteriaText = criteriaTextBox.Text;
        AppConfig.EffectsOnPreview = effectsOnPreviewCheckBox.Checked;
        AppConfig.EffectsOnPrint = effectsOnPrintCheckBox.Checked;
        AppConfig.EffectsOnVideo = effectsOnVideoCheckBox.Checked;
        ComboBox[] printers = { printerComboBox1, printerComboBox2, printerComboBox3, printerComboBox4 };
        for (int i = 0; i < printers.Length; i++)
            PrintJob.PrinterNames[i] = printers[i].SelectedIndex == 0 ? string.Empty : printers[i].Text;
        AppConfig.ExternalSourceEnabled = externalSourceCheckBox.Checked;
        AppConfig.ExternalSourcePath = externalSourceTextBox.Text;
        AppConfig.UseAlternateSource = alternateSourceRadioButton.Checked;
        AppConfig.EventTitle = titleTextBox.Text;
        AppConfig.FilterEnabled = filterCheckBox.Checked;
        AppConfig.FilterMin = Number(filterMinTextBox, AppConfig.FilterMin);
        AppConfig.FilterMax = Number(filterMaxTextBox, AppConfig.FilterMax);
        AppConfig.SecondFilterEnabled = secondFilterCheckBox.Checked;
        AppConfig.SecondFilterMin = Number(secondFilterMinTextBox, AppConfig.SecondFilterMin);
        AppConfig.SecondFilterMax = Number(secondFilterMaxTextBox, AppConfig.SecondFilterMax);
        AppConfig.ShowPreview = showPreviewCheckBox.Checked;
        AppConfig.MuteAudio = muteAudioCheckBox.Checked;
        AppConfig.HideCursor = hideCursorCheckBox.Checked;
        AppConfig.RecordingSeconds = Number(recordingSecondsTextBox, AppConfig.RecordingSeconds);
        AppConfig.PreviewSize = previewSizeComboBox.Text;
        if (frameRateComboBox.SelectedIndex >= 0)
            AppConfig.FrameRate = frameRateComboBox.SelectedIndex == 31 ? 60.0 : frameRateComboBox.SelectedIndex;
        if (previewFrameRateComboBox.SelectedIndex >= 0)
            AppConfig.PreviewFrameRate = previewFrameRateComboBox.SelectedIndex + 1;
        AppConfig.CaptureSize = captureSizeComboBox.Text;
        AppConfig.AudioFormat = audioFormatComboBox.Text;
        AppConfig.SecondAudioFormat = secondAudioFormatComboBox.Text;
        AppConfig.VideoSubtype = videoSubtypeComboBox.Text;
        AppConfig.VideoCompressor = videoCompressorComboBox.Text;
        AppConfig.AudioCompressor = audioCompressorComboBox.Text;
        AppConfig.AudioVolumeEnabled = audioVolumeCheckBox.Checked;
        AppConfig.AudioVolume = audioVolumeTrackBar.Value;
        AppConfig.PreviewModeIndex = Index(AppConfig.PreviewModeIndex, previewModeRadioButton0, previewModeRadioButton1, previewModeRadioButton2);
        PrintJob.isRotationEnabled = rotationCheckBox.Checked;
        PrintJob.rotationMode = Index(PrintJob.rotationMode, rotationRadioButton0, rotationRadioButton1, rotationRadioButton2);
        AppConfig.CaptureMode = Index(AppConfig.CaptureMode, captureModeRadioButton0, captureModeRadioButton1, captureModeRadioButton2, captureModeRadioButton3, captureModeRadioButton4, captureModeRadioButton5);
        AppConfig.QualityMode = Index(AppConfig.QualityMode, qualityRadioButton0, qualityRadioButton1, qualityRadioButton2);
        AppConfig.RecordingMode = Index(AppConfig.RecordingMode, recordingModeRadioButton0, recordingModeRadioButton1, recordingModeRadioButton2, recordingModeRadioButton3);
        AppConfig.ScreenMode = Index(AppConfig.ScreenMode, screenModeRadioButton0, screenModeRadioButton1);
        AppConfig.UseSecondaryDisplay = secondaryDisplayYesRadioButton.Checked;
        AppConfig.StartupScreen = Math.Max(0, startupScreenComboBox.SelectedIndex);
        AppConfig.ScreenNumber = Number(screenNumberTextBox, AppConfig.ScreenNumber);
        AppConfig.AlwaysOnTop = alwaysOnTopCheckBox.Checked;
        ProcessGuard.AutoStartEnabled = autoStartCheckBox.Checked;
        ProcessGuard.SilentMode = silentModeCheckBox.Checked;
        AppConfig.FullScreen = fullScreenCheckBox.Checked;
        AppConfig.PlaySounds = playSoundsCheckBox.Checked;
        AppConfig.ShowFlash = showFlashCheckBox.Checked;
        AppConfig.CountdownStyle = countdownStyleTwoCheckBox.Checked ? 2 : countdownStyleOneCheckBox.Checked ? 1 : 0;
        AppConfig.CountdownType = Math.Max(0, countdownTypeComboBox.SelectedIndex);
        AppConfig.UseCustomShareText = shareTextCustomRadioButton.Checked;
        AppConfig.ShareText = shareTextTextBox.Text;
        AppConfig.SharePrint = sharePrintCheckBox.Checked;
        AppConfig.ShareQr = shareQrCheckBox.Checked;
        AppConfig.ShareSms = shareSmsCheckBox.Checked;
        AppConfig.ShareEmail = shareEmailCheckBox.Checked;
        AppConfig.ShareSocial = shareSocialCheckBox.Checked;
        AppConfig.SoundEnabled = soundEnabledCheckBox.Checked;
        AppConfig.SaveOption5 = saveOption5CheckBox.Checked;
        AppConfig.SaveOption7 = saveOption7CheckBox.Checked;
        AppConfig.SaveOption1 = saveOption1CheckBox.Checked;
        AppConfig.SaveOption2 = saveOption2CheckBox.Checked;
        AppConfig.SaveOption3 = saveOption3CheckBox.Checked;
        AppConfig.SaveOption4 = saveOption4CheckBox.Checked;
        AppConfig.SaveOption6 = saveOption6CheckBox.Checked;
        ReportMailer.SenderName = senderNameTextBox.Text;
        ReportMailer.SmtpHost = smtpHostTextBox.Text;
        ReportMailer.TimeoutMinutes = Number(timeoutTextBox, ReportMailer.TimeoutMinutes);
        ReportMailer.SmtpPort = Number(smtpPortTextBox, ReportMailer.SmtpPort);
        ReportMailer.UseSsl = useSslCheckBox.Checked;
        ReportMailer.SenderAddress = senderAddressTextBox.Text;
        ReportMailer.SenderPassword = senderPasswordTextBox.Text;
        AppConfig.RightToLeft = rightToLeftCheckBox.Checked;
        AppConfig.TranslationEnabled = translationEnabledCheckBox.Checked;
        AppConfig.UploadOption1 = uploadOption1CheckBox.Checked;
        AppConfig.UploadOption2 = uploadOption2CheckBox.Checked;
        AppConfig.UploadOption3 = uploadOption3CheckBox.Checked;
        // The terms shown from the terms file are kept in that file, which the kiosk reads.
        if (System.IO.File.Exists(AppConfig.TermsFilePath))
            System.IO.File.WriteAllText(AppConfig.TermsFilePath, termsTextBox.Text);
        else
            AppConfig.TermsText = termsTextBox.Text;
        AppConfig.DisplayOption1 = displayOption1CheckBox.Checked;
        AppConfig.DisplayOption2 = displayOption2CheckBox.Checked;
        AppConfig.DisplayOption3 = displayOption3CheckBox.Checked;
        for (int i = 0; i < translationValueBoxes.Count && i < AppConfig.Translations.Count; i++)
        {
            AppConfig.Translations[i].Value = translationValueBoxes[i].Text;
            AppConfig.Values[AppConfig.Translations[i].Key] = translationValueBoxes[i].Text;
        }
        AppConfig.TransitionDuration = Number(transitionDurationTextBox, AppConfig.TransitionDuration);
        AppConfig.TransitionDelay = Number(transitionDelayTextBox, AppConfig.TransitionDelay);
        AppConfig.StripLayout = Index(AppConfig.StripLayout, stripLayoutRadioButton0, stripLayoutRadioButton1, stripLayoutRadioButton2, stripLayoutRadioButton3);
        AppConfig.Transition = Index(AppConfig.Transition, transitionRadioButton0, transitionRadioButton1, transitionRadioButton2, transitionRadioButton3);
        DateTime date = eventDatePicker.Value.Date + eventTimePicker.Value.TimeOfDay;
        AppConfig.EventYear = date.Year;
        AppConfig.EventMonth = date.Month;
        AppConfig.EventDay = date.Day;
        AppConfig.EventHour = date.Hour;
        AppConfig.EventMinute = date.Minute;
        AppConfig.EventName = eventNameTextBox.Text;
        AppConfig.SlideshowEnabled = slideshowCheckBox.Checked;
        AppConfig.SlideshowShuffle = slideshowShuffleCheckBox.Checked;
        AppConfig.SlideshowInterval = Number(slideshowIntervalTextBox, AppConfig.SlideshowInterval);
        AppConfig.SlideshowFade = Number(slideshowFadeTextBox, AppConfig.SlideshowFade);
        AppConfig.SlideshowSpeed = slideshowSpeedTrackBar.Value;
        AppConfig.SlideshowVolume = slideshowVolumeTrackBar.Value;
        AppConfig.Opacity = opacityTrackBar.Value / 100.0;
        AppConfig.ScreensaverEnabled = screensaverCheckBox.Checked;
        AppConfig.ScreensaverDelay = Number(screensaverDelayTextBox, AppConfig.ScreensaverDelay);
        AppConfig.ScreensaverDuration = Number(screensaverDurationTextBox, AppConfig.ScreensaverDuration);
        AppConfig.ScreensaverMode = Math.Max(0, screensaverModeComboBox.SelectedIndex);
        AppConfig.ScreensaverSource = Math.Max(0, screensaverSourceComboBox.SelectedIndex);
        ReportMailer.BulkRecipients = bulkRecipientsTextBox.Text;
        if (mailSubjectTextBox.Text != AppConfig.GetTemplateText(140))
            AppConfig.TextOverrides[AppConfig.FindTextOverrideIndex(140)].Text = mailSubjectTextBox.Text;
        if (mailBodyTextBox.Text != AppConfig.GetTemplateText(141))
            AppConfig.TextOverrides[AppConfig.FindTextOverrideIndex(141)].Text = mailBodyTextBox.Text;
        ReportMailer.RetryCount = mailerNoRetryRadioButton.Checked ? 0 : Math.Max(1, ReportMailer.RetryCount);
        ReportMailer.AttachLogFile = attachLogCheckBox.Checked;
        ReportMailer.VerboseLogging = verboseLoggingCheckBox.Checked;
        ReportMailer.IntervalMinutes = Number(mailIntervalTextBox, ReportMailer.IntervalMinutes);
        ReportMailer.SendOnFailure = sendOnFailureCheckBox.Checked;
        AppConfig.AudioMonitor = audioMonitorCheckBox.Checked;
        AppConfig.AudioRecord = audioRecordCheckBox.Checked;
        AppConfig.AudioGain = audioGainTrackBar.Value;
        AppConfig.WatermarkEnabled = watermarkCheckBox.Checked;
        AppConfig.WatermarkSize = Number(watermarkSizeTextBox, AppConfig.WatermarkSize);
        StatusManager.ShowStatusOnStart = showStatusOnStartCheckBox.Checked;
        StatusManager.AutoLaunch = autoLaunchCheckBox.Checked;
        StatusManager.AutoClose = autoCloseCheckBox.Checked;
        StatusManager.UseProgramFilesInstall = programFilesInstallCheckBox.Checked;
        StatusManager.ShowStatusAlways = showStatusAlwaysCheckBox.Checked;
        StatusManager.EnableLogging = enableLoggingCheckBox.Checked;
        StatusManager.RetryCount = Number(retryCountTextBox, StatusManager.RetryCount);
        StatusManager.PollIntervalMs = Number(pollIntervalTextBox, StatusManager.PollIntervalMs);
        StatusManager.PipeTimeoutSeconds = Number(pipeTimeoutTextBox, StatusManager.PipeTimeoutSeconds);
        StatusManager.WorkingFolder = workingFolderTextBox.Text;
        StatusManager.InitialDelayMs = Number(initialDelayTextBox, StatusManager.InitialDelayMs);
        StatusManager.ShortDelayMs = Number(shortDelayTextBox, StatusManager.ShortDelayMs);
        StatusManager.TickIntervalMs = tickIntervalTrackBar.Value;
        StatusManager.ShowWarnings = showWarningsCheckBox.Checked;
        StatusManager.LongDelayMs = Number(longDelayTextBox, StatusManager.LongDelayMs);
        StatusManager.MediumDelayMs = Number(mediumDelayTextBox, StatusManager.MediumDelayMs);
        StatusManager.ForceRefresh = forceRefreshCheckBox.Checked;
        AppConfig.DebugMode = debugModeCheckBox.Checked;
    }
}
