/*
 * Shows a message in a borderless, topmost dialog centred on the screen, drawn over a blue or red
 * gradient panel. The constructor picks the colour scheme and whether Cancel shows. The
 * four-argument overload also reveals a checkbox picture and its caption. Callers may switch
 * TextButtons on and set the three captions before showing the form. Every button sets
 * DialogResult and closes, so the caller reads the choice from DialogResult and, for the checkbox
 * variant, from ApplyToAll.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using Mivatix.Common.Forms;

namespace WifiManager.Forms
{
    public class frmMessageBox : System.Windows.Forms.Form
    {
        #region Fields

        private bool textButtons = false;
        private readonly bool useSelvodexLayout;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnText3;
        private System.Windows.Forms.Button btnText2;
        private System.Windows.Forms.Button btnText1;
        private System.Windows.Forms.Label lblCheckboxText;
        private System.Windows.Forms.PictureBox pctCheckbox;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Properties

        /// <summary>
        /// Starts false and flips on each click of pctCheckbox, which can only be clicked once the
        /// four-argument constructor has made it visible.
        /// </summary>
        public bool ApplyToAll { get; private set; }

        #endregion

        #region Constructor



        public frmMessageBox(string message, bool showCancelButton, bool isSelvodex)
        {
            initForm(message, showCancelButton);

            useSelvodexLayout = isSelvodex;
        }

        /// <summary>
        /// Same as the three-argument constructor, plus unhiding the checkbox picture and label and
        /// setting the label's caption; ApplyToAll still starts false.
        /// </summary>
        public frmMessageBox(string message, bool showCancelButton, bool isSelvodex, string checkboxText)
        {
            initForm(message, showCancelButton);

            useSelvodexLayout = isSelvodex;

            pctCheckbox.Visible = true;
            lblCheckboxText.Visible = true;

            lblCheckboxText.Text = checkboxText;            
        }

        /// <summary>
        /// InitializeComponent must run first, because every assignment below needs the controls to
        /// exist. Without Cancel, OK is centred on the form width: with the designer's 400-pixel
        /// form and 50-pixel button, x = 200 - 25 = 175. With Cancel, OK moves to x = 95, left of
        /// Cancel at 234.
        /// </summary>
        private void initForm(string message, bool showCancelButton)
        {
            InitializeComponent();

            lblMessage.Text = message;
            btnCancel.Visible = showCancelButton;

            if (!showCancelButton)
                btnOK.Location = new Point(this.Width / 2 - btnOK.Width / 2, btnOK.Location.Y);
            else if (showCancelButton == true)
                btnOK.Location = new Point(95, btnOK.Location.Y);
        }

        /// <summary>
        /// Setting true hides OK and Cancel and shows the three text buttons; setting false does
        /// the reverse and overrides the Cancel visibility chosen in the constructor.
        /// </summary>
        public bool TextButtons
        {
            get
            {
                return textButtons;
            }

            set
            {
                textButtons = value;
                btnCancel.Visible = btnOK.Visible =  !textButtons;
                btnText3.Visible = btnText2.Visible = btnText1.Visible = textButtons;
            }
        }

        public string TextButton1Text
        {
            get
            {
                return btnText1.Text;
            }

            set
            {
                // Stored upper-cased, so the getter returns the upper-case form; a null value
                // throws from ToUpper.
                btnText1.Text = value.ToUpper();
            }
        }
        public string TextButton2Text
        {
            get
            {
                return btnText2.Text;
            }

            set
            {
                btnText2.Text = value.ToUpper();
            }
        }
        public string TextButton3Text
        {
            get
            {
                return btnText3.Text;
            }

            set
            {
                btnText3.Text = value.ToUpper();
            }
        }
        
        #endregion

        #region Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The text buttons map to OK, Cancel and Abort from left to right, so with TextButtons on
        /// the caller tells them apart by DialogResult.
        /// </summary>
        private void btnText1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnText2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnText3_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Replaces the designer's DarkOrange background with white. Since panel1 sits at (4,4)
        /// with size 392x210 in a 400x218 client area, a 4-pixel white border shows around it.
        /// </summary>
        private void frmMessageBox_Load(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
        }

        /// <summary>
        /// Vertical gradient, with colorTo at the top and colorFrom at the bottom. useSelvodexLayout
        /// switches it from blue to red. It is read at paint time, after the constructor has set
        /// it.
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

            // A new brush sized to the panel's current bounds is built on every paint, so the
            // gradient follows the panel's four-side anchor; it is disposed right after the fill.
            LinearGradientBrush lb = new LinearGradientBrush(
              new RectangleF(0, 0, panel1.Width, panel1.Height),
                colorTo, 
                colorFrom,
                LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(lb, new RectangleF(0, 0, panel1.Width, panel1.Height));
            lb.Dispose();
        }

        /// <summary>
        /// Toggle variable ApplyToAll value
        /// Change checkobox picture
        /// </summary>
        private void pctCheckbox_Click(object sender, EventArgs e)
        {
            this.ApplyToAll = !this.ApplyToAll;
            pctCheckbox.Image = this.ApplyToAll ? Properties.Resources.treeviewCheck : Properties.Resources.treeviewUnCheck;
        }

        #endregion   

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text buttons, checkbox picture and checkbox label start hidden, OK and Cancel start
        /// visible with image faces, and every control sits inside panel1.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnText3 = new System.Windows.Forms.Button();
            this.btnText2 = new System.Windows.Forms.Button();
            this.btnText1 = new System.Windows.Forms.Button();
            this.lblCheckboxText = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pctCheckbox = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctCheckbox)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Location = new System.Drawing.Point(8, -1);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(378, 99);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = "message";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnText3);
            this.panel1.Controls.Add(this.btnText2);
            this.panel1.Controls.Add(this.btnText1);
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Controls.Add(this.lblCheckboxText);
            this.panel1.Controls.Add(this.pctCheckbox);
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(392, 210);
            this.panel1.TabIndex = 4;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // btnText3
            // 
            this.btnText3.BackColor = System.Drawing.SystemColors.Control;
            this.btnText3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.btnText3.Location = new System.Drawing.Point(261, 102);
            this.btnText3.Name = "btnText3";
            this.btnText3.Size = new System.Drawing.Size(125, 50);
            this.btnText3.TabIndex = 6;
            this.btnText3.UseVisualStyleBackColor = false;
            this.btnText3.Visible = false;
            this.btnText3.Click += new System.EventHandler(this.btnText3_Click);
            // 
            // btnText2
            // 
            this.btnText2.BackColor = System.Drawing.SystemColors.Control;
            this.btnText2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.btnText2.Location = new System.Drawing.Point(133, 102);
            this.btnText2.Name = "btnText2";
            this.btnText2.Size = new System.Drawing.Size(125, 50);
            this.btnText2.TabIndex = 5;
            this.btnText2.UseVisualStyleBackColor = false;
            this.btnText2.Visible = false;
            this.btnText2.Click += new System.EventHandler(this.btnText2_Click);
            // 
            // btnText1
            // 
            this.btnText1.BackColor = System.Drawing.SystemColors.Control;
            this.btnText1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.btnText1.Location = new System.Drawing.Point(5, 102);
            this.btnText1.Name = "btnText1";
            this.btnText1.Size = new System.Drawing.Size(125, 50);
            this.btnText1.TabIndex = 4;
            this.btnText1.UseVisualStyleBackColor = false;
            this.btnText1.Visible = false;
            this.btnText1.Click += new System.EventHandler(this.btnText1_Click);
            // 
            // lblCheckboxText
            // 
            this.lblCheckboxText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCheckboxText.BackColor = System.Drawing.Color.Transparent;
            this.lblCheckboxText.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheckboxText.ForeColor = System.Drawing.Color.White;
            this.lblCheckboxText.Location = new System.Drawing.Point(50, 148);
            this.lblCheckboxText.Name = "lblCheckboxText";
            this.lblCheckboxText.Size = new System.Drawing.Size(215, 58);
            this.lblCheckboxText.TabIndex = 85;
            this.lblCheckboxText.Text = "Use for each field";
            this.lblCheckboxText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCheckboxText.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Image = Properties.Resources.cancel;
            this.btnCancel.Location = new System.Drawing.Point(234, 103);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 50);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Image = Properties.Resources.confirm;
            this.btnOK.Location = new System.Drawing.Point(109, 103);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(50, 50);
            this.btnOK.TabIndex = 1;
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pctCheckbox
            // 
            this.pctCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pctCheckbox.Image = Properties.Resources.treeviewUnCheck;
            this.pctCheckbox.Location = new System.Drawing.Point(12, 161);
            this.pctCheckbox.Name = "pctCheckbox";
            this.pctCheckbox.Size = new System.Drawing.Size(32, 32);
            this.pctCheckbox.TabIndex = 84;
            this.pctCheckbox.TabStop = false;
            this.pctCheckbox.Visible = false;
            this.pctCheckbox.Click += new System.EventHandler(this.pctCheckbox_Click);
            // 
            // frmMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkOrange;
            this.ClientSize = new System.Drawing.Size(400, 218);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Boodschap";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmMessageBox_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctCheckbox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
