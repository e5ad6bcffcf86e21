/*
 * Draws a group box with a configurable border color and the caption set into the top edge;
 * OnPaint measures the text to place both.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    public class CustomGroupBox : GroupBox
    {
        private System.ComponentModel.IContainer components;

        Color _borderColor = Color.Black;

        public CustomGroupBox()
        {
        }

        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
            }
        }

        /// <summary>
        /// Skips base painting; the caption patch is filled after the border, so it hides the
        /// border line behind the text.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var txtSize = TextRenderer.MeasureText(this.Text, this.Font);
            var borderRect = this.ClientRectangle;
            // Half the text height puts the top edge through the caption's middle: a 16-pixel
            // caption starts the border at Y=8, 8 pixels shorter.
            borderRect.Y += txtSize.Height / 2;
            borderRect.Height -= txtSize.Height / 2;

            ControlPaint.DrawBorder(e.Graphics, borderRect, _borderColor, ButtonBorderStyle.Solid);
            var txtRect = this.ClientRectangle;
            // The patch starts 6 pixels in and runs 6 pixels past the text width.
            txtRect.X += 6;
            txtRect.Width = txtSize.Width + 6;
            txtRect.Height = txtSize.Height;
            using (var backBrush = new SolidBrush(this.BackColor))
            using (var foreBrush = new SolidBrush(this.ForeColor))
            {
                e.Graphics.FillRectangle(backBrush, txtRect);
                e.Graphics.DrawString(this.Text, this.Font, foreBrush, txtRect);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
