using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Reprints photos of the event (the Reprint_Photos action, MainWindow.States.cs): it lists the
/// pictures of the working folder, newest first, shows the one picked and prints it with the
/// number of copies the caller gives.
/// </summary>
public sealed class PhotoDialog : Form
{
	private readonly int copies;
	private readonly ListBox fileList = new ListBox();
	private readonly PictureBox preview = new PictureBox();
	private readonly Button printButton = new Button();
	private string[] files = new string[0];

	public PhotoDialog(int copies)
	{
		this.copies = copies;
		InitializeComponent();
		LocalizationHelper.TranslateControlTree(this);
		LoadFiles();
	}

	private void InitializeComponent()
	{
		Text = Application.ProductName;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterScreen;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		TopMost = true;
		ClientSize = new Size(720, 440);

		fileList.SetBounds(8, 8, 240, 384);
		fileList.SelectedIndexChanged += OnFileSelected;
		fileList.DoubleClick += OnPrintClick;
		preview.SetBounds(256, 8, 456, 384);
		preview.SizeMode = PictureBoxSizeMode.Zoom;
		preview.BorderStyle = BorderStyle.FixedSingle;

		printButton.Text = "Print";
		printButton.SetBounds(528, 400, 88, 30);
		printButton.Enabled = false;
		printButton.Click += OnPrintClick;
		Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
		closeButton.SetBounds(624, 400, 88, 30);
		CancelButton = closeButton;

		Controls.Add(fileList);
		Controls.Add(preview);
		Controls.Add(printButton);
		Controls.Add(closeButton);
	}

	/// <summary>
	/// The photos are the files with the capture extension in the working folder.
	/// </summary>
	private void LoadFiles()
	{
		files = AppConfig.FindFiles(AppConfig.GetWorkingFilePath(), "*" + AppConfig.ImageExtension, SearchOption.TopDirectoryOnly, 0);
		Array.Sort(files, (a, b) => File.GetLastWriteTime(b).CompareTo(File.GetLastWriteTime(a)));
		foreach (string file in files)
		{
			fileList.Items.Add(Path.GetFileName(file));
		}
	}

	/// <summary>
	/// The picture is read into memory, so the file is not kept open while it is shown.
	/// </summary>
	private void OnFileSelected(object sender, EventArgs e)
	{
		printButton.Enabled = fileList.SelectedIndex >= 0;
		if (preview.Image != null)
		{
			preview.Image.Dispose();
			preview.Image = null;
		}
		if (fileList.SelectedIndex < 0)
		{
			return;
		}
		try
		{
			using (FileStream stream = File.OpenRead(files[fileList.SelectedIndex]))
			using (Image image = Image.FromStream(stream))
			{
				preview.Image = new Bitmap(image);
			}
		}
		catch (Exception)
		{
			// A file that is not a readable picture is listed without a preview.
		}
	}

	private void OnPrintClick(object sender, EventArgs e)
	{
		if (fileList.SelectedIndex < 0)
		{
			return;
		}
		AppConfig.PrintImage(files[fileList.SelectedIndex], copies);
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		if (preview.Image != null)
		{
			preview.Image.Dispose();
		}
		base.OnFormClosed(e);
	}
}
