namespace Braletra.Six2Eight.UserControls
{
    partial class Mixer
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
            this.tabMixer = new Braletra.Core.CustomControls.CustomTabControl();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.lblPresent = new System.Windows.Forms.Label();
            this.lblTimeDelay = new System.Windows.Forms.Label();
            System.Windows.Forms.TabPage tabPage1 = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPage2 = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPage3 = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPage4 = new System.Windows.Forms.TabPage();
            this.tabMixer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            tabPage1.BackColor = System.Drawing.SystemColors.Control;
            tabPage1.ForeColor = System.Drawing.SystemColors.ControlText;
            tabPage1.Location = new System.Drawing.Point(4, 54);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(1086, 555);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "tabPage1";
            // 
            // tabPage2
            // 
            tabPage2.BackColor = System.Drawing.SystemColors.Control;
            tabPage2.Location = new System.Drawing.Point(4, 54);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(1086, 555);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "tabPage2";
            // 
            // tabPage3
            // 
            tabPage3.BackColor = System.Drawing.SystemColors.Control;
            tabPage3.Location = new System.Drawing.Point(4, 54);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new System.Drawing.Size(1086, 555);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "tabPage3";
            // 
            // tabPage4
            // 
            tabPage4.BackColor = System.Drawing.SystemColors.Control;
            tabPage4.Location = new System.Drawing.Point(4, 54);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new System.Drawing.Size(1086, 555);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "tabPage4";
            // 
            // tabMixer
            // 
            this.tabMixer.Controls.Add(tabPage1);
            this.tabMixer.Controls.Add(tabPage2);
            this.tabMixer.Controls.Add(tabPage3);
            this.tabMixer.Controls.Add(tabPage4);
            this.tabMixer.Controls.Add(this.tabPage5);
            this.tabMixer.Controls.Add(this.tabPage6);
            this.tabMixer.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabMixer.HotTrack = true;
            this.tabMixer.ItemSize = new System.Drawing.Size(80, 50);
            this.tabMixer.Location = new System.Drawing.Point(3, 53);
            this.tabMixer.Name = "tabMixer";
            this.tabMixer.SelectedIndex = 0;
            this.tabMixer.ShowToolTips = true;
            this.tabMixer.Size = new System.Drawing.Size(1094, 613);
            this.tabMixer.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabMixer.TabIndex = 0;
            this.tabMixer.SelectedIndexChanged += new System.EventHandler(this.tabMixer_SelectedIndexChanged);
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage5.Location = new System.Drawing.Point(4, 54);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(1086, 555);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "tabPage5";
            // 
            // tabPage6
            // 
            this.tabPage6.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage6.Location = new System.Drawing.Point(4, 54);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(1086, 555);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "tabPage6";
            // 
            // lblPresent
            // 
            this.lblPresent.Location = new System.Drawing.Point(0, 27);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.Size = new System.Drawing.Size(1097, 13);
            this.lblPresent.TabIndex = 13;
            this.lblPresent.Text = "(Present 1)";
            this.lblPresent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTimeDelay
            // 
            this.lblTimeDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeDelay.Location = new System.Drawing.Point(3, 0);
            this.lblTimeDelay.Name = "lblTimeDelay";
            this.lblTimeDelay.Size = new System.Drawing.Size(1097, 25);
            this.lblTimeDelay.TabIndex = 0;
            this.lblTimeDelay.Text = "Input Adjusting";
            this.lblTimeDelay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Mixer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabMixer);
            this.Controls.Add(this.lblPresent);
            this.Controls.Add(this.lblTimeDelay);
            this.Name = "Mixer";
            this.Size = new System.Drawing.Size(1100, 669);
            this.tabMixer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTimeDelay;
        private System.Windows.Forms.Label lblPresent;
        private Braletra.Core.CustomControls.CustomTabControl tabMixer;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
    }
}
