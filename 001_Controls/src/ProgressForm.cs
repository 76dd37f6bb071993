/*
 * A splash dialog that polls the static ProgressValue every 10 ms and copies it into the progress
 * bar. Once the value reaches 100, the form waits one further 500 ms tick and then closes itself.
 * The constructor resets the shared value to 0, and other code raises it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public sealed class ProgressForm : Form
{
    /// <summary>
    /// This is static so callers can report progress without holding a reference to the form.
    /// </summary>
    public static int ProgressValue;
    bool shutdown = false;
    // Required designer variable.
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lbl_info;
    private System.Windows.Forms.PictureBox pb_Logo;
    private System.Windows.Forms.ProgressBar progressBar_splash;
    private System.Windows.Forms.Timer timer;

    public ProgressForm(string message)
    {
        InitializeComponent();
        lbl_info.Text = message;
        ProgressForm.ProgressValue = 0;
        // Sets the wait cursor while the dialog is up.
        Cursor.Current = Cursors.WaitCursor;
    }

    private void SplashFrm_Load(object sender, EventArgs e)
    {
        pb_Logo.Image = ImageResources.GetLogo();
    }

    private void Timershutdown_Tick(object sender, EventArgs e)
    {
        // Second phase: the first tick after the value reaches 100 closes the form.
        if (shutdown)
        {
            timer.Stop();
            Close();
        }
        else
        { 
            // The bar keeps its default 0–100 range, so ProgressValue must stay within it, or
            // setting Value throws ArgumentOutOfRangeException.
            progressBar_splash.Value = ProgressValue;
            if (ProgressValue >= 100)
            {
                shutdown = true;
                timer.Stop();
                // Restarting with 500 ms keeps the full bar visible for about half a second before
                // Close.
                timer.Interval = 500;
                timer.Start();
            }
        }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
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
        this.components = new System.ComponentModel.Container();
        this.lbl_info = new System.Windows.Forms.Label();
        this.pb_Logo = new System.Windows.Forms.PictureBox();
        this.progressBar_splash = new System.Windows.Forms.ProgressBar();
        this.timer = new System.Windows.Forms.Timer(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).BeginInit();
        this.SuspendLayout();
        this.lbl_info.Font = new System.Drawing.Font(StringTable.Get(-2080723516), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lbl_info.ForeColor = System.Drawing.Color.White;
        this.lbl_info.Location = new System.Drawing.Point(133, 35);
        this.lbl_info.Name = StringTable.Get(-2080723521);
        this.lbl_info.Size = new System.Drawing.Size(259, 16);
        this.lbl_info.TabIndex = 0;
        this.pb_Logo.Location = new System.Drawing.Point(6, 12);
        this.pb_Logo.Name = StringTable.Get(-2080723926);
        this.pb_Logo.Size = new System.Drawing.Size(114, 96);
        this.pb_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pb_Logo.TabIndex = 150;
        this.pb_Logo.TabStop = false;
        this.progressBar_splash.Location = new System.Drawing.Point(136, 68);
        this.progressBar_splash.MarqueeAnimationSpeed = 1;
        this.progressBar_splash.Name = StringTable.Get(-2080726911);
        this.progressBar_splash.Size = new System.Drawing.Size(256, 18);
        this.progressBar_splash.TabIndex = 152;
        this.timer.Enabled = true;
        this.timer.Interval = 10;
        this.timer.Tick += new System.EventHandler(this.Timershutdown_Tick);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(26)), ((System.Byte)(26)), ((System.Byte)(26)));
        this.ClientSize = new System.Drawing.Size(407, 120);
        this.ControlBox = false;
        this.Controls.Add(this.progressBar_splash);
        this.Controls.Add(this.pb_Logo);
        this.Controls.Add(this.lbl_info);
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.Get(-2080726156);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Load += new System.EventHandler(this.SplashFrm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion
}
