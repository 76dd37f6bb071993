/*
 * Builds a Windows Forms settings dialog and fills it from the application's shared configuration
 * and service classes: AppConfig, PrintJob, ReportMailer, StatusManager and ProcessGuard. The
 * constructor localizes the control tree, then sets tab and column titles, greys out options for
 * features that HasFeature reports as absent, and copies each stored setting into its control.
 * Device lists come from videoGrabber through AppConfig.FillDeviceComboBox; where a stored choice
 * cannot be applied, several fill methods select the first entry and write it back to AppConfig.
 * The translation editor builds three controls per translation entry at runtime, and the records
 * grid is filled from delimiter-separated strings. The initializing flag stays true until all of
 * this has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

public sealed partial class CaptureSettingsForm : Form
{
    /// <summary>
    /// Editable value boxes created by BuildTranslationEditor, one per translation entry, kept so a
    /// rebuild can detach them before creating new ones.
    /// </summary>
    List<TextBox> translationValueBoxes = new List<TextBox>();
    /// <summary>
    /// Key and default-value labels from BuildTranslationEditor, two per translation entry, kept
    /// for the same teardown on rebuild.
    /// </summary>
    List<Label> translationLabels = new List<Label>();
    /// <summary>
    /// Starts true and is cleared only as the constructor's final step, after the records grid is
    /// loaded, so it marks the window in which controls are still being filled from stored
    /// settings.
    /// </summary>
    bool initializing = true;
    /// <summary>
    /// A field initializer, so it is resolved from the localization table before the constructor
    /// body runs.
    /// </summary>
    string titleText = LocalizationHelper.GetString(4359);
    public CaptureSettingsForm()
    {
        // The order matters: the designer must create the controls before TranslateControlTree can
        // walk them, and WireControls runs on the finished tree.
        InitializeComponent();
        LocalizationHelper.TranslateControlTree(this);
        WireControls(this);

        #region Initialize Tab Titles & Column Titles
        // Tab titles are assigned explicitly after the tree translation, so these strings override
        // whatever TranslateControlTree gave the tabs; the indexes assume exactly twelve tab pages
        // in designer order.
        optionsTabControl.TabPages[00].Text = LocalizationHelper.GetString(4001);
        optionsTabControl.TabPages[01].Text = LocalizationHelper.GetString(4100);
        optionsTabControl.TabPages[02].Text = LocalizationHelper.GetString(4150);
        optionsTabControl.TabPages[03].Text = LocalizationHelper.GetString(4200);
        optionsTabControl.TabPages[04].Text = LocalizationHelper.GetString(4249);
        optionsTabControl.TabPages[05].Text = LocalizationHelper.GetString(4300);
        optionsTabControl.TabPages[06].Text = LocalizationHelper.GetString(4350);
        optionsTabControl.TabPages[07].Text = LocalizationHelper.GetString(4400);
        optionsTabControl.TabPages[08].Text = LocalizationHelper.GetString(4450);
        optionsTabControl.TabPages[09].Text = LocalizationHelper.GetString(4500);
        optionsTabControl.TabPages[10].Text = LocalizationHelper.GetString(4549);
        optionsTabControl.TabPages[11].Text = LocalizationHelper.GetString(4600);
        sharingGrid.Columns[1].HeaderText = LocalizationHelper.GetString(4161);
        sharingGrid.Columns[2].HeaderText = LocalizationHelper.GetString(4162);

        // Language code 1 hides the language-specific panel; the same code later selects the
        // interface language combo entry.
        if (LocalizationHelper.LanguageCode == 1)
        {
            languageSpecificPanel.Hide();
        }
        #endregion

        #region Initialize Countdown Type
        // Adds four entries from ids 4050 to 4053, so CountdownType must fall in 0..3 when it is
        // used as SelectedIndex further down; any other value throws.
        for (int i = 4050; i < 4054; i++)
        {
            countdownTypeComboBox.Items.Add(LocalizationHelper.GetString(i));
        }
        countdownPreviewLabel.Visible = false;
        countdownSoundCheckBox.Checked = AppConfig.CountdownSound;
        countdownFlashCheckBox.Checked = AppConfig.CountdownFlash;
        #endregion

        #region Initialize Options
        titleTextBox.Text = AppConfig.CountdownText;
        
        startDelayTextBox.Text = AppConfig.StartDelay.ToString();
        startDelayCheckBox.Checked = AppConfig.StartDelayEnabled;
        confirmStartCheckBox.Checked = AppConfig.ConfirmStart;

        noteLabel1.Text = LocalizationHelper.GetString(4220);
        noteLabel2.Text = LocalizationHelper.GetString(4221);

        // Compares against a fixed looked-up string: only an exact match selects the default
        // format, and every other stored value selects the other radio button.
        if (AppConfig.OutputFormat == StringTable.Lookup(-2080719018)) 
        {
            outputFormatDefaultRadioButton.Checked = true;
        }
        else
        {
            outputFormatOtherRadioButton.Checked = true;
        }

        keepOriginalCheckBox.Checked = AppConfig.KeepOriginal;
        #endregion

        #region Disable Options Of Feature 1
        // A missing feature only greys out these controls, which stay enabled; only the sharing
        // account labels, info labels, add button and grid are actually hidden.
        if (!AppConfig.HasFeature(1, false))
        {
            captureModeRadioButton3.ForeColor = captureModeRadioButton1.ForeColor = Color.DimGray;
            countdownTypeComboBox.ForeColor = Color.DimGray;
            sharePrintCheckBox.ForeColor = Color.DimGray;
            shareQrCheckBox.ForeColor = Color.DimGray;
            shareSmsCheckBox.ForeColor = Color.DimGray;
            shareEmailCheckBox.ForeColor = Color.DimGray;
            uploadOption3CheckBox.ForeColor = Color.DimGray;
            advancedOptionsButton.ForeColor = Color.DimGray;
            sharingOptionsButton.ForeColor = Color.DimGray;

            shareAccountLabel1.Visible = shareAccountLabel2.Visible = false;
            shareInfoLabel2.Visible = false;
            shareInfoLabel1.Visible = false;
            sharingAddButton.Visible = false;
            sharingGrid.Visible = false;
        }
        #endregion

        #region Disable Options Of Feature 2
        if (!AppConfig.HasFeature(2, false))
        {
            sendOnFailureCheckBox.ForeColor = Color.DimGray;
            countdownStyleTwoCheckBox.ForeColor = countdownStyleOneCheckBox.ForeColor = Color.DimGray;
            effectsOnPrintCheckBox.ForeColor = Color.DimGray;
            effectsOnPreviewCheckBox.ForeColor = Color.DimGray;
            transitionRadioButton3.ForeColor = Color.DimGray;
            transitionRadioButton2.ForeColor = Color.DimGray;
            transitionRadioButton1.ForeColor = Color.DimGray;
            rotationCheckBox.ForeColor = Color.DimGray;
            filterCheckBox.ForeColor = Color.DimGray;
            secondFilterCheckBox.ForeColor = Color.DimGray;
        }
        #endregion

        #region Disable Options Of Feature 3
        if (!AppConfig.HasFeature(3, false))
        {
            advancedOptionsButton.ForeColor = Color.DimGray;
            statusResetButton.ForeColor = Color.DimGray;
            enableLoggingCheckBox.ForeColor = Color.DimGray;
            autoLaunchCheckBox.ForeColor = Color.DimGray;
            statusTestButton.ForeColor = Color.DimGray;
            statusFolderButton.ForeColor = Color.DimGray;
            showStatusAlwaysCheckBox.ForeColor = Color.DimGray;
            showStatusOnStartCheckBox.ForeColor = Color.DimGray;
        }
        #endregion

        #region Disable Options Of Feature 99
        if (!AppConfig.HasFeature(99,false))
        {
            criteriaCheckBox.ForeColor = Color.DimGray;
            configEnabledCheckBox.ForeColor = Color.DimGray;
            criteriaEditButton.ForeColor = Color.DimGray;
            configDirectoryButton.ForeColor = Color.DimGray; 
        }
        #endregion

        #region Load All Options in GUI
        configEnabledCheckBox.Checked = AppConfig.IsEnabled;
        configDirectoryTextBox.Text = AppConfig.ConfigDirectory;
        configAutoLoadCheckBox.Checked = AppConfig.ConfigAutoLoad;
        configAutoSaveCheckBox.Checked = AppConfig.ConfigAutoSave;
        
        criteriaCheckBox.Checked = AppConfig.CriteriaEnabled;
        criteriaTextBox.Text = AppConfig.CriteriaText;
        
        effectsOnPreviewCheckBox.Checked = AppConfig.EffectsOnPreview;
        effectsOnPrintCheckBox.Checked = AppConfig.EffectsOnPrint;
        effectsOnVideoCheckBox.Checked = AppConfig.EffectsOnVideo;

        // The device, compressor and printer lists are filled here, before any of the later lines
        // set their stored selections.
        FillVideoDevices();
        FillAudioDevices();
        FillVideoCompressors();
        FillAudioCompressors();
        FillPrinters();

        externalSourceCheckBox.Checked = AppConfig.ExternalSourceEnabled;
        externalSourceTextBox.Text = AppConfig.ExternalSourcePath;
        
        if (AppConfig.UseAlternateSource)
        {
            alternateSourceRadioButton.Checked = true;
        }
        else
        {
            defaultSourceRadioButton.Checked = true;
        }

        // An empty or null working file path resets the base folder to the default, so the two
        // refreshes below always run against a folder.
        if (AppConfig.GetWorkingFilePath() == null || AppConfig.GetWorkingFilePath() == string.Empty)
        {
            AppConfig.SetBaseFolder(AppConfig.DefaultFolder);
        }

        RefreshFolderInfo();
        RefreshFileInfo();

        titleTextBox.Text = AppConfig.EventTitle;
        filterCheckBox.Checked = AppConfig.FilterEnabled;
        filterMinTextBox.Text = AppConfig.FilterMin.ToString();
        filterMaxTextBox.Text = AppConfig.FilterMax.ToString();
        secondFilterCheckBox.Checked = AppConfig.SecondFilterEnabled;
        secondFilterMinTextBox.Text = AppConfig.SecondFilterMin.ToString();
        secondFilterMaxTextBox.Text = AppConfig.SecondFilterMax.ToString();

        showPreviewCheckBox.Checked = AppConfig.ShowPreview;
        muteAudioCheckBox.Checked = AppConfig.MuteAudio;
        hideCursorCheckBox.Checked = AppConfig.HideCursor;
        recordingSecondsTextBox.Text = AppConfig.RecordingSeconds.ToString();

        // Stored sizes and formats are applied only when the list already has entries; an empty
        // list leaves the combo untouched.
        if (previewSizeComboBox.Items.Count > 0)
        {
            previewSizeComboBox.Text = AppConfig.PreviewSize;
        }
        if (frameRateComboBox.Items.Count > 0)
        {
            // The frame-rate list puts a localized entry at index 0, rates 1 to 30 at indexes 1 to
            // 30, and 60 at index 31, so a whole rate N maps straight to index N. For example,
            // 25.0 selects index 25, and 60.0 needs the special case.
            if (AppConfig.FrameRate == 60.0)
            {
                frameRateComboBox.SelectedIndex = 31;
            }
            else
            {
                frameRateComboBox.SelectedIndex = Convert.ToInt32(AppConfig.FrameRate);
            }
        }
        if (captureSizeComboBox.Items.Count > 0)
        {
            captureSizeComboBox.Text = AppConfig.CaptureSize;
        }
        if (audioFormatComboBox.Items.Count > 0)
        {
            audioFormatComboBox.Text = AppConfig.AudioFormat;
        }
        if (videoSubtypeComboBox.Items.Count > 0)
        {
            videoSubtypeComboBox.Text = AppConfig.VideoSubtype;
        }


        audioVolumeCheckBox.Checked = AppConfig.AudioVolumeEnabled;
        // TrackBar.Value throws ArgumentOutOfRangeException if the stored volume lies outside the
        // bar's designer range; the same holds for the other track bars set below.
        audioVolumeTrackBar.Value = AppConfig.AudioVolume;

        // These switches check one radio button per known index; an index outside the listed cases
        // leaves every button in that group unchecked.
        switch (AppConfig.PreviewModeIndex)
        {
            case 0:
                previewModeRadioButton0.Checked = true;
                break;
            case 1:
                previewModeRadioButton1.Checked = true;
                break;
            case 2:
                previewModeRadioButton2.Checked = true;
                break;
            default:
            break;
        }

        // Rotation settings come from static members of PrintJob, not from AppConfig.
        rotationCheckBox.Checked = PrintJob.isRotationEnabled;

        switch (PrintJob.rotationMode)
        {
            case 0:
                rotationRadioButton0.Checked = true;
                break;
            case 1:
                rotationRadioButton1.Checked = true;
                break;
            case 2:
                rotationRadioButton2.Checked = true;
                break;
            default:
                break;
        }

        switch (AppConfig.CaptureMode)
        {
            case 0:
                captureModeRadioButton0.Checked = true;
                break;
            case 1:
                captureModeRadioButton1.Checked = true;
                break;
            case 2:
                captureModeRadioButton2.Checked = true;
                break;
            case 3:
                captureModeRadioButton3.Checked = true;
                break;

            case 4:
                captureModeRadioButton4.Checked = true;
                break;
            case 5:
                captureModeRadioButton5.Checked = true;
                break;
            default:
                break;
        }

        switch (AppConfig.QualityMode)
        {
            case 0:
                qualityRadioButton0.Checked = true;
                break;
            case 1:
                qualityRadioButton1.Checked = true;
                break;
            case 2:
                qualityRadioButton2.Checked = true;
                break;
            default:
                break;
        }
        switch (AppConfig.RecordingMode)
        {
            case 0:
                recordingModeRadioButton0.Checked = true;
                break;
            case 1:
                recordingModeRadioButton1.Checked = true;
                break;
            case 2:
                recordingModeRadioButton2.Checked = true;
                break;
            case 3:
                recordingModeRadioButton3.Checked = true;
                break;
            default:
                break;
        }
        switch (AppConfig.ScreenMode)
        {
            case 0:
                screenModeRadioButton0.Checked = true;
                break;
            case 1:
                screenModeRadioButton1.Checked = true;
                break;
            default:
                break;
        }

        if (AppConfig.UseSecondaryDisplay)
        {
            secondaryDisplayYesRadioButton.Checked = true;
        }
        else
        {
            secondaryDisplayNoRadioButton.Checked = true;
        }

        startupScreenComboBox.SelectedIndex = AppConfig.StartupScreen;
        screenNumberTextBox.Text = AppConfig.ScreenNumber.ToString();
        alwaysOnTopCheckBox.Checked = AppConfig.AlwaysOnTop;
        autoStartCheckBox.Checked = ProcessGuard.AutoStartEnabled;
        silentModeCheckBox.Checked = ProcessGuard.SilentMode;

        fullScreenCheckBox.Checked = AppConfig.FullScreen;

        playSoundsCheckBox.Checked = AppConfig.PlaySounds;
        showFlashCheckBox.Checked = AppConfig.ShowFlash;
        // Style 1 and style 2 each tick their own box; any other stored value leaves both
        // unticked.
        countdownStyleOneCheckBox.Checked = AppConfig.CountdownStyle == 1;
        countdownStyleTwoCheckBox.Checked = AppConfig.CountdownStyle == 2;

        countdownTypeComboBox.SelectedIndex = AppConfig.CountdownType;

        // The indicator shows whenever a share account string is stored, whatever its content.
        shareAccountIndicator.Visible = AppConfig.ShareAccount != string.Empty;

        if (AppConfig.UseCustomShareText)
        { 
            shareTextCustomRadioButton.Checked = true;
        }
        else
        {
            shareTextDefaultRadioButton.Checked = true;
        }
        shareTextTextBox.Text = AppConfig.ShareText;

        sharePrintCheckBox.Checked = AppConfig.SharePrint;
        shareQrCheckBox.Checked = AppConfig.ShareQr;
        shareSmsCheckBox.Checked = AppConfig.ShareSms;
        shareEmailCheckBox.Checked = AppConfig.ShareEmail;
        shareSocialCheckBox.Checked = AppConfig.ShareSocial;

        if (AppConfig.ShareAccount != string.Empty)
        {
            shareAccountLabel2.Text = shareAccountLabel1.Text = StringTable.Lookup(-2080750075);
        }

        soundEnabledCheckBox.Checked = AppConfig.SoundEnabled;

        saveOption5CheckBox.Checked = AppConfig.SaveOption5;
        saveOption7CheckBox.Checked = AppConfig.SaveOption7;
        saveOption1CheckBox.Checked = AppConfig.SaveOption1;
        saveOption2CheckBox.Checked = AppConfig.SaveOption2;
        saveOption3CheckBox.Checked = AppConfig.SaveOption3;
        saveOption4CheckBox.Checked = AppConfig.SaveOption4;
        saveOption6CheckBox.Checked = AppConfig.SaveOption6;

        senderNameTextBox.Text = ReportMailer.SenderName;
        smtpHostTextBox.Text = ReportMailer.SmtpHost;
        timeoutTextBox.Text = ReportMailer.TimeoutMinutes.ToString();
        smtpPortTextBox.Text = ReportMailer.SmtpPort.ToString();
        useSslCheckBox.Checked = ReportMailer.UseSsl;
        senderAddressTextBox.Text = ReportMailer.SenderAddress;
        senderPasswordTextBox.Text = ReportMailer.SenderPassword;

        rightToLeftCheckBox.Checked = AppConfig.RightToLeft;
        translationEnabledCheckBox.Checked = AppConfig.TranslationEnabled;

        uploadOption1CheckBox.Checked = AppConfig.UploadOption1;
        uploadOption2CheckBox.Checked = AppConfig.UploadOption2;
        uploadOption3CheckBox.Checked = AppConfig.UploadOption3;

        // A terms file on disk takes precedence over TermsText; the terms button is disabled only
        // when neither source yields text.
        if (System.IO.File.Exists(AppConfig.TermsFilePath))
        {
            termsTextBox.Text = System.IO.File.ReadAllText(AppConfig.TermsFilePath);
            termsButton.Enabled = true;
        }
        else if (AppConfig.TermsText != string.Empty)
        {
            termsTextBox.Text = AppConfig.TermsText;
            termsButton.Enabled = true;
        }
        else
        {
            termsButton.Enabled = false;
        }

        displayOption1CheckBox.Checked = AppConfig.DisplayOption1;
        displayOption2CheckBox.Checked = AppConfig.DisplayOption2;
        displayOption3CheckBox.Checked = AppConfig.DisplayOption3;

        // The current language is loaded before the list is built; the loop then selects the entry
        // whose Code matches CurrentLanguage, and with no match the selection is left as it was.
        AppConfig.LoadLanguage(AppConfig.CurrentLanguage);
        #region Check For Languages
        for (int i = 0; i < AppConfig.Languages.Count; i++)
        {
            languageComboBox.Items.Add(AppConfig.Languages[i]);
            if (AppConfig.CurrentLanguage == AppConfig.Languages[i].Code)
            {
                languageComboBox.SelectedIndex = i;
            }
        }
        #endregion

        // Builds the per-entry translation controls from AppConfig.Translations.
        BuildTranslationEditor();
        RefreshLanguageOptions();

        transitionDurationTextBox.Text = AppConfig.TransitionDuration.ToString();
        transitionDelayTextBox.Text = AppConfig.TransitionDelay.ToString();

        // Only 0, 1 and 2 are checked explicitly; every other value, including negatives, falls
        // through to the fourth layout button, and the transition block below follows the same
        // rule.
        if (AppConfig.StripLayout == 0)
        {
            stripLayoutRadioButton0.Checked = true;
        }
        else if (AppConfig.StripLayout == 1)
        {
            stripLayoutRadioButton1.Checked = true;
        }
        else if (AppConfig.StripLayout == 2)
        {
            stripLayoutRadioButton2.Checked = true;
        }
        else //3
        {
            stripLayoutRadioButton3.Checked = true;
        }

        if (AppConfig.Transition == 0)
        {
            transitionRadioButton0.Checked = true;
        }
        else if (AppConfig.Transition == 1)
        {
            transitionRadioButton1.Checked = true;
        }
        else if (AppConfig.Transition == 2)
        {
            transitionRadioButton2.Checked = true;
        }
        else //3
        {
            transitionRadioButton3.Checked = true;
        }

        // Both pickers are built from the stored year, month and day, so an impossible date such
        // as day 31 of month 2 makes the DateTime constructor throw here.
        this.eventDatePicker.Value = new DateTime(AppConfig.EventYear, AppConfig.EventMonth, AppConfig.EventDay);
        this.eventTimePicker.Value = new DateTime(AppConfig.EventYear, AppConfig.EventMonth, AppConfig.EventDay, AppConfig.EventHour, AppConfig.EventMinute, 0);
        eventNameTextBox.Text = AppConfig.EventName;

        slideshowCheckBox.Checked = AppConfig.SlideshowEnabled;
        slideshowShuffleCheckBox.Checked = AppConfig.SlideshowShuffle;
        slideshowIntervalTextBox.Text = AppConfig.SlideshowInterval.ToString();
        slideshowFadeTextBox.Text = AppConfig.SlideshowFade.ToString();

        slideshowSpeedTrackBar.Value = AppConfig.SlideshowSpeed;
        slideshowVolumeTrackBar.Value = AppConfig.SlideshowVolume;

        // Opacity is stored as a fraction and shown as a percentage that is truncated by the int
        // cast, so 0.857 becomes 85.
        opacityTrackBar.Value = (int)(AppConfig.Opacity * 100.0);

        UpdateOpacityLabel();

        screensaverCheckBox.Checked = AppConfig.ScreensaverEnabled;
        screensaverDelayTextBox.Text = AppConfig.ScreensaverDelay.ToString();
        screensaverDurationTextBox.Text = AppConfig.ScreensaverDuration.ToString();

        screensaverModeComboBox.SelectedIndex = AppConfig.ScreensaverMode;
        screensaverSourceComboBox.SelectedIndex = AppConfig.ScreensaverSource;

        // From here on, loading is false and initialSecondaryDisplay holds the secondary-display
        // choice as it was when the dialog opened.
        loading = false;

        initialSecondaryDisplay = AppConfig.UseSecondaryDisplay;

        bulkRecipientsTextBox.Text = ReportMailer.BulkRecipients;
        mailSubjectTextBox.Text = AppConfig.GetTemplateText(140);
        mailBodyTextBox.Text = AppConfig.GetTemplateText(141);

        // Only a retry count of exactly zero selects the no-retry button; any other count,
        // negative included, selects retry.
        if (ReportMailer.RetryCount == 0)
        {
            mailerNoRetryRadioButton.Checked = true;
        }
        else
        {
            mailerRetryRadioButton.Checked = true;
        }

        attachLogCheckBox.Checked = ReportMailer.AttachLogFile;
        verboseLoggingCheckBox.Checked = ReportMailer.VerboseLogging;
        mailIntervalTextBox.Text = ReportMailer.IntervalMinutes.ToString();

        sendOnFailureCheckBox.Checked = ReportMailer.SendOnFailure;

        audioMonitorCheckBox.Checked = AppConfig.AudioMonitor;
        audioRecordCheckBox.Checked = AppConfig.AudioRecord;
        audioGainTrackBar.Value = AppConfig.AudioGain;

        watermarkCheckBox.Checked = AppConfig.WatermarkEnabled;
        watermarkSizeTextBox.Text = AppConfig.WatermarkSize.ToString();

        showStatusOnStartCheckBox.Checked = StatusManager.ShowStatusOnStart;
        autoLaunchCheckBox.Checked = StatusManager.AutoLaunch;
        autoCloseCheckBox.Checked = StatusManager.AutoClose;
        programFilesInstallCheckBox.Checked = StatusManager.UseProgramFilesInstall;
        // The checkbox shows the stored preference, but the user can change it only when the
        // application is installed under Program Files.
        programFilesInstallCheckBox.Enabled = StatusManager.IsInstalledInProgramFiles();
        showStatusAlwaysCheckBox.Checked = StatusManager.ShowStatusAlways;
        enableLoggingCheckBox.Checked = StatusManager.EnableLogging;
        retryCountTextBox.Text = StatusManager.RetryCount.ToString();
        pollIntervalTextBox.Text = StatusManager.PollIntervalMs.ToString();
        pipeTimeoutTextBox.Text = StatusManager.PipeTimeoutSeconds.ToString();
        workingFolderTextBox.Text = StatusManager.WorkingFolder;
        initialDelayTextBox.Text = StatusManager.InitialDelayMs.ToString();
        shortDelayTextBox.Text = StatusManager.ShortDelayMs.ToString();
        tickIntervalTrackBar.Value = StatusManager.TickIntervalMs;
        showWarningsCheckBox.Checked = StatusManager.ShowWarnings;
        longDelayTextBox.Text = StatusManager.LongDelayMs.ToString();
        mediumDelayTextBox.Text = StatusManager.MediumDelayMs.ToString();
        forceRefreshCheckBox.Checked = StatusManager.ForceRefresh;

        debugModeCheckBox.Checked = AppConfig.DebugMode;
        // Countdown settings are reachable only for a countdown type above 0.
        countdownSettingsButton.Enabled = AppConfig.CountdownType > 0;

        // Two entries are added, so LanguageCode must be 0 or 1 when it is used as SelectedIndex;
        // any other value throws.
        interfaceLanguageComboBox.Items.Add(LocalizationHelper.GetString(30000));
        interfaceLanguageComboBox.Items.Add(LocalizationHelper.GetString(30003));
        interfaceLanguageComboBox.SelectedIndex = LocalizationHelper.LanguageCode;

        #region Records
        // Header ids run consecutively from 4577, one per column, so column 2 gets id 4579.
        for (int column = 0; column < recordsGrid.ColumnCount; column++)
        {
            recordsGrid.Columns[column].HeaderText = LocalizationHelper.GetString(4577 + column);
        }

        recordsGrid.Rows.Clear();


        for (int i = 0; i < AppConfig.Records.Count; i++)
        {
            // Each record is one string whose fields are separated by the character U+00FF; field
            // j goes into column j.
            string[] fields = AppConfig.Records[i].Split('\u00FF');

            recordsGrid.Rows.Add();

            // Every cell from column 1 onward is first filled with a placeholder looked up from
            // the string table, so columns that a short record does not reach still show a value.
            // For example, a record with two fields in a four-column grid leaves the placeholder
            // in columns 2 and 3.
            for (int j = 1; j < recordsGrid.Columns.Count; j++)
            {
                recordsGrid.Rows[recordsGrid.Rows.Count - 1].Cells[j].Value = StringTable.Lookup(-2080720497);
            }
            // A record with more fields than the grid has columns throws when it indexes past the
            // last cell; the exception is swallowed, so the row keeps the fields written so far
            // and loading moves on to the next record.
            try
            {
                for (int j = 0; j < fields.Length; j++)
                {
                    recordsGrid.Rows[recordsGrid.Rows.Count - 1].Cells[j].Value = fields[j];
                }
            }
            catch
            {

            }
        }
        // This is the only place the flag is cleared, and it comes after every control above has
        // been given its stored value.
        initializing = false;
        #endregion

        #endregion

    }
    /// <summary>
    /// Rebuilds the translation editor from AppConfig.Translations; the panel is hidden while
    /// controls are removed and added, and shown again at the end.
    /// </summary>
    void BuildTranslationEditor()
    {
        translationPanel.Visible = false;

        #region Prepare Imported Keys & Values
        // Controls from a previous build are detached from the panel and from the form, and both
        // tracking lists are cleared, so repeated calls do not leave stale rows behind.
        for (int i = 0; i < translationValueBoxes.Count; i++)
        {
            translationValueBoxes[i].Parent = null;
            Controls.Remove(translationValueBoxes[i]);
        }
        translationValueBoxes.Clear();

        for (int i = 0; i < translationLabels.Count; i++)
        {
            translationLabels[i].Parent = null;
            Controls.Remove(translationLabels[i]);
        }
        translationLabels.Clear();


        // Row height in unscaled units; row y begins at 4 + y * 84, so row 2 begins at 172 before
        // AppConfig.ScaleInt scales it.
        int rh = 80;
        for (int y = 0; y < AppConfig.Translations.Count; y++)
        {
            Cursor = Cursors.WaitCursor;

            #region Key
            Label lbl = new Label();
            translationLabels.Add(lbl);

            lbl.AutoSize = false;
            lbl.BackColor = Color.AliceBlue;
            lbl.ForeColor = Color.Black;
            lbl.Text = AppConfig.Translations[y].Key;

            // Adding the control to the form and then setting Parent moves it into
            // translationPanel, where its Location is measured.
            Controls.Add(lbl);
            lbl.Parent = translationPanel;
            // Each row has three columns: the key label at x 5 with width 260, the editable value
            // at x 268 with width 260, and the default-value label at x 531 with width 200.
            lbl.Location = new Point(AppConfig.ScaleInt(5), AppConfig.ScaleInt(4 + y * (rh + 4)));
            lbl.Size = new Size(AppConfig.ScaleInt(260), AppConfig.ScaleInt(rh));
            #endregion

            #region Value
            TextBox tb = new TextBox();
            translationValueBoxes.Add(tb);

            // The value box direction follows the stored right-to-left setting at build time, so
            // changing that setting affects existing boxes only after a rebuild.
            if (AppConfig.RightToLeft)
            {
                tb.RightToLeft = RightToLeft.Yes;
            }
            else
            {
                tb.RightToLeft = RightToLeft.No;
            }

            tb.Text = AppConfig.Translations[y].Value;
            tb.BackColor = Color.White;
            tb.ForeColor = Color.Black;
            tb.BorderStyle = BorderStyle.None;

            Controls.Add(tb);
            tb.Parent = translationPanel;
            tb.Location = new Point(AppConfig.ScaleInt(268), AppConfig.ScaleInt(4 + y * (rh + 4)));
            tb.Multiline = true;
            tb.Size = new Size(AppConfig.ScaleInt(260), AppConfig.ScaleInt(rh));
            #endregion

            #region Default Value
            lbl = new Label();
            translationLabels.Add(lbl);

            lbl.AutoSize = false;
            lbl.BackColor = Color.LightYellow;
            lbl.ForeColor = Color.Black;
            lbl.Text = AppConfig.Translations[y].DefaultValue;

            Controls.Add(lbl);
            lbl.Parent = translationPanel;
            lbl.Location = new Point(AppConfig.ScaleInt(531), AppConfig.ScaleInt(4 + y * (rh + 4)));
            lbl.Size = new Size(AppConfig.ScaleInt(200), AppConfig.ScaleInt(rh));
            #endregion

        }

        // The height leaves room for four extra rows below the last entry. With 10 entries it is 4
        // + 14 * 84 = 1180 before scaling.
        translationPanel.Height = AppConfig.ScaleInt(4 + (translationValueBoxes.Count + 4) * (rh + 4));

        translationEnabledCheckBox.Checked = AppConfig.TranslationEnabled;
        rightToLeftCheckBox.Checked = AppConfig.RightToLeft;
        

        // The scroll range equals the part of the panel that does not fit in the viewport; with no
        // entries the panel still has the four spare rows.
        translationScrollBar.Maximum = translationPanel.Height - translationViewport.Height;
        translationScrollBar.LargeChange = 320;
        translationPanel.Visible = true;
        Cursor = Cursors.Default;
        #endregion

    }
    /// <summary>
    /// Fills the preview size, capture size and video subtype lists from the grabber's current
    /// device, then tries to reapply the stored choices.
    /// </summary>
    void FillVideoFormats()
    {
        AppConfig.FillDeviceComboBox(previewSizeComboBox, videoGrabber.VideoSizes, videoGrabber.VideoSize);
        AppConfig.FillDeviceComboBox(captureSizeComboBox, videoGrabber.VideoSizes, videoGrabber.VideoSize);
        AppConfig.FillDeviceComboBox(videoSubtypeComboBox, videoGrabber.VideoSubtypes, videoGrabber.VideoSubtype);

        // If applying a stored value throws, the first entry is selected and its text is saved
        // back, so AppConfig ends up holding a value that exists in the list.
        try
        {
            previewSizeComboBox.Text = AppConfig.PreviewSize;
        }
        catch
        {
            previewSizeComboBox.SelectedIndex = 0;
            AppConfig.PreviewSize = previewSizeComboBox.Text;
        }
        try
        {
            captureSizeComboBox.Text = AppConfig.CaptureSize;
        }
        catch
        {
            captureSizeComboBox.SelectedIndex = 0;
            AppConfig.CaptureSize = captureSizeComboBox.Text;
        }
        try
        {
            videoSubtypeComboBox.Text = AppConfig.VideoSubtype;
        }
        catch
        {
            videoSubtypeComboBox.SelectedIndex = 0;
            AppConfig.VideoSubtype = videoSubtypeComboBox.Text;
        }
    }
    /// <summary>
    /// Fills the audio format list from the grabber and reapplies the stored format; if that
    /// throws, the first entry is selected and saved, but only when the list has entries.
    /// </summary>
    void FillAudioFormats()
    {
        AppConfig.FillDeviceComboBox(audioFormatComboBox, videoGrabber.AudioFormats, (int)videoGrabber.AudioFormat);
        try
        {
            audioFormatComboBox.Text = AppConfig.AudioFormat;
        }
        catch
        {
            if (audioFormatComboBox.Items.Count > 0)
            {
                audioFormatComboBox.SelectedIndex = 0;
                AppConfig.AudioFormat = audioFormatComboBox.Text;
            }
        }
    }
    /// <summary>
    /// Works like FillAudioFormats, but for the second audio format combo and
    /// AppConfig.SecondAudioFormat, using the same grabber format list.
    /// </summary>
    void FillSecondAudioFormats()
    {
        AppConfig.FillDeviceComboBox(secondAudioFormatComboBox, videoGrabber.AudioFormats, (int)videoGrabber.AudioFormat);

        try
        {
            secondAudioFormatComboBox.Text = AppConfig.SecondAudioFormat;
        }
        catch
        {
            if (secondAudioFormatComboBox.Items.Count > 0)
            {
                secondAudioFormatComboBox.SelectedIndex = 0;
                AppConfig.SecondAudioFormat = secondAudioFormatComboBox.Text;
            }
        }
    }
    /// <summary>
    /// The preview list holds rates 1 to 30 at indexes 0 to 29, so index = rate - 1.
    /// </summary>
    void FillPreviewFrameRates()
    {
        previewFrameRateComboBox.Items.Clear();
        for (int i = 1; i < 31; i++)
        {
            previewFrameRateComboBox.Items.Add(i);
        }
        // When a capture rate is set, the preview rate is capped at it. For example, capture 15
        // and preview 25 gives preview 15, which selects index 14.
        if (AppConfig.FrameRate > 0 && AppConfig.PreviewFrameRate > AppConfig.FrameRate)
        {
            AppConfig.PreviewFrameRate = AppConfig.FrameRate;
        }
        // A preview rate outside 1..30 gives an index outside the list, which throws.
        previewFrameRateComboBox.SelectedIndex =(int)(AppConfig.PreviewFrameRate - 1);
    }
    /// <summary>
    /// Rebuilds the capture frame-rate list, using the same index layout the constructor relies on,
    /// then refreshes the preview rates so they stay within the capture rate.
    /// </summary>
    void FillFrameRates()
    {
        frameRateComboBox.Items.Clear();
        frameRateComboBox.Items.Add(LocalizationHelper.GetString(3209));
        for (int i = 1; i < 31; i++)
        {
            frameRateComboBox.Items.Add(i);
        }
        frameRateComboBox.Items.Add(60);

        if (AppConfig.FrameRate == 60.0)
        {
            frameRateComboBox.SelectedIndex = 31;
        }
        else
        {
            frameRateComboBox.SelectedIndex = (int)AppConfig.FrameRate;
        }


        // Called after the capture rate is settled, because the preview cap depends on it.
        FillPreviewFrameRates();
    }
    /// <summary>
    /// Fills the video compressor list from the grabber and applies the stored name.
    /// </summary>
    void FillVideoCompressors()
    {
        AppConfig.FillDeviceComboBox(videoCompressorComboBox, videoGrabber.VideoCompressors, videoGrabber.VideoCompressor);

        videoCompressorComboBox.Text = AppConfig.VideoCompressor;

        // The combo's resulting text is written back, so AppConfig holds whatever the box ended up
        // showing after the assignment above.
        AppConfig.VideoCompressor = videoCompressorComboBox.Text;
    }
    /// <summary>
    /// Works like FillVideoCompressors, for the audio compressor list and
    /// AppConfig.AudioCompressor.
    /// </summary>
    void FillAudioCompressors()
    {
        AppConfig.FillDeviceComboBox(audioCompressorComboBox, videoGrabber.AudioCompressors, videoGrabber.AudioCompressor);

        audioCompressorComboBox.Text = AppConfig.AudioCompressor;

        AppConfig.AudioCompressor = audioCompressorComboBox.Text;
    }
    /// <summary>
    /// Replaces the combo's items with the named list from AppConfig, in the order GetListItems
    /// returns them.
    /// </summary>
    public void FillComboBox(ComboBox comboBox, string listName)
    {
        comboBox.Items.Clear();
        foreach (string item in AppConfig.GetListItems(listName))
        {
            comboBox.Items.Add(item);
        }
    }
    /// <summary>
    /// The four printer combos share one list: the no-printer entry at index 0, followed by every
    /// installed printer.
    /// </summary>
    void FillPrinters()
    {
        printerComboBox1.Items.Clear();
        printerComboBox2.Items.Clear();
        printerComboBox3.Items.Clear();
        printerComboBox4.Items.Clear();

        printerComboBox1.Items.Add(PrintJob.NoPrinterName);
        printerComboBox2.Items.Add(PrintJob.NoPrinterName);
        printerComboBox3.Items.Add(PrintJob.NoPrinterName);
        printerComboBox4.Items.Add(PrintJob.NoPrinterName);

        #region Prepare Pool Printer Options
        try
        {
            #region Add Detected Printers to Printers Options GUI
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                printerComboBox1.Items.Add(printerName);
                printerComboBox2.Items.Add(printerName);
                printerComboBox3.Items.Add(printerName);
                printerComboBox4.Items.Add(printerName);
            }
            #endregion

            // An empty stored name selects the no-printer entry and clears the status label;
            // otherwise the stored name is applied and the combo's resulting text is saved back to
            // PrintJob.PrinterNames.
            if (PrintJob.PrinterNames[0] == string.Empty)
            {
                printerComboBox1.SelectedIndex = 0;
                printerStatusLabel1.Text = string.Empty;
            }
            else
            {
                printerComboBox1.Text = PrintJob.PrinterNames[0];
                PrintJob.PrinterNames[0] = printerComboBox1.Text;
            }

            if (PrintJob.PrinterNames[1] == string.Empty)
            {
                printerComboBox2.SelectedIndex = 0;
                printerStatusLabel2.Text = string.Empty;
            }
            else
            {
                printerComboBox2.Text = PrintJob.PrinterNames[1];
                PrintJob.PrinterNames[1] = printerComboBox2.Text;
            }

            if (PrintJob.PrinterNames[2] == string.Empty)
            {
                printerComboBox3.SelectedIndex = 0;
                printerStatusLabel3.Text = string.Empty;
            }
            else
            {
                printerComboBox3.Text = PrintJob.PrinterNames[2];
                PrintJob.PrinterNames[2] = printerComboBox3.Text;
            }

            if (PrintJob.PrinterNames[3] == string.Empty)
            {
                printerComboBox4.SelectedIndex = 0;
                printerStatusLabel4.Text = string.Empty;
            }
            else
            {
                printerComboBox4.Text = PrintJob.PrinterNames[3];
                PrintJob.PrinterNames[3] = printerComboBox4.Text;
            }
        }
        catch
        {
            // Any exception during enumeration or selection shows the message on the first status
            // label only, and combos not yet set keep their current state.
            printerStatusLabel1.Text = LocalizationHelper.GetString(1264);
        }
        #endregion
    }
    /// <summary>
    /// Sets the bar's range to the camera control's limits and clamps the caller's value into that
    /// range through ref, without setting trackBar.Value; the caller assigns it. For example, with
    /// a range of 0..255 a value of 300 becomes 255.
    /// </summary>
    void SetTrackBarRange(TrackBar trackBar, VidGrab.TCameraControl control, ref int value)
    {
        int Min = videoGrabber.CameraControlMin(control);
        int Max = videoGrabber.CameraControlMax(control);

        trackBar.Minimum = Min;
        trackBar.Maximum = Max;

        if (value < Min)
        {
            value = Min;
        }
        if (value > Max)
        {
            value = Max;
        }
    }
    /// <summary>
    /// Same clamp as the camera-control overload, with the limits taken from the video quality
    /// setting.
    /// </summary>
    void SetTrackBarRange(TrackBar trackBar, VidGrab.TVideoQuality quality, ref int value)
    {
        int Min = videoGrabber.VideoQualityMin(quality);
        int Max = videoGrabber.VideoQualityMax(quality);

        trackBar.Minimum = Min;
        trackBar.Maximum = Max;

        if (value < Min)
        {
            value = Min;
        }
        if (value > Max)
        {
            value = Max;
        }
    }
}
