/*
 * Shows a small borderless dialog with a spinner and a status label over a blue or red gradient
 * panel, centred on its parent. It closes itself after ten seconds through tmrClose, or when the
 * spinner or the close button is clicked. forceConnection stays public for the caller to read
 * after the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;
using Mivatix.Common;
using Mivatix.Common.Forms;
using WifiManager.Resources;


namespace WifiManager.Forms
{
    public class frmRefresh : System.Windows.Forms.Form
    {
        #region Fields

        /// <summary>
        /// Auto-close timer, created in the constructor rather than the designer and registered in
        /// components.
        /// </summary>
        Timer tmrClose;

        private readonly bool useSelvodexLayout;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer tmrStatus;
        private ucSpinner ucSpinner1;
        private WifiManager.Components.CustomLabel lblStatus;
        private WifiManager.Components.CustomButton btnClose;

        private System.ComponentModel.IContainer components = null;

        #endregion  

        #region Constructors

        /// <summary>
        /// isSelvodex picks the red gradient instead of the blue one when the panel paints.
        /// </summary>
        public frmRefresh(bool isSelvodex)
        {
            // Has to come first: it creates the components container that tmrClose is registered
            // with below.
            InitializeComponent();

            this.useSelvodexLayout = isSelvodex;

            // The 10000 ms interval is the 10-second auto-close. It stops when the form closes
            // by any way, and Dispose releases it with components.
            tmrClose = new Timer(components);
            tmrClose.Tick += new EventHandler(tmrClose_Tick);
            tmrClose.Interval = 10000;
            tmrClose.Start();
            FormClosed += (sender, e) => tmrClose.Stop();
        }

        #endregion

        #region Events
        /// <summary>
        /// Fires once, ten seconds after construction; the timer is stopped before Close so it does
        /// not tick again.
        /// </summary>
        private void tmrClose_Tick(object sender,EventArgs e)
        {
                    tmrClose.Stop();
                    Close();
        }

        /// <summary>
        /// Same gradient rule as frmMessageBox: colorTo at the top, colorFrom at the bottom, red
        /// when useSelvodexLayout is set.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Color colorFrom = Color.MidnightBlue;
            Color colorTo = Color.DodgerBlue;

            if (useSelvodexLayout)
            {
                colorFrom = Color.Maroon;
                colorTo = Color.Red;
            }

            LinearGradientBrush lb = new LinearGradientBrush(
              new RectangleF(0, 0, panel1.Width, panel1.Height),
                colorTo, 
                colorFrom,
                LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(lb, new RectangleF(0, 0, panel1.Width, panel1.Height));
            lb.Dispose();
        }

        /// <summary>
        /// Turns the DarkOrange background white, so the 4-pixel margin around panel1 (150x215
        /// inside 158x222) shows as a white frame.
        /// </summary>
        private void frmRefresh_Load(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
        }
        #endregion

        private void tmrStatus_Tick(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Clicking the spinner dismisses the dialog just like the close button.
        /// </summary>
        private void ucSpinner1_Click(object sender, EventArgs e)
        {
                Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

            Close();

        }

        private void lblStatus_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Starts false and is set true only in btnForce_Click, just before the form closes.
        /// </summary>
        public bool forceConnection = false;
        private void btnForce_Click(object sender, EventArgs e)
        {
            forceConnection = true;
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Designer

        /// <summary>
        /// Here components is the container built in InitializeComponent and holds tmrStatus and
        /// tmrClose, so disposing the form disposes both timers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spinner fills the top 118 pixels with 12 segments, the status label and the 60x60
        /// close button sit below it, and tmrStatus ticks every 200 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblStatus = new WifiManager.Components.CustomLabel();
            this.ucSpinner1 = new ucSpinner();
            this.tmrStatus = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new WifiManager.Components.CustomButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Controls.Add(this.ucSpinner1);
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 215);
            this.panel1.TabIndex = 4;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Font = new System.Drawing.Font("Trebuchet MS", 12F);
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(30, 121);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ResourceName = null;
            this.lblStatus.Size = new System.Drawing.Size(91, 22);
            this.lblStatus.TabIndex = 18;
            this.lblStatus.Text = "Refreshing.";
            this.lblStatus.Click += new System.EventHandler(this.lblStatus_Click);
            // 
            // ucSpinner1
            // 
            this.ucSpinner1.Location = new System.Drawing.Point(0, 0);
            this.ucSpinner1.Name = "ucSpinner1";
            this.ucSpinner1.Segments = 12;
            this.ucSpinner1.Size = new System.Drawing.Size(150, 118);
            this.ucSpinner1.TabIndex = 0;
            this.ucSpinner1.Text = "ucSpinner1";
            this.ucSpinner1.Click += new System.EventHandler(this.ucSpinner1_Click);
            // 
            // tmrStatus
            // 
            this.tmrStatus.Enabled = true;
            this.tmrStatus.Interval = 200;
            this.tmrStatus.Tick += new System.EventHandler(this.tmrStatus_Tick);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnClose.Image = Properties.Resources._0039;
            this.btnClose.Location = new System.Drawing.Point(45, 146);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 60);
            this.btnClose.TabIndex = 19;
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmRefresh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkOrange;
            this.ClientSize = new System.Drawing.Size(158, 222);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmRefresh";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Base Manager Help";
            this.Load += new System.EventHandler(this.frmRefresh_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
