/*
 * Provides a two-button stepper that reports ValueSet.Up or ValueSet.Down to a single ChangeValue
 * delegate and hands keyboard navigation to its host. The host wires it after construction through
 * setters that each store one delegate or position, and the key and click handling reads these
 * later. Arrow keys go to the next-control delegate, while Tab and Shift+Tab go to the next-area
 * delegate, each call carrying the index and position given by the host. Activate focuses the
 * upper button and highlights the control. Deactivate restores the original colour and runs before
 * every move and when focus leaves both buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.UserControls.Base;

namespace Braletra.Six2Eight.UserControls
{
    /// <summary>
    /// Small up/down step control. The upper button and the Up key raise the registered
    /// ChangeValue with ValueSet.Up, the lower button and the Down key with ValueSet.Down.
    /// Left and Shift+Tab report Direction.Back, Right and Tab report Direction.Down (the next
    /// control), so the host moves the focus.
    /// </summary>
    public class ControlAll : CustomBaseControl
    {
        #region private
        private CustomButton btnUp;
        private CustomButton btnDown;
        /// <summary>
        /// Stays 0 unless the index constructor is used.
        /// </summary>
        private uint _index;
        private Color _oldColor;
        #endregion

        #region output function delegators
        private ChangeValue _changeValue = null;
        private OnMove2NextControl _OnMove2NextControl = null;
        private OnMove2NextArea _OnMove2NextArea = null;
        /// <summary>
        /// None until SetControlPosition is called; handed back with every move.
        /// </summary>
        private ControlPosition _pos = ControlPosition.None;
        #endregion

        /// <summary>
        /// All delegates stay null, so keys and clicks do nothing until the Set.../Register...
        /// methods are called.
        /// </summary>
        public ControlAll()
        {
            InitializeComponent();

            Keys[] myKeys = { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Tab, Keys.Shift | Keys.Tab };
            btnUp.RegisterKeys(this.HandleKeysFromControls, myKeys);
            btnDown.RegisterKeys(this.HandleKeysFromControls, myKeys);

            // Captured before any Activate, so Deactivate always returns to the colour the control
            // started with.
            _oldColor = this.BackColor;
        }

        /// <summary>
        /// The index is reported with every move, so a host with one control per band knows the band.
        /// </summary>
        public ControlAll(uint index) : this()
        {
            _index = index;
        }

        public void RegisterChangeValue(ChangeValue changeValue)
        {
            // Plain assignment, so a second call replaces the first receiver instead of adding to
            // it.
            _changeValue = changeValue;
        }

        public void SetControlPosition(ControlPosition pos)
        {
            _pos = pos;
        }

        public void SetDirectionDelegate(OnMove2NextControl myDelegate)
        {
            _OnMove2NextControl = myDelegate;
        }

        public void SetNextAreaDelegate(OnMove2NextArea myDelegate)
        {
            _OnMove2NextArea = myDelegate;
        }

        public void Activate()
        {
            btnUp.Focus();
            this.BackColor = GlobalUserControl.GetBackgroundColor();
        }

        public void Deactivate()
        {
            this.BackColor = _oldColor;
        }

        #region private
        private void HandleKeysFromControls(Object sender, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                    RaiseChangeValue(ValueSet.Up);
                    break;
                case Keys.Down:
                    RaiseChangeValue(ValueSet.Down);
                    break;
                case Keys.Left:
                    // With no delegate set, the key is ignored and the control keeps its
                    // highlight.
                    if (_OnMove2NextControl != null)
                    {
                        // Deactivate comes first so the highlight is gone before the host moves
                        // the focus on.
                        this.Deactivate();
                        _OnMove2NextControl(Direction.Back, _index, _pos);
                    }
                    break;
                case Keys.Right:
                    if (_OnMove2NextControl != null)
                    {
                        this.Deactivate();
                        _OnMove2NextControl(Direction.Down, _index, _pos);
                    }
                    break;
                case Keys.Tab:
                    if (_OnMove2NextArea != null)
                    {
                        this.Deactivate();
                        _OnMove2NextArea(Direction.Down, _index, _pos);
                    }
                    break;
                // Matches only the combined value, so Shift+Tab never falls into the plain Tab
                // case.
                case Keys.Shift | Keys.Tab:
                    if (_OnMove2NextArea != null)
                    {
                        this.Deactivate();
                        _OnMove2NextArea(Direction.Back, _index, _pos);
                    }
                    break;
            }
        }

        private void RaiseChangeValue(ValueSet vSet)
        {
            if (_changeValue != null)
            {
                _changeValue(vSet);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            RaiseChangeValue(ValueSet.Up);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            RaiseChangeValue(ValueSet.Down);
        }

        /// <summary>
        /// The buttons are too small for a text glyph, so each draws a triangle pointing its way.
        /// </summary>
        private void btn_Paint(object sender, PaintEventArgs e)
        {
            Button btn = (Button)sender;
            // For a 24x18 button cx is 12 and cy is 9, so the up triangle has its base from (7,12)
            // to (17,12) and its tip at (12,6): 10 pixels wide, 6 high, centred.
            int cx = btn.Width / 2;
            int cy = btn.Height / 2;
            Point[] triangle;
            // Reference comparison picks the shape; btnDown, the only other button wired to this
            // handler, gets the downward one.
            if (btn == btnUp)
            {
                triangle = new Point[] { new Point(cx - 5, cy + 3), new Point(cx + 5, cy + 3), new Point(cx, cy - 3) };
            }
            else
            {
                triangle = new Point[] { new Point(cx - 5, cy - 3), new Point(cx + 5, cy - 3), new Point(cx, cy + 3) };
            }
            // A disabled button draws in GrayText; the brush is disposed after each paint.
            using (SolidBrush brush = new SolidBrush(btn.Enabled ? btn.ForeColor : SystemColors.GrayText))
            {
                e.Graphics.FillPolygon(brush, triangle);
            }
        }

        private void btn_Leave(object sender, EventArgs e)
        {
            // Only when the focus leaves both buttons.
            if (!btnUp.Focused && !btnDown.Focused)
            {
                this.Deactivate();
            }
        }

        private void InitializeComponent()
        {
            this.btnUp = new Braletra.Core.CustomControls.CustomButton();
            this.btnDown = new Braletra.Core.CustomControls.CustomButton();
            this.SuspendLayout();
            // 
            // btnUp
            // 
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.Location = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(24, 18);
            this.btnUp.TabIndex = 0;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.btnUp.Leave += new System.EventHandler(this.btn_Leave);
            this.btnUp.Paint += new System.Windows.Forms.PaintEventHandler(this.btn_Paint);
            // 
            // btnDown
            // 
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.Location = new System.Drawing.Point(0, 18);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(24, 18);
            this.btnDown.TabIndex = 1;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnDown.Leave += new System.EventHandler(this.btn_Leave);
            this.btnDown.Paint += new System.Windows.Forms.PaintEventHandler(this.btn_Paint);
            // 
            // ControlAll
            // 
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Name = "ControlAll";
            this.Size = new System.Drawing.Size(26, 38);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
