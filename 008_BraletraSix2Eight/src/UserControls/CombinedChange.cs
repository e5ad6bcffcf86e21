/*
 * Turns one pair of "+"/"-" buttons into a group stepper: every registered ChangeValue delegate
 * joins one multicast delegate, which a click or an Up/Down key invokes with ValueSet.Up or
 * ValueSet.Down. Both step buttons pass the same key list and HandleKeysFromControls to
 * RegisterKeys, so the keyboard acts the same whichever button has the focus. Activate focuses "+"
 * and sets the highlight colour; a move to another area, or focus leaving both buttons, puts back
 * the colour read at construction. Navigation and closing go to the delegates given to the
 * constructor, each of which may be null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.UserControls.Base;

namespace Braletra.Six2Eight.UserControls
{
    /// <summary>
    /// Group step control of CombineChannelDuo. Every channel ticked there registers its
    /// ChangeValue delegate here, so one click on "+" or "-" (or the Up/Down key) changes all of
    /// them at once: "+" raises ValueSet.Up, "-" raises ValueSet.Down. Tab/Right and
    /// Shift+Tab/Left leave the control through the area delegate, Escape closes the dialog.
    /// </summary>
    public class CombinedChange : UserControl
    {
        #region private
        private Button btnGroup;
        private CustomButton btnMinus;
        private CustomButton btnPlus;
        /// <summary>
        /// Passed back unchanged with every move, so the host can tell which area the focus is
        /// leaving.
        /// </summary>
        private ControlPosition _pos = ControlPosition.None;
        private Color _oldColor;
        #endregion

        #region output function delegators
        /// <summary>
        /// Multicast: holds one delegate per ticked channel.
        /// </summary>
        private ChangeValue _changeValue = null;
        private OnMove2NextArea _OnMove2NextArea = null;
        private CloseDialogMessage _OnCloseDialog = null;
        #endregion

        public CombinedChange(OnMove2NextArea moveArea, CloseDialogMessage close, ControlPosition pos)
        {
            _OnMove2NextArea = moveArea;
            _OnCloseDialog = close;
            _pos = pos;

            InitializeComponent();

            Keys[] myKeys = { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Tab, Keys.Shift | Keys.Tab, Keys.Escape };
            btnPlus.RegisterKeys(this.HandleKeysFromControls, myKeys);
            btnMinus.RegisterKeys(this.HandleKeysFromControls, myKeys);

            // Read before Activate can change BackColor, so this is the unhighlighted colour that
            // Move2NextArea and btn_Leave restore.
            _oldColor = this.BackColor;
        }

        /// <summary>
        /// Hides the caption button and moves the step buttons up, so the control gets shorter.
        /// </summary>
        public void HideButton()
        {
            btnGroup.Visible = false;
            btnMinus.Top = 0;
            btnPlus.Top = 0;
            // The step buttons are 34 high and now sit at the top, so the control shrinks from 62
            // to 34.
            this.Height = btnPlus.Height;
        }

        public void SetButtonText(string text)
        {
            btnGroup.Text = text;
        }

        public void Activate()
        {
            btnPlus.Focus();
            this.BackColor = GlobalUserControl.GetBackgroundColor();
        }

        public void RegisterDelegates(ChangeValue changeValue)
        {
            // There is no duplicate check: adding the same delegate twice makes it run twice per
            // step.
            _changeValue += changeValue;
        }

        /// <summary>
        /// Removes a delegate equal to one registered before (same target and method).
        /// </summary>
        public void DeregisterDelegates(ChangeValue changeValue)
        {
            // Removing a delegate that was never added leaves the list as it is; removing the last
            // one makes _changeValue null, so later steps do nothing.
            _changeValue -= changeValue;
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
                case Keys.Tab:
                case Keys.Right:
                    Move2NextArea(Direction.Forward);
                    break;
                // Keys is a flags value and the case matches the exact combination, so plain Tab
                // and Shift+Tab reach different branches.
                case Keys.Shift | Keys.Tab:
                case Keys.Left:
                    Move2NextArea(Direction.Back);
                    break;
                case Keys.Escape:
                    if (_OnCloseDialog != null)
                    {
                        _OnCloseDialog();
                    }
                    break;
            }
        }

        private void Move2NextArea(Direction dir)
        {
            // The highlight is removed before the delegate runs, so the host can highlight the
            // next area without this one staying coloured.
            this.BackColor = _oldColor;
            if (_OnMove2NextArea != null)
            {
                // The index argument is always 0 here; only _pos tells the host where the move
                // started.
                _OnMove2NextArea(dir, 0, _pos);
            }
        }

        private void RaiseChangeValue(ValueSet vSet)
        {
            // Null while no channel is registered; a step is then ignored.
            if (_changeValue != null)
            {
                _changeValue(vSet);
            }
        }

        private void btnPlus_Click(object sender, EventArgs e)
        {
            RaiseChangeValue(ValueSet.Up);
        }

        private void btnMinus_Click(object sender, EventArgs e)
        {
            RaiseChangeValue(ValueSet.Down);
        }

        private void btn_Leave(object sender, EventArgs e)
        {
            // The colour is restored only if neither step button holds the focus at that moment.
            if (!btnPlus.Focused && !btnMinus.Focused)
            {
                this.BackColor = _oldColor;
            }
        }

        private void InitializeComponent()
        {
            this.btnGroup = new System.Windows.Forms.Button();
            this.btnMinus = new Braletra.Core.CustomControls.CustomButton();
            this.btnPlus = new Braletra.Core.CustomControls.CustomButton();
            this.SuspendLayout();
            // 
            // btnGroup
            // 
            this.btnGroup.Location = new System.Drawing.Point(0, 0);
            this.btnGroup.Name = "btnGroup";
            this.btnGroup.Size = new System.Drawing.Size(100, 24);
            this.btnGroup.TabIndex = 0;
            this.btnGroup.TabStop = false;
            // 
            // btnMinus
            // 
            this.btnMinus.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this.btnMinus.Location = new System.Drawing.Point(0, 28);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.Size = new System.Drawing.Size(48, 34);
            this.btnMinus.TabIndex = 1;
            this.btnMinus.Text = "-";
            this.btnMinus.Click += new System.EventHandler(this.btnMinus_Click);
            this.btnMinus.Leave += new System.EventHandler(this.btn_Leave);
            // 
            // btnPlus
            // 
            this.btnPlus.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this.btnPlus.Location = new System.Drawing.Point(52, 28);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(48, 34);
            this.btnPlus.TabIndex = 2;
            this.btnPlus.Text = "+";
            this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
            this.btnPlus.Leave += new System.EventHandler(this.btn_Leave);
            // 
            // CombinedChange
            // 
            this.Controls.Add(this.btnGroup);
            this.Controls.Add(this.btnMinus);
            this.Controls.Add(this.btnPlus);
            this.Name = "CombinedChange";
            this.Size = new System.Drawing.Size(100, 62);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
