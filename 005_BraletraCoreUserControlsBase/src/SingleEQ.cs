/*
 * Implements one equalizer band whose vertical scroll bar sets a gain, shown above the bar to one
 * decimal, with the band's frequency shown below it. The bar runs inverted around _ZeroValue, so
 * gain = (_ZeroValue − Value) / 100. SetData and SetFC push stored values into the bar with
 * _initializing raised, while user moves go through scrollBar_ValueChanged, which updates
 * _gainLevel and the label and then reports through the OnEQChanged delegate. Arrow and Tab keys
 * are passed to the owner's navigation delegates, and _focusChangedByUs lets scrollBar_KeyDown
 * tell scrollBar_Leave that the highlight was already reset.
 */
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Braletra.Core.UserControls.Base
{
    public partial class SingleEQ : CustomBaseControl
    {
        #region private
        private float _gainLevel = 0;
        private int _fc;
        private uint _index = 0;
        private double _qFactor = DataSingleEQ.GetDefaultQ();
        /// <summary>
        /// Bar value that means a gain of 0.0. It matches the designer's initial Value of 1200, so
        /// a value of 0 is +12.0 and 2400 is −12.0.
        /// </summary>
        private int _ZeroValue = 1200;
        private Color _oldColor;
        /// <summary>
        /// Set by scrollBar_KeyDown and cleared by scrollBar_Leave, which skips its colour reset
        /// once.
        /// </summary>
        private bool _focusChangedByUs = false;
        /// <summary>
        /// While true, OnDataHasChanged returns without calling the change delegate.
        /// </summary>
        private bool _initializing = false;

        private Font _lblFontNormal;
        private Font _lblFontMid;
        private Font _lblFontSmall;
        #endregion

        #region output function delegators
        private OnMove2NextControl _OnMove2NextControl = null;
        private OnMove2NextArea _OnMove2NextArea = null;
        private OnEQChanged _OnDataChanged = null;
        private ControlPosition _pos = ControlPosition.None;
        #endregion


        public SingleEQ(uint index, OnMove2NextControl dirDelegate,
                        OnMove2NextArea areaDelegate,
                        ControlPosition pos,
                        OnEQChanged onDataChanged
                        )
        {
            this._index = index;
            this._OnMove2NextControl = dirDelegate;
            this._OnMove2NextArea = areaDelegate;
            this._pos = pos;
            this._OnDataChanged = onDataChanged;

            InitializeComponent();

            // Tab and Shift+Tab are handed to HandleKeysFromControls, which turns them into moves
            // between areas.
            Keys[] myKeys = {Keys.Tab, Keys.Shift | Keys.Tab};
            scrollBar.RegisterKeys(this.HandleKeysFromControls, myKeys);

            // Read after InitializeComponent, so it holds the panel's designer colour that
            // Deactivate restores.
            _oldColor = panel1.BackColor;
            InitializeFonts();
        }

        public SingleEQ()
        {
            this._index = 0;
            InitializeComponent();

            // This constructor stores no delegates and registers no keys until the Set… methods
            // are called.
            _oldColor = this.BackColor;
            InitializeFonts();
        }

        public void SetDirectionDelegate(OnMove2NextControl myDelegate)
        {
            this._OnMove2NextControl = myDelegate;
        }

        public void SetNextAreaDelegate(OnMove2NextArea myDelegate)
        {
            this._OnMove2NextArea = myDelegate;

            Keys[] myKeys = {Keys.Tab, Keys.Shift | Keys.Tab};
            // Key registration happens here as well, so a control built with the parameterless
            // constructor also gets Tab handling.
            scrollBar.RegisterKeys(this.HandleKeysFromControls, myKeys);
        }

        public void SetValueChangedDelegator(OnEQChanged onDataChanged)
        {
            this._OnDataChanged = onDataChanged;
        }

        /// <summary>
        /// It's a divider for the scrollbar.
        /// It's need to be called in setting up control
        /// 
        /// You need to divide both the small und large change as consistence
        /// The complete range result form (MaxGain*2)*100
        /// </summary>
        public void SetDivider(int div)
        {
            
            // Integer division: with div 10 the steps become 10 and 20, so each arrow press moves
            // the gain by 0.1.
            scrollBar.SmallChange /= div;    // in stepts by pressing the arrow keys of the scroll down
            scrollBar.LargeChange /= div;    // in steps by click
        }

        public void HandleKeysFromControls(Object sender, Keys keyData)
        {
            // Tab keys do nothing until an area delegate has been set.
            if (this._OnMove2NextArea == null)
                return;

            switch (keyData)
            {
                case Keys.Tab:
                    this._OnMove2NextArea(Direction.Forward, _index, _pos);
                    break;
                case Keys.Shift | Keys.Tab:
                    this._OnMove2NextArea(Direction.Back, _index, _pos);
                    break;
                default:
                    break;
            }
        }

        public void ChangeValue(ValueSet vSet)
        {
            int steps = scrollBar.SmallChange;

            // Down raises the bar value and so lowers the gain. From 1200 with a step of 100, Up
            // gives 1100, which is +1.0.
            int value = scrollBar.Value;
            // The upper bound is twice the zero position, 2400 by default, rather than
            // scrollBar.Maximum. This keeps the range symmetric, from +12.0 to -12.0. With
            // EnableNegativeOnly the zero position is 0 and the whole bar below it is used.
            int max = _ZeroValue > 0 ? _ZeroValue * 2 : scrollBar.Maximum;
            int min = scrollBar.Minimum;

            if (vSet == ValueSet.Down)
            {
                if ((value + steps) <= max)
                {
                    value += steps;
                    scrollBar.Value = value;
                }
            }
            else if (vSet == ValueSet.Up)
            {
                if ((value - steps) >= min)
                {
                    value -= steps;
                    scrollBar.Value = value;
                }
            }
        }

        public void Activate()
        {
            scrollBar.Focus();
            // Deactivate, scrollBar_KeyDown and scrollBar_Leave put back _oldColor.
            panel1.BackColor = GlobalUserControl.GetBackgroundColor();
        }

        public void Deactivate()
        {
            panel1.BackColor = _oldColor;
        }

        /// <summary>
        /// Set Fc frequency
        /// Change the internal data Freq
        /// </summary>
        public void SetFC(int fc)
        {
            // As in SetData, reloading the bar is not reported as a user change.
            _initializing = true;
            this._fc = fc;
            this.LoadDataToControls();
            _initializing = false;
        }

        /// <summary>
        /// Q is in factor
        /// </summary>
        public void SetQ(double q)
        {
            // Only stored; nothing on screen shows Q, and it is read back through GetData.
            this._qFactor = q;
        }

        /// <summary>
        /// Transfer the internal data to the given data object
        /// </summary>
        public void GetData(ref DataSingleEQ data)
        {
            // Gain is taken from the field kept up to date by scrollBar_ValueChanged, not read
            // from the bar itself.
            data.fGain = this._gainLevel;
            data.iFrequence = this._fc;
            data.dQ = this._qFactor;
        }

        /// <summary>
        /// Transfer the data to the internal data object
        /// and load them to the control
        /// </summary>
        public void SetData(DataSingleEQ data)
        {
            // The flag stays up across LoadDataToControls, so a change raised while the bar
            // reloads is not reported.
            _initializing = true;

            this._gainLevel = data.fGain;
            this._fc = data.iFrequence;
            this._qFactor = data.dQ;
            this.LoadDataToControls();
            _initializing = false;
        }

        public void SetControlPosition(ControlPosition pos)
        {
            this._pos = pos;
        }

        public void HideFrequence()
        {
            this.lblFreq.Visible = false;
        }

        public void EnableNegativeOnly()
        {
            // With zero at 0 the gain is −Value/100, so a bar value of 600 reads −6.0 and no
            // positive gain can be reached.
            this._ZeroValue = 0;

            this.scrollBar.Value = 0;
        }

        #region private
        private void InitializeFonts()
        {
            _lblFontNormal = this.lblValue.Font;
            // The mid and small fonts are disposed in Dispose. _lblFontNormal is the label's own
            // designer font object.
            _lblFontMid = new Font(_lblFontNormal.FontFamily, 6.75f);
            _lblFontSmall = new Font(_lblFontNormal.FontFamily, 6.0f);
        }
        private void LoadDataToControls()
        {
            // A gain of 3.5 gives 350, so the bar is set to 1200 − 350 = 850.
            int val = (Int32)(this._gainLevel * 100);
            scrollBar.Value = _ZeroValue - val;

            if (this._fc >= 10000)
            {
                float frq = ((float)this._fc / 1000);

                string output = "";
                // Whole kHz values drop the decimal: 10000 becomes "10k", 12500 becomes "12.5k".
                if ((int)frq == frq)
                    output = "0";
                else
                    output = "0.0";
                
                this.lblFreq.Text = frq.ToString(output) + "k\nHz";
            }
            else
                this.lblFreq.Text = this._fc.ToString() + "\nHz";
        }

        public void OnDataHasChanged()
        {
            if (_initializing == true)
                return;


            if (this._OnDataChanged != null)
            {
                // The owner receives only the position and index and must ask for the values
                // through GetData.
                this._OnDataChanged(_pos, (int)_index);
            }
        }

        #endregion

        #region Events
        private void scrollBar_KeyDown(object sender, KeyEventArgs e)
        {
            Direction dir = Direction.None;

            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // Marking the key handled keeps Left and Right from moving the bar. Only these two
                // keys lead to the navigation below.
                e.Handled = true;
                if (_OnMove2NextControl != null)
                {
                    if (e.KeyCode == Keys.Left)
                        dir = Direction.Back;
                    else
                        dir = Direction.Forward;
                }
            }

            if (e.Handled)
            {
                this.Deactivate();
                // Deactivate has already restored the colour, so the coming Leave must not do it
                // again.
                _focusChangedByUs = true;
                if (_OnMove2NextControl != null)
                    _OnMove2NextControl(dir, _index, _pos);
            }
        }

        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
            // For example, a bar value of 850 gives (1200 − 850) / 100 = 3.5.
            double val = Math.Round(((_ZeroValue - this.scrollBar.Value) / 100.0F), 1);

            this._gainLevel = (float)val;
            this.lblValue.Text = val.ToString("0.0");

            // Each check can overwrite the one before, so the last match decides. 5.0 keeps the
            // normal font, −3.0 and 10.5 get the mid font, and −10.0 or lower gets the small font.
            if( _gainLevel > -10 || _gainLevel < 10 )
            {
                lblValue.Font = _lblFontNormal;
            }

            if (_gainLevel < 0 || _gainLevel >= 10)
            {
                lblValue.Font = _lblFontMid;
            }

            if (_gainLevel <= -10)
            {
                lblValue.Font = _lblFontSmall;
            }


            OnDataHasChanged();
        }

        private void scrollBar_Leave(object sender, EventArgs e)
        {
            if (_focusChangedByUs)
            {
                // The flag is cleared here, so a focus loss that did not come from the arrow keys
                // later restores the colour as usual.
                _focusChangedByUs = false;
                return;
            }
            panel1.BackColor = _oldColor;
        }

        private void scrollBar_Enter(object sender, EventArgs e)
        {
            // Direction.None tells the owner that this band received focus without a move.
            if (_OnMove2NextControl != null)
                _OnMove2NextControl(Direction.None, _index, _pos);
        }
        #endregion
    }
}
