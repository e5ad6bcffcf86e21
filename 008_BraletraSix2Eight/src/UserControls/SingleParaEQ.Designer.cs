namespace Braletra.Six2Eight.UserControls
{
    partial class SingleParaEQ
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.lblFcX = new System.Windows.Forms.Label();
            this.lblQX = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblSlewRate = new System.Windows.Forms.Label();
            this.lblBW = new System.Windows.Forms.Label();
            this.lblSubType = new System.Windows.Forms.Label();
            this.cmbSubType = new System.Windows.Forms.ComboBox();
            this.txtBW = new Braletra.Core.CustomControls.CustomNumericTextBox();
            this.txtGain = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.txtQ = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.txtFC = new Braletra.Core.CustomControls.CustomNumericTextBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbType
            // 
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(0, 50);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(98, 21);
            this.cmbType.TabIndex = 0;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblType.Location = new System.Drawing.Point(0, 40);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(24, 9);
            this.lblType.TabIndex = 2;
            this.lblType.Text = "Type:";
            // 
            // lblFcX
            // 
            this.lblFcX.AutoSize = true;
            this.lblFcX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFcX.Location = new System.Drawing.Point(0, 193);
            this.lblFcX.Name = "lblFcX";
            this.lblFcX.Size = new System.Drawing.Size(44, 13);
            this.lblFcX.TabIndex = 5;
            this.lblFcX.Text = "Fc [Hz]:";
            // 
            // lblQX
            // 
            this.lblQX.AutoSize = true;
            this.lblQX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQX.Location = new System.Drawing.Point(0, 213);
            this.lblQX.Name = "lblQX";
            this.lblQX.Size = new System.Drawing.Size(18, 13);
            this.lblQX.TabIndex = 12;
            this.lblQX.Text = "Q:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(30, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // lblSlewRate
            // 
            this.lblSlewRate.AutoSize = true;
            this.lblSlewRate.Location = new System.Drawing.Point(0, 233);
            this.lblSlewRate.Name = "lblSlewRate";
            this.lblSlewRate.Size = new System.Drawing.Size(23, 13);
            this.lblSlewRate.TabIndex = 20;
            this.lblSlewRate.Text = "dB:";
            // 
            // lblBW
            // 
            this.lblBW.AutoSize = true;
            this.lblBW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBW.Location = new System.Drawing.Point(0, 213);
            this.lblBW.Name = "lblBW";
            this.lblBW.Size = new System.Drawing.Size(50, 13);
            this.lblBW.TabIndex = 23;
            this.lblBW.Text = "BW [Hz]:";
            // 
            // lblSubType
            // 
            this.lblSubType.AutoSize = true;
            this.lblSubType.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubType.Location = new System.Drawing.Point(0, 74);
            this.lblSubType.Name = "lblSubType";
            this.lblSubType.Size = new System.Drawing.Size(34, 9);
            this.lblSubType.TabIndex = 25;
            this.lblSubType.Text = "Subtype:";
            // 
            // cmbSubType
            // 
            this.cmbSubType.FormattingEnabled = true;
            this.cmbSubType.Location = new System.Drawing.Point(0, 84);
            this.cmbSubType.Name = "cmbSubType";
            this.cmbSubType.Size = new System.Drawing.Size(98, 21);
            this.cmbSubType.TabIndex = 1;
            this.cmbSubType.SelectedIndexChanged += new System.EventHandler(this.cmbSubType_SelectedIndexChanged);
            // 
            // txtBW
            // 
            this.txtBW.Location = new System.Drawing.Point(47, 210);
            this.txtBW.Name = "txtBW";
            this.txtBW.Size = new System.Drawing.Size(51, 20);
            this.txtBW.TabIndex = 4;
            this.txtBW.Text = "100";
            this.txtBW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBW.Leave += new System.EventHandler(this.txtBW_Leave);
            // 
            // txtGain
            // 
            this.txtGain.Location = new System.Drawing.Point(47, 230);
            this.txtGain.Name = "txtGain";
            this.txtGain.Size = new System.Drawing.Size(32, 20);
            this.txtGain.TabIndex = 5;
            this.txtGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGain.Leave += new System.EventHandler(this.txtGain_Leave);
            // 
            // txtQ
            // 
            this.txtQ.Location = new System.Drawing.Point(47, 210);
            this.txtQ.Name = "txtQ";
            this.txtQ.Size = new System.Drawing.Size(40, 20);
            this.txtQ.TabIndex = 6;
            this.txtQ.Text = "10.000";
            this.txtQ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQ.Leave += new System.EventHandler(this.txtQ_Leave);
            // 
            // txtFC
            // 
            this.txtFC.Location = new System.Drawing.Point(47, 190);
            this.txtFC.Name = "txtFC";
            this.txtFC.Size = new System.Drawing.Size(51, 20);
            this.txtFC.TabIndex = 3;
            this.txtFC.Text = "100";
            this.txtFC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFC.Leave += new System.EventHandler(this.txtFC_Leave);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(30, 107);
            this.vScrollBar1.Maximum = 57;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(40, 80);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.TabStop = true;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // SingleParaEQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.lblSubType);
            this.Controls.Add(this.cmbSubType);
            this.Controls.Add(this.txtBW);
            this.Controls.Add(this.lblBW);
            this.Controls.Add(this.txtGain);
            this.Controls.Add(this.lblSlewRate);
            this.Controls.Add(this.txtQ);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblQX);
            this.Controls.Add(this.txtFC);
            this.Controls.Add(this.lblFcX);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cmbType);
            this.Name = "SingleParaEQ";
            this.Size = new System.Drawing.Size(99, 252);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblFcX;
        internal Braletra.Core.CustomControls.CustomNumericTextBox txtFC;
        private System.Windows.Forms.Label lblQX;
        private System.Windows.Forms.PictureBox pictureBox1;
        internal Braletra.Core.CustomControls.CustomFloatTextBox txtQ;
        private System.Windows.Forms.Label lblSlewRate;
        internal Braletra.Core.CustomControls.CustomFloatTextBox txtGain;
        internal Braletra.Core.CustomControls.CustomNumericTextBox txtBW;
        private System.Windows.Forms.Label lblBW;
        private System.Windows.Forms.Label lblSubType;
        internal System.Windows.Forms.ComboBox cmbSubType;
        private System.Windows.Forms.VScrollBar vScrollBar1;
    }
}
