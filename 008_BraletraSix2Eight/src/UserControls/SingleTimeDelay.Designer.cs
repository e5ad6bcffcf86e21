namespace Braletra.Six2Eight.UserControls
{
    public partial class SingleTimeDelay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Braletra.Core.CustomControls.CustomFloatTextBox txtCM;
        private Braletra.Core.CustomControls.CustomVScrollBar vScrollBar1;
        private Braletra.Core.CustomControls.CustomFloatTextBox txtMS;
        private System.Windows.Forms.Label lblDelayTime;
        private System.Windows.Forms.Label lblDelayDistance;
        private Braletra.Core.CustomControls.CustomButton btn1;
        private System.Windows.Forms.Panel panel1;
        private Braletra.Core.CustomControls.CustomFloatTextBox txtINCH;
        private System.Windows.Forms.Label lblINCH;
        private System.Windows.Forms.CheckBox chkMute;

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

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDelayTime = new System.Windows.Forms.Label();
            this.lblDelayDistance = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vScrollBar1 = new Braletra.Core.CustomControls.CustomVScrollBar();
            this.lblINCH = new System.Windows.Forms.Label();
            this.txtINCH = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.btn1 = new Braletra.Core.CustomControls.CustomButton();
            this.txtMS = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.txtCM = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.chkMute = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDelayTime
            // 
            this.lblDelayTime.AutoSize = true;
            this.lblDelayTime.Location = new System.Drawing.Point(47, 40);
            this.lblDelayTime.Name = "lblDelayTime";
            this.lblDelayTime.Size = new System.Drawing.Size(20, 13);
            this.lblDelayTime.TabIndex = 3;
            this.lblDelayTime.Text = "ms";
            this.lblDelayTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDelayDistance
            // 
            this.lblDelayDistance.AutoSize = true;
            this.lblDelayDistance.Location = new System.Drawing.Point(47, 66);
            this.lblDelayDistance.Name = "lblDelayDistance";
            this.lblDelayDistance.Size = new System.Drawing.Size(21, 13);
            this.lblDelayDistance.TabIndex = 4;
            this.lblDelayDistance.Text = "cm";
            this.lblDelayDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.vScrollBar1);
            this.panel1.Location = new System.Drawing.Point(79, 33);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(21, 48);
            this.panel1.TabIndex = 6;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(1, 1);
            this.vScrollBar1.Maximum = 309;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(19, 46);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.TabStop = true;
            this.vScrollBar1.Value = 300;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            this.vScrollBar1.Enter += new System.EventHandler(this.vScrollBar1_Enter);
            this.vScrollBar1.Leave += new System.EventHandler(this.vScrollBar1_Leave);
            // 
            // lblINCH
            // 
            this.lblINCH.AutoSize = true;
            this.lblINCH.Location = new System.Drawing.Point(47, 66);
            this.lblINCH.Name = "lblINCH";
            this.lblINCH.Size = new System.Drawing.Size(27, 13);
            this.lblINCH.TabIndex = 8;
            this.lblINCH.Text = "inch";
            this.lblINCH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtINCH
            // 
            this.txtINCH.Location = new System.Drawing.Point(3, 59);
            this.txtINCH.Name = "txtINCH";
            this.txtINCH.Size = new System.Drawing.Size(44, 20);
            this.txtINCH.TabIndex = 7;
            this.txtINCH.TabStop = false;
            this.txtINCH.Text = "0";
            this.txtINCH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtINCH.Enter += new System.EventHandler(this.txtINCH_Enter);
            this.txtINCH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtINCH_KeyPress);
            this.txtINCH.Leave += new System.EventHandler(this.txtINCH_Leave);
            // 
            // btn1
            // 
            this.btn1.Enabled = false;
            this.btn1.Location = new System.Drawing.Point(0, 0);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(97, 27);
            this.btn1.TabIndex = 5;
            this.btn1.Text = "Channel 1";
            this.btn1.UseVisualStyleBackColor = true;
            // 
            // txtMS
            // 
            this.txtMS.Location = new System.Drawing.Point(3, 33);
            this.txtMS.Name = "txtMS";
            this.txtMS.Size = new System.Drawing.Size(44, 20);
            this.txtMS.TabIndex = 2;
            this.txtMS.TabStop = false;
            this.txtMS.Text = "0";
            this.txtMS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMS.Enter += new System.EventHandler(this.txtMS_Enter);
            this.txtMS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMS_KeyPress);
            this.txtMS.Leave += new System.EventHandler(this.txtMS_Leave);
            // 
            // txtCM
            // 
            this.txtCM.Location = new System.Drawing.Point(3, 59);
            this.txtCM.Name = "txtCM";
            this.txtCM.Size = new System.Drawing.Size(44, 20);
            this.txtCM.TabIndex = 0;
            this.txtCM.TabStop = false;
            this.txtCM.Text = "0";
            this.txtCM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCM.Enter += new System.EventHandler(this.txtCM_Enter);
            this.txtCM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCM_KeyPress);
            this.txtCM.Leave += new System.EventHandler(this.txtCM_Leave);
            // 
            // chkMute
            // 
            this.chkMute.AutoSize = true;
            this.chkMute.Location = new System.Drawing.Point(3, 34);
            this.chkMute.Name = "chkMute";
            this.chkMute.Size = new System.Drawing.Size(50, 17);
            this.chkMute.TabIndex = 9;
            this.chkMute.Text = "Mute";
            this.chkMute.UseVisualStyleBackColor = true;
            this.chkMute.Visible = false;
            this.chkMute.CheckedChanged += new System.EventHandler(this.chkMute_CheckedChanged);
            // 
            // SingleTimeDelay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkMute);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.lblDelayDistance);
            this.Controls.Add(this.lblDelayTime);
            this.Controls.Add(this.txtMS);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtCM);
            this.Controls.Add(this.txtINCH);
            this.Controls.Add(this.lblINCH);
            this.Name = "SingleTimeDelay";
            this.Size = new System.Drawing.Size(99, 86);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
