using Emgu.CV;
using Emgu.CV.Structure;
using Microsoft.Win32;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

public static partial class AppConfig
{
	public static void LoadSettings3()
	{
		if (IsEnabled)
		{
			Values.Clear();
			try
			{
				if (File.Exists(ConfigDirectory + "\\Language.txt"))
				{
					using (StreamReader streamReader = File.OpenText(ConfigDirectory + "\\Language.txt"))
					{
						string line = null;
						while ((line = streamReader.ReadLine()) != null)
						{
							if (line != string.Empty)
							{
								int num = line.IndexOf('=');

								if (num > -1)
								{
									Values.Add(Left(line, num).ToLower(), Right(line, num + 1));
								}
							}
						}
					}
					{
						string language = bmz("Language");

						if (language != string.Empty)
						{
							CurrentLanguage = language;
						}
					}
				}
			}
			catch
			{
			}
		}
	}

    public sealed class CodeEntry
    {
        public int Id;
        public string Name;
    }

    public sealed class ImageInfo
    {
        public int Width;
        public int Height;
        public string FileName;
    }

    public sealed class RecordInfo
    {
        public int Number;
        public string Title;
        public string Author;
        public string Url;
    }

    public sealed class ChoiceItem
    {
        public int Index;
        public string Label;

        public override string ToString()
        {
            return Label;
        }
    }

	private sealed class TextHolder
	{
		public string Text;
	}

	private sealed class TaggedText
	{
		public int Order;

		public string Value;
	}
}

public sealed class LoadingForm : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label labelDisplay;
    private MRG.Controls.UI.LoadingCircle loadingCircle;
    private System.Windows.Forms.PictureBox pictureLogo;
    private System.Windows.Forms.Timer timerClose;
    private System.Windows.Forms.Panel panelDisplay;
    public LoadingForm(string message)
    {
        InitializeComponent();
        if (message != string.Empty)
        {
            message += '\n';
        }
        this.labelDisplay.Text = message + LocalizationHelper.GetString(19998);
        this.pictureLogo.Image = ImageResources.GetLogo();
        AppConfig.LoadingFormShown = true;
        ShowDialog();
    }
	private void TimerTick(object sender, EventArgs e)
	{
		if (!AppConfig.LoadingFormShown)
		{
			timerClose.Stop();
			Close();
		}
	}

	private void FormLoad(object sender, EventArgs e)
	{
	}

	private void PanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.labelDisplay = new System.Windows.Forms.Label();
		this.loadingCircle = new MRG.Controls.UI.LoadingCircle();
		this.pictureLogo = new System.Windows.Forms.PictureBox();
		this.timerClose = new System.Windows.Forms.Timer(this.components);
		this.panelDisplay = new System.Windows.Forms.Panel();
		((System.ComponentModel.ISupportInitialize)this.pictureLogo).BeginInit();
		this.panelDisplay.SuspendLayout();
		base.SuspendLayout();
		this.labelDisplay.Font = new System.Drawing.Font("微軟正黑體", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.labelDisplay.ForeColor = System.Drawing.Color.White;
		this.labelDisplay.Location = new System.Drawing.Point(109, 7);
		this.labelDisplay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
		this.labelDisplay.Name = "llDisplay";
		this.labelDisplay.Size = new System.Drawing.Size(405, 102);
		this.labelDisplay.TabIndex = 94;
		this.labelDisplay.Tag = "LangTag;Pleasewait;2128";
		this.labelDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.loadingCircle.Active = true;
		this.loadingCircle.BackColor = System.Drawing.Color.Transparent;
		this.loadingCircle.Color = System.Drawing.Color.DarkGray;
		this.loadingCircle.ForeColor = System.Drawing.SystemColors.HotTrack;
		this.loadingCircle.InnerCircleRadius = 5;
		this.loadingCircle.Location = new System.Drawing.Point(519, 30);
		this.loadingCircle.Name = "lcProgress";
		this.loadingCircle.NumberSpoke = 12;
		this.loadingCircle.OuterCircleRadius = 11;
		this.loadingCircle.RotationSpeed = 80;
		this.loadingCircle.Size = new System.Drawing.Size(54, 49);
		this.loadingCircle.SpokeThickness = 2;
		this.loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
		this.loadingCircle.TabIndex = 95;
		this.loadingCircle.Text = "loadingCircle1";
		this.pictureLogo.Location = new System.Drawing.Point(12, 16);
		this.pictureLogo.Name = "picLogo";
		this.pictureLogo.Size = new System.Drawing.Size(80, 80);
		this.pictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
		this.pictureLogo.TabIndex = 151;
		this.pictureLogo.TabStop = false;
		this.timerClose.Enabled = true;
		this.timerClose.Interval = 10;
		this.timerClose.Tick += new System.EventHandler(this.TimerTick);
		this.panelDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panelDisplay.Controls.Add(this.pictureLogo);
		this.panelDisplay.Controls.Add(this.labelDisplay);
		this.panelDisplay.Controls.Add(this.loadingCircle);
		this.panelDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelDisplay.Location = new System.Drawing.Point(0, 0);
		this.panelDisplay.Name = "pnlDisplay";
		this.panelDisplay.Size = new System.Drawing.Size(583, 118);
		this.panelDisplay.TabIndex = 152;
		this.panelDisplay.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelPaint);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
		base.ClientSize = new System.Drawing.Size(583, 118);
		base.Controls.Add(this.panelDisplay);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		base.Name = "formWait";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Load += new EventHandler(FormLoad);
		((System.ComponentModel.ISupportInitialize)this.pictureLogo).EndInit();
		this.panelDisplay.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}

public sealed class SelectionForm : System.Windows.Forms.Form
{
    public bool Chosen;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonExport;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.ListBox listBooth;
    private System.Windows.Forms.TextBox textHelp;

    public SelectionForm()
    {
		this.InitializeComponent();
        LocalizationHelper.TranslateControlTree(this);
    }

	private void FormLoad(object sender, EventArgs e)
	{
		this.listBooth.Items.Add(LocalizationHelper.GetString(30100) + " (" + AppConfig.GetBoothName(AppConfig.ayt));
		for (int i = 0; i < AppConfig.Booths.Count; i++)
		{
			this.listBooth.Items.Add(AppConfig.Booths[i]);
		}
		this.listBooth.SelectedIndex = 0;
	}
	private void OkClick(object sender, EventArgs e)
	{
		if (this.listBooth.SelectedIndex == 0)
		{
			AppConfig.BoothIndex = -1;
		}
		else
		{
			AppConfig.BoothIndex = ((AppConfig.ChoiceItem)this.listBooth.SelectedItem).Index;
		}
		AppConfig.fzi(AppConfig.BoothIndex);
		this.Chosen = true;
		base.Close();
	}

	private void CancelClick(object sender, EventArgs e)
	{
		base.Close();
	}

	private void ExportClick(object sender, EventArgs e)
	{
		AppConfig.ShowHelp(9002);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.buttonExport = new System.Windows.Forms.Button();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonOk = new System.Windows.Forms.Button();
		this.listBooth = new System.Windows.Forms.ListBox();
		this.textHelp = new System.Windows.Forms.TextBox();
		base.SuspendLayout();
		this.buttonExport.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
		this.buttonExport.Cursor = System.Windows.Forms.Cursors.Default;
		this.buttonExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonExport.Font = new System.Drawing.Font("微軟正黑體", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.buttonExport.ForeColor = System.Drawing.Color.White;
		this.buttonExport.Location = new System.Drawing.Point(86, 396);
		this.buttonExport.Margin = new System.Windows.Forms.Padding(2);
		this.buttonExport.Name = "bnExport";
		this.buttonExport.Size = new System.Drawing.Size(74, 34);
		this.buttonExport.TabIndex = 156;
		this.buttonExport.Tag = "117";
		this.buttonExport.UseVisualStyleBackColor = false;
		this.buttonExport.Click += new EventHandler(ExportClick);
		this.buttonCancel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
		this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Default;
		this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonCancel.Font = new System.Drawing.Font("微軟正黑體", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.buttonCancel.ForeColor = System.Drawing.Color.White;
		this.buttonCancel.Location = new System.Drawing.Point(275, 396);
		this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
		this.buttonCancel.Name = "bnCancel";
		this.buttonCancel.Size = new System.Drawing.Size(82, 34);
		this.buttonCancel.TabIndex = 155;
		this.buttonCancel.Tag = "19";
		this.buttonCancel.UseVisualStyleBackColor = false;
		this.buttonCancel.Click += new EventHandler(CancelClick);
		this.buttonOk.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
		this.buttonOk.Cursor = System.Windows.Forms.Cursors.Default;
		this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonOk.Font = new System.Drawing.Font("微軟正黑體", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.buttonOk.ForeColor = System.Drawing.Color.White;
		this.buttonOk.Location = new System.Drawing.Point(405, 396);
		this.buttonOk.Margin = new System.Windows.Forms.Padding(2);
		this.buttonOk.Name = "bnOK";
		this.buttonOk.Size = new System.Drawing.Size(82, 34);
		this.buttonOk.TabIndex = 157;
		this.buttonOk.Tag = "177";
		this.buttonOk.UseVisualStyleBackColor = false;
		this.buttonOk.Click += new EventHandler(OkClick);
		this.listBooth.BackColor = System.Drawing.Color.FromArgb(46, 46, 46);
		this.listBooth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.listBooth.Font = new System.Drawing.Font("微軟正黑體", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.listBooth.ForeColor = System.Drawing.Color.White;
		this.listBooth.FormattingEnabled = true;
		this.listBooth.IntegralHeight = false;
		this.listBooth.ItemHeight = 16;
		this.listBooth.Location = new System.Drawing.Point(275, 9);
		this.listBooth.Name = "booth";
		this.listBooth.Size = new System.Drawing.Size(213, 371);
		this.listBooth.TabIndex = 160;
		this.textHelp.Location = new System.Drawing.Point(9, 9);
		this.textHelp.Multiline = true;
		this.textHelp.Name = "tbHelpText";
		this.textHelp.ReadOnly = true;
		this.textHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.textHelp.Size = new System.Drawing.Size(256, 371);
		this.textHelp.TabIndex = 161;
		this.textHelp.Tag = "35";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);

		base.ClientSize = new System.Drawing.Size(498, 447);
		base.Controls.Add(this.textHelp);
		base.Controls.Add(this.listBooth);
		base.Controls.Add(this.buttonOk);
		base.Controls.Add(this.buttonExport);
		base.Controls.Add(this.buttonCancel);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.Name = "formImport";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Tag = "7";
		Load += new EventHandler(FormLoad);
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}

public sealed class ChoiceDialog : System.Windows.Forms.Form
{
    public int Result;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pictureLogo;
    private System.Windows.Forms.Button buttonDefault;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonUploaded;
    private System.Windows.Forms.Button buttonEmbedded;

    public ChoiceDialog()
    {
        this.InitializeComponent();
        LocalizationHelper.TranslateControlTree(this);
        this.pictureLogo.Image = ImageResources.GetLogo();
    }

	private void DefaultClick(object sender, EventArgs e)
	{
		this.Result = 1;
	}

	private void UploadedClick(object sender, EventArgs e)
	{
		this.Result = 2;
	}

	private void EmbeddedClick(object sender, EventArgs e)
	{
		this.Result = 3;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.pictureLogo = new System.Windows.Forms.PictureBox();
		this.buttonDefault = new System.Windows.Forms.Button();
		this.buttonOk = new System.Windows.Forms.Button();
		this.buttonUploaded = new System.Windows.Forms.Button();
		this.buttonEmbedded = new System.Windows.Forms.Button();
		((System.ComponentModel.ISupportInitialize)this.pictureLogo).BeginInit();
		base.SuspendLayout();
		this.pictureLogo.Location = new System.Drawing.Point(12, 12);
		this.pictureLogo.Name = "picLogo";
		this.pictureLogo.Size = new System.Drawing.Size(136, 127);
		this.pictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
		this.pictureLogo.TabIndex = 151;
		this.pictureLogo.TabStop = false;
		this.buttonDefault.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);

		this.buttonDefault.Cursor = System.Windows.Forms.Cursors.Default;
		this.buttonDefault.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonDefault.Font = new System.Drawing.Font("微軟正黑體", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.buttonDefault.ForeColor = System.Drawing.Color.White;
		this.buttonDefault.Location = new System.Drawing.Point(167, 61);
		this.buttonDefault.Name = "bnDefault";
		this.buttonDefault.Size = new System.Drawing.Size(262, 30);
		this.buttonDefault.TabIndex = 153;
		this.buttonDefault.Tag = "17370";
		this.buttonDefault.UseVisualStyleBackColor = false;
		this.buttonDefault.Click += new EventHandler(DefaultClick);
		this.buttonOk.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);

		this.buttonOk.Cursor = System.Windows.Forms.Cursors.Default;
		this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonOk.Font = new System.Drawing.Font("微軟正黑體", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.buttonOk.ForeColor = System.Drawing.Color.White;
		this.buttonOk.Location = new System.Drawing.Point(258, 160);
		this.buttonOk.Name = "bnOK";
		this.buttonOk.Size = new System.Drawing.Size(92, 30);
		this.buttonOk.TabIndex = 152;
		this.buttonOk.Tag = "19";
		this.buttonOk.UseVisualStyleBackColor = false;
		this.buttonUploaded.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);

		this.buttonUploaded.Cursor = System.Windows.Forms.Cursors.Default;
		this.buttonUploaded.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonUploaded.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonUploaded.Font = new System.Drawing.Font("微軟正黑體", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.buttonUploaded.ForeColor = System.Drawing.Color.White;
		this.buttonUploaded.Location = new System.Drawing.Point(167, 12);
		this.buttonUploaded.Name = "bnCancel";
		this.buttonUploaded.Size = new System.Drawing.Size(262, 30);
		this.buttonUploaded.TabIndex = 154;
		this.buttonUploaded.Tag = "17371";
		this.buttonUploaded.UseVisualStyleBackColor = false;
		this.buttonUploaded.Click += new EventHandler(UploadedClick);
		this.buttonEmbedded.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);

		this.buttonEmbedded.Cursor = System.Windows.Forms.Cursors.Default;
		this.buttonEmbedded.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonEmbedded.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonEmbedded.Font = new System.Drawing.Font("微軟正黑體", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.buttonEmbedded.ForeColor = System.Drawing.Color.White;
		this.buttonEmbedded.Location = new System.Drawing.Point(167, 109);
		this.buttonEmbedded.Name = "bnCompanyEmbeddedTemplate";
		this.buttonEmbedded.Size = new System.Drawing.Size(262, 30);
		this.buttonEmbedded.TabIndex = 155;
		this.buttonEmbedded.Tag = "17372";
		this.buttonEmbedded.UseVisualStyleBackColor = false;
		this.buttonEmbedded.Click += new EventHandler(EmbeddedClick);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);

		base.ClientSize = new System.Drawing.Size(446, 202);
		base.Controls.Add(this.buttonEmbedded);
		base.Controls.Add(this.buttonUploaded);
		base.Controls.Add(this.buttonDefault);
		base.Controls.Add(this.buttonOk);
		base.Controls.Add(this.pictureLogo);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "formSelectBG";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Tag = "17374";
		((System.ComponentModel.ISupportInitialize)this.pictureLogo).EndInit();
		base.ResumeLayout(false);
	}
}

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ImageResources
{
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;
    internal ImageResources()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new ResourceManager("ImageResources", typeof(ImageResources).Assembly);
        }
        return resourceManager;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo cultureInfo)
    {
        resourceCulture = cultureInfo;
    }

    internal static Bitmap GetLogo()
    {
        return (Bitmap)ImageResources.GetResourceManager().GetObject("com.mileren.right", resourceCulture);
    }

    internal static Bitmap GetCollectionsIcon()
    {
        return (Bitmap)ImageResources.GetResourceManager().GetObject("ic_collections_white", resourceCulture);
    }

    internal static Bitmap GetDropletsIcon()
    {
        return (Bitmap)ImageResources.GetResourceManager().GetObject("ic_droplets", resourceCulture);
    }
}

public sealed class ImagePreview : BaseItem
{
    private Canvas canvas = new Canvas();
    private HitTestImage mainImage = new HitTestImage();
    private HitTestImage overlayImage = new HitTestImage();
    private string overlayName = string.Empty;
    private double overlayWidth;
    private double overlayHeight;
    public ImagePreview()
    {
        CardType = default(Card);
        SetContent(canvas);
        canvas.Children.Add(mainImage);
        canvas.Children.Add(overlayImage);
        overlayImage.IsHitTestVisible = false;
    }

    public override void ResetImages()
    {
        mainImage.Source = null;
        overlayImage.Source = null;
        base.ResetImages();
    }

    public void LoadPreview()
    {
        if (ImagePath.ToLower().Contains(AppConfig.ContentFolder.ToLower()))
        {
            var path = AppConfig.ContentFolder + "\\" + Path.GetFileName(ImagePath);
            if (File.Exists(path))
            {
                mainImage.LoadImage(path, ImageSize);
            }
            PositionOverlay(true);
        }
        else
        {
            var backPath = Path.GetDirectoryName(ImagePath) + "\\" + Path.GetFileNameWithoutExtension(ImagePath) + "_back" + Path.GetExtension(ImagePath);
            if (File.Exists(backPath))
            {
                mainImage.LoadImage(backPath, ImageSize);
            }
        }
    }

    public void ShowCurrentImage()
    {
        mainImage.LoadImage(ImagePath, ImageSize);
        PositionOverlay(false);
    }

	public override string ImagePath
	{
		set
		{
			if (!File.Exists(value))
			{
				value = AppConfig.ContentFolder + value;
				if (!File.Exists(value))
				{
					value = AppConfig.ContentFolder + AppConfig.bid;
				}
			}
			base.ImagePath = value;
			if (ImagePath != string.Empty)
			{
				ShowCurrentImage();
			}
		}
	}

	public string GetOverlayName()
	{
		return this.overlayName;
	}

	public void SetOverlay(string someText)
	{
		this.overlayName = someText;
		if (this.overlayName == string.Empty)
		{
			this.overlayImage.Source = null;
			VisibilityHelper.Hide(this.overlayImage);
		}
		else
		{
			string text = AppConfig.GetStatusText(GetAction());

			this.overlayImage.Source = DrawingHelpers.LoadImage(AppConfig.OverlaysFolder + this.overlayName + "\\" + text + ".png");

			this.overlayWidth = AppConfig.awg;
			this.overlayHeight = AppConfig.awh;
			VisibilityHelper.Show(this.overlayImage);
			PositionOverlay(false);
		}
	}

	private void PositionOverlay(bool addShift)
	{
		if (this.overlayName == string.Empty || !File.Exists(ImagePath))
		{
			return;
		}

		var array = ImagePath.Split('#');

		double width = ViewWidth;
		double height = Height;
		if (this.mainImage.Stretch == System.Windows.Media.Stretch.Uniform)
		{
			AppConfig.FitSize((double)this.mainImage.bitmap.PixelWidth, (double)this.mainImage.bitmap.PixelHeight, ViewWidth, Height, out width, out height);
		}
		else if (ViewWidth < Height)
		{
			width = ViewWidth;
			height = Height;
		}
		else
		{
			width = Height;
			height = Height;
		}
		double left;
		double top;
		if (array.Length < 4)
		{
			left = (ViewWidth - 0.75 * width) / 2.0;
			top = (Height - 0.75 * height) / 2.0;
			this.overlayImage.Width = 0.75 * width;
			this.overlayImage.Height = 0.75 * height;
			DrawingHelpers.SetCanvasPosition(this.overlayImage, left, top);
		}
		else
		{
			var size = Convert.ToInt32(array[2]) * width / 100.0;
			var offset = Convert.ToInt32(array[1]) * height / 100.0 - size / 2.0;
			if (addShift)
			{
				offset += Convert.ToInt32(array[3]) * width / 100.0;
			}

			AppConfig.FitSize(this.overlayWidth, this.overlayHeight, ViewWidth, Height, out width, out height);
			this.overlayImage.Width = size;
			this.overlayImage.Height = size;
			left = (ViewWidth - size) / 2.0;
			top = (Height - height) / 2.0 + offset;
			DrawingHelpers.SetCanvasPosition(this.overlayImage, left, top);
		}
	}

	public override bool UseUniformStretch
	{
		set
		{
			base.UseUniformStretch = value;
			if (value)
			{
				this.mainImage.Stretch = System.Windows.Media.Stretch.Uniform;
				return;
			}
			this.mainImage.Stretch = System.Windows.Media.Stretch.Fill;
		}
	}

	public override double ViewHeight
	{
		set
		{
			base.ViewHeight = value;
			this.UpdateElementSize(this.mainImage);
			this.PositionOverlay(false);
		}
	}

	public override double ViewWidth
	{
		set
		{
			base.ViewWidth = value;
			this.UpdateElementSize(this.mainImage);
			this.PositionOverlay(false);
		}
	}

	public override int Rotation
	{
		set
		{
			base.Rotation = value;
		}
	}

	public override string GetDescription()
	{
		var stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(base.GetDescription());
		stringBuilder.AppendLine("QrZone：" + this.GetOverlayName());
		stringBuilder.AppendLine("Hyperlink：" + ImagePath);

		return stringBuilder.ToString();
	}

	public override void SetAttribute(string name, string value)
	{
		if (name == "QrZone")
		{
			this.SetOverlay(value);
			return;
		}

		if (name == "Hyperlink")
		{
			ImagePath = value;
			return;
		}
		base.SetAttribute(name, value);
	}

	public override void SetCursor(System.Windows.Input.Cursor cursor)
	{
		base.SetCursor(cursor);
		this.ApplyCursor(this.mainImage, cursor);
		this.ApplyCursor(this.overlayImage, cursor);
	}

	public override void Reset()
	{
		base.Reset();
		this.SetOverlay(string.Empty);
		this.ImagePath = "((WebLink))";

		this.IsScalable = false;

		this.UseUniformStretch = true;
	}
}
