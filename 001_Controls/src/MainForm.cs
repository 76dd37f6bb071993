using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Controls;

/// <summary>
/// The program's main window. It creates the kiosk window, starts the devices and helpers the kiosk
/// needs, and opens the setup, settings, camera, player, export, second-screen and about windows.
/// It hides while the kiosk runs, shows again when the kiosk window closes, and ends the program
/// when the kiosk asks to exit.
/// </summary>
public sealed class MainForm : Form
{
    private MainWindow kiosk;
    private ProjectorWindow projector;
    private FlowLayoutPanel buttonPanel;
    private Timer kioskTimer;
    private bool screensBuilt;

    public MainForm()
    {
        InitializeComponent();
        AddButton("Run event", RunButton_Click);
        AddButton("Design screens", DesignButton_Click);
        AddButton("Setup wizard", WizardButton_Click);
        AddButton("Options", OptionsButton_Click);
        AddButton("Event and capture settings", CaptureSettingsButton_Click);
        AddButton("Calibrate camera", CalibrateButton_Click);
        AddButton("Play a clip", PlayButton_Click);
        AddButton("Export gallery", ExportButton_Click);
        AddButton("Second screen", SecondScreenButton_Click);
        AddButton("About", AboutButton_Click);
        AddButton("Exit", ExitButton_Click);
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
        FtdiRelay.OpenDevice();
        StatusManager.StartProcessIfNeeded();
        if (AppConfig.CheckForUpdatesOnStart)
        {
            AppConfig.CheckForUpdate(true);
        }
        AppConfig.ShowSetupIfNeeded(false);
        if (!AppConfig.IsSetupComplete())
        {
            RunSetupWizard();
        }
        // An event file given on the command line becomes the settings file, and its event starts.
        else if (AppConfig.awv)
        {
            AppConfig.SettingsFilePath = AppConfig.DefaultEventFile;
            AppConfig.LoadSettings();
            StartKiosk(false);
        }
    }

    // When the program closes, the helpers it started end too (StatusManager's only when its
    // AutoClose setting is on).
    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        StatusManager.KillRunningProcess();
        ProcessGuard.KillProcess();
    }

    private void RunButton_Click(object sender, EventArgs e)
    {
        StartKiosk(false);
    }

    private void DesignButton_Click(object sender, EventArgs e)
    {
        StartKiosk(true);
    }

    private void WizardButton_Click(object sender, EventArgs e)
    {
        RunSetupWizard();
    }

    private void OptionsButton_Click(object sender, EventArgs e)
    {
        new OptionsForm().ShowDialog(this);
    }

    private void CaptureSettingsButton_Click(object sender, EventArgs e)
    {
        new CaptureSettingsForm().ShowDialog(this);
    }

    private void CalibrateButton_Click(object sender, EventArgs e)
    {
        new CaptureForm(0).ShowDialog(this);
    }

    private void ExportButton_Click(object sender, EventArgs e)
    {
        new MainWindow2().ShowDialog();
    }

    private void SecondScreenButton_Click(object sender, EventArgs e)
    {
        ShowProjector();
    }

    private void AboutButton_Click(object sender, EventArgs e)
    {
        ShowAbout();
    }

    private void ExitButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// The kiosk window, made when a job first needs it, with this form as its owner.
    /// </summary>
    private MainWindow Kiosk()
    {
        if (kiosk == null)
        {
            kiosk = AppConfig.Screens;
            kiosk.SetOwnerWindow(this);
        }
        return kiosk;
    }

    private void RunSetupWizard()
    {
        SetupWizard wizard = new SetupWizard();
        wizard.ShowDialog(this);
        // The wizard's Finish builds the screens with its theme (BuildScreen(true)); the run opens them.
        if (wizard.LaunchRequested)
        {
            StartKiosk(false);
        }
    }

    /// <summary>
    /// Readies the screens once (built only when they never were), with the progress window showing,
    /// then shows the kiosk in run or design mode on the full screen.
    /// </summary>
    private void StartKiosk(bool design)
    {
        // The run first makes its own checks (folder, free space, questions, camera, microphone);
        // when they refuse, the error has been shown and this form stays.
        if (!design && AppConfig.PrepareRecording(true) == 0)
        {
            return;
        }
        Kiosk();
        if (!screensBuilt)
        {
            ProgressForm progress = new ProgressForm(string.Empty);
            progress.Show(this);
            AppConfig.LoadScreens();
            ProgressForm.ProgressValue = 100;
            screensBuilt = true;
        }
        if (!design)
        {
            InputLockdown.InstallHooks();
        }
        AppConfig.IsRunning = true;
        kiosk.SetDisplayMode(design, false, 0, 0, 0, 0, string.Empty);
        Hide();
        kioskTimer.Start();
    }

    private void KioskTimer_Tick(object sender, EventArgs e)
    {
        if (AppConfig.ExitRequested)
        {
            kioskTimer.Stop();
            Close();
        }
        else if (!AppConfig.IsRunning)
        {
            kioskTimer.Stop();
            Show();
        }
    }

    private void PlayButton_Click(object sender, EventArgs e)
    {
        OpenFileDialog dialog = new OpenFileDialog();
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
            VideoPlayerForm player = new VideoPlayerForm();
            player.MediaFilePath = dialog.FileName;
            player.ShowDialog(this);
        }
    }

    /// <summary>
    /// Shows the second-screen window on the last monitor with the pages of the designer's second list.
    /// </summary>
    private void ShowProjector()
    {
        if (projector == null)
        {
            projector = AppConfig.Projector = new ProjectorWindow();
        }
        // The pages of the designer's second list, whose names HandleKeyState takes in this mode,
        // that have their index file (name + Get(-2080720587)) in the pages folder; as that list
        // shows them (RebuildMenuItems), the separator after the first sends the cycle back to it.
        string indexName = StringTable.Get(-2080720587);
        List<string> pages = AppConfig.DefaultItemsB.Union(AppConfig.ItemsB).Where(name => System.IO.File.Exists(AppConfig.bac + name.ToLower() + indexName)).ToList();
        if (pages.Count > 0)
        {
            pages.Insert(1, StringTable.Get(-2080724601));
            projector.Configure(true, Screen.AllScreens.Length, 2, pages, false);
            projector.LoadFirstFile();
        }
    }

    private void ShowAbout()
    {
        AboutDialog about = new AboutDialog();
        about.ShowDialog(this);
        // An activation or update takes effect on a fresh start.
        if (about.UpdateApplied)
        {
            Application.Restart();
        }
    }

    private void AddButton(string text, EventHandler click)
    {
        Button button = new Button();
        button.Size = new Size(260, 34);
        button.Text = text;
        button.Click += click;
        buttonPanel.Controls.Add(button);
    }

    private void InitializeComponent()
    {
        buttonPanel = new FlowLayoutPanel();
        kioskTimer = new Timer();
        buttonPanel.Dock = DockStyle.Fill;
        buttonPanel.FlowDirection = FlowDirection.TopDown;
        buttonPanel.Padding = new Padding(12);
        kioskTimer.Interval = 500;
        kioskTimer.Tick += KioskTimer_Tick;
        ClientSize = new Size(290, 460);
        Controls.Add(buttonPanel);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = AppConfig.ProgramName;
        Load += MainForm_Load;
        FormClosed += MainForm_FormClosed;
    }
}
