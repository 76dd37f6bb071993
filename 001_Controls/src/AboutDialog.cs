/*
 * Shows the product's About dialog: name, version, optional edition text and images, with buttons
 * that close it, start the document and license files under the application folder, open the
 * website, run activation or an update check, and toggle the check-for-updates-on-start
 * preference. Most fixed strings come from StringTable and LocalizationHelper rather than
 * literals. InitializeComponent builds and wires the controls before the constructor translates
 * them and fills in the edition and images. The Load handler then writes the version text and the
 * checkbox state. Callers read UpdateApplied after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

public sealed class AboutDialog : Form
{
    /// <summary>
    /// Set to true only when activation is accepted or CheckForUpdate returns true; in both cases
    /// the dialog then closes itself, so a caller can test this after ShowDialog returns.
    /// </summary>
    public bool UpdateApplied;

    private IContainer components;
    private Button okButton;
    private Label infoLabel;
    private Button documentButton;
    private LinkLabel websiteLink;
    private Label editionLabel;
    private PictureBox appPictureBox;
    private PictureBox logoPictureBox;
    private Button activateButton;
    private Button updateButton;
    private CheckBox optionCheckBox;
    private Button licenseButton;

    public AboutDialog()
    {
        // Controls must exist before the tree is translated and before the edition label and
        // picture boxes below are touched.
        InitializeComponent();
        LocalizationHelper.TranslateControlTree(this);
        Text = AppConfig.GetProductName(false);

        // An index of -1 or lower means no edition, and the label keeps the hidden state set in
        // InitializeComponent; otherwise the index must be within EditionNames.
        if (AppConfig.EditionIndex > -1)
        {
            editionLabel.Text = LocalizationHelper.GetString(406) +
                                StringTable.Get(-2080723596) +
                                AppConfig.EditionNames[AppConfig.EditionIndex] +
                                StringTable.Get(-2080723588) +
                                LocalizationHelper.GetString(407);

            editionLabel.Visible = true;
        }

        appPictureBox.Image = AppConfig.GetAppIcon();
        // The logo comes from a file under the application folder, while the app picture comes
        // from AppConfig.GetAppIcon.
        logoPictureBox.Image = AppConfig.LoadImage(AppConfig.AppFolder + StringTable.Get(-2080723612), true);
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        Close();
    }

    private void AboutDialog_Load(object sender, EventArgs e)
    {
        // Version text is built as Major, Minor and Build joined by the same separator string, so
        // version 2.5.103 shows those three numbers in that order; Revision is not shown.
        infoLabel.Text = AppConfig.GetProductName(false) +
                         StringTable.Get(-2080723588) +
                         LocalizationHelper.GetString(408) +
                         StringTable.Get(-2080723596) +
                         AppConfig.Version.Major +
                         StringTable.Get(-2080723626) +
                         AppConfig.Version.Minor +
                         StringTable.Get(-2080723626) +
                         AppConfig.Version.Build +
                         StringTable.Get(-2080723618) +
                         LocalizationHelper.GetString(409) +
                         StringTable.Get(-2080723639);
        // Setting Checked can raise CheckedChanged, which just writes the same value back to
        // AppConfig and the saved preferences.
        optionCheckBox.Checked = AppConfig.CheckForUpdatesOnStart;
    }

    private void OnDocumentClick(object sender, EventArgs e)
    {
        Process.Start(AppConfig.AppFolder + StringTable.Get(-2080723689));
    }

    private void OnWebsiteLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        AppConfig.OpenWebsite(string.Empty);
    }

    private void OnActivateClick(object sender, EventArgs e)
    {
        // ShowDialog blocks until the activation form closes, so Accepted is read only after the
        // user has finished with it.
        ActivationForm dialog = new ActivationForm();
        dialog.ShowDialog();

        if (dialog.Accepted)
        {
            UpdateApplied = true;
            // OnOkClick ignores its arguments, so passing nulls just closes the dialog.
            OnOkClick(null, null);
        }
    }

    private void OnUpdateClick(object sender, EventArgs e)
    {
        // Passes false to CheckForUpdate; only a true result marks an update and closes the
        // dialog.
        if (AppConfig.CheckForUpdate(false))
        {
            UpdateApplied = true;
            OnOkClick(null, null);
        }
    }

    private void OnOptionCheckedChanged(object sender, EventArgs e)
    {
        // Each toggle is written to AppConfig and saved at once, not when the dialog closes.
        AppConfig.CheckForUpdatesOnStart = optionCheckBox.Checked;
        AppConfig.SavePreferences();
    }

    private void OnLicenseClick(object sender, EventArgs e)
    {
        Process.Start(AppConfig.AppFolder + StringTable.Get(-2080723703));
    }

    private void OnLogoClick(object sender, EventArgs e)
    {
        AppConfig.OpenWebsite(StringTable.Get(-2080723488));
    }

    private void OnAppPictureClick(object sender, EventArgs e)
    {
        AppConfig.OpenWebsite(string.Empty);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        okButton = new Button();
        infoLabel = new Label();
        documentButton = new Button();
        websiteLink = new LinkLabel();
        editionLabel = new Label();
        logoPictureBox = new PictureBox();
        appPictureBox = new PictureBox();
        activateButton = new Button();
        updateButton = new Button();
        optionCheckBox = new CheckBox();
        licenseButton = new Button();
        ((ISupportInitialize)logoPictureBox).BeginInit();
        ((ISupportInitialize)appPictureBox).BeginInit();
        SuspendLayout();

        okButton.BackColor = Color.FromArgb(33, 33, 33);
        okButton.Cursor = Cursors.Default;
        okButton.FlatStyle = FlatStyle.Flat;
        okButton.ForeColor = Color.White;
        okButton.Location = new Point(449, 338);
        okButton.Name = StringTable.Get(-2080723476);
        okButton.Size = new Size(100, 30);
        okButton.TabIndex = 0;
        okButton.Tag = StringTable.Get(-2080723494);
        okButton.UseVisualStyleBackColor = false;
        okButton.Click += OnOkClick;

        infoLabel.Font = new Font(StringTable.Get(-2080723516), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        infoLabel.ForeColor = Color.White;
        infoLabel.Location = new Point(168, 13);
        infoLabel.Name = StringTable.Get(-2080723521);
        infoLabel.Size = new Size(397, 224);
        infoLabel.TabIndex = 1;
        infoLabel.Tag = StringTable.Get(-2080723540);

        documentButton.BackColor = Color.FromArgb(33, 33, 33);
        documentButton.Cursor = Cursors.Default;
        documentButton.FlatStyle = FlatStyle.Flat;
        documentButton.ForeColor = Color.White;
        documentButton.Location = new Point(132, 338);
        documentButton.Name = StringTable.Get(-2080723562);
        documentButton.Size = new Size(92, 30);
        documentButton.TabIndex = 4;
        documentButton.Tag = StringTable.Get(-2080723580);
        documentButton.Text = StringTable.Get(-2080723570);
        documentButton.UseVisualStyleBackColor = false;
        documentButton.Click += OnDocumentClick;

        websiteLink.AutoSize = true;
        websiteLink.Cursor = Cursors.Default;
        websiteLink.Font = new Font(StringTable.Get(-2080723516), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        websiteLink.LinkColor = Color.FromArgb(0, 122, 204);
        websiteLink.Location = new Point(271, 246);
        websiteLink.Name = StringTable.Get(-2080723871);
        websiteLink.Size = new Size(145, 18);
        websiteLink.TabIndex = 5;
        websiteLink.TabStop = true;
        websiteLink.Text = StringTable.Get(-2080723886);
        websiteLink.LinkClicked += OnWebsiteLinkClicked;

        editionLabel.ForeColor = Color.White;
        editionLabel.Location = new Point(164, 275);
        editionLabel.Name = StringTable.Get(-2080723893);
        editionLabel.Size = new Size(401, 51);
        editionLabel.TabIndex = 145;
        editionLabel.TextAlign = ContentAlignment.MiddleCenter;
        editionLabel.Visible = false;

        logoPictureBox.Cursor = Cursors.Default;
        logoPictureBox.Location = new Point(12, 165);
        logoPictureBox.Name = StringTable.Get(-2080723912);
        logoPictureBox.Size = new Size(150, 72);
        logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        logoPictureBox.TabIndex = 150;
        logoPictureBox.TabStop = false;
        logoPictureBox.Click += OnLogoClick;

        appPictureBox.Cursor = Cursors.Default;
        appPictureBox.Location = new Point(12, 13);
        appPictureBox.Name = StringTable.Get(-2080723926);
        appPictureBox.Size = new Size(150, 137);
        appPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        appPictureBox.TabIndex = 149;
        appPictureBox.TabStop = false;
        appPictureBox.Click += OnAppPictureClick;

        activateButton.BackColor = Color.FromArgb(33, 33, 33);
        activateButton.Cursor = Cursors.Default;
        activateButton.FlatStyle = FlatStyle.Flat;
        activateButton.ForeColor = Color.White;
        activateButton.Location = new Point(246, 338);
        activateButton.Name = StringTable.Get(-2080723940);
        activateButton.Size = new Size(181, 30);
        activateButton.TabIndex = 151;
        activateButton.Tag = StringTable.Get(-2080723957);
        activateButton.Text = StringTable.Get(-2080723723);
        activateButton.UseVisualStyleBackColor = false;
        activateButton.Click += OnActivateClick;

        updateButton.BackColor = Color.FromArgb(33, 33, 33);
        updateButton.Cursor = Cursors.Default;
        updateButton.FlatStyle = FlatStyle.Flat;
        updateButton.ForeColor = Color.White;
        updateButton.Location = new Point(12, 252);
        updateButton.Name = StringTable.Get(-2080723730);
        updateButton.Size = new Size(150, 31);
        updateButton.TabIndex = 152;
        updateButton.Tag = StringTable.Get(-2080723748);
        updateButton.Text = StringTable.Get(-2080723770);
        updateButton.UseVisualStyleBackColor = false;
        updateButton.Click += OnUpdateClick;

        optionCheckBox.AutoSize = true;
        optionCheckBox.ForeColor = Color.White;
        optionCheckBox.Location = new Point(21, 293);
        optionCheckBox.Name = StringTable.Get(-2080723779);
        optionCheckBox.Size = new Size(81, 17);
        optionCheckBox.TabIndex = 153;
        optionCheckBox.Tag = StringTable.Get(-2080723795);
        optionCheckBox.Text = StringTable.Get(-2080723817);
        optionCheckBox.UseVisualStyleBackColor = true;
        optionCheckBox.CheckedChanged += OnOptionCheckedChanged;

        licenseButton.BackColor = Color.FromArgb(33, 33, 33);
        licenseButton.Cursor = Cursors.Default;
        licenseButton.FlatStyle = FlatStyle.Flat;
        licenseButton.ForeColor = Color.White;
        licenseButton.Location = new Point(12, 338);
        licenseButton.Name = StringTable.Get(-2080723832);
        licenseButton.Size = new Size(100, 30);
        licenseButton.TabIndex = 154;
        licenseButton.Tag = StringTable.Get(-2080723082);
        licenseButton.Text = StringTable.Get(-2080723104);
        licenseButton.UseVisualStyleBackColor = false;
        licenseButton.Click += OnLicenseClick;

        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.FromArgb(26, 26, 26);
        ClientSize = new Size(577, 383);
        Controls.Add(licenseButton);
        Controls.Add(optionCheckBox);
        Controls.Add(updateButton);
        Controls.Add(activateButton);
        Controls.Add(logoPictureBox);
        Controls.Add(appPictureBox);
        Controls.Add(editionLabel);
        Controls.Add(websiteLink);
        Controls.Add(documentButton);
        Controls.Add(infoLabel);
        Controls.Add(okButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.Get(-2080723090);
        StartPosition = FormStartPosition.CenterScreen;
        Load += AboutDialog_Load;
        ((ISupportInitialize)logoPictureBox).EndInit();
        ((ISupportInitialize)appPictureBox).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
