using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Braletra.Core.CustomControls

{
    /// <summary>
    /// Tab control that draws its own headers: selected tab on a light steel blue fill, disabled
    /// tabs in the control colour so their text blends into the background.
    /// </summary>
    public class CustomTabControl : TabControl
    {
        #region Private  Methods

        // this is the custom drawing event handler
        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Brush TextBrush;
            // e.Index is the header being drawn, not necessarily the selected tab.
            TabPage _tabPage = TabPages[e.Index]; // get a tabpage via index
            Rectangle _tabBounds = this.GetTabRect(e.Index);

            // draw the selected tabpage 
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // A new brush is created on every draw and disposed at its end.
                TextBrush = new SolidBrush(SystemColors.ControlText);
                g.FillRectangle(Brushes.LightSteelBlue, _tabBounds);
            }
            // draw a disabled tabpage 
            else if (_tabPage.Enabled == false)
            { TextBrush = new SolidBrush(SystemColors.Control); }
            // draw the rest i.e. enabled and not selected 
            else
            {
                TextBrush = new SolidBrush(e.ForeColor);
            }
            // Make any string into a grahphics text e.g. "High-contrast"
            Font _tabFont = SystemFonts.DialogFont;
            // Centring both ways places the title in the middle of the header rectangle from
            // GetTabRect.
            StringFormat _stringFlags = new StringFormat();

            //align the tabpage titles  e.g. "High-contrast" to centrum
            _stringFlags.Alignment = StringAlignment.Center;
            _stringFlags.LineAlignment = StringAlignment.Center;

            // draw the tabpage titles  e.g. "High-contrast" to centrum
            g.DrawString(this.TabPages[e.Index].Text, _tabFont, TextBrush, _tabBounds, _stringFlags);
            _stringFlags.Dispose();
            TextBrush.Dispose();
        }


        #endregion Private  Methods

        #region Constructor

        public CustomTabControl()
        {
            InitializeComponent();
            // OwnerDrawFixed is required for DrawItem to be raised; without it the handler is
            // never called.
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.DrawItem += new DrawItemEventHandler(this.OnDrawItem);
        }

        #endregion Constructor

        #region Protected  Methods

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed; brushes made during drawing are disposed
            // when each drawing ends.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected  Methods

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion Component Designer generated code
    }
}
