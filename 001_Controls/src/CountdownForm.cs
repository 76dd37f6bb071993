/*
 * A dialog that counts down from five and closes itself at zero, or earlier when the close button
 * is clicked. Its timer is enabled in InitializeComponent with a one-second interval, so ticking
 * starts as soon as the form exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class CountdownForm : Form
{
  private IContainer components;
  private Label messageLabel;
  private Label countdownTextLabel;
  private Label countdownLabel;
  private Timer countdownTimer;
  private Label secondsLabel;
  private Button closeButton;
  private int secondsLeft = 5;

  public CountdownForm()
  {
    this.InitializeComponent();
    LocalizationHelper.TranslateControlTree((Control) this);
    // Replaces the designer text with the starting count.
    this.countdownLabel.Text = this.secondsLeft.ToString();
  }

  private void OnTimerTick(object sender, EventArgs e)
  {
    // The count goes 5, 4 and so on down to 0. At 0 the timer is disabled before Close, so no
    // further tick fires.
    --this.secondsLeft;
    this.countdownLabel.Text = this.secondsLeft.ToString();
    if (this.secondsLeft != 0)
      return;
    this.countdownTimer.Enabled = false;
    this.Close();
  }

  private void OnCloseClick(object sender, EventArgs e)
  {
    this.countdownTimer.Stop();
    this.Close();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.components = (IContainer) new Container();
    this.messageLabel = new Label();
    this.countdownTextLabel = new Label();
    this.countdownLabel = new Label();
    this.countdownTimer = new Timer(this.components);
    this.secondsLabel = new Label();
    this.closeButton = new Button();
    this.SuspendLayout();
    this.messageLabel.Font = new Font(StringTable.Get(-2080723516), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
    this.messageLabel.ForeColor = Color.White;
    this.messageLabel.Location = new Point(21, 24);
    this.messageLabel.Name = StringTable.Get(-2080723521);
    this.messageLabel.Size = new Size(451, 54);
    this.messageLabel.TabIndex = 1;
    this.messageLabel.Tag = (object) StringTable.Get(-2080763775);
    this.messageLabel.TextAlign = ContentAlignment.TopCenter;
    this.countdownTextLabel.Font = new Font(StringTable.Get(-2080723516), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
    this.countdownTextLabel.ForeColor = Color.White;
    this.countdownTextLabel.Location = new Point(13, 107);
    this.countdownTextLabel.Name = StringTable.Get(-2080724314);
    this.countdownTextLabel.Size = new Size(297, 29);
    this.countdownTextLabel.TabIndex = 2;
    this.countdownTextLabel.Tag = (object) StringTable.Get(-2080763764);
    this.countdownTextLabel.TextAlign = ContentAlignment.TopRight;
    this.countdownLabel.BackColor = Color.White;
    this.countdownLabel.Font = new Font(StringTable.Get(-2080723516), 27.75f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
    this.countdownLabel.ForeColor = Color.FromArgb(26, 26, 26);
    this.countdownLabel.Location = new Point(316, 93);
    this.countdownLabel.Name = StringTable.Get(-2080723893);
    this.countdownLabel.Size = new Size(44, 44);
    this.countdownLabel.TabIndex = 3;
    this.countdownLabel.Text = StringTable.Get(-2080763017);
    this.countdownLabel.TextAlign = ContentAlignment.MiddleCenter;
    this.countdownTimer.Enabled = true;
    this.countdownTimer.Interval = 1000;
    this.countdownTimer.Tick += new EventHandler(this.OnTimerTick);
    this.secondsLabel.Font = new Font(StringTable.Get(-2080723516), 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
    this.secondsLabel.ForeColor = Color.White;
    this.secondsLabel.Location = new Point(365, 105);
    this.secondsLabel.Name = StringTable.Get(-2080724347);
    this.secondsLabel.Size = new Size(107, 29);
    this.secondsLabel.TabIndex = 4;
    this.secondsLabel.Tag = (object) StringTable.Get(-2080763009);
    this.secondsLabel.TextAlign = ContentAlignment.MiddleLeft;
    this.closeButton.BackColor = Color.FromArgb(33, 33, 33);
    this.closeButton.FlatStyle = FlatStyle.Flat;
    this.closeButton.ForeColor = Color.White;
    this.closeButton.Location = new Point(185, 159);
    this.closeButton.Name = StringTable.Get(-2080723476);
    this.closeButton.Size = new Size(141, 31);
    this.closeButton.TabIndex = 5;
    this.closeButton.Tag = (object) StringTable.Get(-2080763030);
    this.closeButton.UseVisualStyleBackColor = false;
    this.closeButton.Click += new EventHandler(this.OnCloseClick);
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.BackColor = Color.FromArgb(26, 26, 26);
    this.ClientSize = new Size(493, 202);
    this.ControlBox = false;
    this.Controls.Add((Control) this.closeButton);
    this.Controls.Add((Control) this.secondsLabel);
    this.Controls.Add((Control) this.countdownLabel);
    this.Controls.Add((Control) this.countdownTextLabel);
    this.Controls.Add((Control) this.messageLabel);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = StringTable.Get(-2080763051);
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Tag = (object) StringTable.Get(-2080763086);
    this.ResumeLayout(false);
  }
}
