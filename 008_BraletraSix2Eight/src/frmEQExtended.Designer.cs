namespace Braletra.Six2Eight
{
    partial class frmEQExtended
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxGainSettings = new System.Windows.Forms.GroupBox();
            this.lblRightCh = new System.Windows.Forms.Label();
            this.lblLeftCh = new System.Windows.Forms.Label();
            this.eqGainRight = new Braletra.Core.UserControls.Base.SingleEQ();
            this.controlAllGainLevel = new Braletra.Six2Eight.UserControls.ControlAll();
            this.eqGainLeft = new Braletra.Core.UserControls.Base.SingleEQ();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.grpBoxLeftChannel = new System.Windows.Forms.GroupBox();
            this.controlFCl = new Braletra.Six2Eight.UserControls.ControlAll();
            this.controllQl = new Braletra.Six2Eight.UserControls.ControlAll();
            this.lblHz = new System.Windows.Forms.Label();
            this.txtFCl = new Braletra.Core.CustomControls.CustomNumericTextBox();
            this.txtQl = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.lblFC = new System.Windows.Forms.Label();
            this.lblQ = new System.Windows.Forms.Label();
            this.grpBoxRightChannel = new System.Windows.Forms.GroupBox();
            this.controlFCr = new Braletra.Six2Eight.UserControls.ControlAll();
            this.controllQr = new Braletra.Six2Eight.UserControls.ControlAll();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFCr = new Braletra.Core.CustomControls.CustomNumericTextBox();
            this.txtQr = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.lblFCr = new System.Windows.Forms.Label();
            this.lblQr = new System.Windows.Forms.Label();
            this.groupBoxGainSettings.SuspendLayout();
            this.grpBoxLeftChannel.SuspendLayout();
            this.grpBoxRightChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxGainSettings
            // 
            this.groupBoxGainSettings.Controls.Add(this.lblRightCh);
            this.groupBoxGainSettings.Controls.Add(this.lblLeftCh);
            this.groupBoxGainSettings.Controls.Add(this.eqGainRight);
            this.groupBoxGainSettings.Controls.Add(this.controlAllGainLevel);
            this.groupBoxGainSettings.Controls.Add(this.eqGainLeft);
            this.groupBoxGainSettings.Location = new System.Drawing.Point(12, 12);
            this.groupBoxGainSettings.Name = "groupBoxGainSettings";
            this.groupBoxGainSettings.Size = new System.Drawing.Size(245, 247);
            this.groupBoxGainSettings.TabIndex = 0;
            this.groupBoxGainSettings.TabStop = false;
            this.groupBoxGainSettings.Text = "groupBox1";
            // 
            // lblRightCh
            // 
            this.lblRightCh.Location = new System.Drawing.Point(126, 215);
            this.lblRightCh.Name = "lblRightCh";
            this.lblRightCh.Size = new System.Drawing.Size(86, 18);
            this.lblRightCh.TabIndex = 10;
            this.lblRightCh.Text = "Right channel";
            this.lblRightCh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLeftCh
            // 
            this.lblLeftCh.Location = new System.Drawing.Point(28, 215);
            this.lblLeftCh.Name = "lblLeftCh";
            this.lblLeftCh.Size = new System.Drawing.Size(86, 18);
            this.lblLeftCh.TabIndex = 9;
            this.lblLeftCh.Text = "Left channel";
            this.lblLeftCh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // eqGainRight
            // 
            this.eqGainRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.eqGainRight.Location = new System.Drawing.Point(157, 19);
            this.eqGainRight.Name = "eqGainRight";
            this.eqGainRight.Size = new System.Drawing.Size(30, 193);
            this.eqGainRight.TabIndex = 2;
            // 
            // controlAllGainLevel
            // 
            this.controlAllGainLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlAllGainLevel.Location = new System.Drawing.Point(110, 99);
            this.controlAllGainLevel.Name = "controlAllGainLevel";
            this.controlAllGainLevel.Size = new System.Drawing.Size(26, 38);
            this.controlAllGainLevel.TabIndex = 1;
            // 
            // eqGainLeft
            // 
            this.eqGainLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.eqGainLeft.Location = new System.Drawing.Point(58, 19);
            this.eqGainLeft.Name = "eqGainLeft";
            this.eqGainLeft.Size = new System.Drawing.Size(30, 193);
            this.eqGainLeft.TabIndex = 0;
            // 
            // btnBack
            // 
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Location = new System.Drawing.Point(430, 284);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(81, 31);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "Back/ESC";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(318, 284);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(81, 31);
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // grpBoxLeftChannel
            // 
            this.grpBoxLeftChannel.Controls.Add(this.controlFCl);
            this.grpBoxLeftChannel.Controls.Add(this.controllQl);
            this.grpBoxLeftChannel.Controls.Add(this.lblHz);
            this.grpBoxLeftChannel.Controls.Add(this.txtFCl);
            this.grpBoxLeftChannel.Controls.Add(this.txtQl);
            this.grpBoxLeftChannel.Controls.Add(this.lblFC);
            this.grpBoxLeftChannel.Controls.Add(this.lblQ);
            this.grpBoxLeftChannel.Location = new System.Drawing.Point(263, 12);
            this.grpBoxLeftChannel.Name = "grpBoxLeftChannel";
            this.grpBoxLeftChannel.Size = new System.Drawing.Size(248, 111);
            this.grpBoxLeftChannel.TabIndex = 9;
            this.grpBoxLeftChannel.TabStop = false;
            this.grpBoxLeftChannel.Text = "groupBox1";
            // 
            // controlFCl
            // 
            this.controlFCl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlFCl.Location = new System.Drawing.Point(209, 59);
            this.controlFCl.Name = "controlFCl";
            this.controlFCl.Size = new System.Drawing.Size(26, 38);
            this.controlFCl.TabIndex = 12;
            // 
            // controllQl
            // 
            this.controllQl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controllQl.Location = new System.Drawing.Point(209, 15);
            this.controllQl.Name = "controllQl";
            this.controllQl.Size = new System.Drawing.Size(26, 38);
            this.controllQl.TabIndex = 10;
            // 
            // lblHz
            // 
            this.lblHz.AutoSize = true;
            this.lblHz.Location = new System.Drawing.Point(178, 74);
            this.lblHz.Name = "lblHz";
            this.lblHz.Size = new System.Drawing.Size(20, 13);
            this.lblHz.TabIndex = 15;
            this.lblHz.Text = "Hz";
            this.lblHz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFCl
            // 
            this.txtFCl.Location = new System.Drawing.Point(81, 71);
            this.txtFCl.Name = "txtFCl";
            this.txtFCl.Size = new System.Drawing.Size(95, 20);
            this.txtFCl.TabIndex = 11;
            this.txtFCl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFCl.Leave += new System.EventHandler(this.txtFCL_Leave);
            // 
            // txtQl
            // 
            this.txtQl.Location = new System.Drawing.Point(81, 29);
            this.txtQl.Name = "txtQl";
            this.txtQl.Size = new System.Drawing.Size(95, 20);
            this.txtQl.TabIndex = 9;
            this.txtQl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQl.Leave += new System.EventHandler(this.txtQL_Leave);
            // 
            // lblFC
            // 
            this.lblFC.AutoSize = true;
            this.lblFC.Location = new System.Drawing.Point(13, 74);
            this.lblFC.Name = "lblFC";
            this.lblFC.Size = new System.Drawing.Size(23, 13);
            this.lblFC.TabIndex = 14;
            this.lblFC.Text = "FC:";
            this.lblFC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblQ
            // 
            this.lblQ.AutoSize = true;
            this.lblQ.Location = new System.Drawing.Point(13, 32);
            this.lblQ.Name = "lblQ";
            this.lblQ.Size = new System.Drawing.Size(18, 13);
            this.lblQ.TabIndex = 13;
            this.lblQ.Text = "Q:";
            this.lblQ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpBoxRightChannel
            // 
            this.grpBoxRightChannel.Controls.Add(this.controlFCr);
            this.grpBoxRightChannel.Controls.Add(this.controllQr);
            this.grpBoxRightChannel.Controls.Add(this.label1);
            this.grpBoxRightChannel.Controls.Add(this.txtFCr);
            this.grpBoxRightChannel.Controls.Add(this.txtQr);
            this.grpBoxRightChannel.Controls.Add(this.lblFCr);
            this.grpBoxRightChannel.Controls.Add(this.lblQr);
            this.grpBoxRightChannel.Location = new System.Drawing.Point(263, 148);
            this.grpBoxRightChannel.Name = "grpBoxRightChannel";
            this.grpBoxRightChannel.Size = new System.Drawing.Size(248, 111);
            this.grpBoxRightChannel.TabIndex = 16;
            this.grpBoxRightChannel.TabStop = false;
            this.grpBoxRightChannel.Text = "groupBox1";
            // 
            // controlFCr
            // 
            this.controlFCr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlFCr.Location = new System.Drawing.Point(209, 59);
            this.controlFCr.Name = "controlFCr";
            this.controlFCr.Size = new System.Drawing.Size(26, 38);
            this.controlFCr.TabIndex = 12;
            // 
            // controllQr
            // 
            this.controllQr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controllQr.Location = new System.Drawing.Point(209, 15);
            this.controllQr.Name = "controllQr";
            this.controllQr.Size = new System.Drawing.Size(26, 38);
            this.controllQr.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(178, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Hz";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFCr
            // 
            this.txtFCr.Location = new System.Drawing.Point(81, 71);
            this.txtFCr.Name = "txtFCr";
            this.txtFCr.Size = new System.Drawing.Size(95, 20);
            this.txtFCr.TabIndex = 11;
            this.txtFCr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFCr.Leave += new System.EventHandler(this.txtFCR_Leave);
            // 
            // txtQr
            // 
            this.txtQr.Location = new System.Drawing.Point(81, 29);
            this.txtQr.Name = "txtQr";
            this.txtQr.Size = new System.Drawing.Size(95, 20);
            this.txtQr.TabIndex = 9;
            this.txtQr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQr.Leave += new System.EventHandler(this.txtQR_Leave);
            // 
            // lblFCr
            // 
            this.lblFCr.AutoSize = true;
            this.lblFCr.Location = new System.Drawing.Point(13, 74);
            this.lblFCr.Name = "lblFCr";
            this.lblFCr.Size = new System.Drawing.Size(23, 13);
            this.lblFCr.TabIndex = 14;
            this.lblFCr.Text = "FC:";
            this.lblFCr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblQr
            // 
            this.lblQr.AutoSize = true;
            this.lblQr.Location = new System.Drawing.Point(13, 32);
            this.lblQr.Name = "lblQr";
            this.lblQr.Size = new System.Drawing.Size(18, 13);
            this.lblQr.TabIndex = 13;
            this.lblQr.Text = "Q:";
            this.lblQr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmEQExtended
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnBack;
            this.ClientSize = new System.Drawing.Size(523, 327);
            this.Controls.Add(this.grpBoxRightChannel);
            this.Controls.Add(this.grpBoxLeftChannel);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.groupBoxGainSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "frmEQExtended";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmEQExtended";
            this.groupBoxGainSettings.ResumeLayout(false);
            this.grpBoxLeftChannel.ResumeLayout(false);
            this.grpBoxLeftChannel.PerformLayout();
            this.grpBoxRightChannel.ResumeLayout(false);
            this.grpBoxRightChannel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Core.UserControls.Base.SingleEQ eqGainLeft;
        private Core.UserControls.Base.SingleEQ eqGainRight;
        private UserControls.ControlAll controlAllGainLevel;
        private System.Windows.Forms.GroupBox groupBoxGainSettings;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblLeftCh;
        private System.Windows.Forms.Label lblRightCh;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.GroupBox grpBoxLeftChannel;
        private UserControls.ControlAll controlFCl;
        private UserControls.ControlAll controllQl;
        private System.Windows.Forms.Label lblHz;
        private Core.CustomControls.CustomNumericTextBox txtFCl;
        private Core.CustomControls.CustomFloatTextBox txtQl;
        private System.Windows.Forms.Label lblFC;
        private System.Windows.Forms.Label lblQ;
        private System.Windows.Forms.GroupBox grpBoxRightChannel;
        private UserControls.ControlAll controlFCr;
        private UserControls.ControlAll controllQr;
        private System.Windows.Forms.Label label1;
        private Core.CustomControls.CustomNumericTextBox txtFCr;
        private Core.CustomControls.CustomFloatTextBox txtQr;
        private System.Windows.Forms.Label lblFCr;
        private System.Windows.Forms.Label lblQr;
    }
}
