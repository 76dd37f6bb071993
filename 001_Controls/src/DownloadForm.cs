/*
 * Downloads one file from a URL into the temp folder with a WebClient while showing progress, then
 * either closes, opens the file, or unpacks it as a zip archive. The constructor stores the
 * settings and wires the WebClient events. The button click, or Shown when autoStart is set,
 * starts the download, and a second click cancels it. The completion handler sets Succeeded and
 * picks the next step. For extraction, a worker thread advances shared entry counters that a UI
 * timer polls to draw progress and close the form, after which the caller reads Succeeded and
 * ArchivePath.
 */
using Ionic.Zip;
using MRG.Controls.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;

public sealed class DownloadForm : Form
{
    /// <summary>
    /// Read by the caller after closing: true after an uncancelled, error-free download without
    /// extraction, or after a completed extraction when AppConfig.IsSetupComplete returns true.
    /// </summary>
    public bool Succeeded;

    public string ArchivePath = string.Empty;

    private WebClient webClient = new WebClient();

    private string displayName = string.Empty;

    private string downloadUrl = string.Empty;

    private bool autoStart;

    private bool extractAfterDownload;

    /// <summary>
    /// Starts at 1 so the tick's division has a nonzero divisor before the extraction thread stores
    /// the real entry count.
    /// </summary>
    private int totalEntries = 1;

    /// <summary>
    /// Written by the extraction thread and read by the timer tick on the UI thread; the form
    /// closes once it equals totalEntries.
    /// </summary>
    private int extractedEntries;

    private bool openWhenDone = true;

    private IContainer components;

    private LoadingCircle loadingCircle;

    private Button downloadButton;

    private ProgressBar progressBar;

    private Label statusLabel;

    private Label percentLabel;

    private System.Windows.Forms.Timer extractTimer;

    public DownloadForm(string name, string url, string fileName, bool autoStart = false, bool extract = false, bool showButton = true, bool openWhenDone = true)
    {
        this.InitializeComponent();
        LocalizationHelper.TranslateControlTree(this);
        if (!showButton)
        {
            this.downloadButton.Hide();
        }
        this.Text = name + StringTable.Get(-2080723596) + this.Text;
        this.displayName = name;
        this.downloadButton.Text = string.Concat(this.downloadButton.Text, name);
        this.downloadUrl = url;
        this.openWhenDone = openWhenDone;
        // Both the download and the later zip read use this same path.
        this.ArchivePath = string.Concat(PathHelper.GetFolder(PathLocation.Temp), StringTable.Get(-2080723137), fileName);
        this.webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.OnDownloadProgressChanged);
        this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(this.OnDownloadFileCompleted);
        this.autoStart = autoStart;
        this.extractAfterDownload = extract;
    }

    private void StartExtraction()
    {
        this.statusLabel.Text = LocalizationHelper.GetString(559);
        this.extractTimer.Start();
        (new Thread(new ThreadStart(this.ExtractArchive))).Start();
    }

    private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        this.HideSpinner();
        // An error that comes with cancellation shows no message; Succeeded still ends false
        // through !e.Cancelled.
        if (e.Error != null && !e.Cancelled)
        {
            MessageDialog.Show(string.Concat(LocalizationHelper.GetString(560), StringTable.Get(-2080723618), e.Error.ToString()), false, false);
            this.Succeeded = false;
        }
        else
        {
            this.Succeeded = !e.Cancelled;
        }
        if (this.Succeeded)
        {
            if (this.extractAfterDownload)
            {
                // Cleared so that only the timer tick can set it again after every entry is
                // extracted; returning here keeps the form open during extraction.
                this.Succeeded = false;
                this.StartExtraction();
                return;
            }
            if (this.openWhenDone)
            {
                // Declining the prompt shows the saved path and starts another process with it;
                // accepting lets the shell open the file with its associated program.
                if (!MessageDialog.Show(string.Concat(this.displayName, StringTable.Get(-2080723596), LocalizationHelper.GetString(561))))
                {
                    MessageDialog.Show(string.Concat(LocalizationHelper.GetString(562), StringTable.Get(-2080724216), this.ArchivePath), false, false);
                    System.Diagnostics.Process.Start(StringTable.Get(-2080719593), string.Format(StringTable.Get(-2080719606), this.ArchivePath));
                }
                else
                {
                    System.Diagnostics.Process.Start(this.ArchivePath);
                }
            }
        }
        // Reached after failure, cancellation or the open prompt, but not when extraction has
        // started.
        this.Close();
    }

    private void ShowSpinner()
    {
        this.loadingCircle.Visible = true;
        this.loadingCircle.Active = true;
    }

    private void HideSpinner()
    {
        this.loadingCircle.Visible = false;
        this.loadingCircle.Active = false;
    }

    private void StopAndClose()
    {
        this.HideSpinner();
        this.extractTimer.Stop();
        this.Close();
    }

    private async void OnDownloadButtonClick(object sender, EventArgs e)
    {
        // The spinner's visibility doubles as the in-progress flag: the first click starts the
        // download, a second click cancels and closes.
        if (!this.loadingCircle.Visible)
        {
            this.ShowSpinner();
            this.downloadButton.Text = LocalizationHelper.GetString(203);
        }
        else
        {
            this.webClient.CancelAsync();
            this.StopAndClose();
            return;
        }
        try
        {
            // WebClient also raises DownloadFileCompleted for this call, so errors and
            // cancellation are handled there rather than from the awaited exception.
            await this.webClient.DownloadFileTaskAsync(new Uri(this.downloadUrl), this.ArchivePath);
        }
        catch
        {
        }
    }

    public void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        // ProgressPercentage runs 0–100, matching the bar's default Maximum.
        this.progressBar.Value = e.ProgressPercentage;
        string str = this.progressBar.Value.ToString();
        this.percentLabel.Text = string.Concat(str, StringTable.Get(-2080719362));
    }

    private void OnExtractTimerTick(object sender, EventArgs e)
    {
        this.progressBar.Maximum = this.totalEntries;
        this.progressBar.Value = this.extractedEntries;
        // Example: 3 of 8 entries gives 37.5, which Convert.ToInt32 rounds to the even 38.
        this.percentLabel.Text = string.Concat(Convert.ToInt32((double)this.extractedEntries / (double)this.totalEntries * 100), StringTable.Get(-2080719362));
        if (this.extractedEntries == this.totalEntries)
        {
            this.extractTimer.Enabled = false;
            // Extraction alone is not enough: success also requires AppConfig.IsSetupComplete.
            this.Succeeded = AppConfig.IsSetupComplete();
            this.Close();
        }
    }

    private void OnFormShown(object sender, EventArgs e)
    {
        if (this.autoStart)
        {
            // The null arguments are never read by the click handler.
            this.OnDownloadButtonClick(null, null);
        }
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // Only a user close during an active download or extraction asks for confirmation;
        // refusing sets e.Cancel and keeps the form open.
        if (e.CloseReason == CloseReason.UserClosing && this.loadingCircle.Visible)
        {
            if (MessageDialog.Show(LocalizationHelper.GetString(563)))
            {
                this.webClient.CancelAsync();
                this.StopAndClose();
                return;
            }
            e.Cancel = true;
        }
    }

    private void OnLoadingCircleClick(object sender, EventArgs e)
    {
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        this.loadingCircle = new LoadingCircle();
        this.downloadButton = new Button();
        this.progressBar = new ProgressBar();
        this.statusLabel = new Label();
        this.percentLabel = new Label();
        this.extractTimer = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        this.loadingCircle.Active = false;
        this.loadingCircle.BackColor = Color.Transparent;
        this.loadingCircle.Color = Color.DarkGray;
        this.loadingCircle.ForeColor = SystemColors.HotTrack;
        this.loadingCircle.InnerCircleRadius = 5;
        this.loadingCircle.Location = new Point(370, 28);
        this.loadingCircle.Name = StringTable.Get(-2080719386);
        this.loadingCircle.NumberSpoke = 12;
        this.loadingCircle.OuterCircleRadius = 11;
        this.loadingCircle.RotationSpeed = 80;
        this.loadingCircle.Size = new Size(54, 49);
        this.loadingCircle.SpokeThickness = 2;
        this.loadingCircle.StylePreset = LoadingCircle.StylePresets.MacOSX;
        this.loadingCircle.TabIndex = 17;
        this.loadingCircle.Text = StringTable.Get(-2080719386);
        this.loadingCircle.Visible = false;
        this.loadingCircle.Click += new EventHandler(this.OnLoadingCircleClick);
        this.downloadButton.BackColor = Color.FromArgb(33, 33, 33);
        this.downloadButton.FlatStyle = FlatStyle.Flat;
        this.downloadButton.ForeColor = Color.White;
        this.downloadButton.Location = new Point(138, 70);
        this.downloadButton.Name = StringTable.Get(-2080723476);
        this.downloadButton.Size = new Size(116, 35);
        this.downloadButton.TabIndex = 18;
        this.downloadButton.Tag = StringTable.Get(-2080719398);
        this.downloadButton.UseVisualStyleBackColor = false;
        this.downloadButton.Click += new EventHandler(this.OnDownloadButtonClick);
        this.progressBar.Location = new Point(42, 41);
        this.progressBar.Name = StringTable.Get(-2080726911);
        this.progressBar.Size = new Size(287, 23);
        this.progressBar.TabIndex = 19;
        this.statusLabel.Font = new System.Drawing.Font(StringTable.Get(-2080723516), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.statusLabel.ForeColor = Color.White;
        this.statusLabel.Location = new Point(11, 9);
        this.statusLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.statusLabel.Name = StringTable.Get(-2080724314);
        this.statusLabel.Size = new Size(407, 16);
        this.statusLabel.TabIndex = 93;
        this.statusLabel.Tag = StringTable.Get(-2080723983);
        this.statusLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.percentLabel.AutoEllipsis = true;
        this.percentLabel.Location = new Point(329, 45);
        this.percentLabel.Name = StringTable.Get(-2080723521);
        this.percentLabel.Size = new Size(35, 17);
        this.percentLabel.TabIndex = 94;
        this.percentLabel.Text = StringTable.Get(-2080719362);
        this.percentLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.extractTimer.Interval = 10;
        this.extractTimer.Tick += new EventHandler(this.OnExtractTimerTick);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.FromArgb(26, 26, 26);
        this.ClientSize = new Size(429, 115);
        this.Controls.Add(this.percentLabel);
        this.Controls.Add(this.statusLabel);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.downloadButton);
        this.Controls.Add(this.loadingCircle);
        this.ForeColor = Color.White;
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.Get(-2080719420);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Tag = StringTable.Get(-2080719435);
        this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
        this.Load += new EventHandler(this.OnFormLoad);
        this.Shown += new EventHandler(this.OnFormShown);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Runs on the worker thread from StartExtraction and overwrites existing files in
    /// AppConfig.ExtractFolder without asking.
    /// </summary>
    private void ExtractArchive()
    {
        try
        {
            ZipFile zipFile = ZipFile.Read(this.ArchivePath);
            this.totalEntries = zipFile.Count;
            foreach (ZipEntry zipEntry in zipFile)
            {
                zipEntry.Extract(AppConfig.ExtractFolder, ExtractExistingFileAction.OverwriteSilently);
                this.extractedEntries = this.extractedEntries + 1;
            }
        }
        catch (Exception ex)
        {
            // A window the user has already closed is left as it is.
            if (!this.IsHandleCreated)
            {
                return;
            }
            // BeginInvoke moves the message and StopAndClose onto the UI thread that owns the
            // form's controls.
            this.BeginInvoke(new Action(() =>
            {
                this.Succeeded = false;
                MessageDialog.Show(ex.Message, false, false);
                this.StopAndClose();
            }));
        }
    }
}
