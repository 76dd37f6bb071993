/*
 * Runs an eighteen-step setup wizard that collects output, printing, appearance, event and
 * capture-device choices and then writes them into AppConfig. Each step is one TabPage. ShowStep
 * swaps in the single visible page, sets the navigation buttons and redraws any preview.
 * NextButton_Click validates the current page and BackButton_Click walks backwards, and both jump
 * over pages for outputs that were not chosen. Several handlers write single settings to AppConfig
 * as they change, and the preview methods share the resized background in
 * AppConfig.WizardPreviewFile plus the form's textColor, buttonFrameFile, languageFolder and
 * sampleIndex. FinishButton_Click copies the whole set, saves it and closes the form with
 * LaunchRequested and LaunchCompleted set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using App.Controls;
using VidGrab;

/// <summary>
/// Pages are chosen by number through currentStep, from 1 to 18. Every page control is built once
/// and only moved in and out of wizardTabs, so values entered on a page survive Back and Next.
/// </summary>
public sealed class SetupWizard: Form
  {
    /// <summary>
    /// Both flags are set together only at the end of a successful FinishButton_Click, just before
    /// Close; cancelling or a failed finish check leaves them false.
    /// </summary>
    public bool LaunchRequested;
    public bool LaunchCompleted;
    /// <summary>
    /// Names the overlay subfolder that DrawButton loads icons from. It is set at start from
    /// ResolveLanguageId, from the background file name in ApplyBackgroundSettings, and from
    /// languageCombo once construction is over.
    /// </summary>
    private string languageFolder;
    /// <summary>
    /// Cycles 0, 1, 2 on each sampleTimer tick and picks which sample image DrawSampleImage loads.
    /// </summary>
    private int sampleIndex;
    /// <summary>
    /// Set only when a SelectionForm returns Chosen; step 16 cannot be left forward until it is
    /// true.
    /// </summary>
    private bool eventChosen;
    private System.ComponentModel.IContainer components;
    private Button nextButton;
    private Button backButton;
    private Button cancelButton;
    private ComboBox videoDeviceCombo;
    private Label videoDeviceLabel;
    private Label audioDeviceLabel;
    private ComboBox audioDeviceCombo;
    private ColorDialog colorDialog;
    private Label screenModeLabel;
    private RadioButton screenModeRadio5;
    private RadioButton screenModeRadio4;
    private RadioButton screenModeRadio0;
    private RadioButton screenModeRadio1;
    private Button finishButton;
    private Button helpButton;
    private TabControl wizardTabs;
    private TabPage devicesPage;
    private TabPage layoutPage;
    private TabPage screenModePage;
    private RadioButton screenModeRadio3;
    private RadioButton screenModeRadio2;
    private TabPage confirmOptionPage;
    private RadioButton confirmYesRadio;
    private RadioButton confirmNoRadio;
    private Label confirmOptionLabel;
    private Label layoutLabel;
    private PictureBox layoutPicture1;
    private PictureBox layoutPicture2;
    private PictureBox layoutPicture4;
    private PictureBox layoutPicture3;
    private TabPage printingPage;
    private Label printingLabel;
    private System.Windows.Forms.TextBox copiesTextBox;
    private Label copiesLabel;
    private RadioButton printYesRadio;
    private RadioButton printNoRadio;
    private Button printLayoutButton;
    private PictureBox printLayoutPicture;
    private ComboBox printerCombo;
    private Label printerLabel;
    private ToolTip toolTip;
    private TabPage welcomePage;
    private Label welcomeLabel;
    private TabPage outputTypesPage;
    private CheckBox extraOutputCheck;
    private CheckBox photoCheck;
    private CheckBox videoCheck;
    private Label outputTypesLabel;
    private TabPage videoLengthPage;
    private Label secondsLabel;
    private System.Windows.Forms.TextBox videoLengthTextBox;
    private Label videoLengthLabel;
    private TabPage videoOptionsPage;
    private Panel videoSubOptionPanel;
    private RadioButton videoSubNoRadio;
    private RadioButton videoSubYesRadio;
    private Label videoSubOptionLabel;
    private RadioButton videoOptionNoRadio;
    private RadioButton videoOptionYesRadio;
    private Label videoOptionLabel;
    private TabPage photoCountPage;
    private Label photosLabel;
    private System.Windows.Forms.TextBox photoCountTextBox;
    private Label photoCountLabel;
    private TabPage photoOptionsPage;
    private Panel photoSubOptionPanel;
    private RadioButton photoSubNoRadio;
    private RadioButton photoSubYesRadio;
    private Label photoSubOptionLabel;
    private RadioButton photoOptionNoRadio;
    private RadioButton photoOptionYesRadio;
    private Label photoOptionLabel;
    private TabPage extraOptionsPage;
    private Panel extraSubOptionPanel;
    private RadioButton extraSubNoRadio;
    private RadioButton extraSubYesRadio;
    private Label extraSubOptionLabel;
    private RadioButton extraOptionNoRadio;
    private RadioButton extraOptionYesRadio;
    private Label extraOptionLabel;
    private TabPage backgroundPage;
    private Button backgroundButton;
    private Label backgroundLabel;
    private PictureBox backgroundPicture;
    private TabPage buttonsPage;
    private Button buttonFrameButton;
    private Label buttonsLabel;
    private TabPage textStylePage;
    private Panel textColorPanel;
    private Label textColorLabel;
    private ComboBox fontCombo;
    private Label fontLabel;
    private CheckBox shadowCheck;
    private Label textStyleLabel;
    private PictureBox textPreviewPicture;
    private Label devicesLabel;
    private TabPage finishPage;
    private Label summaryLabel;
    private CheckBox hideButtonsCheck;
    private RadioButton layoutRadio4;
    private RadioButton layoutRadio3;
    private RadioButton layoutRadio2;
    private RadioButton layoutRadio1;
    private ProgressBar progressBar;
    private PictureBox logoPicture;
    private TabPage setupCheckPage;
    private Label setupCheckLabel;
    private PictureBox setupCheckPicture;
    private Label backgroundChosenLabel;
    private ComboBox languageCombo;
    private Label languageLabel;
    private PictureBox buttonsPreviewPicture;
    private Label layoutLabel4;
    private Label layoutLabel3;
    private Label layoutLabel2;
    private Label layoutLabel1;
    private CheckBox borderCheck;
    private Timer sampleTimer;
    private Label buttonsNoteLabel;
    private TabPage eventNamePage;
    private Label eventNameNoteLabel;
    private System.Windows.Forms.TextBox eventNameTextBox;
    private Label eventNameLabel;
    private Button chooseEventButton;
    private Label eventTypeLabel;
    private Label chosenEventLabel;
    private LinkLabel skipLink;
    /// <summary>
    /// Used to list capture devices in LoadDevices and disposed in SetupWizard_FormClosing.
    /// </summary>
    private VidGrab.VideoGrabber videoGrabber = new VideoGrabber();
    /// <summary>
    /// Indexed by currentStep - 1. helpButton is visible only on steps 2 to 17, so indexes 1 to 16
    /// are the ones read: step 4 reads index 3, which is 9502, and step 9 reads the 0 entry.
    /// </summary>
    private int[] helpTopicIds = new int[17]
    {
      0,
      9500,
      9501,
      9502,
      9503,
      9504,
      9505,
      9506,
      0,
      9507,
      9508,
      9509,
      9510,
      9511,
      9512,
      9513,
      9514
    };
    /// <summary>
    /// Starts at 1 and is changed only by the Next, Back and skip handlers, each of which follows
    /// with ShowStep.
    /// </summary>
    private int currentStep = 1;
    private Color textColor = Color.White;
    /// <summary>
    /// File name relative to AppConfig.ContentFolder. DrawButton reads its '#'-separated parts 1
    /// and 2 as percentages, so the name must hold at least three parts.
    /// </summary>
    private string buttonFrameFile = StringTable.Get(-2080721010);
    /// <summary>
    /// True until the constructor ends. LanguageCombo_SelectedIndexChanged ignores changes while it
    /// is set, and CheckLicensedOption passes its negation to bmp.
    /// </summary>
    private bool initializing = true;
    /// <summary>
    /// Copy count kept by CopiesTextBox_Leave and written to AppConfig.bis on finish.
    /// </summary>
    private int printCopies = 1;

    public SetupWizard()
    {
      // The controls must exist before the tree is translated and before any step below fills or
      // selects them.
      this.InitializeComponent();
      LocalizationHelper.TranslateControlTree((Control) this);
      // Each subfolder of the overlays folder becomes a lower-case entry; ApplyBackgroundSettings
      // later sets languageCombo.Text to pick one of them.
      foreach (string directory in Directory.GetDirectories(AppConfig.OverlaysFolder))
        this.languageCombo.Items.Add((object) Path.GetFileNameWithoutExtension(directory).ToLower());
      this.languageFolder = LocalizationHelper.ResolveLanguageId(StringTable.Get(-2080722975));
      this.LoadDevices();
      // When the remembered background file is missing, a default path is built from the
      // backgrounds folder and a localized name, so later previews have a file to resize.
      if (!File.Exists(AppConfig.WizardBackgroundFile))
        AppConfig.WizardBackgroundFile = AppConfig.BackgroundsFolder + LocalizationHelper.GetString(20019) + StringTable.Get(-2080645079);
      // Clearing the print layout means step 8 asks for a fresh layout pick whenever printing is
      // answered yes.
      AppConfig.WizardPrintLayoutFile = string.Empty;
      // Starting values for photo count and bhv are set here, next to the text shown in their
      // boxes; FinishButton_Click reads the boxes again, not these fields.
      AppConfig.PhotoCount = 3;
      this.photoCountTextBox.Text = StringTable.Get(-2080718879);
      AppConfig.bhv = 20;
      this.videoLengthTextBox.Text = StringTable.Get(-2080654122);
      // The swatch and textColor both start from the saved wizard text colour;
      // ApplyBackgroundSettings may replace them.
      this.textColorPanel.BackColor = this.textColor = AppConfig.ToDrawingColor(AppConfig.WizardTextColor);
      // Selecting the stored font fires FontCombo_SelectedIndexChanged, which redraws the text
      // preview. Any exception while filling the list is swallowed, and the list stays as far as
      // it got.
      try
      {
        for (int index = 0; index < AppConfig.ayn.Count; ++index)
        {
          this.fontCombo.Items.Add((object) AppConfig.ayn[index]);
          if (AppConfig.ayn[index].ToString().ToLower() == AppConfig.WizardFontName.ToLower())
            this.fontCombo.SelectedIndex = index;
        }
      }
      catch
      {
      }
      // When bmp(1, false) returns false, the options guarded by CheckLicensed and
      // CheckLicensedOption are greyed but stay enabled; those handlers undo a selection instead.
      if (!AppConfig.bmp(1, false))
      {
        this.printYesRadio.ForeColor = System.Drawing.Color.DimGray;
        this.videoSubYesRadio.ForeColor = System.Drawing.Color.DimGray;
        this.photoSubYesRadio.ForeColor = System.Drawing.Color.DimGray;
        this.extraSubYesRadio.ForeColor = System.Drawing.Color.DimGray;
        this.borderCheck.ForeColor = System.Drawing.Color.DimGray;
        this.extraOutputCheck.ForeColor = System.Drawing.Color.DimGray;
      }
      // FlatButtons with a one-pixel fixed item size hides the tab headers, so pages change only
      // through the wizard buttons.
      this.wizardTabs.Appearance = TabAppearance.FlatButtons;
      this.wizardTabs.ItemSize = new Size(0, 1);
      this.wizardTabs.SizeMode = TabSizeMode.Fixed;
      this.logoPicture.Image = ImageResources.GetLogo();
      // Runs after the combo boxes are filled, so languageCombo.Text can select an existing entry;
      // initializing is still true, so that selection does not redraw.
      this.ApplyBackgroundSettings();
      // Layout 1 is stored as the default, but no layout radio is checked, so step 15 still needs
      // a click.
      AppConfig.LayoutMode = 1;
      // From here on, language changes redraw the preview and licence checks pass true to bmp.
      this.initializing = false;
    }

    /// <summary>
    /// Shows page number step (1 to 18) by emptying wizardTabs and adding only that page, then
    /// adjusts the navigation controls for it. Callers update currentStep first and pass it in.
    /// </summary>
    private void ShowStep(int step)
    {
      this.helpButton.Visible = step > 1 && step < 18;
      // Integer percent of 18 steps: step 1 gives 5, step 9 gives 50 and step 18 gives 100. The
      // bar's Minimum of 1 keeps every step in range.
      this.progressBar.Value = step * 100 / 18;
      this.wizardTabs.SuspendLayout();
      this.wizardTabs.TabPages.Clear();
      this.backButton.Visible = step > 1;
      // Back is hidden on the first page and Next on the finish page, where finishButton takes
      // over.
      this.nextButton.Visible = step < 18;
      // The timer runs only while the layout page is shown, so sample images rotate there and
      // nowhere else.
      this.sampleTimer.Enabled = step == 15;
      switch (step)
      {
        case 1:
          this.wizardTabs.TabPages.Add(this.welcomePage);
          break;
        case 2:
          this.wizardTabs.TabPages.Add(this.setupCheckPage);
          break;
        case 3:
          this.wizardTabs.TabPages.Add(this.outputTypesPage);
          break;
        case 4:
          this.wizardTabs.TabPages.Add(this.videoLengthPage);
          break;
        case 5:
          this.wizardTabs.TabPages.Add(this.videoOptionsPage);
          break;
        case 6:
          this.wizardTabs.TabPages.Add(this.photoCountPage);
          break;
        case 7:
          this.wizardTabs.TabPages.Add(this.photoOptionsPage);
          break;
        case 8:
          this.wizardTabs.TabPages.Add(this.printingPage);
          break;
        case 9:
          this.wizardTabs.TabPages.Add(this.extraOptionsPage);
          break;
        case 10:
          this.wizardTabs.TabPages.Add(this.confirmOptionPage);
          break;
        case 11:
          this.wizardTabs.TabPages.Add(this.screenModePage);
          break;
        case 12:
          this.wizardTabs.TabPages.Add(this.backgroundPage);
          break;
        case 13:
          this.wizardTabs.TabPages.Add(this.buttonsPage);
          // Drawn each time the page is shown, so it reflects the current background, frame file
          // and language.
          this.DrawButtonsPreview();
          break;
        case 14:
          this.wizardTabs.TabPages.Add(this.textStylePage);
          this.DrawTextPreview();
          break;
        case 15:
          // The four layout pictures are redrawn before the page is added, using the current text
          // colour, font, shadow and border settings.
          this.DrawLayoutPreviews();
          this.wizardTabs.TabPages.Add(this.layoutPage);
          break;
        case 16:
          this.wizardTabs.TabPages.Add(this.eventNamePage);
          break;
        case 17:
          this.wizardTabs.TabPages.Add(this.devicesPage);
          break;
        case 18:
          this.wizardTabs.TabPages.Add(this.finishPage);
          // Rebuilt on every visit, so it lists the outputs checked at that moment.
          this.BuildSummary();
          break;
      }
      this.wizardTabs.ResumeLayout();
      // The setup check picture is reloaded from AppConfig.aws on every page change.
      this.setupCheckPicture.Image = System.Drawing.Image.FromFile(AppConfig.aws + StringTable.Get(-2080740137));
    }

    /// <summary>
    /// The constructor does not call ShowStep; Load shows the first page.
    /// </summary>
    private void SetupWizard_Load(object sender, EventArgs e) => this.ShowStep(1);

    /// <summary>
    /// Fills the printer, video and audio lists and matches AppConfig's saved device names against
    /// what is present. A saved name that is not found is cleared, and a list with a single device
    /// has it chosen automatically.
    /// </summary>
    private void LoadDevices()
    {
      foreach (string installedPrinter in PrinterSettings.InstalledPrinters)
        this.printerCombo.Items.Add((object) installedPrinter);
      AppConfig.FillDeviceComboBox(this.videoDeviceCombo, this.videoGrabber.VideoDevices, this.videoGrabber.VideoDevice);
      try
      {
        // Assigning Text on a drop-down list selects the matching item if there is one; otherwise
        // SelectedIndex stays -1.
        this.videoDeviceCombo.Text = AppConfig.VideoDeviceName;
        // The grabber's current device follows the combo's index, which is -1 when nothing
        // matched.
        this.videoGrabber.VideoDevice = this.videoDeviceCombo.SelectedIndex;
        if (this.videoDeviceCombo.SelectedIndex == -1)
          AppConfig.VideoDeviceName = string.Empty;
      }
      catch
      {
        // Any failure while selecting treats the saved name as unusable.
        AppConfig.VideoDeviceName = string.Empty;
      }
      this.devicesLabel.Text = LocalizationHelper.GetString(357) + StringTable.Get(-2080723618);
      // With no video devices the combo is hidden and the labels explain why. With exactly one, it
      // is selected, which fires VideoDeviceCombo_SelectedIndexChanged before the name is written
      // again.
      if (this.videoDeviceCombo.Items.Count == 0)
      {
        this.devicesLabel.Text += LocalizationHelper.GetString(358);
        this.videoDeviceLabel.Text = LocalizationHelper.GetString(359);
        this.videoDeviceCombo.Hide();
      }
      else if (this.videoDeviceCombo.Items.Count == 1)
      {
        this.videoDeviceLabel.Text = LocalizationHelper.GetString(360);
        this.videoDeviceCombo.SelectedIndex = 0;
        AppConfig.VideoDeviceName = this.videoDeviceCombo.Items[0].ToString();
      }
      AppConfig.FillDeviceComboBox(this.audioDeviceCombo, this.videoGrabber.AudioDevices, this.videoGrabber.AudioDevice);
      this.audioDeviceCombo.Text = AppConfig.AudioDeviceName;
      if (this.audioDeviceCombo.SelectedIndex == -1)
        AppConfig.AudioDeviceName = string.Empty;
      if (this.audioDeviceCombo.Items.Count == 0)
      {
        this.audioDeviceLabel.Text = LocalizationHelper.GetString(361);
        this.audioDeviceCombo.Hide();
      }
      else
      {
        // Only the single-device case needs work here; with two or more devices the user must
        // choose on step 17.
        if (this.audioDeviceCombo.Items.Count != 1)
          return;
        this.audioDeviceCombo.SelectedIndex = 0;
        this.audioDeviceLabel.Text = LocalizationHelper.GetString(362);
        AppConfig.AudioDeviceName = this.audioDeviceCombo.Items[0].ToString();
      }
    }

    /// <summary>
    /// Builds the finish page text from fixed localized lines plus one line for each checked
    /// output, with StringTable pieces placed around each line.
    /// </summary>
    private void BuildSummary()
    {
      string str1 = LocalizationHelper.GetString(363) + StringTable.Get(-2080723618) + LocalizationHelper.GetString(364) + StringTable.Get(-2080723618);
      if (this.videoCheck.Checked)
        str1 = str1 + StringTable.Get(-2080644878) + LocalizationHelper.GetString(365) + StringTable.Get(-2080724216);
      if (this.photoCheck.Checked)
        str1 = str1 + StringTable.Get(-2080644878) + LocalizationHelper.GetString(366) + StringTable.Get(-2080724216);
      if (this.extraOutputCheck.Checked)
        str1 = str1 + StringTable.Get(-2080644878) + LocalizationHelper.GetString(367) + StringTable.Get(-2080724216);
      string str2 = str1 + StringTable.Get(-2080724216) + LocalizationHelper.GetString(368) + StringTable.Get(-2080723618) + LocalizationHelper.GetString(369) + StringTable.Get(-2080723618) + LocalizationHelper.GetString(370);
      this.summaryLabel.Text = str2;
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
      // The form closes only when MessageDialog.Show returns false for the localized question.
      if (MessageDialog.Show(LocalizationHelper.GetString(371) + StringTable.Get(-2080723618) + LocalizationHelper.GetString(372)))
        return;
      this.Close();
    }

    /// <summary>
    /// Every selection change writes the device name straight to AppConfig, including the automatic
    /// one in LoadDevices.
    /// </summary>
    private void VideoDeviceCombo_SelectedIndexChanged(object sender, EventArgs e) => AppConfig.VideoDeviceName = this.videoDeviceCombo.SelectedItem.ToString();

    private void AudioDeviceCombo_SelectedIndexChanged(object sender, EventArgs e) => AppConfig.AudioDeviceName = this.audioDeviceCombo.SelectedItem.ToString();

    private void ShowWarning(string s)
    {
      // An empty message stands for the generic localized string 373, used by pages whose only
      // check is that a choice was made.
      if (s == string.Empty)
        s = LocalizationHelper.GetString(373);
      MessageDialog.Show(s, false, false);
    }

    /// <summary>
    /// Validates the page for currentStep and returns early with a warning when it is incomplete.
    /// Otherwise it may add an extra jump, then always advances by one and calls ShowStep. Steps
    /// with no case (4, 6, 9, 13 and 14) just advance.
    /// </summary>
    private void NextButton_Click(object sender, EventArgs e)
    {
      bool flag = true;
      switch (this.currentStep)
      {
        // When setup is already complete, step 2 is jumped over: 1 + 1 + 1 = 3.
        case 1:
          if (!AppConfig.IsSetupComplete())
            break;
          ++this.currentStep;
          break;
        case 2:
          // If setup is incomplete, a message is shown and the break still leads to step 3
          // afterwards.
          if (AppConfig.IsSetupComplete())
            break;
          string text = LocalizationHelper.GetString(374);
          // When fwt() returns true, the text of string 374 also replaces the page's label;
          // otherwise the message uses string 375. String 376 follows in both cases.
          if (AppConfig.fwt())
          {
            this.setupCheckLabel.Text = text;
          }
          else
          {
            text = LocalizationHelper.GetString(375);
          }
          string str1 = text + StringTable.Get(-2080723618) + LocalizationHelper.GetString(376);
          MessageDialog.Show(str1, false, false);
          break;
        case 3:
          // At least one output must be checked. The jumps pick the first page for the chosen
          // outputs: video goes to 4, photo without video to 3 + 2 + 1 = 6, and the extra output
          // alone to 3 + 2 + 3 + 1 = 9.
          if (!this.videoCheck.Checked && !this.photoCheck.Checked && !this.extraOutputCheck.Checked)
          {
            this.ShowWarning(LocalizationHelper.GetString(377));
            return;
          }
          if (this.videoCheck.Checked)
            break;
          this.currentStep += 2;
          if (this.photoCheck.Checked)
            break;
          this.currentStep += 3;
          break;
        case 5:
          // The page is incomplete when no radio is checked, or when the main yes is checked
          // without a sub answer. Without photos the wizard jumps past steps 6 to 8: with the
          // extra output it goes to 5 + 3 + 1 = 9, otherwise to 5 + 3 + 1 + 1 = 10.
          if (!this.videoOptionYesRadio.Checked && !this.videoOptionNoRadio.Checked && !this.videoSubYesRadio.Checked && !this.videoSubNoRadio.Checked)
            flag = false;
          if (this.videoOptionYesRadio.Checked && !this.videoSubYesRadio.Checked && !this.videoSubNoRadio.Checked)
            flag = false;
          if (!flag)
          {
            this.ShowWarning(string.Empty);
            return;
          }
          if (this.photoCheck.Checked)
            break;
          this.currentStep += 3;
          if (this.extraOutputCheck.Checked)
            break;
          ++this.currentStep;
          break;
        case 7:
          // Same rule as step 5 for the photo radios; this step always continues to printing at
          // step 8.
          if (!this.photoOptionYesRadio.Checked && !this.photoOptionNoRadio.Checked && !this.photoSubYesRadio.Checked && !this.photoSubNoRadio.Checked)
            flag = false;
          if (this.photoOptionYesRadio.Checked && !this.photoSubYesRadio.Checked && !this.photoSubNoRadio.Checked)
            flag = false;
          if (!flag)
          {
            this.ShowWarning(string.Empty);
            return;
          }
          break;
        case 8:
          // A print answer is required. Answering yes also needs a printer and a picked layout
          // file. The extra increment gives 8 + 1 + 1 = 10, so page 9 is not shown after printing.
          if (!this.printNoRadio.Checked && !this.printYesRadio.Checked)
          {
            this.ShowWarning(string.Empty);
            return;
          }
          if (this.printYesRadio.Checked)
          {
            if (this.printerCombo.SelectedIndex == -1)
            {
              this.ShowWarning(LocalizationHelper.GetString(321));
              return;
            }
            if (AppConfig.WizardPrintLayoutFile == string.Empty)
            {
              this.ShowWarning(LocalizationHelper.GetString(322));
              return;
            }
          }
          ++this.currentStep;
          break;
        case 10:
          // Either confirm radio must be checked.
          if (this.confirmYesRadio.Checked)
            break;
          if (this.confirmNoRadio.Checked)
            break;
          this.ShowWarning(string.Empty);
          return;
        case 11:
          // Only radios 0, 1, 4 and 5 count here; radios 2 and 3 are hidden in
          // InitializeComponent.
          if (this.screenModeRadio1.Checked)
            break;
          if (this.screenModeRadio0.Checked)
            break;
          if (this.screenModeRadio4.Checked)
            break;
          if (this.screenModeRadio5.Checked)
            break;
          this.ShowWarning(string.Empty);
          return;
        case 12:
          // backgroundPicture gets an image only through LoadBackground, which needs an existing
          // background file.
          if (this.backgroundPicture.Image != null)
            break;
          this.ShowWarning(LocalizationHelper.GetString(333));
          return;
        case 15:
          // The layout radios are checked by SelectLayout, which both picture clicks and radio
          // clicks call.
          if (this.layoutRadio1.Checked || this.layoutRadio2.Checked || this.layoutRadio3.Checked || this.layoutRadio4.Checked)
            break;
          this.ShowWarning(LocalizationHelper.GetString(378));
          return;
        case 16:
          // An event must have been picked with chooseEventButton before the name box is checked
          // for text.
          if (!this.eventChosen)
          {
            this.ShowWarning(LocalizationHelper.GetString(351));
            return;
          }
          if (!(this.eventNameTextBox.Text == string.Empty))
            break;
          this.ShowWarning(LocalizationHelper.GetString(379));
          return;
        case 17:
          // A choice is required only when two or more devices are listed and none is selected:
          // video when video or photo output is on, audio when video is on. With zero or one
          // device, LoadDevices has already handled the list.
          if (this.videoDeviceCombo.Items.Count > 1 && this.videoDeviceCombo.SelectedIndex == -1 && (this.videoCheck.Checked || this.photoCheck.Checked))
          {
            this.ShowWarning(LocalizationHelper.GetString(354));
            return;
          }
          if (this.audioDeviceCombo.Items.Count > 1 && this.audioDeviceCombo.SelectedIndex == -1 && this.videoCheck.Checked)
          {
            this.ShowWarning(LocalizationHelper.GetString(355));
            return;
          }
          break;
      }
      ++this.currentStep;
      this.ShowStep(this.currentStep);
    }

    /// <summary>
    /// Mirrors the jumps in NextButton_Click so that Back returns to the page Next came from. Each
    /// case may subtract extra, and the method always subtracts one more before ShowStep.
    /// </summary>
    private void BackButton_Click(object sender, EventArgs e)
    {
      switch (this.currentStep)
      {
        case 3:
          // With setup complete, step 2 is skipped going back as well: 3 - 1 - 1 = 1.
          if (!AppConfig.IsSetupComplete())
            break;
          --this.currentStep;
          break;
        case 6:
          // Without video, the length and video option pages were skipped: 6 - 2 - 1 = 3.
          if (this.videoCheck.Checked)
            break;
          this.currentStep -= 2;
          break;
        case 9:
          // Without photos, the wizard goes back with video to 9 - 3 - 1 = 5, and with neither
          // video nor photo to 9 - 3 - 2 - 1 = 3.
          if (this.photoCheck.Checked)
            break;
          this.currentStep -= 3;
          if (this.videoCheck.Checked)
            break;
          this.currentStep -= 2;
          break;
        // Printing jumped over step 9, so with photos go back to 8: 10 - 1 - 1. Without photos, go
        // to the extra output when it was chosen: 10 - 1 = 9, else to the video options: 10 - 1 -
        // 3 - 1 = 5.
        case 10:
          if (!this.photoCheck.Checked && this.extraOutputCheck.Checked)
            break;
          --this.currentStep;
          if (this.photoCheck.Checked)
            break;
          this.currentStep -= 3;
          break;
      }
      --this.currentStep;
      this.ShowStep(this.currentStep);
    }

    private void OpenWorkingFolder_Click(object sender, EventArgs e) => Process.Start(AppConfig.GetWorkingFilePath());

    /// <summary>
    /// Renders four 1000 by 666 layout previews, each a fresh copy of WizardPreviewFile with the
    /// current sample image and two localized lines. Picture 1 puts the sample top centre with text
    /// below, picture 4 fills the frame with it, picture 2 puts it on the left with text on the
    /// right, and picture 3 puts it on the right with text on the left.
    /// </summary>
    private void DrawLayoutPreviews()
    {
      // The font size shrinks with DpiScale; for example 80 / 1.25 gives 64.
      int num = (int) (80f / AppConfig.DpiScale);
      string str1 = LocalizationHelper.GetString(380);
      string str2 = LocalizationHelper.GetString(381);
      Font font = new Font(AppConfig.WizardFontName, (float) num, FontStyle.Bold);
      Size size1 = TextRenderer.MeasureText(str1, font);
      Size size2 = TextRenderer.MeasureText(str2, font);
      // The previous image is disposed before each reload, since the timer redraws every four
      // seconds.
      this.layoutPicture1.Image?.Dispose();
      this.layoutPicture1.Image = AppConfig.LoadImage(AppConfig.WizardPreviewFile, true);
      using (Graphics graphics = Graphics.FromImage(this.layoutPicture1.Image))
      {
        // When there is no wizard background file, the copy is painted over with the chosen
        // background colour.
        if (!AppConfig.WizardBackgroundExists)
          graphics.Clear(AppConfig.ToDrawingColor(AppConfig.WizardBackgroundColor));
        this.DrawSampleImage(graphics, 300, 50, 400, 300);
        // The joined text is centred on the 1000-pixel width: texts 300 and 200 pixels wide give x
        // = (1000 - 300 - 200) / 2 = 250.
        int x2 = (1000 - size1.Width - size2.Width) / 2;
        // The shadow is drawn first, 20 pixels right and 10 down in black with alpha 200, so the
        // coloured text covers it.
        if (this.shadowCheck.Checked)
          graphics.DrawString(str1 + str2, font, (Brush) new SolidBrush(Color.FromArgb(200, 0, 0, 0)), (float) (x2 + 20), 460f);
        graphics.DrawString(str1 + str2, font, (Brush) new SolidBrush(this.textColor), (float) x2, 450f);
      }
      this.layoutPicture4.Image?.Dispose();
      this.layoutPicture4.Image = AppConfig.LoadImage(AppConfig.WizardPreviewFile, true);
      using (Graphics graphics = Graphics.FromImage(this.layoutPicture4.Image))
      {
        if (!AppConfig.WizardBackgroundExists)
          graphics.Clear(AppConfig.ToDrawingColor(AppConfig.WizardBackgroundColor));
        this.DrawSampleImage(graphics, 0, 0, 1000, 666);
        int x3 = (1000 - size1.Width - size2.Width) / 2;
        if (this.shadowCheck.Checked)
          graphics.DrawString(str1 + str2, font, (Brush) new SolidBrush(Color.FromArgb(200, 0, 0, 0)), (float) (x3 + 20), 460f);
        graphics.DrawString(str1 + str2, font, (Brush) new SolidBrush(this.textColor), (float) x3, 450f);
      }
      this.layoutPicture2.Image?.Dispose();
      this.layoutPicture2.Image = AppConfig.LoadImage(AppConfig.WizardPreviewFile, true);
      using (Graphics graphics = Graphics.FromImage(this.layoutPicture2.Image))
      {
        if (!AppConfig.WizardBackgroundExists)
          graphics.Clear(AppConfig.ToDrawingColor(AppConfig.WizardBackgroundColor));
        this.DrawSampleImage(graphics, 50, 180, 400, 300);
        // Here the two lines sit 100 pixels apart to the right of the sample, and their shadows
        // use the same offset.
        if (this.shadowCheck.Checked)
        {
          graphics.DrawString(str1, font, (Brush) new SolidBrush(Color.FromArgb(200, 0, 0, 0)), 540f, 210f);
          graphics.DrawString(str2, font, (Brush) new SolidBrush(Color.FromArgb(200, 0, 0, 0)), 540f, 310f);
        }
        graphics.DrawString(str1, font, (Brush) new SolidBrush(this.textColor), 520f, 200f);
        graphics.DrawString(str2, font, (Brush) new SolidBrush(this.textColor), 520f, 300f);
      }
      this.layoutPicture3.Image?.Dispose();
      this.layoutPicture3.Image = AppConfig.LoadImage(AppConfig.WizardPreviewFile, true);
      using (Graphics graphics = Graphics.FromImage(this.layoutPicture3.Image))
      {
        if (!AppConfig.WizardBackgroundExists)
          graphics.Clear(AppConfig.ToDrawingColor(AppConfig.WizardBackgroundColor));
        this.DrawSampleImage(graphics, 520, 180, 400, 300);
        if (this.shadowCheck.Checked)
        {
          graphics.DrawString(str1, font, (Brush) new SolidBrush(Color.FromArgb(200, 0, 0, 0)), 40f, 210f);
          graphics.DrawString(str2, font, (Brush) new SolidBrush(Color.FromArgb(200, 0, 0, 0)), 40f, 310f);
        }
        graphics.DrawString(str1, font, (Brush) new SolidBrush(this.textColor), 20f, 200f);
        graphics.DrawString(str2, font, (Brush) new SolidBrush(this.textColor), 20f, 300f);
      }
    }

    /// <summary>
    /// Draws sample number sampleIndex, loaded from AppConfig.aws and stretched to the given
    /// rectangle. Only when borderCheck is checked does it add a 12-pixel outline in the text
    /// colour.
    /// </summary>
    private void DrawSampleImage(Graphics graph, int x, int y, int w, int h)
    {
      using (System.Drawing.Image sample = System.Drawing.Image.FromFile(AppConfig.aws + StringTable.Get(-2080644896) + (object) this.sampleIndex + StringTable.Get(-2080725328)))
        graph.DrawImage(sample, new System.Drawing.Rectangle(x, y, w, h));
      if (!this.borderCheck.Checked)
        return;
      // The outline runs clockwise from the top edge. Each straight side stops 30 pixels short of
      // the corner, and each corner is a quarter arc inside a 30 by 30 square.
      GraphicsPath path = new GraphicsPath();
      path.StartFigure();
      path.AddLine(x + 30, y, x + w - 30, y);
      path.AddArc(new System.Drawing.Rectangle(x + w - 30, y, 30, 30), 270f, 90f);
      path.AddLine(x + w, y + 30, x + w, y + h - 30);
      path.AddArc(new System.Drawing.Rectangle(x + w - 30, y + h - 30, 30, 30), 0.0f, 90f);
      path.AddLine(x + w - 30, y + h, x + 30, y + h);
      path.AddArc(new System.Drawing.Rectangle(x, y + h - 30, 30, 30), 90f, 90f);
      path.AddLine(x, y + h - 30, x, y + 30);
      path.AddArc(new System.Drawing.Rectangle(x, y, 30, 30), 180f, 90f);
      path.CloseFigure();
      graph.DrawPath(new Pen((Brush) new SolidBrush(this.textColor), 12f), path);
    }

    /// <summary>
    /// Composites one button. It loads the frame from ContentFolder, scales the icon named by id
    /// from the current language's overlay folder into it, then draws the result at 200 by 200 at
    /// (x, y) on buttonsPreviewPicture's image.
    /// </summary>
    private void DrawButton(string id, int x, int y)
    {
      System.Drawing.Image image = System.Drawing.Image.FromFile(AppConfig.ContentFolder + this.buttonFrameFile);
      string[] strArray = this.buttonFrameFile.Split('#');
      int width = image.Width;
      int height = image.Height;
      System.Drawing.Image drawImage = System.Drawing.Image.FromFile(AppConfig.OverlaysFolder + this.languageFolder + StringTable.Get(-2080723137) + id + StringTable.Get(-2080720751));
      // Parts 2 and 1 of the frame name are percentages. For a 400 by 400 frame with part 1 = 40
      // and part 2 = 50, the icon is 400 * 50 / 100 = 200 square, sits at x (400 - 200) / 2 = 100,
      // and has its middle at 160, so top = 160 - 100 = 60.
      int num = width * Convert.ToInt32(strArray[2]) / 100;
      int top = height * Convert.ToInt32(strArray[1]) / 100 - num / 2;
      using (Graphics graphics = Graphics.FromImage(image))
        graphics.DrawImage(drawImage, new System.Drawing.Rectangle((width - num) / 2, top, num, num));
      // Draws onto whatever image the preview box holds, so DrawButtonsPreview loads the
      // background into it first.
      using (Graphics graphics = Graphics.FromImage(this.buttonsPreviewPicture.Image))
        graphics.DrawImage(image, new System.Drawing.Rectangle(x, y, 200, 200));
    }

    /// <summary>
    /// Reloads the background into textPreviewPicture and writes one localized sample line at (10,
    /// 200) in the saved wizard text colour, with a shadow at (20, 210) when shadowCheck is on. It
    /// relies on LoadBackground having put an image in the box.
    /// </summary>
    private void DrawTextPreview()
    {
      this.LoadBackground(this.textPreviewPicture);
      int num = (int) (80f / AppConfig.DpiScale);
      string text = LocalizationHelper.GetString(382);
      Font font = new Font(AppConfig.WizardFontName, (float) num, FontStyle.Bold);
      using (Graphics graphics = Graphics.FromImage(this.textPreviewPicture.Image))
      {
        if (this.shadowCheck.Checked)
          graphics.DrawString(text, font, (Brush) new SolidBrush(Color.FromArgb(200, 0, 0, 0)), 20f, 210f);
        graphics.DrawString(text, font, (Brush) new SolidBrush(AppConfig.ToDrawingColor(AppConfig.WizardTextColor)), 10f, 200f);
      }
    }

    /// <summary>
    /// Four 200-pixel buttons are placed 220 apart at x 20, 240, 460 and 680 along y 20. With
    /// hideButtonsCheck on, only the background is shown.
    /// </summary>
    private void DrawButtonsPreview()
    {
      this.LoadBackground(this.buttonsPreviewPicture);
      if (this.hideButtonsCheck.Checked)
        return;
      this.DrawButton(StringTable.Get(-2080733410), 20, 20);
      this.DrawButton(StringTable.Get(-2080733384), 240, 20);
      this.DrawButton(StringTable.Get(-2080644883), 460, 20);
      this.DrawButton(StringTable.Get(-2080644901), 680, 20);
    }

    /// <summary>
    /// Resizes the chosen background into the shared WizardPreviewFile at 1000 by 666 and shows it
    /// in pb, and every preview starts from that file. If the background file is missing, pb keeps
    /// its old image.
    /// </summary>
    private void LoadBackground(PictureBox pb)
    {
      if (!System.IO.File.Exists(AppConfig.WizardBackgroundFile))
        return;
      AppConfig.ResizeImage(AppConfig.WizardBackgroundFile, AppConfig.WizardPreviewFile, 1000, 666, ImageFormat.Jpeg, true, 100L, false);
      pb.Image = AppConfig.LoadImage(AppConfig.WizardPreviewFile, true);
      this.backgroundButton.Text = LocalizationHelper.GetString(333);
    }

    /// <summary>
    /// Commits the wizard. It stops with an error and leaves the form open if the working folder is
    /// not writable (code 1) or fxu(AppConfig.azn) is below 5 (code 2). Otherwise it shows device
    /// notices, hides the form, copies every choice into AppConfig, builds the screen, saves, shows
    /// a closing message, sets both launch flags and closes.
    /// </summary>
    private void FinishButton_Click(object sender, EventArgs e)
    {
      AppConfig.DefaultEventFile = AppConfig.fwl();
      AppConfig.RecordingFolderWarning = false;
      AppConfig.UpdateRootMatch();
      AppConfig.bmt(AppConfig.GetWorkingFilePath());
      // A writable folder that is not on the default root only raises RecordingFolderWarning; it
      // does not stop the finish.
      if (AppConfig.CanWriteToFolder(AppConfig.GetWorkingFilePath()))
      {
        if (!AppConfig.RecordingFolderOnDefaultRoot)
          AppConfig.RecordingFolderWarning = true;
      }
      else
      {
        AppConfig.ShowErrorForCode(1);
        return;
      }
      if (AppConfig.fxu(AppConfig.azn) < 5L)
      {
        AppConfig.ShowErrorForCode(2);
      }
      else
      {
        string str1 = string.Empty;
        AppConfig.Capture.SelectVideoDevice();
        // Device notices are gathered into one message. When showLiveView is set it holds device
        // label 2 if any video device was listed, or label 1 if none was, and label 3 is added
        // when no audio device is named while big is true.
        if (CaptureSession.showLiveView)
          str1 = this.videoDeviceCombo.Items.Count != 0 ? AppConfig.GetDeviceLabel(2) : AppConfig.GetDeviceLabel(1);
        if (AppConfig.AudioDeviceName == string.Empty && AppConfig.big)
        {
          if (str1 != string.Empty)
            str1 += StringTable.Get(-2080723618);
          str1 += AppConfig.GetDeviceLabel(3);
        }
        if (str1 != string.Empty)
          MessageDialog.Show(str1, false, false);
        Cursor.Current = Cursors.WaitCursor;
        this.Hide();
        // ResetDefaults runs before the copies below, so the wizard's values are the ones left in
        // place.
        AppConfig.ResetDefaults();
        // Each screen mode radio maps to ayy by its number. When none of 0, 1, 4, 5 or 2 is
        // checked the value is 3, although step 11 requires one of 0, 1, 4 or 5.
        if (this.screenModeRadio0.Checked)
          AppConfig.ayy = 0;
        else if (this.screenModeRadio1.Checked)
          AppConfig.ayy = 1;
        else if (this.screenModeRadio4.Checked)
          AppConfig.ayy = 4;
        else if (this.screenModeRadio5.Checked)
          AppConfig.ayy = 5;
        else if (this.screenModeRadio2.Checked)
          AppConfig.ayy = 2;
        else
          AppConfig.ayy = 3;
        AppConfig.big = this.videoCheck.Checked;
        AppConfig.bih = true;
        AppConfig.bii = this.photoCheck.Checked;
        AppConfig.ActivityDEnabled = this.extraOutputCheck.Checked;
        AppConfig.bkh = this.videoOptionYesRadio.Checked;
        AppConfig.bki = this.photoOptionYesRadio.Checked;
        AppConfig.bkj = this.extraOptionYesRadio.Checked;
        AppConfig.ReviewAutoRepeatA = this.videoSubYesRadio.Checked;
        AppConfig.ReviewAutoRepeatB = this.photoSubYesRadio.Checked;
        AppConfig.ReviewAutoRepeatC = this.extraSubYesRadio.Checked;
        AppConfig.bgo = this.confirmYesRadio.Checked;
        AppConfig.ActivityEEnabled = false;
        AppConfig.bil = false;
        AppConfig.bim = false;
        AppConfig.EventName = this.eventNameTextBox.Text;
        AppConfig.bkc = AppConfig.WizardBackgroundFile;
        AppConfig.ThemeColor = AppConfig.ToMediaColor(this.textColor);
        AppConfig.bid = this.buttonFrameFile;
        AppConfig.CurrentLanguage = this.languageFolder;
        // Both counts are read from the box text with Convert.ToInt32, which throws on text that
        // is not a whole number.
        AppConfig.PhotoCount = Convert.ToInt32(this.photoCountTextBox.Text);
        AppConfig.bhv = Convert.ToInt32(this.videoLengthTextBox.Text);
        AppConfig.bjg = !this.hideButtonsCheck.Checked;
        // bgi stores printing as 1 or 0, and bis takes the copy count from printCopies.
        AppConfig.bgi = this.printYesRadio.Checked ? 1 : 0;
        AppConfig.bis = (long) this.printCopies;
        AppConfig.BuildScreen(true);
        AppConfig.SaveSettings();
        AppConfig.OptionsEdited = true;
        AppConfig.SavePreferences();
        AppConfig.fxf();
        string str2 = LocalizationHelper.GetString(383) + StringTable.Get(-2080723618);
        // The closing message adds string 384 when bku is true and string 385 otherwise.
        string str3 = !AppConfig.bku ? str2 + LocalizationHelper.GetString(385) : str2 + LocalizationHelper.GetString(384);
        MessageDialog.Show(str3, false, false);
        this.LaunchRequested = true;
        this.LaunchCompleted = true;
        this.Close();
      }
    }

    /// <summary>
    /// Uses index currentStep - 1 into helpTopicIds; the field shows how steps map to topics.
    /// </summary>
    private void HelpButton_Click(object sender, EventArgs e) => AppConfig.ShowHelp(this.helpTopicIds[this.currentStep - 1]);

    /// <summary>
    /// Reads settings encoded in the background path. When the path splits on '#' into exactly five
    /// parts, part 1 is a colour name, part 2 names the button frame to look up and part 3 the
    /// language; any other count changes nothing. For example, 'a#Red#b#de#c' sets the text colour
    /// to Red, the frame from FindMatchingFile("b") and the language from ResolveLanguageId("de").
    /// </summary>
    private void ApplyBackgroundSettings()
    {
      string[] strArray = AppConfig.WizardBackgroundFile.Split('#');
      if (System.Linq.Enumerable.Count<string>((IEnumerable<string>) strArray) != 5)
        return;
      this.buttonFrameFile = AppConfig.FindMatchingFile(strArray[2]);
      this.textColor = System.Drawing.Color.FromName(strArray[1]);
      AppConfig.WizardTextColor = AppConfig.ToMediaColor(this.textColor);
      this.textColorPanel.BackColor = this.textColor;
      this.languageFolder = LocalizationHelper.ResolveLanguageId(strArray[3]);
      // Setting Text selects the matching language entry if it is listed.
      this.languageCombo.Text = this.languageFolder;
    }

    /// <summary>
    /// After a confirmed pick, the first selected file becomes the background, its encoded settings
    /// are applied, and the preview and the chosen label are shown. Cancelling leaves everything as
    /// it was.
    /// </summary>
    private void BackgroundButton_Click(object sender, EventArgs e)
    {
      ImagePickerDialog picker = new ImagePickerDialog(AppConfig.BackgroundsFolder, true, AppConfig.LastBackgroundFolder, true, true, false, true, true, false, false, false, true, 0);
      if (!picker.IsConfirmed)
        return;
      AppConfig.LastBackgroundFolder = picker.currentFolder;
      AppConfig.WizardBackgroundFile = picker.SelectedFiles[0];
      this.ApplyBackgroundSettings();
      AppConfig.bkc = AppConfig.WizardBackgroundFile;
      this.LoadBackground(this.backgroundPicture);
      this.backgroundChosenLabel.Show();
    }

    /// <summary>
    /// Runs on every close, cancel included, so the grabber is released and preferences are saved
    /// even when FinishButton_Click never ran.
    /// </summary>
    private void SetupWizard_FormClosing(object sender, FormClosingEventArgs e)
    {
      this.videoGrabber.Dispose();
      AppConfig.SavePreferences();
    }

    /// <summary>
    /// The shadow choice is written to two AppConfig settings, and only the text preview is
    /// redrawn; the layout previews read shadowCheck the next time they are drawn.
    /// </summary>
    private void ShadowCheck_CheckedChanged(object sender, EventArgs e)
    {
      AppConfig.UseShadow = this.shadowCheck.Checked;
      AppConfig.bjv = AppConfig.UseShadow;
      this.DrawTextPreview();
    }

    /// <summary>
    /// When CheckLicensed unchecks the box, this handler runs again for the unchecked state. The
    /// outer call then continues with Checked already false, so FrameStyle ends up false.
    /// </summary>
    private void BorderCheck_CheckedChanged(object sender, EventArgs e)
    {
      this.CheckLicensed(this.borderCheck);
      AppConfig.FrameStyle = this.borderCheck.Checked;
      AppConfig.bju = AppConfig.FrameStyle;
      this.DrawLayoutPreviews();
    }

    /// <summary>
    /// hideButtonsCheck has two CheckedChanged handlers; this one also records the choice in bkg
    /// and bjw.
    /// </summary>
    private void HideButtonsOption_CheckedChanged(object sender, EventArgs e)
    {
      AppConfig.bkg = this.hideButtonsCheck.Checked;
      AppConfig.bjw = AppConfig.bkg;
      this.DrawButtonsPreview();
    }

    /// <summary>
    /// With c = 0 it sets the text colour in textColor, ThemeColor, WizardTextColor and the swatch,
    /// then redraws the text. Any other value sets the wizard background colour and reloads the
    /// background preview. Cancelling the dialog changes nothing.
    /// </summary>
    private void PickColor(int c)
    {
      ColorDialog colorDialog = new ColorDialog();
      if (colorDialog.ShowDialog() != DialogResult.OK)
        return;
      if (c == 0)
      {
        this.textColor = colorDialog.Color;
        AppConfig.ThemeColor = AppConfig.ToMediaColor(this.textColor);
        AppConfig.WizardTextColor = AppConfig.ThemeColor;
        this.textColorPanel.BackColor = this.textColor;
        this.DrawTextPreview();
      }
      else
      {
        AppConfig.WizardBackgroundColor = AppConfig.ToMediaColor(colorDialog.Color);
        this.LoadBackground(this.backgroundPicture);
      }
    }

    private void TextColorPanel_MouseUp(object sender, MouseEventArgs e) => this.PickColor(0);

    /// <summary>
    /// Runs during construction, when the stored font is selected, as well as on user changes.
    /// </summary>
    private void FontCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      AppConfig.bkd = this.fontCombo.SelectedItem.ToString();
      AppConfig.WizardFontName = AppConfig.bkd;
      this.DrawTextPreview();
    }

    /// <summary>
    /// Shows the chosen layout with a 3D border on its picture and a checked radio, and stores its
    /// number in AppConfig.LayoutMode.
    /// </summary>
    private void SelectLayout(int s)
    {
      // Values other than 1 to 4 clear every border but still store s in LayoutMode.
      this.layoutPicture1.BorderStyle = BorderStyle.None;
      this.layoutPicture2.BorderStyle = BorderStyle.None;
      this.layoutPicture3.BorderStyle = BorderStyle.None;
      this.layoutPicture4.BorderStyle = BorderStyle.None;
      AppConfig.LayoutMode = s;
      switch (s)
      {
        case 1:
          this.layoutPicture1.BorderStyle = BorderStyle.Fixed3D;
          this.layoutRadio1.Checked = true;
          break;
        case 2:
          this.layoutPicture2.BorderStyle = BorderStyle.Fixed3D;
          this.layoutRadio2.Checked = true;
          break;
        case 3:
          this.layoutPicture3.BorderStyle = BorderStyle.Fixed3D;
          this.layoutRadio3.Checked = true;
          break;
        case 4:
          this.layoutPicture4.BorderStyle = BorderStyle.Fixed3D;
          this.layoutRadio4.Checked = true;
          break;
      }
    }

    private void LayoutPicture1_Click(object sender, EventArgs e) => this.SelectLayout(1);

    private void LayoutPicture2_Click(object sender, EventArgs e) => this.SelectLayout(2);

    private void LayoutPicture3_Click(object sender, EventArgs e) => this.SelectLayout(3);

    private void LayoutPicture4_Click(object sender, EventArgs e) => this.SelectLayout(4);

    /// <summary>
    /// An unchecked box is left alone. A checked one stays checked only when bmp(1, true) returns
    /// true; otherwise it is unchecked, which fires its CheckedChanged again.
    /// </summary>
    private void CheckLicensed(System.Windows.Forms.CheckBox c)
    {
      if (!c.Checked || AppConfig.bmp(1, true))
        return;
      c.Checked = false;
    }

    private void BackgroundColorPanel_MouseUp(object sender, MouseEventArgs e) => this.PickColor(1);

    private void PrintLayoutButton_Click(object sender, EventArgs e)
    {
      // A printer is required first. After a layout image is picked, its companion file is parsed
      // by fxp; that file is named by dropping the last four characters of the path and appending
      // a StringTable suffix.
      if (this.printerCombo.SelectedIndex == -1)
      {
        MessageDialog.Show(LocalizationHelper.GetString(321), false, false);
      }
      else
      {
        string folder = AppConfig.baf + LocalizationHelper.GetString(20046) + StringTable.Get(-2080723137);
        ImagePickerDialog picker = new ImagePickerDialog(folder, false, folder, true, false, false, true, true, true, false, false, false, 1);
        if (!picker.IsConfirmed)
          return;
        AppConfig.WizardPrintLayoutFile = picker.SelectedFiles[0];
        this.printLayoutPicture.Image = AppConfig.LoadImage(AppConfig.WizardPrintLayoutFile, false);
        string[] strArray = AppConfig.fxp(System.IO.File.ReadAllText(AppConfig.Left(AppConfig.WizardPrintLayoutFile, AppConfig.WizardPrintLayoutFile.Length - 4) + StringTable.Get(-2080720688)));
        // Parts 0 and 1 give the aspect, for example 6 / 4 = 1.5. A true part 3 inverts it to 4 /
        // 6, about 0.67, and a missing or unparsable part 3 keeps the first value.
        double aspect = AppConfig.ParseDouble(strArray[0]) / AppConfig.ParseDouble(strArray[1]);
        try
        {
          if (Convert.ToBoolean(strArray[3]))
            aspect = AppConfig.ParseDouble(strArray[1]) / AppConfig.ParseDouble(strArray[0]);
        }
        catch
        {
        }
        // Paper sizes from PrintJob are divided by 100 before being passed to the page processor.
        double paperWidth = Convert.ToDouble(PrintJob.PaperWidth) / 100.0;
        double paperHeight = Convert.ToDouble(PrintJob.PaperHeight) / 100.0;
        AppConfig.avy.PageProcessor.SetWidth(paperWidth);
        AppConfig.avy.PageProcessor.SetHeight(paperHeight);
        // The working size keeps one side at 2000 and scales the other by paper width over height.
        // Paper 4 by 6 gives 2000 * 4 / 6, about 1333, which becomes bbp when the aspect is above
        // 1 and bbo otherwise.
        if (aspect > 1.0)
        {
          AppConfig.bbo = 2000.0;
          AppConfig.bbp = 2000.0 * paperWidth / paperHeight;
        }
        else
        {
          AppConfig.bbo = 2000.0 * paperWidth / paperHeight;
          AppConfig.bbp = 2000.0;
        }
      }
    }

    /// <summary>
    /// ReadClampedInt is given bounds 1 and 10; only leaving the box updates printCopies.
    /// </summary>
    private void CopiesTextBox_Leave(object sender, EventArgs e) => this.printCopies = AppConfig.ReadClampedInt(this.copiesTextBox, 1, 10);

    private void PrinterCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Caches the printer's info, then passes PrintJob's paper size, divided by 100, to the page
      // processor, as PrintLayoutButton_Click does.
      PrintJob.CachePrinterInfo(this.printerCombo.SelectedItem.ToString(), 0);
      double paperWidth = Convert.ToDouble(PrintJob.PaperWidth) / 100.0;
      double paperHeight = Convert.ToDouble(PrintJob.PaperHeight) / 100.0;
      AppConfig.avy.PageProcessor.SetWidth(paperWidth);
      AppConfig.avy.PageProcessor.SetHeight(paperHeight);
    }

    /// <summary>
    /// Video length goes to bhv with bounds 5 and 9999; the box's MaxLength of 4 allows exactly the
    /// digits of the upper bound.
    /// </summary>
    private void VideoLengthTextBox_Leave(object sender, EventArgs e) => AppConfig.bhv = AppConfig.ReadClampedInt(this.videoLengthTextBox, 5, 9999);

    private void PhotoCountTextBox_Leave(object sender, EventArgs e) => AppConfig.PhotoCount = AppConfig.ReadClampedInt(this.photoCountTextBox, 1, 10);

    /// <summary>
    /// Shows or hides all printer controls together; they start hidden.
    /// </summary>
    private void ShowPrintOptions(bool v)
    {
      this.printerLabel.Visible = v;
      this.printerCombo.Visible = v;
      this.printLayoutButton.Visible = v;
      this.copiesLabel.Visible = v;
      this.copiesTextBox.Visible = v;
    }

    private void PrintNoRadio_CheckedChanged(object sender, EventArgs e) => this.ShowPrintOptions(false);

    private void PrintYesRadio_CheckedChanged(object sender, EventArgs e)
    {
      // The print options appear only when CheckLicensedOption lets the yes choice stand;
      // otherwise it has already switched to No.
      if (!this.CheckLicensedOption(this.printYesRadio, this.printNoRadio, 1))
        return;
      this.ShowPrintOptions(true);
    }

    private void BackgroundOption1_Changed(object sender, EventArgs e) => this.LoadBackground(this.backgroundPicture);

    private void BackgroundOption2_Changed(object sender, EventArgs e) => this.LoadBackground(this.backgroundPicture);

    private void LanguageCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Ignored while initializing. Afterwards the combo text picks the overlay folder for button
      // icons and the buttons preview is redrawn.
      if (this.initializing)
        return;
      this.languageFolder = this.languageCombo.Text;
      this.DrawButtonsPreview();
    }

    private void ButtonFrameButton_Click(object sender, EventArgs e)
    {
      ImagePickerDialog picker = new ImagePickerDialog(AppConfig.ImageLibraryFolder, true, AppConfig.ContentFolder, true, false, false, true, true, true, false, true, false, 0);
      if (!picker.IsConfirmed)
        return;
      // Only the file name is kept, because DrawButton prefixes AppConfig.ContentFolder.
      this.buttonFrameFile = System.IO.Path.GetFileName(picker.SelectedFiles[0]);
      this.DrawButtonsPreview();
    }

    /// <summary>
    /// Returns true when option is unchecked or bmp(feature, ...) accepts it; otherwise it checks
    /// fallback and returns false. The second bmp argument is false during construction and true
    /// afterwards.
    /// </summary>
    private bool CheckLicensedOption(
      System.Windows.Forms.RadioButton option,
      System.Windows.Forms.RadioButton fallback,
      int feature)
    {
      if (!option.Checked || AppConfig.bmp(feature, !this.initializing))
        return true;
      fallback.Checked = true;
      return false;
    }

    private void VideoSubYesRadio_CheckedChanged(object sender, EventArgs e) => this.CheckLicensedOption(this.videoSubYesRadio, this.videoSubNoRadio, 1);

    private void PhotoSubYesRadio_CheckedChanged(object sender, EventArgs e) => this.CheckLicensedOption(this.photoSubYesRadio, this.photoSubNoRadio, 1);

    private void ExtraSubYesRadio_CheckedChanged(object sender, EventArgs e) => this.CheckLicensedOption(this.extraSubYesRadio, this.extraSubNoRadio, 1);

    private void HideButtonsCheck_CheckedChanged(object sender, EventArgs e) => this.DrawButtonsPreview();

    private void ExtraOutputCheck_CheckedChanged(object sender, EventArgs e) => this.CheckLicensed(this.extraOutputCheck);

    private void LayoutRadio1_Click(object sender, EventArgs e) => this.SelectLayout(1);

    private void LayoutRadio2_Click(object sender, EventArgs e) => this.SelectLayout(2);

    private void LayoutRadio3_Click(object sender, EventArgs e) => this.SelectLayout(3);

    private void LayoutRadio4_Click(object sender, EventArgs e) => this.SelectLayout(4);

    /// <summary>
    /// On every 4000 ms tick while step 15 is shown, advances sampleIndex through 0, 1, 2 and back
    /// to 0, and redraws all four layout previews.
    /// </summary>
    private void SampleTimer_Tick(object sender, EventArgs e)
    {
      ++this.sampleIndex;
      if (this.sampleIndex == 3)
        this.sampleIndex = 0;
      this.DrawLayoutPreviews();
    }

    private void EventNameTextBox_Click(object sender, EventArgs e) => this.eventNameTextBox.SelectAll();

    /// <summary>
    /// The sub question and its panel start hidden and appear only after yes is clicked; step 5
    /// then requires a sub answer.
    /// </summary>
    private void VideoOptionYesRadio_Click(object sender, EventArgs e)
    {
      this.videoSubOptionLabel.Show();
      this.videoSubOptionPanel.Show();
    }

    /// <summary>
    /// Hiding does not clear a sub answer already given; step 5 accepts a No answer with or without
    /// one.
    /// </summary>
    private void VideoOptionNoRadio_Click(object sender, EventArgs e)
    {
      this.videoSubOptionLabel.Hide();
      this.videoSubOptionPanel.Hide();
    }

    /// <summary>
    /// Same pattern as the video radios; step 7 then requires a photo sub answer.
    /// </summary>
    private void PhotoOptionYesRadio_Click(object sender, EventArgs e)
    {
      this.photoSubOptionLabel.Show();
      this.photoSubOptionPanel.Show();
    }

    private void PhotoOptionNoRadio_Click(object sender, EventArgs e)
    {
      this.photoSubOptionLabel.Hide();
      this.photoSubOptionPanel.Hide();
    }

    /// <summary>
    /// Opens SelectionForm modally, and only a confirmed choice does anything. It sets eventChosen,
    /// describes the booth in chosenEventLabel, reveals the name controls and fills the name box
    /// from bmt(134). When BoothIndex is -1, the label names the booth at ayt and adds extra text.
    /// </summary>
    private void ChooseEventButton_Click(object sender, EventArgs e)
    {
      SelectionForm selectionForm = new SelectionForm();
      selectionForm.ShowDialog();
      if (!selectionForm.Chosen)
        return;
      this.eventChosen = true;
      this.chosenEventLabel.Text = LocalizationHelper.GetString(386) + StringTable.Get(-2080723596);
      if (AppConfig.BoothIndex == -1)
      {
        System.Windows.Forms.Label chosenLabel = this.chosenEventLabel;
        chosenLabel.Text = chosenLabel.Text + LocalizationHelper.GetString(387) + StringTable.Get(-2080740316) + AppConfig.GetBoothName(AppConfig.ayt);
      }
      else
        this.chosenEventLabel.Text += AppConfig.GetBoothName(AppConfig.BoothIndex);
      this.eventNameLabel.Visible = true;
      this.layoutLabel1.Visible = true;
      this.eventNameTextBox.Visible = true;
      this.eventNameTextBox.Text = AppConfig.bmt(134);
      this.eventNameTextBox.Focus();
    }

    private void EventNameTextBox_Enter(object sender, EventArgs e) => this.eventNameTextBox.SelectAll();

    /// <summary>
    /// Moves one page forward with no validation; the link sits on the setup check page, so it goes
    /// from step 2 to step 3.
    /// </summary>
    private void SkipLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ++this.currentStep;
      this.ShowStep(this.currentStep);
    }

    /// <summary>
    /// components holds the tooltip and timer created with it; disposing it releases them.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every control, adds all eighteen pages to wizardTabs (ShowStep later replaces them)
    /// and wires the handlers. The print controls, the video and photo sub panels, screen mode
    /// radios 2 and 3, hideButtonsCheck and the event name fields start hidden. The extra sub panel
    /// starts visible, and both extra option groups start on No.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (System.ComponentModel.IContainer) new System.ComponentModel.Container();
      this.videoDeviceLabel = new Label();
      this.videoDeviceCombo = new ComboBox();
      this.nextButton = new Button();
      this.backButton = new Button();
      this.cancelButton = new Button();
      this.audioDeviceLabel = new Label();
      this.audioDeviceCombo = new ComboBox();
      this.colorDialog = new ColorDialog();
      this.screenModeRadio5 = new RadioButton();
      this.screenModeRadio4 = new RadioButton();
      this.screenModeRadio0 = new RadioButton();
      this.screenModeRadio1 = new RadioButton();
      this.screenModeLabel = new Label();
      this.finishButton = new Button();
      this.helpButton = new Button();
      this.wizardTabs = new TabControl();
      this.welcomePage = new TabPage();
      this.welcomeLabel = new Label();
      this.setupCheckPage = new TabPage();
      this.skipLink = new LinkLabel();
      this.setupCheckPicture = new PictureBox();
      this.setupCheckLabel = new Label();
      this.outputTypesPage = new TabPage();
      this.extraOutputCheck = new CheckBox();
      this.photoCheck = new CheckBox();
      this.videoCheck = new CheckBox();
      this.outputTypesLabel = new Label();
      this.videoLengthPage = new TabPage();
      this.secondsLabel = new Label();
      this.videoLengthTextBox = new System.Windows.Forms.TextBox();
      this.videoLengthLabel = new Label();
      this.videoOptionsPage = new TabPage();
      this.videoSubOptionPanel = new Panel();
      this.videoSubNoRadio = new RadioButton();
      this.videoSubYesRadio = new RadioButton();
      this.videoSubOptionLabel = new Label();
      this.videoOptionNoRadio = new RadioButton();
      this.videoOptionYesRadio = new RadioButton();
      this.videoOptionLabel = new Label();
      this.photoCountPage = new TabPage();
      this.photosLabel = new Label();
      this.photoCountTextBox = new System.Windows.Forms.TextBox();
      this.photoCountLabel = new Label();
      this.photoOptionsPage = new TabPage();
      this.photoSubOptionPanel = new Panel();
      this.photoSubNoRadio = new RadioButton();
      this.photoSubYesRadio = new RadioButton();
      this.photoSubOptionLabel = new Label();
      this.photoOptionNoRadio = new RadioButton();
      this.photoOptionYesRadio = new RadioButton();
      this.photoOptionLabel = new Label();
      this.printingPage = new TabPage();
      this.printerCombo = new ComboBox();
      this.printerLabel = new Label();
      this.printLayoutPicture = new PictureBox();
      this.printLayoutButton = new Button();
      this.copiesTextBox = new System.Windows.Forms.TextBox();
      this.copiesLabel = new Label();
      this.printYesRadio = new RadioButton();
      this.printNoRadio = new RadioButton();
      this.printingLabel = new Label();
      this.extraOptionsPage = new TabPage();
      this.extraSubOptionPanel = new Panel();
      this.extraSubNoRadio = new RadioButton();
      this.extraSubYesRadio = new RadioButton();
      this.extraSubOptionLabel = new Label();
      this.extraOptionNoRadio = new RadioButton();
      this.extraOptionYesRadio = new RadioButton();
      this.extraOptionLabel = new Label();
      this.confirmOptionPage = new TabPage();
      this.confirmYesRadio = new RadioButton();
      this.confirmNoRadio = new RadioButton();
      this.confirmOptionLabel = new Label();
      this.screenModePage = new TabPage();
      this.screenModeRadio3 = new RadioButton();
      this.screenModeRadio2 = new RadioButton();
      this.backgroundPage = new TabPage();
      this.backgroundChosenLabel = new Label();
      this.backgroundButton = new Button();
      this.backgroundLabel = new Label();
      this.backgroundPicture = new PictureBox();
      this.buttonsPage = new TabPage();
      this.buttonsNoteLabel = new Label();
      this.languageCombo = new ComboBox();
      this.languageLabel = new Label();
      this.hideButtonsCheck = new CheckBox();
      this.buttonFrameButton = new Button();
      this.buttonsLabel = new Label();
      this.buttonsPreviewPicture = new PictureBox();
      this.textStylePage = new TabPage();
      this.textColorPanel = new Panel();
      this.textColorLabel = new Label();
      this.fontCombo = new ComboBox();
      this.fontLabel = new Label();
      this.shadowCheck = new CheckBox();
      this.textStyleLabel = new Label();
      this.textPreviewPicture = new PictureBox();
      this.layoutPage = new TabPage();
      this.borderCheck = new CheckBox();
      this.layoutLabel4 = new Label();
      this.layoutLabel3 = new Label();
      this.layoutLabel2 = new Label();
      this.layoutLabel1 = new Label();
      this.layoutRadio4 = new RadioButton();
      this.layoutRadio3 = new RadioButton();
      this.layoutRadio2 = new RadioButton();
      this.layoutRadio1 = new RadioButton();
      this.layoutPicture4 = new PictureBox();
      this.layoutPicture3 = new PictureBox();
      this.layoutPicture2 = new PictureBox();
      this.layoutLabel = new Label();
      this.layoutPicture1 = new PictureBox();
      this.eventNamePage = new TabPage();
      this.chosenEventLabel = new Label();
      this.chooseEventButton = new Button();
      this.eventTypeLabel = new Label();
      this.eventNameNoteLabel = new Label();
      this.eventNameTextBox = new System.Windows.Forms.TextBox();
      this.eventNameLabel = new Label();
      this.devicesPage = new TabPage();
      this.devicesLabel = new Label();
      this.finishPage = new TabPage();
      this.summaryLabel = new Label();
      this.toolTip = new ToolTip(this.components);
      this.progressBar = new ProgressBar();
      this.logoPicture = new PictureBox();
      this.sampleTimer = new Timer(this.components);
      this.wizardTabs.SuspendLayout();
      this.welcomePage.SuspendLayout();
      this.setupCheckPage.SuspendLayout();
      ((ISupportInitialize) this.setupCheckPicture).BeginInit();
      this.outputTypesPage.SuspendLayout();
      this.videoLengthPage.SuspendLayout();
      this.videoOptionsPage.SuspendLayout();
      this.videoSubOptionPanel.SuspendLayout();
      this.photoCountPage.SuspendLayout();
      this.photoOptionsPage.SuspendLayout();
      this.photoSubOptionPanel.SuspendLayout();
      this.printingPage.SuspendLayout();
      ((ISupportInitialize) this.printLayoutPicture).BeginInit();
      this.extraOptionsPage.SuspendLayout();
      this.extraSubOptionPanel.SuspendLayout();
      this.confirmOptionPage.SuspendLayout();
      this.screenModePage.SuspendLayout();
      this.backgroundPage.SuspendLayout();
      ((ISupportInitialize) this.backgroundPicture).BeginInit();
      this.buttonsPage.SuspendLayout();
      ((ISupportInitialize) this.buttonsPreviewPicture).BeginInit();
      this.textStylePage.SuspendLayout();
      ((ISupportInitialize) this.textPreviewPicture).BeginInit();
      this.layoutPage.SuspendLayout();
      ((ISupportInitialize) this.layoutPicture4).BeginInit();
      ((ISupportInitialize) this.layoutPicture3).BeginInit();
      ((ISupportInitialize) this.layoutPicture2).BeginInit();
      ((ISupportInitialize) this.layoutPicture1).BeginInit();
      this.eventNamePage.SuspendLayout();
      this.devicesPage.SuspendLayout();
      this.finishPage.SuspendLayout();
      ((ISupportInitialize) this.logoPicture).BeginInit();
      this.SuspendLayout();
      this.videoDeviceLabel.ForeColor = System.Drawing.Color.White;
      this.videoDeviceLabel.Location = new System.Drawing.Point(32, 109);
      this.videoDeviceLabel.Margin = new Padding(2, 0, 2, 0);
      this.videoDeviceLabel.Name = StringTable.Get(-2080723893);
      this.videoDeviceLabel.Size = new Size(452, 28);
      this.videoDeviceLabel.TabIndex = 3;
      this.videoDeviceLabel.Tag = (object) StringTable.Get(-2080644924);
      this.videoDeviceLabel.Text = StringTable.Get(-2080644914);
      this.videoDeviceCombo.BackColor = System.Drawing.Color.White;
      this.videoDeviceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      this.videoDeviceCombo.ForeColor = System.Drawing.Color.Black;
      this.videoDeviceCombo.FormattingEnabled = true;
      this.videoDeviceCombo.Location = new System.Drawing.Point(33, 139);
      this.videoDeviceCombo.Margin = new Padding(2);
      this.videoDeviceCombo.Name = StringTable.Get(-2080725082);
      this.videoDeviceCombo.Size = new Size(450, 21);
      this.videoDeviceCombo.TabIndex = 1;
      this.videoDeviceCombo.SelectedIndexChanged += new EventHandler(this.VideoDeviceCombo_SelectedIndexChanged);
      this.nextButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.nextButton.Cursor = Cursors.Default;
      this.nextButton.FlatStyle = FlatStyle.Flat;
      this.nextButton.ForeColor = System.Drawing.Color.White;
      this.nextButton.Location = new System.Drawing.Point(540, 414);
      this.nextButton.Margin = new Padding(2);
      this.nextButton.Name = StringTable.Get(-2080723476);
      this.nextButton.Size = new Size(94, 34);
      this.nextButton.TabIndex = 2;
      this.nextButton.Tag = (object) StringTable.Get(-2080644956);
      this.nextButton.Text = StringTable.Get(-2080644946);
      this.nextButton.UseVisualStyleBackColor = false;
      this.nextButton.Click += new EventHandler(this.NextButton_Click);
      this.backButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.backButton.Cursor = Cursors.Default;
      this.backButton.FlatStyle = FlatStyle.Flat;
      this.backButton.ForeColor = System.Drawing.Color.White;
      this.backButton.Location = new System.Drawing.Point(430, 414);
      this.backButton.Margin = new Padding(2);
      this.backButton.Name = StringTable.Get(-2080723562);
      this.backButton.Size = new Size(94, 34);
      this.backButton.TabIndex = 3;
      this.backButton.Tag = (object) StringTable.Get(-2080644964);
      this.backButton.Text = StringTable.Get(-2080644986);
      this.backButton.UseVisualStyleBackColor = false;
      this.backButton.Click += new EventHandler(this.BackButton_Click);
      this.cancelButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.cancelButton.Cursor = Cursors.Default;
      this.cancelButton.FlatStyle = FlatStyle.Flat;
      this.cancelButton.ForeColor = System.Drawing.Color.White;
      this.cancelButton.Location = new System.Drawing.Point(78, 414);
      this.cancelButton.Margin = new Padding(2);
      this.cancelButton.Name = StringTable.Get(-2080723730);
      this.cancelButton.Size = new Size(74, 34);
      this.cancelButton.TabIndex = 5;
      this.cancelButton.Tag = (object) StringTable.Get(-2080724325);
      this.cancelButton.Text = StringTable.Get(-2080724866);
      this.cancelButton.UseVisualStyleBackColor = false;
      this.cancelButton.Click += new EventHandler(this.CancelButton_Click);
      this.audioDeviceLabel.ForeColor = System.Drawing.Color.White;
      this.audioDeviceLabel.Location = new System.Drawing.Point(33, 187);
      this.audioDeviceLabel.Margin = new Padding(2, 0, 2, 0);
      this.audioDeviceLabel.Name = StringTable.Get(-2080725706);
      this.audioDeviceLabel.Size = new Size(451, 28);
      this.audioDeviceLabel.TabIndex = 3;
      this.audioDeviceLabel.Tag = (object) StringTable.Get(-2080644236);
      this.audioDeviceLabel.Text = StringTable.Get(-2080644226);
      this.audioDeviceCombo.BackColor = System.Drawing.Color.White;
      this.audioDeviceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      this.audioDeviceCombo.ForeColor = System.Drawing.Color.Black;
      this.audioDeviceCombo.FormattingEnabled = true;
      this.audioDeviceCombo.Location = new System.Drawing.Point(34, 217);
      this.audioDeviceCombo.Margin = new Padding(2);
      this.audioDeviceCombo.Name = StringTable.Get(-2080746352);
      this.audioDeviceCombo.Size = new Size(450, 21);
      this.audioDeviceCombo.TabIndex = 1;
      this.audioDeviceCombo.SelectedIndexChanged += new EventHandler(this.AudioDeviceCombo_SelectedIndexChanged);
      this.screenModeRadio5.AutoSize = true;
      this.screenModeRadio5.ForeColor = System.Drawing.Color.White;
      this.screenModeRadio5.Location = new System.Drawing.Point(75, 226);
      this.screenModeRadio5.Margin = new Padding(2);
      this.screenModeRadio5.Name = StringTable.Get(-2080751600);
      this.screenModeRadio5.Size = new Size(123, 17);
      this.screenModeRadio5.TabIndex = 16;
      this.screenModeRadio5.Tag = (object) StringTable.Get(-2080644264);
      this.screenModeRadio5.Text = StringTable.Get(-2080644286);
      this.screenModeRadio5.UseVisualStyleBackColor = true;
      this.screenModeRadio4.AutoSize = true;
      this.screenModeRadio4.ForeColor = System.Drawing.Color.White;
      this.screenModeRadio4.Location = new System.Drawing.Point(75, 185);
      this.screenModeRadio4.Margin = new Padding(2);
      this.screenModeRadio4.Name = StringTable.Get(-2080751391);
      this.screenModeRadio4.Size = new Size(104, 17);
      this.screenModeRadio4.TabIndex = 15;
      this.screenModeRadio4.Tag = (object) StringTable.Get(-2080644292);
      this.screenModeRadio4.Text = StringTable.Get(-2080644314);
      this.screenModeRadio4.UseVisualStyleBackColor = true;
      this.screenModeRadio0.AutoSize = true;
      this.screenModeRadio0.ForeColor = System.Drawing.Color.White;
      this.screenModeRadio0.Location = new System.Drawing.Point(75, 104);
      this.screenModeRadio0.Margin = new Padding(2);
      this.screenModeRadio0.Name = StringTable.Get(-2080744986);
      this.screenModeRadio0.Size = new Size(343, 17);
      this.screenModeRadio0.TabIndex = 14;
      this.screenModeRadio0.Tag = (object) StringTable.Get(-2080644324);
      this.screenModeRadio0.Text = StringTable.Get(-2080644346);
      this.screenModeRadio0.UseVisualStyleBackColor = true;
      this.screenModeRadio1.AutoSize = true;
      this.screenModeRadio1.ForeColor = System.Drawing.Color.White;
      this.screenModeRadio1.Location = new System.Drawing.Point(75, 142);
      this.screenModeRadio1.Margin = new Padding(2);
      this.screenModeRadio1.Name = StringTable.Get(-2080747018);
      this.screenModeRadio1.Size = new Size(329, 17);
      this.screenModeRadio1.TabIndex = 13;
      this.screenModeRadio1.Tag = (object) StringTable.Get(-2080644147);
      this.screenModeRadio1.Text = StringTable.Get(-2080644169);
      this.screenModeRadio1.UseVisualStyleBackColor = true;
      this.screenModeLabel.ForeColor = System.Drawing.Color.White;
      this.screenModeLabel.Location = new System.Drawing.Point(33, 33);
      this.screenModeLabel.Margin = new Padding(2, 0, 2, 0);
      this.screenModeLabel.Name = StringTable.Get(-2080666575);
      this.screenModeLabel.Size = new Size(580, 56);
      this.screenModeLabel.TabIndex = 3;
      this.screenModeLabel.Tag = (object) StringTable.Get(-2080644482);
      this.screenModeLabel.Text = StringTable.Get(-2080644504);
      this.finishButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.finishButton.Cursor = Cursors.Default;
      this.finishButton.FlatStyle = FlatStyle.Flat;
      this.finishButton.ForeColor = System.Drawing.Color.White;
      this.finishButton.Location = new System.Drawing.Point(518, 312);
      this.finishButton.Margin = new Padding(2);
      this.finishButton.Name = StringTable.Get(-2080657042);
      this.finishButton.Size = new Size(112, 36);
      this.finishButton.TabIndex = 38;
      this.finishButton.Tag = (object) StringTable.Get(-2080644598);
      this.finishButton.Text = StringTable.Get(-2080644364);
      this.finishButton.UseVisualStyleBackColor = false;
      this.finishButton.Click += new EventHandler(this.FinishButton_Click);
      this.helpButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.helpButton.Cursor = Cursors.Default;
      this.helpButton.FlatStyle = FlatStyle.Flat;
      this.helpButton.ForeColor = System.Drawing.Color.White;
      this.helpButton.Location = new System.Drawing.Point(158, 414);
      this.helpButton.Margin = new Padding(2);
      this.helpButton.Name = StringTable.Get(-2080740306);
      this.helpButton.Size = new Size(67, 34);
      this.helpButton.TabIndex = 39;
      this.helpButton.Tag = (object) StringTable.Get(-2080725219);
      this.helpButton.Text = StringTable.Get(-2080725242);
      this.helpButton.UseVisualStyleBackColor = false;
      this.helpButton.Click += new EventHandler(this.HelpButton_Click);
      this.wizardTabs.Controls.Add((Control) this.welcomePage);
      this.wizardTabs.Controls.Add((Control) this.setupCheckPage);
      this.wizardTabs.Controls.Add((Control) this.outputTypesPage);
      this.wizardTabs.Controls.Add((Control) this.videoLengthPage);
      this.wizardTabs.Controls.Add((Control) this.videoOptionsPage);
      this.wizardTabs.Controls.Add((Control) this.photoCountPage);
      this.wizardTabs.Controls.Add((Control) this.photoOptionsPage);
      this.wizardTabs.Controls.Add((Control) this.printingPage);
      this.wizardTabs.Controls.Add((Control) this.extraOptionsPage);
      this.wizardTabs.Controls.Add((Control) this.confirmOptionPage);
      this.wizardTabs.Controls.Add((Control) this.screenModePage);
      this.wizardTabs.Controls.Add((Control) this.backgroundPage);
      this.wizardTabs.Controls.Add((Control) this.buttonsPage);
      this.wizardTabs.Controls.Add((Control) this.textStylePage);
      this.wizardTabs.Controls.Add((Control) this.layoutPage);
      this.wizardTabs.Controls.Add((Control) this.eventNamePage);
      this.wizardTabs.Controls.Add((Control) this.devicesPage);
      this.wizardTabs.Controls.Add((Control) this.finishPage);
      this.wizardTabs.Dock = DockStyle.Top;
      this.wizardTabs.Location = new System.Drawing.Point(0, 0);
      this.wizardTabs.Margin = new Padding(2);
      this.wizardTabs.Name = StringTable.Get(-2080750654);
      this.wizardTabs.SelectedIndex = 0;
      this.wizardTabs.Size = new Size(661, 392);
      this.wizardTabs.TabIndex = 129;
      this.welcomePage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.welcomePage.Controls.Add((Control) this.welcomeLabel);
      this.welcomePage.Location = new System.Drawing.Point(4, 22);
      this.welcomePage.Name = StringTable.Get(-2080665410);
      this.welcomePage.Size = new Size(653, 366);
      this.welcomePage.TabIndex = 10;
      this.welcomePage.Text = StringTable.Get(-2080644378);
      this.welcomeLabel.ForeColor = System.Drawing.Color.White;
      this.welcomeLabel.Location = new System.Drawing.Point(9, 14);
      this.welcomeLabel.Margin = new Padding(2, 0, 2, 0);
      this.welcomeLabel.Name = StringTable.Get(-2080660584);
      this.welcomeLabel.Size = new Size(638, 336);
      this.welcomeLabel.TabIndex = 91;
      this.welcomeLabel.Tag = (object) StringTable.Get(-2080644397);
      this.setupCheckPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.setupCheckPage.Controls.Add((Control) this.skipLink);
      this.setupCheckPage.Controls.Add((Control) this.setupCheckPicture);
      this.setupCheckPage.Controls.Add((Control) this.setupCheckLabel);
      this.setupCheckPage.Location = new System.Drawing.Point(4, 22);
      this.setupCheckPage.Name = StringTable.Get(-2080665465);
      this.setupCheckPage.Size = new Size(653, 366);
      this.setupCheckPage.TabIndex = 21;
      this.setupCheckPage.Text = StringTable.Get(-2080644387);
      this.skipLink.ActiveLinkColor = System.Drawing.Color.FromArgb(224, 224, 224);
      this.skipLink.AutoSize = true;
      this.skipLink.LinkColor = System.Drawing.Color.DimGray;
      this.skipLink.Location = new System.Drawing.Point(534, 325);
      this.skipLink.Name = StringTable.Get(-2080723871);
      this.skipLink.Size = new Size(93, 13);
      this.skipLink.TabIndex = 96;
      this.skipLink.TabStop = true;
      this.skipLink.Tag = (object) StringTable.Get(-2080644406);
      this.skipLink.Text = StringTable.Get(-2080644428);
      this.skipLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.SkipLink_LinkClicked);
      this.setupCheckPicture.Location = new System.Drawing.Point(15, 14);
      this.setupCheckPicture.Name = StringTable.Get(-2080644463);
      this.setupCheckPicture.Size = new Size(220, 248);
      this.setupCheckPicture.SizeMode = PictureBoxSizeMode.Zoom;
      this.setupCheckPicture.TabIndex = 94;
      this.setupCheckPicture.TabStop = false;
      this.setupCheckLabel.ForeColor = System.Drawing.Color.White;
      this.setupCheckLabel.Location = new System.Drawing.Point(250, 14);
      this.setupCheckLabel.Margin = new Padding(2, 0, 2, 0);
      this.setupCheckLabel.Name = StringTable.Get(-2080739521);
      this.setupCheckLabel.Size = new Size(385, 311);
      this.setupCheckLabel.TabIndex = 92;
      this.setupCheckLabel.Tag = (object) StringTable.Get(-2080644477);
      this.outputTypesPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.outputTypesPage.Controls.Add((Control) this.extraOutputCheck);
      this.outputTypesPage.Controls.Add((Control) this.photoCheck);
      this.outputTypesPage.Controls.Add((Control) this.videoCheck);
      this.outputTypesPage.Controls.Add((Control) this.outputTypesLabel);
      this.outputTypesPage.Location = new System.Drawing.Point(4, 22);
      this.outputTypesPage.Name = StringTable.Get(-2080664761);
      this.outputTypesPage.Size = new Size(653, 366);
      this.outputTypesPage.TabIndex = 11;
      this.outputTypesPage.Text = StringTable.Get(-2080644467);
      this.extraOutputCheck.AutoSize = true;
      this.extraOutputCheck.ForeColor = System.Drawing.Color.White;
      this.extraOutputCheck.Location = new System.Drawing.Point(170, 217);
      this.extraOutputCheck.Margin = new Padding(2);
      this.extraOutputCheck.Name = StringTable.Get(-2080658000);
      this.extraOutputCheck.Size = new Size(160, 17);
      this.extraOutputCheck.TabIndex = 118;
      this.extraOutputCheck.Tag = (object) StringTable.Get(-2080637576);
      this.extraOutputCheck.Text = StringTable.Get(-2080637598);
      this.extraOutputCheck.UseVisualStyleBackColor = true;
      this.extraOutputCheck.CheckedChanged += new EventHandler(this.ExtraOutputCheck_CheckedChanged);
      this.photoCheck.AutoSize = true;
      this.photoCheck.ForeColor = System.Drawing.Color.White;
      this.photoCheck.Location = new System.Drawing.Point(170, 170);
      this.photoCheck.Margin = new Padding(2);
      this.photoCheck.Name = StringTable.Get(-2080666243);
      this.photoCheck.Size = new Size(126, 17);
      this.photoCheck.TabIndex = 117;
      this.photoCheck.Tag = (object) StringTable.Get(-2080637627);
      this.photoCheck.Text = StringTable.Get(-2080637617);
      this.photoCheck.UseVisualStyleBackColor = true;
      this.videoCheck.AutoSize = true;
      this.videoCheck.ForeColor = System.Drawing.Color.White;
      this.videoCheck.Location = new System.Drawing.Point(170, 127);
      this.videoCheck.Margin = new Padding(2);
      this.videoCheck.Name = StringTable.Get(-2080666318);
      this.videoCheck.Size = new Size(177, 17);
      this.videoCheck.TabIndex = 116;
      this.videoCheck.Tag = (object) StringTable.Get(-2080637653);
      this.videoCheck.Text = StringTable.Get(-2080637675);
      this.videoCheck.UseVisualStyleBackColor = true;
      this.outputTypesLabel.ForeColor = System.Drawing.Color.White;
      this.outputTypesLabel.Location = new System.Drawing.Point(24, 22);
      this.outputTypesLabel.Margin = new Padding(2, 0, 2, 0);
      this.outputTypesLabel.Name = StringTable.Get(-2080724314);
      this.outputTypesLabel.Size = new Size(589, 77);
      this.outputTypesLabel.TabIndex = 92;
      this.outputTypesLabel.Tag = (object) StringTable.Get(-2080637445);
      this.outputTypesLabel.Text = StringTable.Get(-2080637467);
      this.videoLengthPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.videoLengthPage.Controls.Add((Control) this.secondsLabel);
      this.videoLengthPage.Controls.Add((Control) this.videoLengthTextBox);
      this.videoLengthPage.Controls.Add((Control) this.videoLengthLabel);
      this.videoLengthPage.Location = new System.Drawing.Point(4, 22);
      this.videoLengthPage.Name = StringTable.Get(-2080664991);
      this.videoLengthPage.Size = new Size(653, 366);
      this.videoLengthPage.TabIndex = 12;
      this.videoLengthPage.Text = StringTable.Get(-2080637855);
      this.secondsLabel.AutoSize = true;
      this.secondsLabel.ForeColor = System.Drawing.Color.White;
      this.secondsLabel.Location = new System.Drawing.Point(558, 72);
      this.secondsLabel.Margin = new Padding(2, 0, 2, 0);
      this.secondsLabel.Name = StringTable.Get(-2080743794);
      this.secondsLabel.Size = new Size(47, 13);
      this.secondsLabel.TabIndex = 116;
      this.secondsLabel.Tag = (object) StringTable.Get(-2080637872);
      this.secondsLabel.Text = StringTable.Get(-2080738000);
      this.videoLengthTextBox.BackColor = System.Drawing.Color.White;
      this.videoLengthTextBox.ForeColor = System.Drawing.Color.Black;
      this.videoLengthTextBox.Location = new System.Drawing.Point(499, 69);
      this.videoLengthTextBox.Margin = new Padding(2);
      this.videoLengthTextBox.MaxLength = 4;
      this.videoLengthTextBox.Name = StringTable.Get(-2080725689);
      this.videoLengthTextBox.Size = new Size(54, 20);
      this.videoLengthTextBox.TabIndex = 115;
      this.videoLengthTextBox.Leave += new EventHandler(this.VideoLengthTextBox_Leave);
      this.videoLengthLabel.ForeColor = System.Drawing.Color.White;
      this.videoLengthLabel.Location = new System.Drawing.Point(33, 39);
      this.videoLengthLabel.Margin = new Padding(2, 0, 2, 0);
      this.videoLengthLabel.Name = StringTable.Get(-2080660900);
      this.videoLengthLabel.Size = new Size(449, 285);
      this.videoLengthLabel.TabIndex = 93;
      this.videoLengthLabel.Tag = (object) StringTable.Get(-2080637862);
      this.videoOptionsPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.videoOptionsPage.Controls.Add((Control) this.videoSubOptionPanel);
      this.videoOptionsPage.Controls.Add((Control) this.videoSubOptionLabel);
      this.videoOptionsPage.Controls.Add((Control) this.videoOptionNoRadio);
      this.videoOptionsPage.Controls.Add((Control) this.videoOptionYesRadio);
      this.videoOptionsPage.Controls.Add((Control) this.videoOptionLabel);
      this.videoOptionsPage.Location = new System.Drawing.Point(4, 22);
      this.videoOptionsPage.Name = StringTable.Get(-2080637884);
      this.videoOptionsPage.Size = new Size(653, 366);
      this.videoOptionsPage.TabIndex = 14;
      this.videoOptionsPage.Text = StringTable.Get(-2080637875);
      this.videoSubOptionPanel.Controls.Add((Control) this.videoSubNoRadio);
      this.videoSubOptionPanel.Controls.Add((Control) this.videoSubYesRadio);
      this.videoSubOptionPanel.Location = new System.Drawing.Point(262, 204);
      this.videoSubOptionPanel.Name = StringTable.Get(-2080745648);
      this.videoSubOptionPanel.Size = new Size(185, 57);
      this.videoSubOptionPanel.TabIndex = 100;
      this.videoSubOptionPanel.Visible = false;
      this.videoSubNoRadio.AutoSize = true;
      this.videoSubNoRadio.ForeColor = System.Drawing.Color.White;
      this.videoSubNoRadio.Location = new System.Drawing.Point(112, 21);
      this.videoSubNoRadio.Margin = new Padding(2);
      this.videoSubNoRadio.Name = StringTable.Get(-2080744022);
      this.videoSubNoRadio.Size = new Size(39, 17);
      this.videoSubNoRadio.TabIndex = 99;
      this.videoSubNoRadio.Tag = (object) StringTable.Get(-2080738728);
      this.videoSubNoRadio.Text = StringTable.Get(-2080739395);
      this.videoSubNoRadio.UseVisualStyleBackColor = true;
      this.videoSubYesRadio.AutoSize = true;
      this.videoSubYesRadio.ForeColor = System.Drawing.Color.White;
      this.videoSubYesRadio.Location = new System.Drawing.Point(31, 21);
      this.videoSubYesRadio.Margin = new Padding(2);
      this.videoSubYesRadio.Name = StringTable.Get(-2080743990);
      this.videoSubYesRadio.Size = new Size(43, 17);
      this.videoSubYesRadio.TabIndex = 98;
      this.videoSubYesRadio.Tag = (object) StringTable.Get(-2080667912);
      this.videoSubYesRadio.Text = StringTable.Get(-2080667934);
      this.videoSubYesRadio.UseVisualStyleBackColor = true;
      this.videoSubYesRadio.CheckedChanged += new EventHandler(this.VideoSubYesRadio_CheckedChanged);
      this.videoSubOptionLabel.ForeColor = System.Drawing.Color.White;
      this.videoSubOptionLabel.Location = new System.Drawing.Point(23, 157);
      this.videoSubOptionLabel.Margin = new Padding(2, 0, 2, 0);
      this.videoSubOptionLabel.Name = StringTable.Get(-2080745791);
      this.videoSubOptionLabel.Size = new Size(607, 44);
      this.videoSubOptionLabel.TabIndex = 97;
      this.videoSubOptionLabel.Tag = (object) StringTable.Get(-2080637895);
      this.videoSubOptionLabel.Text = StringTable.Get(-2080637917);
      this.videoSubOptionLabel.Visible = false;
      this.videoOptionNoRadio.AutoSize = true;
      this.videoOptionNoRadio.ForeColor = System.Drawing.Color.White;
      this.videoOptionNoRadio.Location = new System.Drawing.Point(373, 85);
      this.videoOptionNoRadio.Margin = new Padding(2);
      this.videoOptionNoRadio.Name = StringTable.Get(-2080747270);
      this.videoOptionNoRadio.Size = new Size(39, 17);
      this.videoOptionNoRadio.TabIndex = 96;
      this.videoOptionNoRadio.Tag = (object) StringTable.Get(-2080738728);
      this.videoOptionNoRadio.Text = StringTable.Get(-2080739395);
      this.videoOptionNoRadio.UseVisualStyleBackColor = true;
      this.videoOptionNoRadio.Click += new EventHandler(this.VideoOptionNoRadio_Click);
      this.videoOptionYesRadio.AutoSize = true;
      this.videoOptionYesRadio.ForeColor = System.Drawing.Color.White;
      this.videoOptionYesRadio.Location = new System.Drawing.Point(292, 85);
      this.videoOptionYesRadio.Margin = new Padding(2);
      this.videoOptionYesRadio.Name = StringTable.Get(-2080747305);
      this.videoOptionYesRadio.Size = new Size(43, 17);
      this.videoOptionYesRadio.TabIndex = 95;
      this.videoOptionYesRadio.Tag = (object) StringTable.Get(-2080667912);
      this.videoOptionYesRadio.Text = StringTable.Get(-2080667934);
      this.videoOptionYesRadio.UseVisualStyleBackColor = true;
      this.videoOptionYesRadio.Click += new EventHandler(this.VideoOptionYesRadio_Click);
      this.videoOptionLabel.ForeColor = System.Drawing.Color.White;
      this.videoOptionLabel.Location = new System.Drawing.Point(23, 25);
      this.videoOptionLabel.Margin = new Padding(2, 0, 2, 0);
      this.videoOptionLabel.Name = StringTable.Get(-2080725194);
      this.videoOptionLabel.Size = new Size(594, 49);
      this.videoOptionLabel.TabIndex = 94;
      this.videoOptionLabel.Tag = (object) StringTable.Get(-2080637756);
      this.videoOptionLabel.Text = StringTable.Get(-2080637746);
      this.photoCountPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.photoCountPage.Controls.Add((Control) this.photosLabel);
      this.photoCountPage.Controls.Add((Control) this.photoCountTextBox);
      this.photoCountPage.Controls.Add((Control) this.photoCountLabel);
      this.photoCountPage.Location = new System.Drawing.Point(4, 22);
      this.photoCountPage.Name = StringTable.Get(-2080637075);
      this.photoCountPage.Size = new Size(653, 366);
      this.photoCountPage.TabIndex = 13;
      this.photoCountPage.Text = StringTable.Get(-2080637098);
      this.photosLabel.AutoSize = true;
      this.photosLabel.ForeColor = System.Drawing.Color.White;
      this.photosLabel.Location = new System.Drawing.Point(526, 124);
      this.photosLabel.Margin = new Padding(2, 0, 2, 0);
      this.photosLabel.Name = StringTable.Get(-2080725151);
      this.photosLabel.Size = new Size(39, 13);
      this.photosLabel.TabIndex = 120;
      this.photosLabel.Tag = (object) StringTable.Get(-2080637116);
      this.photosLabel.Text = StringTable.Get(-2080637106);
      this.photoCountTextBox.BackColor = System.Drawing.Color.White;
      this.photoCountTextBox.ForeColor = System.Drawing.Color.Black;
      this.photoCountTextBox.Location = new System.Drawing.Point(480, 121);
      this.photoCountTextBox.Margin = new Padding(2);
      this.photoCountTextBox.MaxLength = 2;
      this.photoCountTextBox.Name = StringTable.Get(-2080725532);
      this.photoCountTextBox.Size = new Size(43, 20);
      this.photoCountTextBox.TabIndex = 119;
      this.photoCountTextBox.Leave += new EventHandler(this.PhotoCountTextBox_Leave);
      this.photoCountLabel.ForeColor = System.Drawing.Color.White;
      this.photoCountLabel.Location = new System.Drawing.Point(33, 39);
      this.photoCountLabel.Margin = new Padding(2, 0, 2, 0);
      this.photoCountLabel.Name = StringTable.Get(-2080725851);
      this.photoCountLabel.Size = new Size(443, 258);
      this.photoCountLabel.TabIndex = 118;
      this.photoCountLabel.Tag = (object) StringTable.Get(-2080637125);
      this.photoOptionsPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.photoOptionsPage.Controls.Add((Control) this.photoSubOptionPanel);
      this.photoOptionsPage.Controls.Add((Control) this.photoSubOptionLabel);
      this.photoOptionsPage.Controls.Add((Control) this.photoOptionNoRadio);
      this.photoOptionsPage.Controls.Add((Control) this.photoOptionYesRadio);
      this.photoOptionsPage.Controls.Add((Control) this.photoOptionLabel);
      this.photoOptionsPage.Location = new System.Drawing.Point(4, 22);
      this.photoOptionsPage.Name = StringTable.Get(-2080637147);
      this.photoOptionsPage.Size = new Size(653, 366);
      this.photoOptionsPage.TabIndex = 15;
      this.photoOptionsPage.Text = StringTable.Get(-2080637138);
      this.photoSubOptionPanel.Controls.Add((Control) this.photoSubNoRadio);
      this.photoSubOptionPanel.Controls.Add((Control) this.photoSubYesRadio);
      this.photoSubOptionPanel.Location = new System.Drawing.Point(272, 219);
      this.photoSubOptionPanel.Name = StringTable.Get(-2080747507);
      this.photoSubOptionPanel.Size = new Size(185, 57);
      this.photoSubOptionPanel.TabIndex = 105;
      this.photoSubOptionPanel.Visible = false;
      this.photoSubNoRadio.AutoSize = true;
      this.photoSubNoRadio.ForeColor = System.Drawing.Color.White;
      this.photoSubNoRadio.Location = new System.Drawing.Point(112, 21);
      this.photoSubNoRadio.Margin = new Padding(2);
      this.photoSubNoRadio.Name = StringTable.Get(-2080661498);
      this.photoSubNoRadio.Size = new Size(39, 17);
      this.photoSubNoRadio.TabIndex = 99;
      this.photoSubNoRadio.Tag = (object) StringTable.Get(-2080738728);
      this.photoSubNoRadio.Text = StringTable.Get(-2080739395);
      this.photoSubNoRadio.UseVisualStyleBackColor = true;
      this.photoSubYesRadio.AutoSize = true;
      this.photoSubYesRadio.ForeColor = System.Drawing.Color.White;
      this.photoSubYesRadio.Location = new System.Drawing.Point(31, 21);
      this.photoSubYesRadio.Margin = new Padding(2);
      this.photoSubYesRadio.Name = StringTable.Get(-2080661431);
      this.photoSubYesRadio.Size = new Size(43, 17);
      this.photoSubYesRadio.TabIndex = 98;
      this.photoSubYesRadio.Tag = (object) StringTable.Get(-2080667912);
      this.photoSubYesRadio.Text = StringTable.Get(-2080667934);
      this.photoSubYesRadio.UseVisualStyleBackColor = true;
      this.photoSubYesRadio.CheckedChanged += new EventHandler(this.PhotoSubYesRadio_CheckedChanged);
      this.photoSubOptionLabel.ForeColor = System.Drawing.Color.White;
      this.photoSubOptionLabel.Location = new System.Drawing.Point(33, 163);
      this.photoSubOptionLabel.Margin = new Padding(2, 0, 2, 0);
      this.photoSubOptionLabel.Name = StringTable.Get(-2080660263);
      this.photoSubOptionLabel.Size = new Size(579, 53);
      this.photoSubOptionLabel.TabIndex = 104;
      this.photoSubOptionLabel.Tag = (object) StringTable.Get(-2080637158);
      this.photoSubOptionLabel.Text = StringTable.Get(-2080637180);
      this.photoSubOptionLabel.Visible = false;
      this.photoOptionNoRadio.AutoSize = true;
      this.photoOptionNoRadio.ForeColor = System.Drawing.Color.White;
      this.photoOptionNoRadio.Location = new System.Drawing.Point(383, 93);
      this.photoOptionNoRadio.Margin = new Padding(2);
      this.photoOptionNoRadio.Name = StringTable.Get(-2080746047);
      this.photoOptionNoRadio.Size = new Size(39, 17);
      this.photoOptionNoRadio.TabIndex = 103;
      this.photoOptionNoRadio.Tag = (object) StringTable.Get(-2080738728);
      this.photoOptionNoRadio.Text = StringTable.Get(-2080739395);
      this.photoOptionNoRadio.UseVisualStyleBackColor = true;
      this.photoOptionNoRadio.Click += new EventHandler(this.PhotoOptionNoRadio_Click);
      this.photoOptionYesRadio.AutoSize = true;
      this.photoOptionYesRadio.ForeColor = System.Drawing.Color.White;
      this.photoOptionYesRadio.Location = new System.Drawing.Point(302, 93);
      this.photoOptionYesRadio.Margin = new Padding(2);
      this.photoOptionYesRadio.Name = StringTable.Get(-2080745172);
      this.photoOptionYesRadio.Size = new Size(43, 17);
      this.photoOptionYesRadio.TabIndex = 102;
      this.photoOptionYesRadio.Tag = (object) StringTable.Get(-2080667912);
      this.photoOptionYesRadio.Text = StringTable.Get(-2080667934);
      this.photoOptionYesRadio.UseVisualStyleBackColor = true;
      this.photoOptionYesRadio.Click += new EventHandler(this.PhotoOptionYesRadio_Click);
      this.photoOptionLabel.ForeColor = System.Drawing.Color.White;
      this.photoOptionLabel.Location = new System.Drawing.Point(33, 41);
      this.photoOptionLabel.Margin = new Padding(2, 0, 2, 0);
      this.photoOptionLabel.Name = StringTable.Get(-2080747065);
      this.photoOptionLabel.Size = new Size(597, 50);
      this.photoOptionLabel.TabIndex = 101;
      this.photoOptionLabel.Tag = (object) StringTable.Get(-2080637021);
      this.photoOptionLabel.Text = StringTable.Get(-2080637011);
      this.printingPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.printingPage.Controls.Add((Control) this.printerCombo);
      this.printingPage.Controls.Add((Control) this.printerLabel);
      this.printingPage.Controls.Add((Control) this.printLayoutPicture);
      this.printingPage.Controls.Add((Control) this.printLayoutButton);
      this.printingPage.Controls.Add((Control) this.copiesTextBox);
      this.printingPage.Controls.Add((Control) this.copiesLabel);
      this.printingPage.Controls.Add((Control) this.printYesRadio);
      this.printingPage.Controls.Add((Control) this.printNoRadio);
      this.printingPage.Controls.Add((Control) this.printingLabel);
      this.printingPage.Location = new System.Drawing.Point(4, 22);
      this.printingPage.Name = StringTable.Get(-2080637355);
      this.printingPage.Size = new Size(653, 366);
      this.printingPage.TabIndex = 9;
      this.printingPage.Text = StringTable.Get(-2080637346);
      this.printerCombo.BackColor = System.Drawing.Color.White;
      this.printerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      this.printerCombo.ForeColor = System.Drawing.Color.Black;
      this.printerCombo.FormattingEnabled = true;
      this.printerCombo.Location = new System.Drawing.Point(11, 105);
      this.printerCombo.Margin = new Padding(2);
      this.printerCombo.Name = StringTable.Get(-2080725799);
      this.printerCombo.Size = new Size(312, 21);
      this.printerCombo.TabIndex = 115;
      this.printerCombo.Visible = false;
      this.printerCombo.SelectedIndexChanged += new EventHandler(this.PrinterCombo_SelectedIndexChanged);
      this.printerLabel.ForeColor = System.Drawing.Color.White;
      this.printerLabel.Location = new System.Drawing.Point(7, 79);
      this.printerLabel.Margin = new Padding(2, 0, 2, 0);
      this.printerLabel.Name = StringTable.Get(-2080762196);
      this.printerLabel.Size = new Size(315, 24);
      this.printerLabel.TabIndex = 114;
      this.printerLabel.Tag = (object) StringTable.Get(-2080637367);
      this.printerLabel.Text = StringTable.Get(-2080637389);
      this.printerLabel.Visible = false;
      this.printLayoutPicture.Location = new System.Drawing.Point(382, 13);
      this.printLayoutPicture.Name = StringTable.Get(-2080637398);
      this.printLayoutPicture.Size = new Size(255, 330);
      this.printLayoutPicture.SizeMode = PictureBoxSizeMode.Zoom;
      this.printLayoutPicture.TabIndex = 113;
      this.printLayoutPicture.TabStop = false;
      this.printLayoutButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.printLayoutButton.Cursor = Cursors.Default;
      this.printLayoutButton.FlatStyle = FlatStyle.Flat;
      this.printLayoutButton.ForeColor = System.Drawing.Color.White;
      this.printLayoutButton.Location = new System.Drawing.Point(36, 156);
      this.printLayoutButton.Margin = new Padding(2);
      this.printLayoutButton.Name = StringTable.Get(-2080740584);
      this.printLayoutButton.Size = new Size(254, 35);
      this.printLayoutButton.TabIndex = 112;
      this.printLayoutButton.Tag = (object) StringTable.Get(-2080637412);
      this.printLayoutButton.Text = StringTable.Get(-2080637434);
      this.printLayoutButton.UseVisualStyleBackColor = false;
      this.printLayoutButton.Visible = false;
      this.printLayoutButton.Click += new EventHandler(this.PrintLayoutButton_Click);
      this.copiesTextBox.BackColor = System.Drawing.Color.White;
      this.copiesTextBox.ForeColor = System.Drawing.Color.Black;
      this.copiesTextBox.Location = new System.Drawing.Point(283, 226);
      this.copiesTextBox.Margin = new Padding(2);
      this.copiesTextBox.MaxLength = 2;
      this.copiesTextBox.Name = StringTable.Get(-2080724280);
      this.copiesTextBox.Size = new Size(40, 20);
      this.copiesTextBox.TabIndex = 89;
      this.copiesTextBox.Text = StringTable.Get(-2080719734);
      this.copiesTextBox.Visible = false;
      this.copiesTextBox.Leave += new EventHandler(this.CopiesTextBox_Leave);
      this.copiesLabel.ForeColor = System.Drawing.Color.White;
      this.copiesLabel.Location = new System.Drawing.Point(8, 214);
      this.copiesLabel.Margin = new Padding(2, 0, 2, 0);
      this.copiesLabel.Name = StringTable.Get(-2080659860);
      this.copiesLabel.Size = new Size(244, 105);
      this.copiesLabel.TabIndex = 17;
      this.copiesLabel.Tag = (object) StringTable.Get(-2080637208);
      this.copiesLabel.Visible = false;
      this.printYesRadio.AutoSize = true;
      this.printYesRadio.ForeColor = System.Drawing.Color.White;
      this.printYesRadio.Location = new System.Drawing.Point(110, 45);
      this.printYesRadio.Margin = new Padding(2);
      this.printYesRadio.Name = StringTable.Get(-2080724370);
      this.printYesRadio.Size = new Size(43, 17);
      this.printYesRadio.TabIndex = 16;
      this.printYesRadio.Tag = (object) StringTable.Get(-2080667912);
      this.printYesRadio.Text = StringTable.Get(-2080667934);
      this.printYesRadio.UseVisualStyleBackColor = true;
      this.printYesRadio.CheckedChanged += new EventHandler(this.PrintYesRadio_CheckedChanged);
      this.printNoRadio.AutoSize = true;
      this.printNoRadio.ForeColor = System.Drawing.Color.White;
      this.printNoRadio.Location = new System.Drawing.Point(189, 45);
      this.printNoRadio.Margin = new Padding(2);
      this.printNoRadio.Name = StringTable.Get(-2080724083);
      this.printNoRadio.Size = new Size(39, 17);
      this.printNoRadio.TabIndex = 15;
      this.printNoRadio.Tag = (object) StringTable.Get(-2080738728);
      this.printNoRadio.Text = StringTable.Get(-2080739395);
      this.printNoRadio.UseVisualStyleBackColor = true;
      this.printNoRadio.CheckedChanged += new EventHandler(this.PrintNoRadio_CheckedChanged);
      this.printingLabel.ForeColor = System.Drawing.Color.White;
      this.printingLabel.Location = new System.Drawing.Point(7, 14);
      this.printingLabel.Margin = new Padding(2, 0, 2, 0);
      this.printingLabel.Name = StringTable.Get(-2080725513);
      this.printingLabel.Size = new Size(337, 29);
      this.printingLabel.TabIndex = 4;
      this.printingLabel.Tag = (object) StringTable.Get(-2080637230);
      this.printingLabel.Text = StringTable.Get(-2080637220);
      this.extraOptionsPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.extraOptionsPage.Controls.Add((Control) this.extraSubOptionPanel);
      this.extraOptionsPage.Controls.Add((Control) this.extraSubOptionLabel);
      this.extraOptionsPage.Controls.Add((Control) this.extraOptionNoRadio);
      this.extraOptionsPage.Controls.Add((Control) this.extraOptionYesRadio);
      this.extraOptionsPage.Controls.Add((Control) this.extraOptionLabel);
      this.extraOptionsPage.Location = new System.Drawing.Point(4, 22);
      this.extraOptionsPage.Name = StringTable.Get(-2080637273);
      this.extraOptionsPage.Size = new Size(653, 366);
      this.extraOptionsPage.TabIndex = 16;
      this.extraOptionsPage.Text = StringTable.Get(-2080637296);
      this.extraSubOptionPanel.Controls.Add((Control) this.extraSubNoRadio);
      this.extraSubOptionPanel.Controls.Add((Control) this.extraSubYesRadio);
      this.extraSubOptionPanel.Location = new System.Drawing.Point(272, 233);
      this.extraSubOptionPanel.Name = StringTable.Get(-2080637284);
      this.extraSubOptionPanel.Size = new Size(185, 57);
      this.extraSubOptionPanel.TabIndex = 110;
      this.extraSubNoRadio.AutoSize = true;
      this.extraSubNoRadio.Checked = true;
      this.extraSubNoRadio.ForeColor = System.Drawing.Color.White;
      this.extraSubNoRadio.Location = new System.Drawing.Point(112, 21);
      this.extraSubNoRadio.Margin = new Padding(2);
      this.extraSubNoRadio.Name = StringTable.Get(-2080745827);
      this.extraSubNoRadio.Size = new Size(39, 17);
      this.extraSubNoRadio.TabIndex = 99;
      this.extraSubNoRadio.TabStop = true;
      this.extraSubNoRadio.Tag = (object) StringTable.Get(-2080738728);
      this.extraSubNoRadio.Text = StringTable.Get(-2080739395);
      this.extraSubNoRadio.UseVisualStyleBackColor = true;
      this.extraSubYesRadio.AutoSize = true;
      this.extraSubYesRadio.ForeColor = System.Drawing.Color.White;
      this.extraSubYesRadio.Location = new System.Drawing.Point(31, 21);
      this.extraSubYesRadio.Margin = new Padding(2);
      this.extraSubYesRadio.Name = StringTable.Get(-2080656359);
      this.extraSubYesRadio.Size = new Size(43, 17);
      this.extraSubYesRadio.TabIndex = 98;
      this.extraSubYesRadio.Tag = (object) StringTable.Get(-2080667912);
      this.extraSubYesRadio.Text = StringTable.Get(-2080667934);
      this.extraSubYesRadio.UseVisualStyleBackColor = true;
      this.extraSubYesRadio.CheckedChanged += new EventHandler(this.ExtraSubYesRadio_CheckedChanged);
      this.extraSubOptionLabel.ForeColor = System.Drawing.Color.White;
      this.extraSubOptionLabel.Location = new System.Drawing.Point(33, 159);
      this.extraSubOptionLabel.Margin = new Padding(2, 0, 2, 0);
      this.extraSubOptionLabel.Name = StringTable.Get(-2080658209);
      this.extraSubOptionLabel.Size = new Size(597, 71);
      this.extraSubOptionLabel.TabIndex = 109;
      this.extraSubOptionLabel.Tag = (object) StringTable.Get(-2080637303);
      this.extraSubOptionLabel.Text = StringTable.Get(-2080638605);
      this.extraOptionNoRadio.AutoSize = true;
      this.extraOptionNoRadio.Checked = true;
      this.extraOptionNoRadio.ForeColor = System.Drawing.Color.White;
      this.extraOptionNoRadio.Location = new System.Drawing.Point(383, 102);
      this.extraOptionNoRadio.Margin = new Padding(2);
      this.extraOptionNoRadio.Name = StringTable.Get(-2080655990);
      this.extraOptionNoRadio.Size = new Size(39, 17);
      this.extraOptionNoRadio.TabIndex = 108;
      this.extraOptionNoRadio.TabStop = true;
      this.extraOptionNoRadio.Tag = (object) StringTable.Get(-2080738728);
      this.extraOptionNoRadio.Text = StringTable.Get(-2080739395);
      this.extraOptionNoRadio.UseVisualStyleBackColor = true;
      this.extraOptionYesRadio.AutoSize = true;
      this.extraOptionYesRadio.ForeColor = System.Drawing.Color.White;
      this.extraOptionYesRadio.Location = new System.Drawing.Point(302, 102);
      this.extraOptionYesRadio.Margin = new Padding(2);
      this.extraOptionYesRadio.Name = StringTable.Get(-2080656319);
      this.extraOptionYesRadio.Size = new Size(43, 17);
      this.extraOptionYesRadio.TabIndex = 107;
      this.extraOptionYesRadio.Tag = (object) StringTable.Get(-2080667912);
      this.extraOptionYesRadio.Text = StringTable.Get(-2080667934);
      this.extraOptionYesRadio.UseVisualStyleBackColor = true;
      this.extraOptionLabel.ForeColor = System.Drawing.Color.White;
      this.extraOptionLabel.Location = new System.Drawing.Point(33, 28);
      this.extraOptionLabel.Margin = new Padding(2, 0, 2, 0);
      this.extraOptionLabel.Name = StringTable.Get(-2080746275);
      this.extraOptionLabel.Size = new Size(576, 72);
      this.extraOptionLabel.TabIndex = 106;
      this.extraOptionLabel.Tag = (object) StringTable.Get(-2080638692);
      this.extraOptionLabel.Text = StringTable.Get(-2080638714);
      this.confirmOptionPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.confirmOptionPage.Controls.Add((Control) this.confirmYesRadio);
      this.confirmOptionPage.Controls.Add((Control) this.confirmNoRadio);
      this.confirmOptionPage.Controls.Add((Control) this.confirmOptionLabel);
      this.confirmOptionPage.Location = new System.Drawing.Point(4, 22);
      this.confirmOptionPage.Margin = new Padding(2);
      this.confirmOptionPage.Name = StringTable.Get(-2080638583);
      this.confirmOptionPage.Size = new Size(653, 366);
      this.confirmOptionPage.TabIndex = 8;
      this.confirmOptionPage.Text = StringTable.Get(-2080638861);
      this.confirmYesRadio.AutoSize = true;
      this.confirmYesRadio.ForeColor = System.Drawing.Color.White;
      this.confirmYesRadio.Location = new System.Drawing.Point(225, 150);
      this.confirmYesRadio.Margin = new Padding(2);
      this.confirmYesRadio.Name = StringTable.Get(-2080751412);
      this.confirmYesRadio.Size = new Size(43, 17);
      this.confirmYesRadio.TabIndex = 16;
      this.confirmYesRadio.Tag = (object) StringTable.Get(-2080667912);
      this.confirmYesRadio.Text = StringTable.Get(-2080667934);
      this.confirmYesRadio.UseVisualStyleBackColor = true;
      this.confirmNoRadio.AutoSize = true;
      this.confirmNoRadio.ForeColor = System.Drawing.Color.White;
      this.confirmNoRadio.Location = new System.Drawing.Point(337, 150);
      this.confirmNoRadio.Margin = new Padding(2);
      this.confirmNoRadio.Name = StringTable.Get(-2080747374);
      this.confirmNoRadio.Size = new Size(39, 17);
      this.confirmNoRadio.TabIndex = 15;
      this.confirmNoRadio.Tag = (object) StringTable.Get(-2080738728);
      this.confirmNoRadio.Text = StringTable.Get(-2080739395);
      this.confirmNoRadio.UseVisualStyleBackColor = true;
      this.confirmOptionLabel.ForeColor = System.Drawing.Color.White;
      this.confirmOptionLabel.Location = new System.Drawing.Point(41, 52);
      this.confirmOptionLabel.Margin = new Padding(2, 0, 2, 0);
      this.confirmOptionLabel.Name = StringTable.Get(-2080660710);
      this.confirmOptionLabel.Size = new Size(563, 67);
      this.confirmOptionLabel.TabIndex = 5;
      this.confirmOptionLabel.Tag = (object) StringTable.Get(-2080638850);
      this.confirmOptionLabel.Text = StringTable.Get(-2080638872);
      this.screenModePage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.screenModePage.Controls.Add((Control) this.screenModeRadio3);
      this.screenModePage.Controls.Add((Control) this.screenModeRadio2);
      this.screenModePage.Controls.Add((Control) this.screenModeRadio5);
      this.screenModePage.Controls.Add((Control) this.screenModeRadio4);
      this.screenModePage.Controls.Add((Control) this.screenModeLabel);
      this.screenModePage.Controls.Add((Control) this.screenModeRadio0);
      this.screenModePage.Controls.Add((Control) this.screenModeRadio1);
      this.screenModePage.ForeColor = System.Drawing.Color.White;
      this.screenModePage.Location = new System.Drawing.Point(4, 22);
      this.screenModePage.Margin = new Padding(2);
      this.screenModePage.Name = StringTable.Get(-2080638725);
      this.screenModePage.Size = new Size(653, 366);
      this.screenModePage.TabIndex = 6;
      this.screenModePage.Text = StringTable.Get(-2080638747);
      this.screenModeRadio3.AutoSize = true;
      this.screenModeRadio3.ForeColor = System.Drawing.Color.White;
      this.screenModeRadio3.Location = new System.Drawing.Point(427, 217);
      this.screenModeRadio3.Margin = new Padding(2);
      this.screenModeRadio3.Name = StringTable.Get(-2080751484);
      this.screenModeRadio3.Size = new Size(86, 17);
      this.screenModeRadio3.TabIndex = 18;
      this.screenModeRadio3.Text = StringTable.Get(-2080638767);
      this.screenModeRadio3.UseVisualStyleBackColor = true;
      this.screenModeRadio3.Visible = false;
      this.screenModeRadio2.AutoSize = true;
      this.screenModeRadio2.ForeColor = System.Drawing.Color.White;
      this.screenModeRadio2.Location = new System.Drawing.Point(427, 257);
      this.screenModeRadio2.Margin = new Padding(2);
      this.screenModeRadio2.Name = StringTable.Get(-2080747340);
      this.screenModeRadio2.Size = new Size(81, 17);
      this.screenModeRadio2.TabIndex = 17;
      this.screenModeRadio2.Text = StringTable.Get(-2080638781);
      this.screenModeRadio2.UseVisualStyleBackColor = true;
      this.screenModeRadio2.Visible = false;
      this.backgroundPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.backgroundPage.Controls.Add((Control) this.backgroundChosenLabel);
      this.backgroundPage.Controls.Add((Control) this.backgroundButton);
      this.backgroundPage.Controls.Add((Control) this.backgroundLabel);
      this.backgroundPage.Controls.Add((Control) this.backgroundPicture);
      this.backgroundPage.Location = new System.Drawing.Point(4, 22);
      this.backgroundPage.Name = StringTable.Get(-2080638796);
      this.backgroundPage.Size = new Size(653, 366);
      this.backgroundPage.TabIndex = 17;
      this.backgroundPage.Text = StringTable.Get(-2080638786);
      this.backgroundChosenLabel.ForeColor = System.Drawing.Color.White;
      this.backgroundChosenLabel.Location = new System.Drawing.Point(356, 11);
      this.backgroundChosenLabel.Margin = new Padding(2, 0, 2, 0);
      this.backgroundChosenLabel.Name = StringTable.Get(-2080744554);
      this.backgroundChosenLabel.Size = new Size(252, 36);
      this.backgroundChosenLabel.TabIndex = 117;
      this.backgroundChosenLabel.Tag = (object) StringTable.Get(-2080638807);
      this.backgroundChosenLabel.Text = StringTable.Get(-2080638829);
      this.backgroundChosenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.backgroundChosenLabel.Visible = false;
      this.backgroundButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.backgroundButton.Cursor = Cursors.Default;
      this.backgroundButton.FlatStyle = FlatStyle.Flat;
      this.backgroundButton.ForeColor = System.Drawing.Color.White;
      this.backgroundButton.Location = new System.Drawing.Point(75, 277);
      this.backgroundButton.Margin = new Padding(2);
      this.backgroundButton.Name = StringTable.Get(-2080657392);
      this.backgroundButton.Size = new Size(191, 40);
      this.backgroundButton.TabIndex = 113;
      this.backgroundButton.Tag = (object) StringTable.Get(-2080638111);
      this.backgroundButton.Text = StringTable.Get(-2080638101);
      this.backgroundButton.UseVisualStyleBackColor = false;
      this.backgroundButton.Click += new EventHandler(this.BackgroundButton_Click);
      this.backgroundLabel.ForeColor = System.Drawing.Color.White;
      this.backgroundLabel.Location = new System.Drawing.Point(16, 23);
      this.backgroundLabel.Margin = new Padding(2, 0, 2, 0);
      this.backgroundLabel.Name = StringTable.Get(-2080725861);
      this.backgroundLabel.Size = new Size(314, 231);
      this.backgroundLabel.TabIndex = 112;
      this.backgroundLabel.Tag = (object) StringTable.Get(-2080638143);
      this.backgroundPicture.BackgroundImageLayout = ImageLayout.None;
      this.backgroundPicture.Location = new System.Drawing.Point(356, 49);
      this.backgroundPicture.Margin = new Padding(2);
      this.backgroundPicture.Name = StringTable.Get(-2080638133);
      this.backgroundPicture.Size = new Size(252, 186);
      this.backgroundPicture.SizeMode = PictureBoxSizeMode.Zoom;
      this.backgroundPicture.TabIndex = 1;
      this.backgroundPicture.TabStop = false;
      this.backgroundPicture.MouseUp += new MouseEventHandler(this.BackgroundColorPanel_MouseUp);
      this.buttonsPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.buttonsPage.Controls.Add((Control) this.buttonsNoteLabel);
      this.buttonsPage.Controls.Add((Control) this.languageCombo);
      this.buttonsPage.Controls.Add((Control) this.languageLabel);
      this.buttonsPage.Controls.Add((Control) this.hideButtonsCheck);
      this.buttonsPage.Controls.Add((Control) this.buttonFrameButton);
      this.buttonsPage.Controls.Add((Control) this.buttonsLabel);
      this.buttonsPage.Controls.Add((Control) this.buttonsPreviewPicture);
      this.buttonsPage.Location = new System.Drawing.Point(4, 22);
      this.buttonsPage.Name = StringTable.Get(-2080638146);
      this.buttonsPage.Size = new Size(653, 366);
      this.buttonsPage.TabIndex = 18;
      this.buttonsPage.Text = StringTable.Get(-2080638168);
      this.buttonsNoteLabel.ForeColor = System.Drawing.Color.White;
      this.buttonsNoteLabel.Location = new System.Drawing.Point(372, 28);
      this.buttonsNoteLabel.Margin = new Padding(2, 0, 2, 0);
      this.buttonsNoteLabel.Name = StringTable.Get(-2080656873);
      this.buttonsNoteLabel.Size = new Size(252, 15);
      this.buttonsNoteLabel.TabIndex = 121;
      this.buttonsNoteLabel.Tag = (object) StringTable.Get(-2080638188);
      this.buttonsNoteLabel.Text = StringTable.Get(-2080638178);
      this.buttonsNoteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.buttonsNoteLabel.Visible = false;
      this.languageCombo.BackColor = System.Drawing.Color.White;
      this.languageCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      this.languageCombo.ForeColor = System.Drawing.Color.Black;
      this.languageCombo.FormattingEnabled = true;
      this.languageCombo.Location = new System.Drawing.Point(87, 303);
      this.languageCombo.Margin = new Padding(2);
      this.languageCombo.Name = StringTable.Get(-2080750834);
      this.languageCombo.Size = new Size(161, 21);
      this.languageCombo.TabIndex = 120;
      this.languageCombo.SelectedIndexChanged += new EventHandler(this.LanguageCombo_SelectedIndexChanged);
      this.languageLabel.ForeColor = System.Drawing.Color.White;
      this.languageLabel.Location = new System.Drawing.Point(18, 270);
      this.languageLabel.Margin = new Padding(2, 0, 2, 0);
      this.languageLabel.Name = StringTable.Get(-2080744507);
      this.languageLabel.Size = new Size(325, 26);
      this.languageLabel.TabIndex = 119;
      this.languageLabel.Tag = (object) StringTable.Get(-2080637976);
      this.languageLabel.Text = StringTable.Get(-2080637998);
      this.hideButtonsCheck.ForeColor = System.Drawing.Color.White;
      this.hideButtonsCheck.Location = new System.Drawing.Point(372, 239);
      this.hideButtonsCheck.Margin = new Padding(2);
      this.hideButtonsCheck.Name = StringTable.Get(-2080654296);
      this.hideButtonsCheck.Size = new Size(252, 57);
      this.hideButtonsCheck.TabIndex = 116;
      this.hideButtonsCheck.Tag = (object) StringTable.Get(-2080638044);
      this.hideButtonsCheck.Text = StringTable.Get(-2080638034);
      this.toolTip.SetToolTip((Control) this.hideButtonsCheck, StringTable.Get(-2080638356));
      this.hideButtonsCheck.UseVisualStyleBackColor = true;
      this.hideButtonsCheck.Visible = false;
      this.hideButtonsCheck.CheckedChanged += new EventHandler(this.HideButtonsCheck_CheckedChanged);
      this.hideButtonsCheck.CheckedChanged += new EventHandler(this.HideButtonsOption_CheckedChanged);
      this.buttonFrameButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.buttonFrameButton.Cursor = Cursors.Default;
      this.buttonFrameButton.FlatStyle = FlatStyle.Flat;
      this.buttonFrameButton.ForeColor = System.Drawing.Color.White;
      this.buttonFrameButton.Location = new System.Drawing.Point(47, 221);
      this.buttonFrameButton.Margin = new Padding(2);
      this.buttonFrameButton.Name = StringTable.Get(-2080723832);
      this.buttonFrameButton.Size = new Size(229, 33);
      this.buttonFrameButton.TabIndex = 114;
      this.buttonFrameButton.Tag = (object) StringTable.Get(-2080638419);
      this.buttonFrameButton.Text = StringTable.Get(-2080638441);
      this.buttonFrameButton.UseVisualStyleBackColor = false;
      this.buttonFrameButton.Click += new EventHandler(this.ButtonFrameButton_Click);
      this.buttonsLabel.ForeColor = System.Drawing.Color.White;
      this.buttonsLabel.Location = new System.Drawing.Point(18, 13);
      this.buttonsLabel.Margin = new Padding(2, 0, 2, 0);
      this.buttonsLabel.Name = StringTable.Get(-2080740200);
      this.buttonsLabel.Size = new Size(350, 195);
      this.buttonsLabel.TabIndex = 113;
      this.buttonsLabel.Tag = (object) StringTable.Get(-2080638221);
      this.buttonsPreviewPicture.BackgroundImageLayout = ImageLayout.None;
      this.buttonsPreviewPicture.Location = new System.Drawing.Point(372, 49);
      this.buttonsPreviewPicture.Margin = new Padding(2);
      this.buttonsPreviewPicture.Name = StringTable.Get(-2080638211);
      this.buttonsPreviewPicture.Size = new Size(252, 186);
      this.buttonsPreviewPicture.SizeMode = PictureBoxSizeMode.Zoom;
      this.buttonsPreviewPicture.TabIndex = 2;
      this.buttonsPreviewPicture.TabStop = false;
      this.textStylePage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.textStylePage.Controls.Add((Control) this.textColorPanel);
      this.textStylePage.Controls.Add((Control) this.textColorLabel);
      this.textStylePage.Controls.Add((Control) this.fontCombo);
      this.textStylePage.Controls.Add((Control) this.fontLabel);
      this.textStylePage.Controls.Add((Control) this.shadowCheck);
      this.textStylePage.Controls.Add((Control) this.textStyleLabel);
      this.textStylePage.Controls.Add((Control) this.textPreviewPicture);
      this.textStylePage.Location = new System.Drawing.Point(4, 22);
      this.textStylePage.Name = StringTable.Get(-2080638225);
      this.textStylePage.Size = new Size(653, 366);
      this.textStylePage.TabIndex = 19;
      this.textStylePage.Text = StringTable.Get(-2080638247);
      this.textColorPanel.BorderStyle = BorderStyle.FixedSingle;
      this.textColorPanel.Cursor = Cursors.Hand;
      this.textColorPanel.Location = new System.Drawing.Point(128, 172);
      this.textColorPanel.Margin = new Padding(2);
      this.textColorPanel.Name = StringTable.Get(-2080725394);
      this.textColorPanel.Size = new Size(19, 21);
      this.textColorPanel.TabIndex = 124;
      this.textColorPanel.MouseUp += new MouseEventHandler(this.TextColorPanel_MouseUp);
      this.textColorLabel.ForeColor = System.Drawing.Color.White;
      this.textColorLabel.Location = new System.Drawing.Point(16, 141);
      this.textColorLabel.Margin = new Padding(2, 0, 2, 0);
      this.textColorLabel.Name = StringTable.Get(-2080659556);
      this.textColorLabel.Size = new Size(296, 29);
      this.textColorLabel.TabIndex = 123;
      this.textColorLabel.Tag = (object) StringTable.Get(-2080638267);
      this.textColorLabel.Text = StringTable.Get(-2080638257);
      this.fontCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      this.fontCombo.FormattingEnabled = true;
      this.fontCombo.Location = new System.Drawing.Point(16, 93);
      this.fontCombo.Margin = new Padding(2);
      this.fontCombo.Name = StringTable.Get(-2080750818);
      this.fontCombo.Size = new Size(230, 21);
      this.fontCombo.TabIndex = 122;
      this.fontCombo.SelectedIndexChanged += new EventHandler(this.FontCombo_SelectedIndexChanged);
      this.fontLabel.ForeColor = System.Drawing.Color.White;
      this.fontLabel.Location = new System.Drawing.Point(14, 66);
      this.fontLabel.Margin = new Padding(2, 0, 2, 0);
      this.fontLabel.Name = StringTable.Get(-2080725653);
      this.fontLabel.Size = new Size(231, 25);
      this.fontLabel.TabIndex = 121;
      this.fontLabel.Tag = (object) StringTable.Get(-2080638318);
      this.fontLabel.Text = StringTable.Get(-2080638308);
      this.shadowCheck.AutoSize = true;
      this.shadowCheck.ForeColor = System.Drawing.Color.White;
      this.shadowCheck.Location = new System.Drawing.Point(19, 216);
      this.shadowCheck.Margin = new Padding(2);
      this.shadowCheck.Name = StringTable.Get(-2080654745);
      this.shadowCheck.Size = new Size(144, 17);
      this.shadowCheck.TabIndex = 120;
      this.shadowCheck.Tag = (object) StringTable.Get(-2080639626);
      this.shadowCheck.Text = StringTable.Get(-2080639648);
      this.shadowCheck.UseVisualStyleBackColor = true;
      this.shadowCheck.CheckedChanged += new EventHandler(this.ShadowCheck_CheckedChanged);
      this.textStyleLabel.ForeColor = System.Drawing.Color.White;
      this.textStyleLabel.Location = new System.Drawing.Point(13, 9);
      this.textStyleLabel.Margin = new Padding(2, 0, 2, 0);
      this.textStyleLabel.Name = StringTable.Get(-2080762145);
      this.textStyleLabel.Size = new Size(613, 38);
      this.textStyleLabel.TabIndex = 114;
      this.textStyleLabel.Tag = (object) StringTable.Get(-2080639649);
      this.textStyleLabel.Text = StringTable.Get(-2080639671);
      this.textPreviewPicture.BackgroundImageLayout = ImageLayout.None;
      this.textPreviewPicture.Location = new System.Drawing.Point(374, 49);
      this.textPreviewPicture.Margin = new Padding(2);
      this.textPreviewPicture.Name = StringTable.Get(-2080639729);
      this.textPreviewPicture.Size = new Size(252, 186);
      this.textPreviewPicture.SizeMode = PictureBoxSizeMode.Zoom;
      this.textPreviewPicture.TabIndex = 2;
      this.textPreviewPicture.TabStop = false;
      this.layoutPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.layoutPage.Controls.Add((Control) this.borderCheck);
      this.layoutPage.Controls.Add((Control) this.layoutLabel4);
      this.layoutPage.Controls.Add((Control) this.layoutLabel3);
      this.layoutPage.Controls.Add((Control) this.layoutLabel2);
      this.layoutPage.Controls.Add((Control) this.layoutLabel1);
      this.layoutPage.Controls.Add((Control) this.layoutRadio4);
      this.layoutPage.Controls.Add((Control) this.layoutRadio3);
      this.layoutPage.Controls.Add((Control) this.layoutRadio2);
      this.layoutPage.Controls.Add((Control) this.layoutRadio1);
      this.layoutPage.Controls.Add((Control) this.layoutPicture4);
      this.layoutPage.Controls.Add((Control) this.layoutPicture3);
      this.layoutPage.Controls.Add((Control) this.layoutPicture2);
      this.layoutPage.Controls.Add((Control) this.layoutLabel);
      this.layoutPage.Controls.Add((Control) this.layoutPicture1);
      this.layoutPage.Location = new System.Drawing.Point(4, 22);
      this.layoutPage.Margin = new Padding(2);
      this.layoutPage.Name = StringTable.Get(-2080639519);
      this.layoutPage.Size = new Size(653, 366);
      this.layoutPage.TabIndex = 5;
      this.layoutPage.Text = StringTable.Get(-2080639509);
      this.borderCheck.AutoSize = true;
      this.borderCheck.ForeColor = System.Drawing.Color.White;
      this.borderCheck.Location = new System.Drawing.Point(224, 324);
      this.borderCheck.Margin = new Padding(2);
      this.borderCheck.Name = StringTable.Get(-2080659686);
      this.borderCheck.Size = new Size(189, 17);
      this.borderCheck.TabIndex = 117;
      this.borderCheck.Tag = (object) StringTable.Get(-2080639527);
      this.borderCheck.Text = StringTable.Get(-2080639549);
      this.borderCheck.UseVisualStyleBackColor = true;
      this.borderCheck.CheckedChanged += new EventHandler(this.BorderCheck_CheckedChanged);
      this.layoutLabel4.ForeColor = System.Drawing.Color.White;
      this.layoutLabel4.Location = new System.Drawing.Point(506, 53);
      this.layoutLabel4.Margin = new Padding(2, 0, 2, 0);
      this.layoutLabel4.Name = StringTable.Get(-2080655099);
      this.layoutLabel4.Size = new Size(135, 101);
      this.layoutLabel4.TabIndex = 104;
      this.layoutLabel4.Tag = (object) StringTable.Get(-2080639573);
      this.layoutLabel4.Text = StringTable.Get(-2080639595);
      this.layoutLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.layoutLabel3.ForeColor = System.Drawing.Color.White;
      this.layoutLabel3.Location = new System.Drawing.Point(342, 53);
      this.layoutLabel3.Margin = new Padding(2, 0, 2, 0);
      this.layoutLabel3.Name = StringTable.Get(-2080655417);
      this.layoutLabel3.Size = new Size(135, 101);
      this.layoutLabel3.TabIndex = 103;
      this.layoutLabel3.Tag = (object) StringTable.Get(-2080639920);
      this.layoutLabel3.Text = StringTable.Get(-2080639910);
      this.layoutLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.layoutLabel2.ForeColor = System.Drawing.Color.White;
      this.layoutLabel2.Location = new System.Drawing.Point(177, 53);
      this.layoutLabel2.Margin = new Padding(2, 0, 2, 0);
      this.layoutLabel2.Name = StringTable.Get(-2080668815);
      this.layoutLabel2.Size = new Size(135, 101);
      this.layoutLabel2.TabIndex = 102;
      this.layoutLabel2.Tag = (object) StringTable.Get(-2080639973);
      this.layoutLabel2.Text = StringTable.Get(-2080639995);
      this.layoutLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.layoutLabel1.ForeColor = System.Drawing.Color.White;
      this.layoutLabel1.Location = new System.Drawing.Point(12, 53);
      this.layoutLabel1.Margin = new Padding(2, 0, 2, 0);
      this.layoutLabel1.Name = StringTable.Get(-2080744192);
      this.layoutLabel1.Size = new Size(135, 101);
      this.layoutLabel1.TabIndex = 101;
      this.layoutLabel1.Tag = (object) StringTable.Get(-2080639802);
      this.layoutLabel1.Text = StringTable.Get(-2080639824);
      this.layoutLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.layoutRadio4.AutoSize = true;
      this.layoutRadio4.Location = new System.Drawing.Point(571, 290);
      this.layoutRadio4.Name = StringTable.Get(-2080746393);
      this.layoutRadio4.Size = new Size(14, 13);
      this.layoutRadio4.TabIndex = 100;
      this.layoutRadio4.UseVisualStyleBackColor = true;
      this.layoutRadio4.Click += new EventHandler(this.LayoutRadio4_Click);
      this.layoutRadio3.AutoSize = true;
      this.layoutRadio3.Location = new System.Drawing.Point(401, 290);
      this.layoutRadio3.Name = StringTable.Get(-2080658368);
      this.layoutRadio3.Size = new Size(14, 13);
      this.layoutRadio3.TabIndex = 99;
      this.layoutRadio3.UseVisualStyleBackColor = true;
      this.layoutRadio3.Click += new EventHandler(this.LayoutRadio3_Click);
      this.layoutRadio2.AutoSize = true;
      this.layoutRadio2.Location = new System.Drawing.Point(238, 290);
      this.layoutRadio2.Name = StringTable.Get(-2080658390);
      this.layoutRadio2.Size = new Size(14, 13);
      this.layoutRadio2.TabIndex = 98;
      this.layoutRadio2.UseVisualStyleBackColor = true;
      this.layoutRadio2.Click += new EventHandler(this.LayoutRadio2_Click);
      this.layoutRadio1.AutoSize = true;
      this.layoutRadio1.Location = new System.Drawing.Point(69, 290);
      this.layoutRadio1.Name = StringTable.Get(-2080658186);
      this.layoutRadio1.Size = new Size(14, 13);
      this.layoutRadio1.TabIndex = 97;
      this.layoutRadio1.UseVisualStyleBackColor = true;
      this.layoutRadio1.Click += new EventHandler(this.LayoutRadio1_Click);
      this.layoutPicture4.BackgroundImageLayout = ImageLayout.None;
      this.layoutPicture4.Cursor = Cursors.Hand;
      this.layoutPicture4.Location = new System.Drawing.Point(506, 156);
      this.layoutPicture4.Margin = new Padding(2);
      this.layoutPicture4.Name = StringTable.Get(-2080639868);
      this.layoutPicture4.Size = new Size(135, 120);
      this.layoutPicture4.SizeMode = PictureBoxSizeMode.StretchImage;
      this.layoutPicture4.TabIndex = 93;
      this.layoutPicture4.TabStop = false;
      this.layoutPicture4.Click += new EventHandler(this.LayoutPicture4_Click);
      this.layoutPicture3.BackgroundImageLayout = ImageLayout.None;
      this.layoutPicture3.Cursor = Cursors.Hand;
      this.layoutPicture3.Location = new System.Drawing.Point(342, 156);
      this.layoutPicture3.Margin = new Padding(2);
      this.layoutPicture3.Name = StringTable.Get(-2080666074);
      this.layoutPicture3.Size = new Size(135, 120);
      this.layoutPicture3.SizeMode = PictureBoxSizeMode.StretchImage;
      this.layoutPicture3.TabIndex = 92;
      this.layoutPicture3.TabStop = false;
      this.layoutPicture3.Click += new EventHandler(this.LayoutPicture3_Click);
      this.layoutPicture2.BackgroundImageLayout = ImageLayout.None;
      this.layoutPicture2.Cursor = Cursors.Hand;
      this.layoutPicture2.Location = new System.Drawing.Point(177, 156);
      this.layoutPicture2.Margin = new Padding(2);
      this.layoutPicture2.Name = StringTable.Get(-2080723912);
      this.layoutPicture2.Size = new Size(135, 120);
      this.layoutPicture2.SizeMode = PictureBoxSizeMode.StretchImage;
      this.layoutPicture2.TabIndex = 91;
      this.layoutPicture2.TabStop = false;
      this.layoutPicture2.Click += new EventHandler(this.LayoutPicture2_Click);
      this.layoutLabel.ForeColor = System.Drawing.Color.White;
      this.layoutLabel.Location = new System.Drawing.Point(13, 16);
      this.layoutLabel.Margin = new Padding(2, 0, 2, 0);
      this.layoutLabel.Name = StringTable.Get(-2080724347);
      this.layoutLabel.Size = new Size(627, 37);
      this.layoutLabel.TabIndex = 90;
      this.layoutLabel.Tag = (object) StringTable.Get(-2080639114);
      this.layoutLabel.Text = StringTable.Get(-2080639136);
      this.layoutPicture1.BackgroundImageLayout = ImageLayout.None;
      this.layoutPicture1.Cursor = Cursors.Hand;
      this.layoutPicture1.Location = new System.Drawing.Point(12, 156);
      this.layoutPicture1.Margin = new Padding(2);
      this.layoutPicture1.Name = StringTable.Get(-2080723926);
      this.layoutPicture1.Size = new Size(135, 120);
      this.layoutPicture1.SizeMode = PictureBoxSizeMode.StretchImage;
      this.layoutPicture1.TabIndex = 89;
      this.layoutPicture1.TabStop = false;
      this.layoutPicture1.Click += new EventHandler(this.LayoutPicture1_Click);
      this.eventNamePage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.eventNamePage.Controls.Add((Control) this.chosenEventLabel);
      this.eventNamePage.Controls.Add((Control) this.chooseEventButton);
      this.eventNamePage.Controls.Add((Control) this.eventTypeLabel);
      this.eventNamePage.Controls.Add((Control) this.eventNameNoteLabel);
      this.eventNamePage.Controls.Add((Control) this.eventNameTextBox);
      this.eventNamePage.Controls.Add((Control) this.eventNameLabel);
      this.eventNamePage.Location = new System.Drawing.Point(4, 22);
      this.eventNamePage.Name = StringTable.Get(-2080639204);
      this.eventNamePage.Size = new Size(653, 366);
      this.eventNamePage.TabIndex = 22;
      this.eventNamePage.Text = StringTable.Get(-2080639226);
      this.chosenEventLabel.ForeColor = System.Drawing.Color.White;
      this.chosenEventLabel.Location = new System.Drawing.Point(240, 67);
      this.chosenEventLabel.Margin = new Padding(2, 0, 2, 0);
      this.chosenEventLabel.Name = StringTable.Get(-2080658227);
      this.chosenEventLabel.Size = new Size(344, 40);
      this.chosenEventLabel.TabIndex = 133;
      this.chooseEventButton.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
      this.chooseEventButton.Cursor = Cursors.Default;
      this.chooseEventButton.FlatStyle = FlatStyle.Flat;
      this.chooseEventButton.ForeColor = System.Drawing.Color.White;
      this.chooseEventButton.Location = new System.Drawing.Point(32, 67);
      this.chooseEventButton.Margin = new Padding(2);
      this.chooseEventButton.Name = StringTable.Get(-2080740360);
      this.chooseEventButton.Size = new Size(191, 40);
      this.chooseEventButton.TabIndex = 132;
      this.chooseEventButton.Tag = (object) StringTable.Get(-2080638988);
      this.chooseEventButton.Text = StringTable.Get(-2080638978);
      this.chooseEventButton.UseVisualStyleBackColor = false;
      this.chooseEventButton.Click += new EventHandler(this.ChooseEventButton_Click);
      this.eventTypeLabel.ForeColor = System.Drawing.Color.White;
      this.eventTypeLabel.Location = new System.Drawing.Point(30, 30);
      this.eventTypeLabel.Margin = new Padding(2, 0, 2, 0);
      this.eventTypeLabel.Name = StringTable.Get(-2080725725);
      this.eventTypeLabel.Size = new Size(600, 35);
      this.eventTypeLabel.TabIndex = 131;
      this.eventTypeLabel.Tag = (object) StringTable.Get(-2080639018);
      this.eventTypeLabel.Text = StringTable.Get(-2080639040);
      this.eventNameNoteLabel.ForeColor = System.Drawing.Color.White;
      this.eventNameNoteLabel.Location = new System.Drawing.Point(30, 270);
      this.eventNameNoteLabel.Margin = new Padding(2, 0, 2, 0);
      this.eventNameNoteLabel.Name = StringTable.Get(-2080656397);
      this.eventNameNoteLabel.Size = new Size(600, 42);
      this.eventNameNoteLabel.TabIndex = 130;
      this.eventNameNoteLabel.Tag = (object) StringTable.Get(-2080639093);
      this.eventNameNoteLabel.Text = StringTable.Get(-2080639371);
      this.eventNameNoteLabel.Visible = false;
      this.eventNameTextBox.BackColor = System.Drawing.Color.White;
      this.eventNameTextBox.ForeColor = System.Drawing.Color.Black;
      this.eventNameTextBox.Location = new System.Drawing.Point(32, 220);
      this.eventNameTextBox.Margin = new Padding(2);
      this.eventNameTextBox.MaxLength = 100;
      this.eventNameTextBox.Name = StringTable.Get(-2080724297);
      this.eventNameTextBox.Size = new Size(502, 20);
      this.eventNameTextBox.TabIndex = 129;
      this.eventNameTextBox.Visible = false;
      this.eventNameTextBox.Enter += new EventHandler(this.EventNameTextBox_Enter);
      this.eventNameTextBox.Click += new EventHandler(this.EventNameTextBox_Click);
      this.eventNameLabel.ForeColor = System.Drawing.Color.White;
      this.eventNameLabel.Location = new System.Drawing.Point(30, 185);
      this.eventNameLabel.Margin = new Padding(2, 0, 2, 0);
      this.eventNameLabel.Name = StringTable.Get(-2080657929);
      this.eventNameLabel.Size = new Size(600, 33);
      this.eventNameLabel.TabIndex = 128;
      this.eventNameLabel.Tag = (object) StringTable.Get(-2080639436);
      this.eventNameLabel.Text = StringTable.Get(-2080639426);
      this.eventNameLabel.Visible = false;
      this.devicesPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.devicesPage.Controls.Add((Control) this.devicesLabel);
      this.devicesPage.Controls.Add((Control) this.audioDeviceCombo);
      this.devicesPage.Controls.Add((Control) this.videoDeviceLabel);
      this.devicesPage.Controls.Add((Control) this.videoDeviceCombo);
      this.devicesPage.Controls.Add((Control) this.audioDeviceLabel);
      this.devicesPage.Location = new System.Drawing.Point(4, 22);
      this.devicesPage.Margin = new Padding(2);
      this.devicesPage.Name = StringTable.Get(-2080639256);
      this.devicesPage.Padding = new Padding(2);
      this.devicesPage.Size = new Size(653, 366);
      this.devicesPage.TabIndex = 0;
      this.devicesPage.Text = StringTable.Get(-2080639278);
      this.devicesLabel.ForeColor = System.Drawing.Color.White;
      this.devicesLabel.Location = new System.Drawing.Point(33, 16);
      this.devicesLabel.Margin = new Padding(2, 0, 2, 0);
      this.devicesLabel.Name = StringTable.Get(-2080744460);
      this.devicesLabel.Size = new Size(581, 80);
      this.devicesLabel.TabIndex = 4;
      this.finishPage.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.finishPage.Controls.Add((Control) this.finishButton);
      this.finishPage.Controls.Add((Control) this.summaryLabel);
      this.finishPage.Location = new System.Drawing.Point(4, 22);
      this.finishPage.Name = StringTable.Get(-2080639266);
      this.finishPage.Size = new Size(653, 366);
      this.finishPage.TabIndex = 20;
      this.finishPage.Text = StringTable.Get(-2080639288);
      this.summaryLabel.ForeColor = System.Drawing.Color.White;
      this.summaryLabel.Location = new System.Drawing.Point(17, 20);
      this.summaryLabel.Margin = new Padding(2, 0, 2, 0);
      this.summaryLabel.Name = StringTable.Get(-2080723521);
      this.summaryLabel.Size = new Size(613, 318);
      this.summaryLabel.TabIndex = 5;
      this.progressBar.Location = new System.Drawing.Point(237, 426);
      this.progressBar.MarqueeAnimationSpeed = 30000;
      this.progressBar.Minimum = 1;
      this.progressBar.Name = StringTable.Get(-2080639307);
      this.progressBar.Size = new Size(183, 10);
      this.progressBar.Style = ProgressBarStyle.Continuous;
      this.progressBar.TabIndex = 131;
      this.progressBar.Value = 1;
      this.logoPicture.BackColor = System.Drawing.Color.Transparent;
      this.logoPicture.Location = new System.Drawing.Point(9, 401);
      this.logoPicture.Name = StringTable.Get(-2080639328);
      this.logoPicture.Size = new Size(44, 49);
      this.logoPicture.SizeMode = PictureBoxSizeMode.Zoom;
      this.logoPicture.TabIndex = 149;
      this.logoPicture.TabStop = false;
      this.sampleTimer.Interval = 4000;
      this.sampleTimer.Tick += new EventHandler(this.SampleTimer_Tick);
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
      this.ClientSize = new Size(661, 464);
      this.Controls.Add((Control) this.logoPicture);
      this.Controls.Add((Control) this.nextButton);
      this.Controls.Add((Control) this.progressBar);
      this.Controls.Add((Control) this.helpButton);
      this.Controls.Add((Control) this.cancelButton);
      this.Controls.Add((Control) this.backButton);
      this.Controls.Add((Control) this.wizardTabs);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Margin = new Padding(2);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = StringTable.Get(-2080639342);
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Tag = (object) StringTable.Get(-2080639329);
      this.FormClosing += new FormClosingEventHandler(this.SetupWizard_FormClosing);
      this.Load += new EventHandler(this.SetupWizard_Load);
      this.wizardTabs.ResumeLayout(false);
      this.welcomePage.ResumeLayout(false);
      this.setupCheckPage.ResumeLayout(false);
      this.setupCheckPage.PerformLayout();
      ((ISupportInitialize) this.setupCheckPicture).EndInit();
      this.outputTypesPage.ResumeLayout(false);
      this.outputTypesPage.PerformLayout();
      this.videoLengthPage.ResumeLayout(false);
      this.videoLengthPage.PerformLayout();
      this.videoOptionsPage.ResumeLayout(false);
      this.videoOptionsPage.PerformLayout();
      this.videoSubOptionPanel.ResumeLayout(false);
      this.videoSubOptionPanel.PerformLayout();
      this.photoCountPage.ResumeLayout(false);
      this.photoCountPage.PerformLayout();
      this.photoOptionsPage.ResumeLayout(false);
      this.photoOptionsPage.PerformLayout();
      this.photoSubOptionPanel.ResumeLayout(false);
      this.photoSubOptionPanel.PerformLayout();
      this.printingPage.ResumeLayout(false);
      this.printingPage.PerformLayout();
      ((ISupportInitialize) this.printLayoutPicture).EndInit();
      this.extraOptionsPage.ResumeLayout(false);
      this.extraOptionsPage.PerformLayout();
      this.extraSubOptionPanel.ResumeLayout(false);
      this.extraSubOptionPanel.PerformLayout();
      this.confirmOptionPage.ResumeLayout(false);
      this.confirmOptionPage.PerformLayout();
      this.screenModePage.ResumeLayout(false);
      this.screenModePage.PerformLayout();
      this.backgroundPage.ResumeLayout(false);
      ((ISupportInitialize) this.backgroundPicture).EndInit();
      this.buttonsPage.ResumeLayout(false);
      ((ISupportInitialize) this.buttonsPreviewPicture).EndInit();
      this.textStylePage.ResumeLayout(false);
      this.textStylePage.PerformLayout();
      ((ISupportInitialize) this.textPreviewPicture).EndInit();
      this.layoutPage.ResumeLayout(false);
      this.layoutPage.PerformLayout();
      ((ISupportInitialize) this.layoutPicture4).EndInit();
      ((ISupportInitialize) this.layoutPicture3).EndInit();
      ((ISupportInitialize) this.layoutPicture2).EndInit();
      ((ISupportInitialize) this.layoutPicture1).EndInit();
      this.eventNamePage.ResumeLayout(false);
      this.eventNamePage.PerformLayout();
      this.devicesPage.ResumeLayout(false);
      this.finishPage.ResumeLayout(false);
      ((ISupportInitialize) this.logoPicture).EndInit();
      this.ResumeLayout(false);
    }
  }
