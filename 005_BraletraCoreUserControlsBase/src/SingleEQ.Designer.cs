namespace Braletra.Core.UserControls.Base
{
    partial class SingleEQ
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
            {
                _lblFontMid.Dispose();
                _lblFontSmall.Dispose();
            }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.scrollBar = new Braletra.Core.CustomControls.CustomVScrollBar();
            this.lblValue = new System.Windows.Forms.Label();
            this.lblFreq = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.scrollBar);
            this.panel1.Location = new System.Drawing.Point(0, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(24, 142);
            this.panel1.TabIndex = 0;
            // 
            // scrollBar
            // 
            this.scrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollBar.LargeChange = 200;
            this.scrollBar.Location = new System.Drawing.Point(4, 4);
            this.scrollBar.Maximum = 2500;
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(16, 134);
            this.scrollBar.SmallChange = 100;
            this.scrollBar.TabIndex = 0;
            this.scrollBar.TabStop = true;
            this.scrollBar.Value = 1200;
            this.scrollBar.ValueChanged += new System.EventHandler(this.scrollBar_ValueChanged);
            this.scrollBar.Enter += new System.EventHandler(this.scrollBar_Enter);
            this.scrollBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scrollBar_KeyDown);
            this.scrollBar.Leave += new System.EventHandler(this.scrollBar_Leave);
            // 
            // lblValue
            // 
            this.lblValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValue.Location = new System.Drawing.Point(0, 0);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(24, 12);
            this.lblValue.TabIndex = 1;
            this.lblValue.Text = "0";
            this.lblValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblFreq
            // 
            this.lblFreq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.lblFreq.Location = new System.Drawing.Point(-2, 156);
            this.lblFreq.Name = "lblFreq";
            this.lblFreq.Size = new System.Drawing.Size(30, 23);
            this.lblFreq.TabIndex = 2;
            this.lblFreq.Text = "20000\r\nHz";
            this.lblFreq.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SingleEQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblFreq);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.panel1);
            this.Name = "SingleEQ";
            this.Size = new System.Drawing.Size(24, 180);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private Braletra.Core.CustomControls.CustomVScrollBar scrollBar;
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.Label lblFreq;
    }
}
