namespace Braletra.Six2Eight.UserControls
{
    partial class MixerSignalTriggerSettings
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

        private void InitializeComponent()
        {
            this.lblInputSTrigger = new System.Windows.Forms.Label();
            this.lblBackFade = new System.Windows.Forms.Label();
            this.cmbTiggerChannel = new System.Windows.Forms.ComboBox();
            this.cmbBackFade = new System.Windows.Forms.ComboBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInputSTrigger
            // 
            this.lblInputSTrigger.AutoSize = true;
            this.lblInputSTrigger.Location = new System.Drawing.Point(15, 41);
            this.lblInputSTrigger.Name = "lblInputSTrigger";
            this.lblInputSTrigger.Size = new System.Drawing.Size(35, 13);
            this.lblInputSTrigger.TabIndex = 0;
            this.lblInputSTrigger.Text = "label1";
            // 
            // lblBackFade
            // 
            this.lblBackFade.AutoSize = true;
            this.lblBackFade.Location = new System.Drawing.Point(15, 73);
            this.lblBackFade.Name = "lblBackFade";
            this.lblBackFade.Size = new System.Drawing.Size(35, 13);
            this.lblBackFade.TabIndex = 1;
            this.lblBackFade.Text = "label1";
            // 
            // cmbTiggerChannel
            // 
            this.cmbTiggerChannel.FormattingEnabled = true;
            this.cmbTiggerChannel.Location = new System.Drawing.Point(149, 41);
            this.cmbTiggerChannel.Name = "cmbTiggerChannel";
            this.cmbTiggerChannel.Size = new System.Drawing.Size(54, 21);
            this.cmbTiggerChannel.TabIndex = 4;
            this.cmbTiggerChannel.SelectedIndexChanged += new System.EventHandler(this.cmbTiggerChannel_SelectedIndexChanged);
            // 
            // cmbBackFade
            // 
            this.cmbBackFade.FormattingEnabled = true;
            this.cmbBackFade.Location = new System.Drawing.Point(149, 68);
            this.cmbBackFade.Name = "cmbBackFade";
            this.cmbBackFade.Size = new System.Drawing.Size(54, 21);
            this.cmbBackFade.TabIndex = 5;
            this.cmbBackFade.SelectedIndexChanged += new System.EventHandler(this.cmbBackFade_SelectedIndexChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(169, 0);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(34, 34);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // MixerSignalTriggerSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.cmbBackFade);
            this.Controls.Add(this.cmbTiggerChannel);
            this.Controls.Add(this.lblBackFade);
            this.Controls.Add(this.lblInputSTrigger);
            this.Name = "MixerSignalTriggerSettings";
            this.Size = new System.Drawing.Size(206, 92);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInputSTrigger;
        private System.Windows.Forms.Label lblBackFade;
        private System.Windows.Forms.ComboBox cmbTiggerChannel;
        private System.Windows.Forms.ComboBox cmbBackFade;
        private System.Windows.Forms.Button btnHelp;
    }
}
