using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The alert the kiosk window shows each second while AppConfig.ShowAlert is set (MainWindow.cs,
/// OnSecondTick): a small window on top in the screen's top right corner with the warning sign and
/// the error text. It takes no focus from the kiosk, and closing it only hides it, so the next
/// second's Show brings it back while the alert lasts.
/// </summary>
public sealed class AlertForm : Form
{
	private readonly Label messageLabel = new Label();

	public AlertForm()
	{
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		ShowInTaskbar = false;
		TopMost = true;
		StartPosition = FormStartPosition.Manual;
		ClientSize = new Size(320, 72);
		Rectangle area = Screen.PrimaryScreen.WorkingArea;
		Location = new Point(area.Right - Width - 8, area.Top + 8);

		PictureBox icon = new PictureBox { Image = SystemIcons.Warning.ToBitmap(), SizeMode = PictureBoxSizeMode.CenterImage };
		icon.SetBounds(8, 8, 48, 56);
		messageLabel.SetBounds(64, 8, 248, 56);
		messageLabel.TextAlign = ContentAlignment.MiddleLeft;
		Controls.Add(icon);
		Controls.Add(messageLabel);
	}

	protected override bool ShowWithoutActivation => true;

	protected override void OnVisibleChanged(System.EventArgs e)
	{
		if (Visible)
		{
			messageLabel.Text = AppConfig.ErrorText;
		}
		base.OnVisibleChanged(e);
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		if (e.CloseReason == CloseReason.UserClosing)
		{
			e.Cancel = true;
			Hide();
		}
		base.OnFormClosing(e);
	}
}
