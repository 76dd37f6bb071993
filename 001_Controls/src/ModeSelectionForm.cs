/*
 * A fixed dialog that offers two radio-button choices. On Load it shows the logo. Pressing OK maps
 * the choice to 0 or 1, passes it to LocalizationHelper.SetLanguageCode, and closes the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public sealed class ModeSelectionForm : Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pb_Logo;
    private System.Windows.Forms.Label lbl_info;
    private System.Windows.Forms.RadioButton rb_first;
    private System.Windows.Forms.RadioButton rb_second;
    private System.Windows.Forms.Button btn_ok;

    public ModeSelectionForm()
    {
        InitializeComponent();
    }

    private void ModeSelectionForm_Load(object sender, EventArgs e)
    {
        pb_Logo.Image = ImageResources.GetLogo();
    }

    private void btn_ok_Click(object sender, EventArgs e)
    {
        // rb_first starts checked and the two buttons share a container, so the result is 0 unless
        // the second option is chosen.
        int selection = 0;
        if (rb_second.Checked)
        {
            selection = 1;
        }
        LocalizationHelper.SetLanguageCode(selection);
        // Closing the dialog any other way skips SetLanguageCode.
        Close();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The designer container is disposed only on an explicit Dispose, not during finalization.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.pb_Logo = new System.Windows.Forms.PictureBox();
        this.lbl_info = new System.Windows.Forms.Label();
        this.rb_first = new System.Windows.Forms.RadioButton();
        this.rb_second = new System.Windows.Forms.RadioButton();
        this.btn_ok = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).BeginInit();
        this.SuspendLayout();
        this.pb_Logo.Location = new System.Drawing.Point(12, 12);
        this.pb_Logo.Name = StringTable.Get(-2080723926);
        this.pb_Logo.Size = new System.Drawing.Size(80, 80);
        this.pb_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pb_Logo.TabIndex = 152;
        this.pb_Logo.TabStop = false;
        this.lbl_info.Font = new System.Drawing.Font(StringTable.Get(-2080723516), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lbl_info.ForeColor = System.Drawing.Color.White;
        this.lbl_info.Location = new System.Drawing.Point(105, 12);
        this.lbl_info.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lbl_info.Name = StringTable.Get(-2080723521);
        this.lbl_info.Size = new System.Drawing.Size(348, 80);
        this.lbl_info.TabIndex = 153;
        this.lbl_info.Tag = StringTable.Get(-2080723983);
        this.lbl_info.Text = StringTable.Get(-2080723973);
        this.lbl_info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.rb_first.AutoSize = true;
        this.rb_first.Checked = true;
        this.rb_first.ForeColor = System.Drawing.Color.White;
        this.rb_first.Location = new System.Drawing.Point(172, 119);
        this.rb_first.Name = StringTable.Get(-2080724083);
        this.rb_first.Size = new System.Drawing.Size(59, 17);
        this.rb_first.TabIndex = 154;
        this.rb_first.TabStop = true;
        this.rb_first.Text = StringTable.Get(-2080724384);
        this.rb_first.UseVisualStyleBackColor = true;
        this.rb_second.AutoSize = true;
        this.rb_second.ForeColor = System.Drawing.Color.White;
        this.rb_second.Location = new System.Drawing.Point(317, 119);
        this.rb_second.Name = StringTable.Get(-2080724370);
        this.rb_second.Size = new System.Drawing.Size(63, 17);
        this.rb_second.TabIndex = 155;
        this.rb_second.Text = StringTable.Get(-2080724415);
        this.rb_second.UseVisualStyleBackColor = true;
        this.btn_ok.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(33)), ((System.Byte)(33)));
        this.btn_ok.Cursor = System.Windows.Forms.Cursors.Default;
        this.btn_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btn_ok.ForeColor = System.Drawing.Color.White;
        this.btn_ok.Location = new System.Drawing.Point(224, 157);
        this.btn_ok.Name = StringTable.Get(-2080723476);
        this.btn_ok.Size = new System.Drawing.Size(100, 30);
        this.btn_ok.TabIndex = 158;
        this.btn_ok.Tag = StringTable.Get(-2080723494);
        this.btn_ok.Text = StringTable.Get(-2080724401);
        this.btn_ok.UseVisualStyleBackColor = false;
        this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(26)), ((System.Byte)(26)), ((System.Byte)(26)));
        this.ClientSize = new System.Drawing.Size(471, 212);
        this.Controls.Add(this.btn_ok);
        this.Controls.Add(this.rb_second);
        this.Controls.Add(this.rb_first);
        this.Controls.Add(this.lbl_info);
        this.Controls.Add(this.pb_Logo);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.Get(-2080724424);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.Get(-2080724462);
        this.Load += new System.EventHandler(this.ModeSelectionForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
