using Braletra.Core.CustomControls;
namespace Braletra.Core.UserControls.Base
{
    partial class SingleCrossover
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.lblSubType = new System.Windows.Forms.Label();
            this.cmbSubType = new System.Windows.Forms.ComboBox();
            this.lblFc = new System.Windows.Forms.Label();
            this.lblQ = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.txtQ = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.txtFC = new Braletra.Core.CustomControls.CustomNumericTextBox();
            this.cmbSlewRate = new System.Windows.Forms.ComboBox();
            this.lblSlewRate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Location = new System.Drawing.Point(9, 26);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(59, 17);
            this.chkEnable.TabIndex = 0;
            this.chkEnable.Text = "Enable";
            this.chkEnable.UseVisualStyleBackColor = true;
            this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
            // 
            // cmbType
            // 
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Items.AddRange(new object[] {
            "High Pass",
            "Low Pass"});
            this.cmbType.Location = new System.Drawing.Point(74, 26);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(130, 21);
            this.cmbType.TabIndex = 1;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(71, 3);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(34, 13);
            this.lblType.TabIndex = 2;
            this.lblType.Text = "Type:";
            // 
            // lblSubType
            // 
            this.lblSubType.AutoSize = true;
            this.lblSubType.Location = new System.Drawing.Point(336, 2);
            this.lblSubType.Name = "lblSubType";
            this.lblSubType.Size = new System.Drawing.Size(49, 13);
            this.lblSubType.TabIndex = 4;
            this.lblSubType.Text = "Subtype:";
            // 
            // cmbSubType
            // 
            this.cmbSubType.FormattingEnabled = true;
            this.cmbSubType.Items.AddRange(new object[] {
            "Linkwitz-Riley (Q=0.5)",
            "Bessel  (Q=0.577)",
            "Butterworth (Q=0.707)",
            "Tschebyscheff ",
            "Variable Q"});
            this.cmbSubType.Location = new System.Drawing.Point(339, 27);
            this.cmbSubType.Name = "cmbSubType";
            this.cmbSubType.Size = new System.Drawing.Size(130, 21);
            this.cmbSubType.TabIndex = 3;
            this.cmbSubType.SelectedIndexChanged += new System.EventHandler(this.cmbSubType_SelectedIndexChanged);
            // 
            // lblFc
            // 
            this.lblFc.AutoSize = true;
            this.lblFc.Location = new System.Drawing.Point(492, 2);
            this.lblFc.Name = "lblFc";
            this.lblFc.Size = new System.Drawing.Size(44, 13);
            this.lblFc.TabIndex = 5;
            this.lblFc.Text = "Fc [Hz]:";
            // 
            // lblQ
            // 
            this.lblQ.AutoSize = true;
            this.lblQ.Location = new System.Drawing.Point(549, 3);
            this.lblQ.Name = "lblQ";
            this.lblQ.Size = new System.Drawing.Size(18, 13);
            this.lblQ.TabIndex = 12;
            this.lblQ.Text = "Q:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(617, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // txtQ
            // 
            this.txtQ.Location = new System.Drawing.Point(552, 27);
            this.txtQ.Name = "txtQ";
            this.txtQ.Size = new System.Drawing.Size(50, 20);
            this.txtQ.TabIndex = 5;
            this.txtQ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQ.LostFocus += new System.EventHandler(this.txtQ_LostFocus);
            // 
            // txtFC
            // 
            this.txtFC.Location = new System.Drawing.Point(495, 26);
            this.txtFC.Name = "txtFC";
            this.txtFC.Size = new System.Drawing.Size(51, 20);
            this.txtFC.TabIndex = 4;
            this.txtFC.Text = "100";
            this.txtFC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFC.LostFocus += new System.EventHandler(this.txtFC_LostFocus);
            // 
            // cmbSlewRate
            // 
            this.cmbSlewRate.FormattingEnabled = true;
            this.cmbSlewRate.Items.AddRange(new object[] {
            "6   dB / Oct.",
            "12 dB / Oct.",
            "18 dB / Oct.",
            "24 dB / Oct."});
            this.cmbSlewRate.Location = new System.Drawing.Point(226, 26);
            this.cmbSlewRate.Name = "cmbSlewRate";
            this.cmbSlewRate.Size = new System.Drawing.Size(87, 21);
            this.cmbSlewRate.TabIndex = 2;
            this.cmbSlewRate.SelectedIndexChanged += new System.EventHandler(this.cmbSlewRate_SelectedIndexChanged);
            // 
            // lblSlewRate
            // 
            this.lblSlewRate.AutoSize = true;
            this.lblSlewRate.Location = new System.Drawing.Point(223, 3);
            this.lblSlewRate.Name = "lblSlewRate";
            this.lblSlewRate.Size = new System.Drawing.Size(23, 13);
            this.lblSlewRate.TabIndex = 20;
            this.lblSlewRate.Text = "dB:";
            // 
            // SingleCrossover
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSlewRate);
            this.Controls.Add(this.cmbSlewRate);
            this.Controls.Add(this.txtQ);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblQ);
            this.Controls.Add(this.txtFC);
            this.Controls.Add(this.lblFc);
            this.Controls.Add(this.lblSubType);
            this.Controls.Add(this.cmbSubType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.chkEnable);
            this.Name = "SingleCrossover";
            this.Size = new System.Drawing.Size(671, 62);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.CheckBox chkEnable;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblSubType;
        private System.Windows.Forms.ComboBox cmbSubType;
        private System.Windows.Forms.Label lblFc;
        private CustomNumericTextBox txtFC;
        private System.Windows.Forms.Label lblQ;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CustomFloatTextBox txtQ;
        private System.Windows.Forms.ComboBox cmbSlewRate;
        private System.Windows.Forms.Label lblSlewRate;
    }
}
