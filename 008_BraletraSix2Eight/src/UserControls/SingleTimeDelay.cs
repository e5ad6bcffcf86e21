using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.UserControls.Base;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace Braletra.Six2Eight.UserControls
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. GUI field.")]
    public partial class SingleTimeDelay : UserControl
    {
        /// <summary>
        /// indiacter control for boxValue and ButtonText
        /// </summary>  
        /// 
        private ControlPosition _pos = ControlPosition.None;

        /// <summary>
        /// the actual box value
        /// </summary>
        private float _boxValue;
        /// <summary>
        /// The maximum delay allowed at any given time
        /// </summary>
        private int _MaxValue = 750;
        /// <summary>
        /// Set before code changes the bar, so the next ValueChanged is ignored. The handler clears
        /// it.
        /// </summary>
        private bool _manualScollbarChange;
        /// <summary>
        /// A bit set of ControlFocus values for the parts that hold focus.
        /// </summary>
        private int _haveFocus;
        /// <summary>
        /// The user control can processed either as a delay or as a level or as a phase
        /// </summary>
        public enum DisplayMode
        {
            /// <summary>
            /// as delay, or systemsettings
            /// </summary>
            Delay,
            /// <summary>
            /// as variable level
            /// </summary>
            Level,
            /// <summary>
            /// as an inverted/normal signal
            /// </summary>
            Phase,
            /// <summary>
            /// as a delay speaker
            /// </summary>
            InDelay
        }

        /// <summary>
        /// due to loop effects the masterbox as short input causes a value
        /// change that otherway through same number input would be unchanged
        /// e.g. 34ms -> 6000cm otherway 34ms -> 34ms, as it is unchanged...
        /// </summary>
        private enum MasterValue
        {
            /// <summary>
            /// used for level and phase
            /// </summary>
            Undefined = -1,
            /// <summary>
            /// Pressed Enter in the CM box or left it
            /// </summary>
            Distance = 0,
            /// <summary>
            /// Pressed Enter in the ms box or left it
            /// </summary>
            Time = 1,
            /// <summary>
            /// Pressed Enter in the inch box
            /// </summary>
            DistanceInch = 2
        }

        /// <summary>
        /// The boxes and the scrollbar that can hold the focus
        /// </summary>
        private enum ControlFocus
        {
            /// <summary>
            /// Powers of two, so each part owns one bit in _haveFocus.
            /// </summary>
            None = 0,
            MS = 1,
            CM = 2,
            SCROLL = 4,
            INCH = 8
        }

        /// <summary>
        /// Called to move to the next area
        /// </summary>
        private Braletra.Core.CustomControls.OnMove2NextArea _OnMove2NextArea;

        /// <summary>
        /// Called everytime after a editbox raised an delay change event
        /// </summary>
        private OnTimeDelayChanged _OnValueChanged;

        /// <summary>
        /// A callback fucntion to close this user control
        /// </summary>
        private CloseDialogMessage _OnCloseDialog;

        /// <summary>
        /// Special case in here, to save the old color
        /// </summary>
        private System.Drawing.Color _oldColor;

        private DisplayMode _DisplayMode;

        private DataBase.ChannelSelection _currentChannel = DataBase.ChannelSelection.None;
        private ButtonClicked _muteStateUpdater;

        /// <summary>
        /// True while constructing. In that time UpdateData returns 0 and SendData sends nothing.
        /// </summary>
        private bool _initializing = true;

        /// <summary>
        /// Create a new version of the control and convert it to windows control
        /// through the host
        /// </summary>
        /// <param name="moveArea">Called everytime the right move button is clicked</param>
        /// <param name="pos">The position, so the delegate call gets a identifier to where we
        /// were called from </param>
        /// <param name="valueChanged">Called everytime, the time delay changed</param>
        /// <param name="closeUserCtrl">The callback fucntion to close this user control</param>
        /// <param name="myMode">Either as a time delay or level control</param>
        /// <param name="chSelection">the channel</param>
        /// 
        public SingleTimeDelay(Braletra.Core.CustomControls.OnMove2NextArea moveArea, ControlPosition pos, OnTimeDelayChanged valueChanged, CloseDialogMessage closeUserCtrl, DisplayMode myMode, DataBase.ChannelSelection chSelection)
        {
            // Assigned here because InitializeEverything does not take it. SendData stays quiet
            // until _initializing is cleared anyway.
            _OnValueChanged = valueChanged;
            InitializeEverything(moveArea, pos, closeUserCtrl, myMode, chSelection);
        }

        /// <summary>
        /// The main method to initialize everything, even the constructor has to call
        /// back this function
        /// </summary>
        /// <param name="moveArea"></param>
        /// <param name="pos"></param>
        /// <param name="closeUserCtrl"></param>
        /// <param name="myMode"></param>
        /// <param name="chSelection"></param>
        private void InitializeEverything(Braletra.Core.CustomControls.OnMove2NextArea moveArea, ControlPosition pos, CloseDialogMessage closeUserCtrl, DisplayMode myMode, DataBase.ChannelSelection chSelection)
        {
            _OnMove2NextArea = moveArea;
            _pos = pos;
            _OnCloseDialog = closeUserCtrl;
            _DisplayMode = myMode;
            _currentChannel = chSelection;
            // Blocks UpdateData and SendData while the designer and the mode setup change the bar,
            // so no value reaches the host before construction ends.
            _initializing = true;

            InitializeComponent();

            switch (_DisplayMode)
            {
                case DisplayMode.Delay:
                    // At 192000 this gives 2400 steps, and at 96000 it gives 1200.
                    _MaxValue = (int)(2400 / (192000 / DataExchanger.GetSampleFrequence()));
                    // Changing Maximum may clamp Value and raise ValueChanged. The flag makes the
                    // handler skip that event, and the flag is cleared right after in case no
                    // event was raised.
                    _manualScollbarChange = true;
                    // With the default LargeChange of 10, a user can only scroll up to Maximum -
                    // LargeChange + 1. Adding 9 therefore makes _MaxValue the reachable end.
                    vScrollBar1.Maximum = _MaxValue + 9;
                    _manualScollbarChange = false;
                    // The bar is inverted in the delay modes, so Value at _MaxValue means 0 ms.
                    // The ValueChanged raised here fills the boxes, and _initializing keeps the
                    // value from being sent.
                    vScrollBar1.Value = _MaxValue;

                    // The delay modes show four rows. Moving the cm box and its label down 26
                    // pixels uncovers the inch box, which the designer places at the same spot.
                    this.Height += 26;
                    txtCM.Top += 26;
                    lblDelayDistance.Top += 26;
                    panel1.Height += 26;
                    vScrollBar1.Height += 26;

                    break;

                case DisplayMode.InDelay:
                    // A quarter of the Delay range: 600 steps at 192000. The InDelay limits in
                    // CalculateDelay are likewise a quarter of Delay's: 3 ms, 102.9 cm and 40.51
                    // inch against 12, 411.6 and 162.05.
                    _MaxValue = (int)(600 / (192000 / DataExchanger.GetSampleFrequence()));
                    _manualScollbarChange = true;
                    vScrollBar1.Maximum = _MaxValue + 9;
                    _manualScollbarChange = false;
                    vScrollBar1.Value = _MaxValue;

                    this.Height += 26;
                    txtCM.Top += 26;
                    lblDelayDistance.Top += 26;
                    panel1.Height += 26;
                    vScrollBar1.Height += 26;

                    break;

                case DisplayMode.Level:
                    // In the Level bar, 0 is 0 dB at the top and each step is 0.5 dB down, so 255
                    // is -127.5 dB. A LargeChange of 4 moves 2 dB.
                    vScrollBar1.Maximum = (255 - 0);
                    vScrollBar1.Minimum = 0;
                    _MaxValue = vScrollBar1.Maximum;
                    vScrollBar1.Value = 0;
                    vScrollBar1.SmallChange = 1;
                    vScrollBar1.LargeChange = 4;

                    txtCM.Visible = false;
                    txtINCH.Visible = false;
                    // The ms box takes the cm box's place and shows the level.
                    txtMS.Top = txtCM.Top;
                    lblDelayDistance.Text = "db";

                    lblDelayTime.Visible = false;
                    lblINCH.Visible = false;
                    chkMute.Visible = true;
                    break;

                case DisplayMode.Phase:
                    // The Phase bar has two values: 1 is 0° and 0 is 180°.
                    vScrollBar1.Maximum = 1;
                    _MaxValue = 1;
                    vScrollBar1.Value = 1;
                    vScrollBar1.SmallChange = 1;
                    vScrollBar1.LargeChange = 1;
                    txtCM.Visible = false;
                    txtMS.Top = txtCM.Top;
                    lblDelayDistance.Text = "°";

                    lblDelayTime.Visible = false;

                    txtINCH.Visible = false;
                    // Phase is set only through the bar or ChangeValue. The white back color keeps
                    // the read-only box from looking disabled.
                    txtMS.ReadOnly = true;
                    txtMS.BackColor = Color.White;
                    lblINCH.Visible = false;
                    break;
            }

            // Up and Down are routed to HandleKeysFromControls, which moves focus between the
            // boxes and the bar.
            txtMS.RegisterKeys4KeyDown(new OnProcessKey(this.HandleKeysFromControls), new System.Windows.Forms.Keys[2] { Keys.Down, Keys.Up }); //prevents from input
            txtCM.RegisterKeys4KeyDown(new OnProcessKey(this.HandleKeysFromControls), new System.Windows.Forms.Keys[2] { Keys.Down, Keys.Up }); //prenvets from input
            txtINCH.RegisterKeys4KeyDown(new OnProcessKey(this.HandleKeysFromControls), new System.Windows.Forms.Keys[2] { Keys.Down, Keys.Up }); //prenvets from input
            // Tab, Shift+Tab and Escape go to the same handler, to leave the area or close the
            // control.
            txtMS.RegisterKeys(new OnProcessKey(this.HandleKeysFromControls), new System.Windows.Forms.Keys[3] { Keys.Tab, Keys.Shift | Keys.Tab, Keys.Escape });
            txtCM.RegisterKeys(new OnProcessKey(this.HandleKeysFromControls), new System.Windows.Forms.Keys[3] { Keys.Tab, Keys.Shift | Keys.Tab, Keys.Escape });
            txtINCH.RegisterKeys(new OnProcessKey(this.HandleKeysFromControls), new System.Windows.Forms.Keys[3] { Keys.Tab, Keys.Shift | Keys.Tab, Keys.Escape });
            vScrollBar1.RegisterKeys4KeyDown(new OnProcessKey(this.HandleKeysFromControls), new System.Windows.Forms.Keys[2] { Keys.Left, Keys.Right }); //prevent from beeping
            vScrollBar1.RegisterKeys(new OnProcessKey(this.HandleKeysFromControls), new System.Windows.Forms.Keys[3] { Keys.Tab, Keys.Shift | Keys.Tab, Keys.Escape });

            //Saving the old color for further refrence
            _oldColor = btn1.BackColor;

            // From here on, bar moves, edits and mute changes are reported to the host.
            _initializing = false;
        }

        /// <summary>
        /// All control specific tasks here
        /// </summary>
        public void LocalizeControls()
        {
        }

        /// <summary>
        /// Allows to change the button text
        /// </summary>
        /// <param name="btnText"></param>
        public void SetButtonText(String btnText)
        {
            btn1.Text = btnText;
        }

        /// <summary>
        /// Paint the user control to another color to indiacte that it is active
        /// </summary>
        public void Activate()
        {
            // Focusing the bar raises its Enter event, which sets the focus bit and lights the
            // panel too.
            this.vScrollBar1.Focus();
            this.btn1.BackColor = GlobalUserControl.GetBackgroundColor();
        }

        /// <summary>
        /// Paint the user control to another color to indicate it is inactive
        /// </summary>
        public void Deactivate()
        {
            // Does not clear the focus bits; the next Enter or Leave recomputes the color from
            // them.
            this.btn1.BackColor = _oldColor;
            this.panel1.BackColor = _oldColor;
        }

        public void RegisterMuteDelegate(ButtonClicked btnClicked)
        {
            this._muteStateUpdater = btnClicked;
        }

        /// <summary>
        /// Callback function to handle all keys from the user controls (mainly
        /// those that are enabled as readonly)
        /// </summary>
        /// <param name="sender">The initial sender of the keys</param>
        /// <param name="keyData">The keys data... can be anything that is invoked</param>
        public void HandleKeysFromControls(Object sender, Keys keyData)
        {
            if (sender is CustomFloatTextBox)
            {
                CustomFloatTextBox ctrl = (CustomFloatTextBox)sender;

                switch (keyData)
                {
                    // Down walks from ms to inch to cm, then to the bar. In Level and Phase the ms
                    // box goes straight to the bar, since the others are hidden.
                    case Keys.Down:
                        if (ctrl.Name == "txtMS")
                        {
                            if (_DisplayMode == DisplayMode.Delay || _DisplayMode == DisplayMode.InDelay)
                            {
                                txtINCH.Focus();
                            }
                            else
                            {
                                vScrollBar1.Focus();
                            }
                        }
                        if (ctrl.Name == "txtINCH")
                        {
                            if (_DisplayMode == DisplayMode.Delay || _DisplayMode == DisplayMode.InDelay)
                            {
                                txtCM.Focus();
                            }
                            else
                            {
                                vScrollBar1.Focus();
                            }
                        }
                        if (ctrl.Name == "txtCM")
                        {
                            vScrollBar1.Focus();
                        }
                        break;

                    // Up walks the reverse way and wraps from the ms box to the bar.
                    case Keys.Up:
                        if (ctrl.Name == "txtMS")
                        {
                            vScrollBar1.Focus();
                        }
                        if (ctrl.Name == "txtCM")
                        {
                            txtINCH.Focus();
                        }
                        if (ctrl.Name == "txtINCH")
                        {
                            txtMS.Focus();
                        }
                        break;

                    case Keys.Tab:
                        this.Move2NextArea(Direction.Forward);
                        break;

                    // Shift+Tab moves to the previous area.
                    case Keys.Shift | Keys.Tab:
                        this.Move2NextArea(Direction.Back);
                        break;

                    case Keys.Escape:
                        this.CloseTheUserControl();
                        break;
                }
            }
            if (sender is CustomVScrollBar)
            {
                //prevent beeping on buildin keys accumulated on scrollbar
                switch (keyData)
                {
                    // Left returns to the ms box, and Right acts like Tab.
                    case Keys.Left:
                        txtMS.Focus();
                        break; //stays the same if you don't care about sound

                    case Keys.Tab:
                    case Keys.Right:
                        this.Move2NextArea(Direction.Forward);
                        break;

                    // As above, this combination is Shift+Tab.
                    case Keys.Shift | Keys.Tab:
                        this.Move2NextArea(Direction.Back);
                        break;

                    case Keys.Escape:
                        this.CloseTheUserControl();
                        break;
                }
            }
        }
        /// <summary>
        /// A user move of the bar recomputes the boxes and reports the stored value. If
        /// _manualScollbarChange is set, the change came from code: this one event consumes the
        /// flag and nothing is sent.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (_manualScollbarChange)
            {
                _manualScollbarChange = false;
                return;
            }
            this.ScrollBarValueChanged();
            this.SendData(UpdateData());
        }
        private void txtMS_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 0x0d is Enter. The ms text becomes the master value, as it does when the box is
            // left.
            if (e.KeyChar == 0x0d)
            {
                this.DataHasChanged(MasterValue.Time);
            }
        }
        private void txtCM_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 0x0d)
            {
                this.DataHasChanged(MasterValue.Distance);
            }
        }
        private void txtMS_Enter(object sender, EventArgs e)
        {
            this.GotFocusCustom(ControlFocus.MS);
            this.CheckColor();
        }
        private void txtCM_Enter(object sender, EventArgs e)
        {
            this.GotFocusCustom(ControlFocus.CM);
            this.CheckColor();
        }
        private void vScrollBar1_Enter(object sender, EventArgs e)
        {
            this.GotFocusCustom(ControlFocus.SCROLL);
            this.CheckColor();
            this.panel1.BackColor = GlobalUserControl.GetBackgroundColor();
        }
        /// <summary>
        /// Leaving a box commits its text as the master value, so values typed without Enter still
        /// apply.
        /// </summary>
        private void txtMS_Leave(object sender, EventArgs e)
        {
            this.LostFocusCustom(ControlFocus.MS);
            this.CheckColor();
            this.DataHasChanged(MasterValue.Time);
        }
        private void txtCM_Leave(object sender, EventArgs e)
        {
            this.LostFocusCustom(ControlFocus.CM);
            this.CheckColor();
            this.DataHasChanged(MasterValue.Distance);
        }
        private void vScrollBar1_Leave(object sender, EventArgs e)
        {
            this.LostFocusCustom(ControlFocus.SCROLL);
            this.CheckColor();
            this.panel1.BackColor = _oldColor;
        }

        /// <summary>
        /// Begin stuff on the inch box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtINCH_Leave(object sender, EventArgs e)
        {
            this.LostFocusCustom(ControlFocus.INCH);
            this.CheckColor();
            this.DataHasChanged(MasterValue.DistanceInch);
        }

        private void txtINCH_Enter(object sender, EventArgs e)
        {
            this.GotFocusCustom(ControlFocus.INCH);
            this.CheckColor();
        }

        private void txtINCH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 0x0d)
            {
                this.DataHasChanged(MasterValue.DistanceInch);
            }
        }
        //End inch stuff


        /// <summary>
        /// If the ctrl is pressed add a large change to the changing value
        /// </summary>
        /// <param name="vSet">Either plus or minus</param>
        public void ChangeBigValue(ValueSet vSet)
        {
            this.ChangeValueInternal(vSet, true);
        }

        /// <summary>
        /// Change the value either plus or minus
        /// </summary>
        /// <param name="vSet">Either plus or minus</param>
        public void ChangeValue(ValueSet vSet)
        {
            this.ChangeValueInternal(vSet, false);
        }

        /// <summary>
        /// Internal method to coherently handle if a large change is required
        /// </summary>
        /// <param name="vSet">Either plus or minus</param>
        /// <param name="isLargeChangeRequired">If a large change is required</param>
        private void ChangeValueInternal(ValueSet vSet, bool isLargeChangeRequired)
        {
            Program.Log.DebugFormat("ChangeValue at position={0} as been called with parameter {1}", _pos.ToString(), vSet.ToString());

            // Because the bar is inverted, Down raises Value and Up lowers it. A step that
            // would pass an end is refused whole rather than clamped. In Level at Value 253, a
            // large step of 4 would reach 257, so a message is shown and Value stays at 253. Phase
            // refuses without a message.
            int max;
            int changeIteration = isLargeChangeRequired ? vScrollBar1.LargeChange : vScrollBar1.SmallChange;

            if (vSet == ValueSet.Down)
            {
                // The lower of Maximum and _MaxValue, so the +9 padding in the delay modes is
                // never reached.
                if (vScrollBar1.Maximum > _MaxValue)
                {
                    max = _MaxValue;
                }
                else
                {
                    max = vScrollBar1.Maximum;
                }

                if (vScrollBar1.Value + changeIteration <= max)
                {
                    // Cleared so the ValueChanged below counts as a user change and is sent to the
                    // host.
                    _manualScollbarChange = false;
                    vScrollBar1.Value += changeIteration;
                    Program.Log.InfoFormat("Decreased time delay or level of {0} to {1} ms or db", _pos.ToString(), txtMS.Text);
                }
                else
                {
                    if (_DisplayMode != DisplayMode.Phase)
                    {
                        MessageBox.Show(String.Format(Resources.ResourceManager.GetString("MinReached"), GetChannelNumber().ToString()), Resources.ResourceManager.GetString("Information"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
            }
            if (vSet == ValueSet.Up)
            {
                if (vScrollBar1.Maximum > _MaxValue)
                {
                    max = _MaxValue;
                }
                else
                {
                    max = vScrollBar1.Maximum;
                }

                if (vScrollBar1.Value - changeIteration >= 0)
                {
                    _manualScollbarChange = false;
                    vScrollBar1.Value -= changeIteration;
                    Program.Log.InfoFormat("Increased time delay or level of {0} to {1} ms or db", _pos.ToString(), txtMS.Text);
                }
                else
                {
                    if (_DisplayMode != DisplayMode.Phase)
                    {
                        MessageBox.Show(String.Format(Resources.ResourceManager.GetString("MaxReached"), GetChannelNumber().ToString()), Resources.ResourceManager.GetString("Information"),
                               MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Move to either right or left area, therefoer the movement must be handled
        /// in the host, so this makes a delegate call
        /// </summary>
        /// <param name="dir">Either left or right</param>
        private void Move2NextArea(Direction dir)
        {
            // Restores the colors before the host moves focus elsewhere.
            this.Deactivate();
            if (_OnMove2NextArea != null)
            {
                _OnMove2NextArea(dir, (uint)_currentChannel, this._pos);
            }
        }

        #region #####hilfsfunktionen um die variablen speichern zu können#########
        /// <summary>
        /// Calculates the new delay at a given variable
        /// </summary>
        /// <param name="validControl">The box that holds the master value</param>
        /// <returns>True if the input is valid and the delay is sane</returns>
        private bool CalculateDelay(MasterValue validControl)
        {
            // Range errors set hasError before throwing, so the catch shows their own message. A
            // FormatException without it comes from Convert on text that is not a number, and it
            // is logged as unknown. On any error the method returns false before any box or
            // _boxValue is changed.
            bool hasError = false;

            try
            {
                if (validControl == MasterValue.Distance)
                {
                    ///A empty box represents 0
                    double cmValue = 0;
                    // An empty box counts as 0.
                    if (txtCM.Text == "")
                    {
                        cmValue = 0;
                    }
                    else
                    {
                        cmValue = Convert.ToDouble(txtCM.Text);
                    }

                    if (_DisplayMode == DisplayMode.Delay)
                    {
                        //Prevent invalid entries, depending if we are a signal stage or a speaker stage
                        if (cmValue < 0 || cmValue > 411.6) //every box is linked with others...
                        {
                            hasError = true;
                            throw new FormatException(Resources.ResourceManager.GetString("InvalidDistance"));
                        }
                    }

                    if (_DisplayMode == DisplayMode.InDelay)
                    {
                        //Prevent invalid entries, depending if we are a signal stage or a speaker stage
                        if (cmValue < 0 || cmValue > 102.9) //every box is linked with others...
                        {
                            hasError = true;
                            throw new FormatException(Resources.ResourceManager.GetString("InvalidInDistance"));
                        }
                    }

                    // Sound covers 34.3 cm per ms (343 m/s), so 100 cm gives about 2.915 ms and
                    // 39.370 inch.
                    double inch = cmValue / 2.54;
                    float msValue = (float)(cmValue / 34.3); //2sinus 180°/1hz => 343m/s == 34,3cm/s
                    ///T he 175k/s constraint
                    if (DataExchanger.GetSampleFrequence() == 192000)
                    {
                        txtINCH.Text = inch.ToString("0.000");
                        txtMS.Text = msValue.ToString("0.000");
                    }
                    else
                    {
                        txtINCH.Text = inch.ToString("000.0");
                        txtMS.Text = msValue.ToString("00.00");
                    }
                    // In the delay modes _boxValue always holds milliseconds, whichever box was
                    // the master.
                    _boxValue = msValue;
                }

                if (validControl == MasterValue.DistanceInch)
                {
                    ///A empty box represents 0
                    double dValue = 0;
                    if (txtINCH.Text == "")
                    {
                        dValue = 0;
                    }
                    else
                    {
                        dValue = Convert.ToDouble(txtINCH.Text);
                    }

                    if (_DisplayMode == DisplayMode.Delay)
                    {
                        //Prevent invalid entries, depending if we are a signal stage or a speaker stage
                        if (dValue < 0 || dValue > 162.05) //every box is linked with others...
                        {
                            hasError = true;
                            throw new FormatException(Resources.ResourceManager.GetString("InvalidDistance"));
                        }
                    }

                    if (_DisplayMode == DisplayMode.InDelay)
                    {
                        //Prevent invalid entries, depending if we are a signal stage or a speaker stage
                        if (dValue < 0 || dValue > 40.51) //every box is linked with others...
                        {
                            hasError = true;
                            throw new FormatException(Resources.ResourceManager.GetString("InvalidInDistance"));
                        }
                    }

                    /// A empty box represents 0
                    double cmValue = dValue * 2.54;

                    float msValue = (float)((cmValue) / 34.3); //2sinus 180°/1hz => 343m/s == 34,3cm/s

                    ///The 175k/s constraint
                    if (DataExchanger.GetSampleFrequence() == 192000)
                    {
                        txtCM.Text = cmValue.ToString("000.00");
                        txtMS.Text = msValue.ToString("00.000");
                    }
                    else
                    {
                        txtCM.Text = cmValue.ToString("000.0");
                        txtMS.Text = msValue.ToString("00.00");
                    }

                    _boxValue = msValue;
                }

                if (validControl == MasterValue.Time)
                {
                    ///A empty box represents 0
                    double msValue = 0;
                    if (txtMS.Text == "")
                    {
                        msValue = 0;
                    }
                    else
                    {
                        msValue = Convert.ToDouble(txtMS.Text);
                    }

                    if (_DisplayMode == DisplayMode.Delay)
                    {
                        //Prevent invalid entries, depending if we are a signal stage or a speaker stage
                        if (msValue < 0 || msValue > 12) //every box is linked with others...
                        {
                            hasError = true;
                            throw new FormatException(Resources.ResourceManager.GetString("InvalidDelay"));
                        }
                    }


                    if (_DisplayMode == DisplayMode.InDelay)
                    {
                        //Prevent invalid entries, depending if we are a signal stage or a speaker stage
                        if (msValue < 0 || msValue > 3) //every box is linked with others...
                        {
                            hasError = true;
                            throw new FormatException(Resources.ResourceManager.GetString("InvalidInDelay"));
                        }
                    }


                    // 12 ms gives 411.6 cm and about 162.0 inch.
                    double cmValue = msValue * 34.3;
                    double inchValue = cmValue / 2.54;

                    txtCM.Text = cmValue.ToString("000.0");
                    txtINCH.Text = inchValue.ToString("000.0");

                    _boxValue = (float)msValue;
                }

                if (validControl == MasterValue.Undefined)
                {
                    /// there is no index for undefined so checked directly from the controlling textbox which should be master text box
                    // An empty box counts as 0.
                    double level = txtMS.Text == "" ? 0 : Convert.ToDouble(txtMS.Text);

                    // Two ranges: -128 to 0 dB in other modes, and -122 to 6 dB in Mode6to7 and
                    // ModeD24.
                    if (Program.GetRunningMode() != RunningMode.Mode6to7 && Program.GetRunningMode() != RunningMode.ModeD24)
                    {
                        if (level < -128 || level > 0) //every box is linked with others...
                        {
                            hasError = true;
                            throw new FormatException(Resources.ResourceManager.GetString("InvalidGainLevel"));
                        }
                    }
                    else
                    {
                        if (level < (-122) || level > 6) //every box is linked with others...
                        {
                            hasError = true;
                            throw new FormatException(Resources.ResourceManager.GetString("InvalidGainLevel6to8V8"));
                        }
                    }

                    //D24 corrects the level with 6db to have the value representive to the equalizer
                    if (Program.GetRunningMode() == RunningMode.ModeD24 || Program.GetRunningMode() == RunningMode.Mode6to7)
                    {
                        // The 6 dB shift maps both ranges onto -128 to 0 internally: a shown 6 is
                        // kept as 0, and a shown -122 as -128. ScrollBarValueChanged adds the 6
                        // back for display.
                        level = level - 6;
                    }
                    _boxValue = (float)level;
                }
            }
            catch (FormatException fEx)
            {
                //Catch all errors wich will occur through wrong delays or level settings
                if (hasError)
                {
                    MessageBox.Show(fEx.Message, Resources.ResourceManager.GetString("Error"),
                                   MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    hasError = true;
                    Program.Log.Fatal("Unknown error occured!");
                    Program.Log.Fatal(fEx);
                    MessageBox.Show(Resources.ResourceManager.GetString("UnknownError"), Resources.ResourceManager.GetString("Error"),
                                   MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (OverflowException oEx)
            {
                hasError = true;
                Program.Log.Fatal("Unknown error occured!");
                Program.Log.Fatal(oEx);
                MessageBox.Show(Resources.ResourceManager.GetString("UnknownError"), Resources.ResourceManager.GetString("Error"),
                               MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }


            if (!hasError)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region GotFocus LostFocus checkColor
        /// <summary>
        /// Test if the group control has the focus...
        /// </summary>
        /// <returns>If it has any focus</returns>
        private bool HaveFocus()
        {
            // True while any of the four parts holds focus. The mute box has no bit.
            if ((_haveFocus & (int)(ControlFocus.SCROLL | ControlFocus.INCH | ControlFocus.CM | ControlFocus.MS)) != 0)
            {
                return true;
            }
            return false;
        }

        private void LostFocusCustom(ControlFocus ctrl)
        {
            _haveFocus &= ~(int)ctrl;
        }

        private void GotFocusCustom(ControlFocus ctrl)
        {
            _haveFocus |= (int)ctrl;
        }

        /// <summary>
        /// Checks if the control as the focus, either because a central point has the focus
        /// or because a individual point has the focus, so we need to enlight the backclor a little.
        /// </summary>
        private void CheckColor()
        {
            if (this.HaveFocus())
            {
                btn1.BackColor = GlobalUserControl.GetBackgroundColor();
            }
            else
            {
                btn1.BackColor = _oldColor;
            }
        }
        #endregion

        /// <summary>
        /// executes when the value of the scollbar changed... should be setindbox
        /// and setdata value
        /// </summary>
        private void ScrollBarValueChanged()
        {
            int sValue = vScrollBar1.Value;

            if (_DisplayMode == DisplayMode.Delay || _DisplayMode == DisplayMode.InDelay)
            {
                sValue = _MaxValue - sValue; //invert scrollbar...
                // Each step is 1000 / rate ms rounded to three places. At 192000 that is 0.005 ms,
                // so 100 steps show 0.500 ms.
                _boxValue = (float)(Convert.ToDouble(sValue) * (Math.Round(1000 / DataExchanger.GetSampleFrequence(), 3)));//Adjust the sampling frequency the delay changes.

                if (DataExchanger.GetSampleFrequence() == 192000)
                {
                    txtMS.Text = _boxValue.ToString("0.000");
                    txtINCH.Text = (_boxValue / 2.54).ToString("0.000");
                }
                else
                {
                    txtMS.Text = _boxValue.ToString("0.00");
                    txtINCH.Text = (_boxValue / 2.54).ToString("0.00");
                }
                // Re-reads the rounded ms text, refills cm and inch from it, and sets _boxValue to
                // the parsed value.
                this.CalculateDelay(MasterValue.Time);
            }
            if (_DisplayMode == DisplayMode.Level)
            {
                // _MaxValue is 255 here, so this is -Value. Value 10 gives -5 dB, shown as 1.0 in
                // Mode6to7 and ModeD24.
                sValue = _MaxValue - sValue - 255; //only forthe current item but db is not floured as db related!
                _boxValue = (float)(Convert.ToDouble(sValue) * (0.5));

                if (Program.GetRunningMode() == RunningMode.ModeD24 || Program.GetRunningMode() == RunningMode.Mode6to7)
                {
                    txtMS.Text = (_boxValue + 6).ToString("0.0");
                }
                else
                {
                    txtMS.Text = (_boxValue).ToString("0.0");
                }
            }

            if (_DisplayMode == DisplayMode.Phase)
            {
                // Value 1 gives 0°, and Value 0 gives 180°.
                sValue = (1 - sValue);
                _boxValue = sValue * 180;
                txtMS.Text = _boxValue.ToString();
            }
        }

        /// <summary>
        /// Calculates the new value for storage
        /// </summary>
        private int UpdateData()
        {
            // Returns 0 during construction, so nothing derived from designer values is stored.
            if (_initializing)
            {
                return 0;
            }

            Program.Log.DebugFormat("Time delay or level has changed. New value is {0}", _boxValue.ToString());

            int storeValue = 0;

            //all variables to be stored inside memory must be arithmic consitent ints... so no floats...
            if (_DisplayMode == DisplayMode.Delay || _DisplayMode == DisplayMode.InDelay)
            {
                // Converts milliseconds back to a whole number of samples at the current rate.
                storeValue = (int)Math.Round((_boxValue / (1000 / DataExchanger.GetSampleFrequence())));
            }

            if (_DisplayMode == DisplayMode.Level)
            {
                // The low byte holds half-dB steps: -3.5 dB gives 7 (0x07). A high byte of 0xff
                // marks mute, giving 0xff07. -128 dB would give 256, so it is clamped to 255, the
                // bottom of the bar, as in UpdateScrollbarManually.
                storeValue = Math.Min((int)Math.Round(-(_boxValue * 2)), 255) & 0xff;
                if (chkMute.Checked == true)
                {
                    storeValue |= 0xff00; //preset if muted
                }
            }

            if (_DisplayMode == DisplayMode.Phase)
            {
                //phase normal = startbyte = 0 and phase inverted = 255
                storeValue = ((int)_boxValue) / 180;
            }
            return storeValue;
        }

        /// <summary>
        /// Indicates that we need to change the global data structure
        /// </summary>
        /// <param name="newValue">The new value</param>
        private void SendData(int newValue)
        {
            if (!_initializing)
            {
                //Fire delay change event
                if (_OnValueChanged != null)
                {
                    _OnValueChanged(newValue, (int)_currentChannel);
                }
            }
        }

        //call whenever manual change to the sender is done
        private void UpdateScrollbarManually()
        {
            int sValue = 0;

            // Set so the ValueChanged raised below is skipped and not sent back to the host. It is
            // cleared at the end as well, because no event is raised when Value does not change.
            _manualScollbarChange = true;

            if (_DisplayMode == DisplayMode.Delay || _DisplayMode == DisplayMode.InDelay)
            {
                // Inverse of ScrollBarValueChanged: 0.5 ms at 192000 is 100 steps, placed at
                // _MaxValue - 100.
                sValue = (int)Math.Round(_boxValue / (Math.Round(1000 / DataExchanger.GetSampleFrequence(), 3)));
                vScrollBar1.Value = _MaxValue - sValue; //invert scrollbar...
            }
            if (_DisplayMode == DisplayMode.Level)
            {
                // -128 dB would give 256, one past Maximum, so it is clamped to 255.
                sValue = (int)(-_boxValue * 2);
                if (sValue > vScrollBar1.Maximum)
                {
                    vScrollBar1.Value = vScrollBar1.Maximum;
                }
                else
                {
                    vScrollBar1.Value = sValue;
                }
            }
            if (_DisplayMode == DisplayMode.Phase)
            {
                sValue = (int)(_boxValue / 180);
                // 180° gives Value 0, and 0° gives Value 1.
                vScrollBar1.Value = _MaxValue - sValue; //scaling scrollbar value...
            }
            _manualScollbarChange = false;
        }

        private void CloseTheUserControl()
        {
            if (_OnCloseDialog != null)
            {
                _OnCloseDialog();
            }
        }

        private void DataHasChanged(MasterValue mVal)
        {
            bool ok = false;
            if (_DisplayMode == DisplayMode.Delay || _DisplayMode == DisplayMode.InDelay) //delay requires enhanced validation
            {
                ok = CalculateDelay(mVal);
            }
            else if (_DisplayMode == DisplayMode.Level)
            {
                // Level has no choice of master box, so Undefined is passed. The phase box is
                // read-only and set from the bar alone.
                ok = CalculateDelay(MasterValue.Undefined);
            }

            // Only a valid entry moves the bar and reaches the host. On error the bar stays where
            // it was.
            if (ok)
            {
                this.UpdateScrollbarManually();
                this.SendData(UpdateData());
            }
        }

        /// <summary>
        /// This returns the positional channel as number
        /// to the house of eight speakers low to high
        /// </summary>
        /// <returns>1-8 according to the positional speaker</returns>
        private int GetChannelNumber()
        {
            int ch = 0;
            // Used only in message text. Positions other than the eight Times2 ones give 0.
            switch (_pos)
            {
                case ControlPosition.Times2L1:
                    ch = 1;
                    break;
                case ControlPosition.Times2L2:
                    ch = 2;
                    break;
                case ControlPosition.Times2L3:
                    ch = 3;
                    break;
                case ControlPosition.Times2L4:
                    ch = 4;
                    break;
                case ControlPosition.Times2R1:
                    ch = 5;
                    break;
                case ControlPosition.Times2R2:
                    ch = 6;
                    break;
                case ControlPosition.Times2R3:
                    ch = 7;
                    break;
                case ControlPosition.Times2R4:
                    ch = 8;
                    break;
            }
            return ch;
        }

        /// <summary>
        /// Here we can trigger the event outside the programm!!
        /// because it just calls the method of the textbox directly!!
        /// </summary>
        public void TriggerChangeEventManually()
        {
            // Runs the ms box's Leave handler with null arguments, which it does not use. The ms
            // text, for example from SetTextBoxValueManually, is committed as the master value and
            // sent.
            this.txtMS_Leave(null, null);
        }

        private void chkMute_CheckedChanged(object sender, EventArgs e)
        {
            // Reports to the host whenever Checked changes, including when SetData or SetMute set
            // it.
            this.SendData(this.UpdateData());
            if (this._muteStateUpdater != null)
            {
                this._muteStateUpdater((int)this._currentChannel);
            }

        }

        /// <summary>
        /// Set the textbox value manually
        /// </summary>
        /// <param name="value">Value to set as text</param>
        public void SetTextBoxValueManually(string value)
        {
            txtMS.Text = value;
        }

        /// <summary>
        /// Get the textbox value manually
        /// </summary>
        public string GetTextBoxValueManually()
        {
            return this.txtMS.Text;
        }

        /// <summary>
        /// Set the content from the global data structure. Calculates textboxes
        /// and scrollbar distances
        /// </summary>
        public void SetData(DataChannelBase data)
        {
            int cBoost = 0;

            if (this._DisplayMode == DisplayMode.InDelay)
            {
                // InDelay values sit 12 channel selections above this control's own.
                cBoost = 12;
            }

            int value = data.GetValue((DataBase.ChannelSelection)((int)this._currentChannel + cBoost));

            switch (_DisplayMode)
            {
                case DisplayMode.Delay:
                case DisplayMode.InDelay:
                    // Negative stored delays read as 0.
                    if (value <= 0)
                    {
                        value = 0;
                    }
                    _boxValue = (float)Math.Round(value * (1000 / DataExchanger.GetSampleFrequence()), 3);
                    break;
                case DisplayMode.Level:
                    // The low byte holds half-dB steps, and a high byte of 0xff means muted.
                    _boxValue = -(value & 0xff) / 2.0f;
                    chkMute.Checked = (value & 0xff00) == 0xff00;
                    break;
                case DisplayMode.Phase:
                    // Any nonzero stored phase reads as 180°.
                    _boxValue = value == 0 ? 0 : 180;
                    break;
            }
            // Sets the bar first, then fills the boxes from it. ScrollBarValueChanged is called
            // directly, so nothing is sent from here. The mute change above can still report
            // through CheckedChanged.
            UpdateScrollbarManually();
            ScrollBarValueChanged();
        }

        public void SetMute(bool muted)
        {
            this.chkMute.Checked = muted;
            // If Checked changed, CheckedChanged has already sent the value. This sends again
            // regardless, so an unchanged state is still reported.
            this.SendData(UpdateData());
        }

        public void GetData(ref DataChannelBase data)
        {
            int cBoost = 0;

            if(this._DisplayMode == DisplayMode.InDelay)
            {
                cBoost = 12;
            }

            // Uses the same offset of 12 as SetData for InDelay.
            data.SetValue(UpdateData(), (DataBase.ChannelSelection)((int)this._currentChannel+cBoost));
        }
    }
}
