using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The designer's editor for a list panel's settings (MainWindow.PageView.cs, on a double click): its
/// title, its entries one per line, and for the media panels (mode 0 text, 1 video, 2 audio) where
/// the entries come from (OptionIndex, the folder Caption) and the three options. The other modes
/// (3 review, 4 upload, 5 exit, 6 banner) edit the title and the entries only. The caller reads
/// the values back when Accepted is true.
/// </summary>
public sealed class EditDialog : Form
{
	private readonly int mode;
	private readonly TextBox headerBox = new TextBox();
	private readonly TextBox entriesBox = new TextBox();
	private readonly NumericUpDown sourceBox = new NumericUpDown();
	private readonly TextBox folderBox = new TextBox();
	private readonly CheckBox optionABox = new CheckBox();
	private readonly CheckBox optionBBox = new CheckBox();
	private readonly CheckBox optionCBox = new CheckBox();

	public bool Accepted;
	public List<string> Entries;
	public string HeaderText;
	public string Caption;
	public int OptionIndex;
	public bool OptionA;
	public bool OptionB;
	public bool OptionC;

	/// <summary>
	/// The panel's seconds between entries, as the caller gives it; the dialog does not change it.
	/// </summary>
	public double Seconds;

	public EditDialog(List<string> entries, int mode, int optionIndex, string caption, string headerText, bool optionA, double seconds, bool optionB, bool optionC)
	{
		this.mode = mode;
		Entries = new List<string>(entries ?? new List<string>());
		OptionIndex = optionIndex;
		Caption = caption ?? string.Empty;
		HeaderText = headerText ?? string.Empty;
		OptionA = optionA;
		Seconds = seconds;
		OptionB = optionB;
		OptionC = optionC;
		InitializeComponent();
		LocalizationHelper.TranslateControlTree(this);
	}

	private bool IsMediaPanel => mode <= 2;

	private void InitializeComponent()
	{
		Text = Application.ProductName;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterScreen;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		TopMost = true;
		ClientSize = new Size(440, IsMediaPanel ? 430 : 330);

		TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(8) };
		table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

		headerBox.Text = HeaderText;
		headerBox.Dock = DockStyle.Fill;
		AddRow(table, "Title", headerBox, null);

		entriesBox.Multiline = true;
		entriesBox.ScrollBars = ScrollBars.Both;
		entriesBox.WordWrap = false;
		entriesBox.Height = 170;
		entriesBox.Dock = DockStyle.Fill;
		entriesBox.Lines = Entries.ToArray();
		Button addButton = null;
		if (mode == 1 || mode == 2)
		{
			addButton = new Button { Text = "...", AutoSize = true };
			addButton.Click += OnAddFilesClick;
		}
		AddRow(table, "Entries", entriesBox, addButton);

		if (IsMediaPanel)
		{
			sourceBox.Minimum = 0;
			sourceBox.Maximum = 3;
			sourceBox.Value = Math.Max(0, Math.Min(3, OptionIndex));
			AddRow(table, "Source", sourceBox, null);

			folderBox.Text = Caption;
			folderBox.Dock = DockStyle.Fill;
			Button folderButton = new Button { Text = "...", AutoSize = true };
			folderButton.Click += OnFolderClick;
			AddRow(table, "Folder", folderBox, folderButton);

			optionABox.Text = "Random order";
			optionABox.Checked = OptionA;
			optionABox.AutoSize = true;
			AddRow(table, string.Empty, optionABox, null);
			optionBBox.Text = "Option B";
			optionBBox.Checked = OptionB;
			optionBBox.AutoSize = true;
			AddRow(table, string.Empty, optionBBox, null);
			optionCBox.Text = "Option C";
			optionCBox.Checked = OptionC;
			optionCBox.AutoSize = true;
			AddRow(table, string.Empty, optionCBox, null);
		}

		FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(8) };
		Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		okButton.Click += OnOkClick;
		buttons.Controls.Add(cancelButton);
		buttons.Controls.Add(okButton);
		AcceptButton = okButton;
		CancelButton = cancelButton;

		Controls.Add(table);
		Controls.Add(buttons);
	}

	private static void AddRow(TableLayoutPanel table, string label, Control control, Control extra)
	{
		int row = table.RowCount++;
		table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
		table.Controls.Add(control, 1, row);
		if (extra != null)
		{
			table.Controls.Add(extra, 2, row);
		}
	}

	/// <summary>
	/// Adds the picked files to the entries of a video or audio panel.
	/// </summary>
	private void OnAddFilesClick(object sender, EventArgs e)
	{
		using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true })
		{
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				List<string> lines = new List<string>(entriesBox.Lines);
				lines.AddRange(dialog.FileNames);
				entriesBox.Lines = lines.ToArray();
			}
		}
	}

	private void OnFolderClick(object sender, EventArgs e)
	{
		using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = folderBox.Text })
		{
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				folderBox.Text = dialog.SelectedPath;
			}
		}
	}

	/// <summary>
	/// Takes the values over; empty lines are not entries.
	/// </summary>
	private void OnOkClick(object sender, EventArgs e)
	{
		HeaderText = headerBox.Text;
		Entries = new List<string>();
		foreach (string line in entriesBox.Lines)
		{
			if (line.Trim() != string.Empty)
			{
				Entries.Add(line.Trim());
			}
		}
		if (IsMediaPanel)
		{
			OptionIndex = (int)sourceBox.Value;
			Caption = folderBox.Text;
			OptionA = optionABox.Checked;
			OptionB = optionBBox.Checked;
			OptionC = optionCBox.Checked;
		}
		Accepted = true;
	}
}
