/*
 * Shows a fixed-size notice window with an image, text and buttons built in InitializeComponent,
 * then translated and filled from AppConfig. Whether setup is complete decides between showing
 * statusLabel or showing infoLabel with actionButton. The checkbox mirrors AppConfig.aup inverted.
 * Close saves preferences, while actionButton opens a web address and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class NoticeForm : Form
{
	private System.ComponentModel.IContainer components = null;

	private Label titleLabel;

	private PictureBox pictureBox;

	private Label messageLabel;

	private Label infoLabel;

	private Button closeButton;

	private CheckBox showAgainCheckBox;

	private Button actionButton;

	private Label statusLabel;

	public NoticeForm()
	{
		InitializeComponent();
		// Runs after InitializeComponent so every control exists to translate.
		LocalizationHelper.TranslateControlTree(this);
		pictureBox.Image = AppConfig.LoadImage(AppConfig.aws + StringTable.Get(-2080740137), true);
		// Setting Checked may fire the handler, which writes the same aup value back.
		showAgainCheckBox.Checked = !AppConfig.aup;
		statusLabel.Visible = AppConfig.IsSetupComplete();
		infoLabel.Visible = !AppConfig.IsSetupComplete();
		actionButton.Visible = !AppConfig.IsSetupComplete();
	}

	private void closeButton_Click(object sender, EventArgs e)
	{
		// AppConfig.SavePreferences runs before Close so it still happens when the form is closing.
		AppConfig.SavePreferences();
		Close();
	}

	private void showAgainCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		AppConfig.aup = !showAgainCheckBox.Checked;
	}

	private void actionButton_Click(object sender, EventArgs e)
	{
		AppConfig.OpenWebsite(StringTable.Get(-2080740146));
		Close();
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
		titleLabel = new Label();
		pictureBox = new PictureBox();
		messageLabel = new Label();
		infoLabel = new Label();
		closeButton = new Button();
		showAgainCheckBox = new CheckBox();
		actionButton = new Button();
		statusLabel = new Label();
		((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
		base.SuspendLayout();
		titleLabel.Font = new Font(StringTable.Get(-2080723516), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		titleLabel.ForeColor = Color.White;
		titleLabel.Location = new Point(321, 14);
		titleLabel.Name = StringTable.Get(-2080724347);
		titleLabel.Size = new Size(288, 56);
		titleLabel.TabIndex = 150;
		titleLabel.Tag = StringTable.Get(-2080740192);
		pictureBox.Location = new Point(6, 14);
		pictureBox.Name = StringTable.Get(-2080723926);
		pictureBox.Size = new Size(306, 318);
		pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
		pictureBox.TabIndex = 151;
		pictureBox.TabStop = false;
		messageLabel.Font = new Font(StringTable.Get(-2080723516), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
		messageLabel.ForeColor = Color.White;
		messageLabel.Location = new Point(321, 84);
		messageLabel.Name = StringTable.Get(-2080723521);
		messageLabel.Size = new Size(288, 165);
		messageLabel.TabIndex = 152;
		messageLabel.Tag = StringTable.Get(-2080740180);
		infoLabel.Font = new Font(StringTable.Get(-2080723516), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		infoLabel.ForeColor = Color.White;
		infoLabel.Location = new Point(318, 249);
		infoLabel.Name = StringTable.Get(-2080740200);
		infoLabel.Size = new Size(291, 83);
		infoLabel.TabIndex = 159;
		infoLabel.Tag = StringTable.Get(-2080740219);
		closeButton.BackColor = Color.FromArgb(33, 33, 33);
		closeButton.Cursor = Cursors.Default;
		closeButton.FlatStyle = FlatStyle.Flat;
		closeButton.ForeColor = Color.White;
		closeButton.Location = new Point(489, 343);
		closeButton.Name = StringTable.Get(-2080723832);
		closeButton.Size = new Size(97, 28);
		closeButton.TabIndex = 161;
		closeButton.Tag = StringTable.Get(-2080739471);
		closeButton.Text = StringTable.Get(-2080722387);
		closeButton.UseVisualStyleBackColor = false;
		closeButton.Click += new EventHandler(closeButton_Click);
		showAgainCheckBox.AutoSize = true;
		showAgainCheckBox.ForeColor = Color.White;
		showAgainCheckBox.Location = new Point(12, 350);
		showAgainCheckBox.Name = StringTable.Get(-2080723779);
		showAgainCheckBox.Size = new Size(127, 17);
		showAgainCheckBox.TabIndex = 164;
		showAgainCheckBox.Tag = StringTable.Get(-2080739462);
		showAgainCheckBox.Text = StringTable.Get(-2080739482);
		showAgainCheckBox.UseVisualStyleBackColor = true;
		showAgainCheckBox.Visible = false;
		showAgainCheckBox.CheckedChanged += new EventHandler(showAgainCheckBox_CheckedChanged);
		actionButton.BackColor = Color.FromArgb(33, 33, 33);
		actionButton.Cursor = Cursors.Default;
		actionButton.FlatStyle = FlatStyle.Flat;
		actionButton.Font = new Font(StringTable.Get(-2080723516), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		actionButton.ForeColor = Color.White;
		actionButton.Location = new Point(341, 343);
		actionButton.Name = StringTable.Get(-2080723562);
		actionButton.Size = new Size(119, 28);
		actionButton.TabIndex = 0;
		actionButton.Tag = StringTable.Get(-2080739518);
		actionButton.Text = StringTable.Get(-2080739506);
		actionButton.UseVisualStyleBackColor = false;
		actionButton.Click += new EventHandler(actionButton_Click);
		statusLabel.BackColor = Color.FromArgb(0, 192, 0);
		statusLabel.Font = new Font(StringTable.Get(-2080723516), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
		statusLabel.ForeColor = Color.FromArgb(26, 26, 26);
		statusLabel.Location = new Point(341, 293);
		statusLabel.Name = StringTable.Get(-2080739521);
		statusLabel.Size = new Size(245, 39);
		statusLabel.TabIndex = 165;
		statusLabel.Tag = StringTable.Get(-2080739539);
		statusLabel.TextAlign = ContentAlignment.MiddleCenter;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.FromArgb(26, 26, 26);
		base.ClientSize = new Size(621, 381);
		base.Controls.Add(statusLabel);
		base.Controls.Add(actionButton);
		base.Controls.Add(showAgainCheckBox);
		base.Controls.Add(closeButton);
		base.Controls.Add(infoLabel);
		base.Controls.Add(messageLabel);
		base.Controls.Add(pictureBox);
		base.Controls.Add(titleLabel);
		base.FormBorderStyle = FormBorderStyle.FixedSingle;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = StringTable.Get(-2080739559);
		base.StartPosition = FormStartPosition.CenterScreen;
		base.Tag = StringTable.Get(-2080739344);
		((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
