/*
 * A control that paints its entire surface in one color, so its own size and shape set the line's
 * length and thickness; changing LineColor repaints it.
 */
using System.ComponentModel; 
using System.Drawing; 
using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    /// <summary> 
    /// Line control 
    /// </summary> 
    public class CustomLine : Control
    {
        private IContainer components;

        #region Properties

        private Color m_LineColor = Color.Black;

        /// <summary> 
        /// Gets/sets the line color 
        /// </summary> 
        [Category("Appearance")]
        [Description("Gets or sets the color of the divider line")]
        public Color LineColor
        {
            get { return this.m_LineColor; }
            set
            {
                // Invalidate queues a repaint so the new color shows at once.
                this.m_LineColor = value;
                this.Invalidate();
            }
        }

        #endregion

        #region Constructor

        /// <summary> 
        /// Initializes a new instance of the <see cref="CustomLine"/> class. 
        /// </summary> 
        public CustomLine()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Events
        /// <summary> 
        /// Paint the line color 
        /// </summary> 
        protected override void OnPaint(PaintEventArgs pe)
        {
            using (var brush = new SolidBrush(this.LineColor))
            {
                // Filling only the clip rectangle repaints just the invalidated area; since every
                // pixel gets the same color, a partial repaint matches a full one.
                pe.Graphics.FillRectangle(brush, pe.ClipRectangle);
            }
        }
        #endregion

        /// <summary>
        /// Releases the container made by InitializeComponent in the constructor, then the base
        /// control.
        /// </summary>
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
            components = new Container();
        }
    }
}
