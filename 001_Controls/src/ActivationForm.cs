/*
 * Collects a serial number typed into six three-character boxes, decodes it through AppConfig into
 * a camera count and licence flags, and lets the user save it or delete the licence file. Each
 * change in a box runs OnInputTextChanged, which recomputes the count, updates the OK button and
 * layout image, and moves focus onward once the current box is full. That focus logic relies on
 * OnInputEnter having already set currentTextBox. OK, and Delete after confirmation, both end in
 * ShowWelcomeAndClose, which sets Accepted before closing; Cancel closes with Accepted left false.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public sealed class ActivationForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Set to true only in ShowWelcomeAndClose, so a caller can tell a save or delete from a
	/// cancel.
	/// </summary>
	public bool Accepted;			// OK clicked

	/// <summary>
	/// Count after the offsets in OnInputTextChanged are removed; zero hides the OK button and
	/// layout image.
	/// </summary>
	private int cameraCount;				// number of cameras to use

	private TextBox currentTextBox;			// current TextBox used for entry

	private global::System.ComponentModel.IContainer components;

	private Label promptLabel;

	private TextBox inputTextBox1;

	private Button okButton;

	private TextBox inputTextBox2;

	private Label hyphenLabel1;

	private Label serialNumberLabel;

	private Button cancelButton;

	private PictureBox logoPictureBox;

	private Label instructionsLabel;

	private TextBox inputTextBox3;

	private Label hyphenLabel2;

	private TextBox inputTextBox4;

	private TextBox inputTextBox5;

	private Label hyphenLabel3;

	private Label hyphenLabel4;

	private Button deleteButton;

	private Label hyphenLabel5;

	private TextBox inputTextBox6;

	private PictureBox cameraLayoutPictureBox;


	public ActivationForm()
	{
        this.InitializeComponent();
		// Runs after InitializeComponent so every control exists before its text is translated.
		LocalizationHelper.TranslateControlTree(this);
	}


	private string GetSerialNumber()
	{
		// The boxes are joined with no separators; the hyphen labels are display-only, so a
		// complete entry is 18 characters.
		return this.inputTextBox1.Text + this.inputTextBox2.Text + this.inputTextBox3.Text + this.inputTextBox4.Text + this.inputTextBox5.Text + this.inputTextBox6.Text;
    }


	private void OnInputTextChanged(object sender, EventArgs e)		// digit(s) entered
	{
		this.cameraCount = AppConfig.DecodeCameraCount(this.GetSerialNumber());

		// check for single camera capture

		AppConfig.SingleCameraIndex = -1;
		AppConfig.IsAlternateLicence = false;
		// Decoded values above 8 select single-camera capture: 11 gives SingleCameraIndex 2 and a
		// count of 4. Values 5 to 8 set the alternate licence and drop by 4, so 6 becomes 2. Both
		// flags are reset just above, so an earlier keystroke's result never lingers.
		if (this.cameraCount > 8)
        {
	        AppConfig.SingleCameraIndex = this.cameraCount - 9;

            this.cameraCount = 4;
        }
		else if (this.cameraCount > 4)
		{
			AppConfig.IsAlternateLicence = true;
			this.cameraCount -= 4;
		}


		if (this.cameraCount > 0)
		{
			this.okButton.Text = LocalizationHelper.GetString(454) + StringTable.Get(-2080723596) + AppConfig.GetCameraCountText(this.cameraCount, false);
		    AppConfig.ShowCameraLayoutImage(this.cameraLayoutPictureBox, this.cameraCount);
		}

        this.okButton.Visible = this.cameraCount > 0;
        this.cameraLayoutPictureBox.Visible = this.cameraCount > 0;

		// The zero-count message shows only once all six boxes are full, never during partial
		// entry.
		if (this.inputTextBox1.Text.Length == 3 && this.inputTextBox2.Text.Length == 3 && this.inputTextBox3.Text.Length == 3 && this.inputTextBox4.Text.Length == 3 && this.inputTextBox5.Text.Length == 3 && this.inputTextBox6.Text.Length == 3)
        {
	        if (this.cameraCount == 0)
            {
		        this.instructionsLabel.Text = LocalizationHelper.GetString(455);
		        this.instructionsLabel.Visible = true;
            }
            else
            {
                this.instructionsLabel.Visible = false;
            }
        }

        // A full box passes focus to the next, whose Enter handler clears it; the sixth box has no
        // successor.
        if (this.currentTextBox.Text.Length == 3)
        {
	        if (this.currentTextBox == this.inputTextBox1) 
	        { 
		        this.inputTextBox2.Focus(); 
			
		        return; 
	        }

	        if (this.currentTextBox == this.inputTextBox2) 
	        { 
		        this.inputTextBox3.Focus(); 
			
		        return; 
	        }
			
	        if (this.currentTextBox == this.inputTextBox3) 
	        { 
		        this.inputTextBox4.Focus(); 
			
		        return; 
	        }
			
	        if (this.currentTextBox == this.inputTextBox4)
	        {
		        this.inputTextBox5.Focus();
			
		        return;
	        }

	        if (this.currentTextBox == this.inputTextBox5)
	        {
		        this.inputTextBox6.Focus();
	        }
        }

	}


	private void OnFormLoad(object sender, EventArgs e)			// form loaded
	{
        this.serialNumberLabel.Text = AppConfig.GetSerialNumberText(true);
        this.instructionsLabel.Visible = AppConfig.ShowInstructions;

		this.logoPictureBox.Image = AppConfig.GetLogoImage();
    }


	private void OnOkClick(object sender, EventArgs e)			// OK clicked
	{
		// store booth serial number(s)

		AppConfig.SaveSerialNumber(this.GetSerialNumber());

		this.ShowWelcomeAndClose();
	}


	private void ShowWelcomeAndClose()
	{
		// display welcome message 

	    var lap = StringTable.Get(-2080723618) + LocalizationHelper.GetString(456) + StringTable.Get(-2080723618);
		var laq = string.Empty;

		// A zero count shows the greeting with its own message; otherwise a licence-type line is
		// put in front of it.
		if (this.cameraCount == 0)
		{
			MessageDialog.Show(lap + LocalizationHelper.GetString(457), false, false);
		}
		else
		{
			if (AppConfig.IsAlternateLicence)
            {
	            laq = LocalizationHelper.GetString(458);
            }
			else
			{
				laq = LocalizationHelper.GetString(459);
			}

			MessageDialog.Show(laq + lap + LocalizationHelper.GetString(460), false, false);
		}

        this.Accepted = true;

        this.Close();
    }


	private void OnCancelClick(object sender, EventArgs e)			// Cancel click
	{
		this.Close();
    }


	private void OnInputEnter(object sender, EventArgs e)			// TextBox Entry
	{
		this.currentTextBox = sender as TextBox;
		// Clearing on entry means a revisited box is retyped from empty, and this raises
		// TextChanged, which decodes the shortened serial.
		this.currentTextBox.Text = string.Empty;
    }


	private void OnDeleteClick(object sender, EventArgs e)			// Delete button
	{
		// The licence file is removed only if the confirmation dialog returns true.
		if (MessageDialog.Show(LocalizationHelper.GetString(461)))
		{
			// remove hidden and system attributes (else file won't delete)

			var lbm = new FileInfo(AppConfig.LicenceFilePath);
			lbm.Attributes = FileAttributes.Normal;

			File.Delete(AppConfig.LicenceFilePath);

			this.ShowWelcomeAndClose();
        }

    }


	private void OnInputKeyDown(object sender, KeyEventArgs e)			// key pressed
	{
		// Main-row digits (key values 48 to 57) and keypad digits (96 to 105) pass; any other key
		// is suppressed unless it is Return, Backspace, Left or Right.
		if (e.KeyValue < 48 || e.KeyValue > 57)
		{
            if ((e.KeyValue < 96) || (e.KeyValue > 105))
            {
                e.SuppressKeyPress = (e.KeyCode != Keys.Return) && 
                                     (e.KeyCode != Keys.Back) && 
                                     (e.KeyCode != Keys.Left) && 
                                     (e.KeyCode != Keys.Right);
            }
        }

    }


	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
        {
	        this.components.Dispose();
        }

        base.Dispose(disposing);
	}


	/// <summary>
	/// The OK button and layout image start hidden and are shown by OnInputTextChanged once a
	/// nonzero count is decoded. MaxLength of 3 on each input box is what the length checks there
	/// depend on.
	/// </summary>
	private void InitializeComponent()
    {
	    this.promptLabel = new Label();
	    this.inputTextBox1 = new TextBox();
	    this.okButton = new Button();
	    this.inputTextBox2 = new TextBox();
	    this.hyphenLabel1 = new Label();
	    this.serialNumberLabel = new Label();
	    this.cancelButton = new Button();
	    this.logoPictureBox = new PictureBox();
	    this.instructionsLabel = new Label();
	    this.inputTextBox3 = new TextBox();
	    this.hyphenLabel2 = new Label();
	    this.inputTextBox4 = new TextBox();
	    this.inputTextBox5 = new TextBox();
	    this.hyphenLabel3 = new Label();
	    this.hyphenLabel4 = new Label();
	    this.deleteButton = new Button();
	    this.hyphenLabel5 = new Label();
	    this.inputTextBox6 = new TextBox();
	    this.cameraLayoutPictureBox = new PictureBox();


	    ((global::System.ComponentModel.ISupportInitialize) (this.logoPictureBox)).BeginInit();
	    ((global::System.ComponentModel.ISupportInitialize) (this.cameraLayoutPictureBox)).BeginInit();
	    SuspendLayout();
	    // 
	    // rlblSerialNumber1
	    // 
	    this.promptLabel.Font = new Font(StringTable.Get(-2080723516), 14.25F, FontStyle.Regular, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.promptLabel.ForeColor = Color.White;
	    this.promptLabel.Location = new global::System.Drawing.Point(515, 305);
	    this.promptLabel.Margin = new Padding(8, 0, 8, 0);
	    this.promptLabel.Name = StringTable.Get(-2080723521);
	    this.promptLabel.Size = new Size(744, 69);
	    this.promptLabel.TabIndex = 2;
	    this.promptLabel.Tag = StringTable.Get(-2080724258);

	    // 
	    // rtbxInput1
	    // 
	    this.inputTextBox1.Font = new Font(StringTable.Get(-2080723516), 15.75F, FontStyle.Bold, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.inputTextBox1.ForeColor = Color.Black;
	    this.inputTextBox1.Location = new global::System.Drawing.Point(512, 384);
	    this.inputTextBox1.Margin = new Padding(8, 7, 8, 7);
	    this.inputTextBox1.MaxLength = 3;
	    this.inputTextBox1.Name = StringTable.Get(-2080724280);
	    this.inputTextBox1.Size = new Size(127, 67);
	    this.inputTextBox1.TabIndex = 3;
	    this.inputTextBox1.TextAlign = HorizontalAlignment.Center;
	    this.inputTextBox1.TextChanged += this.OnInputTextChanged;
	    this.inputTextBox1.Enter += this.OnInputEnter;
	    this.inputTextBox1.KeyDown += this.OnInputKeyDown;

	    // 
	    // rbtnOK
	    // 
	    this.okButton.BackColor = Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (122)))), ((int) (((byte) (204)))));
	    this.okButton.Cursor = Cursors.Default;
	    this.okButton.FlatStyle = FlatStyle.Flat;
	    this.okButton.Font = new Font(StringTable.Get(-2080723516), 8.25F, FontStyle.Bold, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.okButton.ForeColor = Color.Black;
	    this.okButton.Location = new global::System.Drawing.Point(851, 482);
	    this.okButton.Margin = new Padding(8, 7, 8, 7);
	    this.okButton.Name = StringTable.Get(-2080723730);
	    this.okButton.Size = new Size(723, 148);
	    this.okButton.TabIndex = 49;
	    this.okButton.UseVisualStyleBackColor = false;
	    this.okButton.Visible = false;
	    this.okButton.Click += this.OnOkClick;

	    // 
	    // rtbxInput2
	    // 
	    this.inputTextBox2.Font = new Font(StringTable.Get(-2080723516), 15.75F, FontStyle.Bold, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.inputTextBox2.ForeColor = Color.Black;
	    this.inputTextBox2.Location = new global::System.Drawing.Point(725, 384);
	    this.inputTextBox2.Margin = new Padding(8, 7, 8, 7);
	    this.inputTextBox2.MaxLength = 3;
	    this.inputTextBox2.Name = StringTable.Get(-2080724297);
	    this.inputTextBox2.Size = new Size(127, 67);
	    this.inputTextBox2.TabIndex = 51;
	    this.inputTextBox2.TextAlign = HorizontalAlignment.Center;
	    this.inputTextBox2.TextChanged += this.OnInputTextChanged;
	    this.inputTextBox2.Enter += this.OnInputEnter;
	    this.inputTextBox2.KeyDown += this.OnInputKeyDown;

	    // 
	    // lblHyphen1
	    // 
	    this.hyphenLabel1.AutoSize = true;
	    this.hyphenLabel1.Font = new Font(StringTable.Get(-2080723516), 21.75F, FontStyle.Regular, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.hyphenLabel1.ForeColor = Color.White;
	    this.hyphenLabel1.Location = new global::System.Drawing.Point(653, 377);
	    this.hyphenLabel1.Margin = new Padding(8, 0, 8, 0);
	    this.hyphenLabel1.Name = StringTable.Get(-2080724314);
	    this.hyphenLabel1.Size = new Size(59, 83);
	    this.hyphenLabel1.TabIndex = 52;
	    this.hyphenLabel1.Text = StringTable.Get(-2080724333);

	    // 
	    // rlblSerialNumber
	    // 
	    this.serialNumberLabel.Font = new Font(StringTable.Get(-2080723516), 14.25F, FontStyle.Regular, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.serialNumberLabel.ForeColor = Color.White;
	    this.serialNumberLabel.Location = new global::System.Drawing.Point(515, 36);
	    this.serialNumberLabel.Margin = new Padding(8, 0, 8, 0);
	    this.serialNumberLabel.Name = StringTable.Get(-2080723893);
	    this.serialNumberLabel.Size = new Size(1197, 269);
	    this.serialNumberLabel.TabIndex = 53;

	    // 
	    // rbtnCancel
	    // 
	    this.cancelButton.BackColor = Color.FromArgb(((int) (((byte) (33)))), ((int) (((byte) (33)))), ((int) (((byte) (33)))));
	    this.cancelButton.Cursor = Cursors.Default;
	    this.cancelButton.FlatStyle = FlatStyle.Flat;
	    this.cancelButton.ForeColor = Color.White;
	    this.cancelButton.Location = new global::System.Drawing.Point(131, 513);
	    this.cancelButton.Margin = new Padding(8, 7, 8, 7);
	    this.cancelButton.Name = StringTable.Get(-2080723476);
	    this.cancelButton.Size = new Size(245, 86);
	    this.cancelButton.TabIndex = 54;
	    this.cancelButton.Tag = StringTable.Get(-2080724325);
	    this.cancelButton.Text = StringTable.Get(-2080724866);
	    this.cancelButton.UseVisualStyleBackColor = false;
	    this.cancelButton.Click += this.OnCancelClick;

	    // 
	    // rpbxLogo
	    // 
	    this.logoPictureBox.Location = new global::System.Drawing.Point(32, 36);
	    this.logoPictureBox.Margin = new Padding(8, 7, 8, 7);
	    this.logoPictureBox.Name = StringTable.Get(-2080723926);
	    this.logoPictureBox.Size = new Size(435, 374);
	    this.logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
	    this.logoPictureBox.TabIndex = 151;
	    this.logoPictureBox.TabStop = false;

	    // 
	    // rlblInstsructions
	    // 
	    this.instructionsLabel.BackColor = Color.Transparent;
	    this.instructionsLabel.Font = new Font(StringTable.Get(-2080723516), 9.75F, FontStyle.Regular, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.instructionsLabel.ForeColor = Color.White;
	    this.instructionsLabel.Location = new global::System.Drawing.Point(589, 491);
	    this.instructionsLabel.Margin = new Padding(8, 0, 8, 0);
	    this.instructionsLabel.Name = StringTable.Get(-2080724347);
	    this.instructionsLabel.Size = new Size(1059, 105);
	    this.instructionsLabel.TabIndex = 152;
	    this.instructionsLabel.Tag = StringTable.Get(-2080725646);
	    this.instructionsLabel.TextAlign = ContentAlignment.MiddleCenter;

	    // 
	    // rtbxInput3
	    // 
	    this.inputTextBox3.Font = new Font(StringTable.Get(-2080723516), 15.75F, FontStyle.Bold, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.inputTextBox3.ForeColor = Color.Black;
	    this.inputTextBox3.Location = new global::System.Drawing.Point(939, 384);
	    this.inputTextBox3.Margin = new Padding(8, 7, 8, 7);
	    this.inputTextBox3.MaxLength = 3;
	    this.inputTextBox3.Name = StringTable.Get(-2080725636);
	    this.inputTextBox3.Size = new Size(127, 67);
	    this.inputTextBox3.TabIndex = 153;
	    this.inputTextBox3.TextAlign = HorizontalAlignment.Center;
	    this.inputTextBox3.TextChanged += this.OnInputTextChanged;
	    this.inputTextBox3.Enter += this.OnInputEnter;
	    this.inputTextBox3.KeyDown += this.OnInputKeyDown;

	    // 
	    // lblHyphen2
	    // 
	    this.hyphenLabel2.AutoSize = true;
	    this.hyphenLabel2.Font = new Font(StringTable.Get(-2080723516), 21.75F, FontStyle.Regular, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.hyphenLabel2.ForeColor = Color.White;
	    this.hyphenLabel2.Location = new global::System.Drawing.Point(867, 377);
	    this.hyphenLabel2.Margin = new Padding(8, 0, 8, 0);
	    this.hyphenLabel2.Name = StringTable.Get(-2080725653);
	    this.hyphenLabel2.Size = new Size(59, 83);
	    this.hyphenLabel2.TabIndex = 154;
	    this.hyphenLabel2.Text = StringTable.Get(-2080724333);

	    // 
	    // rtbxInput4
	    // 
	    this.inputTextBox4.Font = new Font(StringTable.Get(-2080723516), 15.75F, FontStyle.Bold, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.inputTextBox4.ForeColor = Color.Black;
	    this.inputTextBox4.Location = new global::System.Drawing.Point(1152, 384);
	    this.inputTextBox4.Margin = new Padding(8, 7, 8, 7);
	    this.inputTextBox4.MaxLength = 3;
	    this.inputTextBox4.Name = StringTable.Get(-2080725672);
	    this.inputTextBox4.Size = new Size(127, 67);
	    this.inputTextBox4.TabIndex = 155;
	    this.inputTextBox4.TextAlign = HorizontalAlignment.Center;
	    this.inputTextBox4.TextChanged += this.OnInputTextChanged;
	    this.inputTextBox4.Enter += this.OnInputEnter;
	    this.inputTextBox4.KeyDown += this.OnInputKeyDown;

	    // 
	    // rtbxInput5
	    // 
	    this.inputTextBox5.Font = new Font(StringTable.Get(-2080723516), 15.75F, FontStyle.Bold, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.inputTextBox5.ForeColor = Color.Black;
	    this.inputTextBox5.Location = new global::System.Drawing.Point(1365, 384);
	    this.inputTextBox5.Margin = new Padding(8, 7, 8, 7);
	    this.inputTextBox5.MaxLength = 3;
	    this.inputTextBox5.Name = StringTable.Get(-2080725689);
	    this.inputTextBox5.Size = new Size(127, 67);
	    this.inputTextBox5.TabIndex = 156;
	    this.inputTextBox5.TextAlign = HorizontalAlignment.Center;
	    this.inputTextBox5.TextChanged += this.OnInputTextChanged;
	    this.inputTextBox5.Enter += this.OnInputEnter;
	    this.inputTextBox5.KeyDown += this.OnInputKeyDown;

	    // 
	    // lblHyphen3
	    // 
	    this.hyphenLabel3.AutoSize = true;
	    this.hyphenLabel3.Font = new Font(StringTable.Get(-2080723516), 21.75F, FontStyle.Regular, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.hyphenLabel3.ForeColor = Color.White;
	    this.hyphenLabel3.Location = new global::System.Drawing.Point(1080, 377);
	    this.hyphenLabel3.Margin = new Padding(8, 0, 8, 0);
	    this.hyphenLabel3.Name = StringTable.Get(-2080725706);
	    this.hyphenLabel3.Size = new Size(59, 83);
	    this.hyphenLabel3.TabIndex = 157;
	    this.hyphenLabel3.Text = StringTable.Get(-2080724333);

	    // 
	    // lblHyphen4
	    // 
	    this.hyphenLabel4.AutoSize = true;
	    this.hyphenLabel4.Font = new Font(StringTable.Get(-2080723516), 21.75F, FontStyle.Regular, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.hyphenLabel4.ForeColor = Color.White;
	    this.hyphenLabel4.Location = new global::System.Drawing.Point(1293, 382);
	    this.hyphenLabel4.Margin = new Padding(8, 0, 8, 0);
	    this.hyphenLabel4.Name = StringTable.Get(-2080725725);
	    this.hyphenLabel4.Size = new Size(59, 83);
	    this.hyphenLabel4.TabIndex = 158;
	    this.hyphenLabel4.Text = StringTable.Get(-2080724333);

	    // 
	    // rbtnDeleteREG
	    // 
	    this.deleteButton.BackColor = Color.FromArgb(((int) (((byte) (33)))), ((int) (((byte) (33)))), ((int) (((byte) (33)))));
	    this.deleteButton.Cursor = Cursors.Default;
	    this.deleteButton.FlatStyle = FlatStyle.Flat;
	    this.deleteButton.ForeColor = Color.White;
	    this.deleteButton.Location = new global::System.Drawing.Point(1557, 12);
	    this.deleteButton.Margin = new Padding(8, 7, 8, 7);
	    this.deleteButton.Name = StringTable.Get(-2080723562);
	    this.deleteButton.Size = new Size(192, 138);
	    this.deleteButton.TabIndex = 159;
	    this.deleteButton.Tag = StringTable.Get(-2080725744);
	    this.deleteButton.Text = StringTable.Get(-2080725734);
	    this.deleteButton.UseVisualStyleBackColor = false;
	    this.deleteButton.Click += this.OnDeleteClick;

	    // 
	    // lblHyphen5
	    // 
	    this.hyphenLabel5.AutoSize = true;
	    this.hyphenLabel5.Font = new Font(StringTable.Get(-2080723516), 21.75F, FontStyle.Regular, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.hyphenLabel5.ForeColor = Color.White;
	    this.hyphenLabel5.Location = new global::System.Drawing.Point(1507, 382);
	    this.hyphenLabel5.Margin = new Padding(8, 0, 8, 0);
	    this.hyphenLabel5.Name = StringTable.Get(-2080725513);
	    this.hyphenLabel5.Size = new Size(59, 83);
	    this.hyphenLabel5.TabIndex = 160;
	    this.hyphenLabel5.Text = StringTable.Get(-2080724333);

	    // 
	    // rtbxInput6
	    // 
	    this.inputTextBox6.Font = new Font(StringTable.Get(-2080723516), 15.75F, FontStyle.Bold, GraphicsUnit.Point,
		    ((byte) (0)));
	    this.inputTextBox6.ForeColor = Color.Black;
	    this.inputTextBox6.Location = new global::System.Drawing.Point(1581, 384);
	    this.inputTextBox6.Margin = new Padding(8, 7, 8, 7);
	    this.inputTextBox6.MaxLength = 3;
	    this.inputTextBox6.Name = StringTable.Get(-2080725532);
	    this.inputTextBox6.Size = new Size(127, 67);
	    this.inputTextBox6.TabIndex = 161;
	    this.inputTextBox6.TextAlign = HorizontalAlignment.Center;
	    this.inputTextBox6.TextChanged += this.OnInputTextChanged;
	    this.inputTextBox6.Enter += this.OnInputEnter;
	    this.inputTextBox6.KeyDown += this.OnInputKeyDown;

	    // 
	    // rpbx1Cam3x2
	    // 
	    this.cameraLayoutPictureBox.Location = new global::System.Drawing.Point(669, 482);
	    this.cameraLayoutPictureBox.Margin = new Padding(8, 7, 8, 7);
	    this.cameraLayoutPictureBox.Name = StringTable.Get(-2080723912);
	    this.cameraLayoutPictureBox.Size = new Size(165, 148);
	    this.cameraLayoutPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
	    this.cameraLayoutPictureBox.TabIndex = 162;
	    this.cameraLayoutPictureBox.TabStop = false;
	    this.cameraLayoutPictureBox.Visible = false;

	    // 
	    // BoothPrefForm
	    // 
	    base.AutoScaleDimensions = new SizeF(16F, 31F);
	    base.AutoScaleMode = AutoScaleMode.Font;
	    BackColor = Color.FromArgb(((int) (((byte) (26)))), ((int) (((byte) (26)))), ((int) (((byte) (26)))));
	    ClientSize = new Size(1760, 658);
	    Controls.Add(this.cameraLayoutPictureBox);
	    Controls.Add(this.inputTextBox6);
	    Controls.Add(this.hyphenLabel5);
	    Controls.Add(this.deleteButton);
	    Controls.Add(this.hyphenLabel4);
	    Controls.Add(this.inputTextBox5);
	    Controls.Add(this.inputTextBox4);
	    Controls.Add(this.hyphenLabel2);
	    Controls.Add(this.inputTextBox3);
	    Controls.Add(this.logoPictureBox);
	    Controls.Add(this.cancelButton);
	    Controls.Add(this.serialNumberLabel);
	    Controls.Add(this.hyphenLabel1);
	    Controls.Add(this.inputTextBox2);
	    Controls.Add(this.okButton);
	    Controls.Add(this.inputTextBox1);
	    Controls.Add(this.promptLabel);
	    Controls.Add(this.instructionsLabel);
	    Controls.Add(this.hyphenLabel3);
	    FormBorderStyle = FormBorderStyle.FixedDialog;
	    Margin = new Padding(8, 7, 8, 7);
	    MaximizeBox = false;
	    MinimizeBox = false;
	    Name = StringTable.Get(-2080725549);
	    StartPosition = FormStartPosition.CenterScreen;
	    Tag = StringTable.Get(-2080725566);
	    Load += this.OnFormLoad;

	    ((global::System.ComponentModel.ISupportInitialize) (this.logoPictureBox)).EndInit();
	    ((global::System.ComponentModel.ISupportInitialize) (this.cameraLayoutPictureBox)).EndInit();
	    ResumeLayout(false);
	    PerformLayout();
    }
}
