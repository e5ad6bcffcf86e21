namespace Braletra.Six2Eight.UserControls
{
    partial class NumBoxWithLabel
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
            this.customNumericTextBox1 = new Braletra.Core.CustomControls.CustomNumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // customNumericTextBox1
            // 
            this.customNumericTextBox1.Location = new System.Drawing.Point(0, 3);
            this.customNumericTextBox1.Name = "customNumericTextBox1";
            this.customNumericTextBox1.Size = new System.Drawing.Size(28, 20);
            this.customNumericTextBox1.TabIndex = 0;
            this.customNumericTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.customNumericTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.customNumericTextBox1_KeyDown);
            this.customNumericTextBox1.Leave += new System.EventHandler(this.customNumericTextBox1_Leave);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(31, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "%";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NumBoxWithLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.customNumericTextBox1);
            this.Name = "NumBoxWithLabel";
            this.Size = new System.Drawing.Size(56, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Braletra.Core.CustomControls.CustomNumericTextBox customNumericTextBox1;
        private System.Windows.Forms.Label label1;
    }
}
