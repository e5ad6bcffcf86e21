/*
 * Dialog that edits one EQ band, numbered by _index, for a left and a right channel. Each channel
 * has a gain slider (SingleEQ) plus Q and FC text boxes, and each box has its own up/down
 * ControlAll; a shared ControlAll steps both sliders at once. Slider changes, the Enter key,
 * leaving a box and arrow steps all lead into DataHasChanged. It reads the slider's data, replaces
 * its Q and frequency with the validated text box values and passes the result to the delegate set
 * through SetDataChangedDelegate. HandleMove2NextControlEvent moves focus between areas, and the
 * bool constructor shrinks the layout to the left channel alone.
 */
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.UserControls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Braletra.Six2Eight
{
    public partial class frmEQExtended : Form
    {
        #region Private variables

        /// <summary>
        /// Band index sent with every report to the delegate and used to look up the default FC on
        /// reset.
        /// </summary>
        private int _index;
        /// <summary>
        /// Frequency offset, passed only to GetDefaultFC on reset and set through SetOffset.
        /// </summary>
        private int _fcOffset;
        /// <summary>
        /// True while SetInitialData loads values, so DataHasChanged sends nothing during loading.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// Channel selection passed to GetDefaultFC on reset; it stays All if
        /// SetIndexAndChSelection is never called.
        /// </summary>
        private DataBase.ChannelSelection _channelSelection = DataBase.ChannelSelection.All;

        /// <summary>
        /// True in the single-channel layout, where right-channel reports are skipped and Down from
        /// the left gain goes straight to the left Q box.
        /// </summary>
        bool _LimitEQBand;

        /// <summary>
        /// Receiver of every validated band change; while it is null, DataHasChanged returns before
        /// validating, so no error boxes appear either.
        /// </summary>
        private UserControls.EQ2Channel.OnEQChangedByExtention _dataChanged;

        #endregion 

        /// <summary>
        /// initializes controls in default mode
        /// </summary>
        public frmEQExtended()
        {
            // Full two-channel layout; _LimitEQBand stays false.
            CtorHelper();
        }

        /// <summary>
        /// Redesigns the control in limited view mode (single band)
        /// </summary>
        /// <param name="limitEQBands"></param>
        public frmEQExtended(bool limitEQBands)
        {
            _LimitEQBand = limitEQBands;

            // Must run before the layout changes below, because the controls exist only after
            // InitializeComponent inside it.
            CtorHelper();


            if (limitEQBands)
            {
                // Hides the common gain step and the right slider, which leaves eqGainLeft as the
                // only gain control.
                this.controlAllGainLevel.Visible = false;
                this.eqGainRight.Visible = false;
                this.lblLeftCh.Visible = false;

                //Reduce GroupBoxWidth
                int wid = this.groupBoxGainSettings.Width - 165;
                // With the designer width of 245, wid is 80, so every control right of the gain
                // box moves 80 pixels left; for example the Back button moves from 430 to 350.
                this.groupBoxGainSettings.Width = 165;

                //Move RightChannel to left
                this.lblRightCh.Left -= wid;
                // The right Q/FC group is hidden, not moved, and the left group takes the freed
                // space.
                this.grpBoxRightChannel.Visible = false;

                //Move left channel group to left
                this.grpBoxLeftChannel.Left -= wid;

                //Buttons
                this.btnBack.Left -= wid;
                this.btnReset.Left -= wid;

                this.Width -= wid;


                // Removes one and a half button heights: the designer height of 31 gives 46.5,
                // truncated to 46 pixels, taken from the form and from both buttons' tops.
                this.Height -= (int)(this.btnBack.Height * 1.5);
                this.btnBack.Top -= (int)(this.btnBack.Height * 1.5);
                this.btnReset.Top -= (int)(this.btnReset.Height * 1.5);

                // SetLocalizedText, run by CtorHelper and LocalizeControls, writes these captions,
                // so the clearing has to come after CtorHelper.
                this.grpBoxLeftChannel.Text = "";
                this.lblRightCh.Text = "";
            }
        }

        /// <summary>
        /// new localized text strings
        /// </summary>
        public void LocalizeControls()
        {
            // Re-reads every caption from Resources.
            SetLocalizedText();
        }

        /// <summary>
        /// master key handling and reporting to front end.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="keyData"></param>
        public void OnProcessKeys(object sender, Keys keyData)
        {
            // Enter in any of the four Q/FC boxes sends both channels, each validated first, or
            // only the left one in the single-channel layout; a failed left check does not stop
            // the right report.
            DataHasChanged(ControlPosition.LeftGain, _index);
            if (!_LimitEQBand)
            {
                DataHasChanged(ControlPosition.RightGain, _index);
            }
        }

        /// <summary>
        /// Handle next movement
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="currentIndex">not used (can be application generic)</param>
        /// <param name="currentPosition">relative index of the item</param>
        public void HandleMove2NextControlEvent(Direction dir, uint currentIndex,
            ControlPosition currentPosition)

        {

            // Down runs the cycle left gain, common step, right gain, left Q, left FC, right Q,
            // right FC and back to left gain. The Q and FC stops are the text boxes, reached from
            // the position of the step control beside the previous box.
            switch (dir)
            {
                case Direction.Up:
                    // Up activates the gain slider that raised it again; every other position
                    // ignores Up.
                    if (currentPosition == ControlPosition.LeftGain)
                    {
                        this.eqGainLeft.Activate();
                    }

                    if (currentPosition == ControlPosition.RightGain)
                    {
                        this.eqGainRight.Activate();
                    }
                    break;
                case Direction.Down:

                    switch (currentPosition)
                    {
                        case ControlPosition.LeftGain:
                            // The common step and the right slider are hidden in this layout, so
                            // Down skips straight to the left Q box.
                            if (_LimitEQBand) { txtQl.Focus(); return; }
                            this.controlAllGainLevel.Activate();
                            break;

                        case ControlPosition.GainControlAll:
                            this.eqGainRight.Activate();
                            break;

                        case ControlPosition.RightGain:
                            {
                                this.txtQl.Focus();

                                break;
                            }

                        // Positions without a target here leave focus where it is.
                        case ControlPosition.Back_Reset:
                            {
                                break;
                            }

                        case ControlPosition.LeftQ:
                            {
                                this.txtFCl.Focus();
                                break;
                            }
                        case ControlPosition.Left_Q:
                            {
                                break;
                            }
                        case ControlPosition.Right_FC:
                            {
                                break;
                            }
                        case ControlPosition.LeftFC:
                            {
                                // From the left FC step, Down moves into the right channel's
                                // group.
                                this.txtQr.Focus();
                                break;
                            }

                        case ControlPosition.Right_Q:
                            {
                                break;
                            }

                        case ControlPosition.Right_Up:
                            {
                                break;
                            }

                        case ControlPosition.RightQ:
                            {
                                this.txtFCr.Focus();
                                break;
                            }

                        case ControlPosition.RightFC:
                            {
                                // The last stop wraps to the left gain slider, which closes the
                                // cycle.
                                this.eqGainLeft.Activate();
                                break;
                            }
                    }
                    break;

                case Direction.Back:
                    // Back steps one stop backward through the gain area; from a Q or FC step
                    // control it focuses the box beside that control.
                    switch (currentPosition)
                    {
                        case ControlPosition.LeftGain:
                            {
                                // Back from the first gain stop leaves the gain area for the Back
                                // button.
                                this.btnBack.Focus();

                                break;
                            }
                        case ControlPosition.GainControlAll:
                            {
                                this.eqGainLeft.Activate();

                                break;
                            }

                        case ControlPosition.RightGain:
                            {
                                this.controlAllGainLevel.Activate();

                                break;
                            }

                        case ControlPosition.Back_Reset:
                            {
                                break;
                            }

                        case ControlPosition.LeftQ:
                            {
                                this.txtQl.Focus();
                                break;
                            }
                        case ControlPosition.Left_Q:
                            {
                                break;
                            }
                        case ControlPosition.Right_FC:
                            {
                                break;
                            }
                        case ControlPosition.LeftFC:
                            {
                                this.txtFCl.Focus();
                                break;
                            }

                        case ControlPosition.Right_Q:
                            {
                                break;
                            }

                        case ControlPosition.Right_Up:
                            {
                                break;
                            }

                        case ControlPosition.RightQ:
                            {
                                this.txtQr.Focus();
                                break;
                            }

                        case ControlPosition.RightFC:
                            {
                                this.txtFCr.Focus();

                                break;
                            }
                    }
                    break;
            }
        }

        public void DataHasChanged(ControlPosition pos, int index)
        {
            // Events raised while SetInitialData runs, or before a receiver is set, are dropped.
            if (_initializing || _dataChanged == null)
            {
                return;
            }

            // Positions other than LeftGain and RightGain skip both blocks below and send this
            // object as constructed.
            DataSingleEQ data2Send = new DataSingleEQ();

            if (pos == ControlPosition.LeftGain)
            {
                // GetData supplies the slider's values; dQ and iFrequence are then replaced with
                // the parsed box values, so the boxes decide Q and FC in the report.
                this.eqGainLeft.GetData(ref data2Send);

                // Q is checked before FC, and the first failure shows its message, focuses that
                // box and sends nothing; Q text "0.3" blocks the report even when FC is valid.
                if (!ValidateQ(ref data2Send.dQ, txtQl))
                {
                    MessageBox.Show(Resources.InvalidQ, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.txtQl.Focus();
                    return;
                }

                if (!ValidateFC(ref data2Send.iFrequence, txtFCl))
                {
                    MessageBox.Show(Resources.InvalidFrequence, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.txtFCl.Focus();
                    return;
                }

            }

            // Mirrors the left block with the right slider and the right boxes.
            if (pos == ControlPosition.RightGain)
            {
                this.eqGainRight.GetData(ref data2Send);

                if (!ValidateQ(ref data2Send.dQ, txtQr))
                {
                    MessageBox.Show(Resources.InvalidQ, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.txtQr.Focus();
                    return;
                }

                if (!ValidateFC(ref data2Send.iFrequence, txtFCr))
                {
                    MessageBox.Show(Resources.InvalidFrequence, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.txtFCr.Focus();
                    return;
                }

            }

            // The band is reported under the stored _index, whatever index the caller passed.
            _dataChanged(pos, _index, data2Send);
        }

        public void SetDataChangedDelegate(UserControls.EQ2Channel.OnEQChangedByExtention dele)
        {
            // Replaces any earlier receiver; passing null turns reporting off.
            _dataChanged = dele;
        }

        public void SetIndexAndChSelection(int index, DataBase.ChannelSelection chSelection)
        {
            // Both values feed the reports and the reset default FC, so this should be called
            // before the form is used.
            _index = index;
            _channelSelection = chSelection;
        }

        public void SetInitialData(DataSingleEQ leftChannel, DataSingleEQ rightChannel)
        {
            // Set before SetData so that any value-changed callback the sliders raise meanwhile is
            // ignored by DataHasChanged.
            _initializing = true;
            this.eqGainLeft.SetData(leftChannel);

            // rightChannel may be null, as in the single-channel layout, and the right boxes then
            // keep their text; leftChannel is read unconditionally below.
            if (rightChannel != null)
            {
                this.eqGainRight.SetData(rightChannel);
                this.txtQr.Text = rightChannel.dQ.ToString("0.000");
                this.txtFCr.Text = rightChannel.iFrequence.ToString();

            }


            this.txtQl.Text = leftChannel.dQ.ToString("0.000");
            this.txtFCl.Text = leftChannel.iFrequence.ToString();

            _initializing = false;
        }

        /// <summary>
        /// for limit eq bands only
        /// </summary>
        public void SetOffset(int offset)
        {
            // Read only by btnReset_Click, through GetDefaultFC.
            _fcOffset = offset;
        }

        private void CtorHelper()
        {
            // Every later statement uses the designer-created controls, so InitializeComponent
            // must come first.
            InitializeComponent();
            SetLocalizedText();

            // The common step forwards each up/down to both sliders through
            // RequestValueChange4Both.
            this.controlAllGainLevel.RegisterChangeValue(RequestValueChange4Both);

            //Update Control positions
            this.eqGainRight.SetControlPosition(ControlPosition.RightGain);
            // These positions are the values that the switches in HandleMove2NextControlEvent and
            // DataHasChanged branch on for these controls.
            this.eqGainLeft.SetControlPosition(ControlPosition.LeftGain);
            this.controlAllGainLevel.SetControlPosition(ControlPosition.GainControlAll);
            this.controllQl.SetControlPosition(ControlPosition.LeftQ);
            this.controlFCl.SetControlPosition(ControlPosition.LeftFC);
            this.controllQr.SetControlPosition(ControlPosition.RightQ);
            this.controlFCr.SetControlPosition(ControlPosition.RightFC);

            //Delegates EQChanged
            this.eqGainRight.SetValueChangedDelegator(DataHasChanged);
            // Slider changes report straight through DataHasChanged, with the same Q/FC validation
            // as text edits.
            this.eqGainLeft.SetValueChangedDelegator(DataHasChanged);

            //Delegates MoveNext
            this.eqGainLeft.SetDirectionDelegate(HandleMove2NextControlEvent);
            this.eqGainRight.SetDirectionDelegate(HandleMove2NextControlEvent);
            this.controlAllGainLevel.SetDirectionDelegate(HandleMove2NextControlEvent);
            this.controlAllGainLevel.SetNextAreaDelegate(HandleMove2NextControlEvent);

            this.controllQl.SetDirectionDelegate(HandleMove2NextControlEvent);
            this.controllQl.SetNextAreaDelegate(HandleMove2NextControlEvent);
            this.controlFCl.SetDirectionDelegate(HandleMove2NextControlEvent);
            this.controlFCl.SetNextAreaDelegate(HandleMove2NextControlEvent);
            this.controllQr.SetDirectionDelegate(HandleMove2NextControlEvent);
            this.controllQr.SetNextAreaDelegate(HandleMove2NextControlEvent);
            this.controlFCr.SetDirectionDelegate(HandleMove2NextControlEvent);
            this.controlFCr.SetNextAreaDelegate(HandleMove2NextControlEvent);

            //Enter key events
            Keys[] keys = new Keys[] { Keys.Return };
            // Only Return is registered, and it reports through OnProcessKeys.
            this.txtQl.RegisterKeys(OnProcessKeys, keys);
            this.txtFCl.RegisterKeys(OnProcessKeys, keys);
            this.txtQr.RegisterKeys(OnProcessKeys, keys);
            this.txtFCr.RegisterKeys(OnProcessKeys, keys);

            //Set Border color
            this.eqGainLeft.SetBorderColor(Color.DarkGray);
            this.eqGainRight.SetBorderColor(Color.DarkGray);
            this.controlAllGainLevel.SetBorderColor(Color.DarkGray);

            //Implement changevalue delegates
            controllQl.RegisterChangeValue(ValueChanged4Ql);
            // Each step control adjusts its own text box and reports the matching channel.
            controlFCl.RegisterChangeValue(ValueChanged4FCl);
            controllQr.RegisterChangeValue(ValueChanged4Qr);
            controlFCr.RegisterChangeValue(ValueChanged4FCr);

            this.eqGainLeft.SetDivider(2);
            this.eqGainRight.SetDivider(2);
        }

        /// <summary>
        /// Parses the box as a double in the current culture and accepts 0.5 to 40.0 inclusive.
        /// Empty or malformed text throws inside Convert and is caught as a rejection, so "" or
        /// "abc" gives false and "40" gives true. q is written only on success, so on failure the
        /// caller's value stays as it was.
        /// </summary>
        private bool ValidateQ(ref double q, TextBox tbox)
        {
            bool ret = false;
            try
            {
                double temp = Convert.ToDouble(tbox.Text);

                if (temp <= 40.0 && temp >= 0.5)
                {
                    ret = true;
                    q = temp;
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Integer parse with the inclusive range 10 to 20000: "1000" passes, while "1000.5"
        /// (FormatException) and a number too large for int (OverflowException) are caught and
        /// rejected. fc is left unchanged on failure.
        /// </summary>
        private bool ValidateFC(ref int fc, TextBox tBox)
        {
            bool ret = false;
            try
            {
                int FC = Convert.ToInt32(tBox.Text);

                if (FC <= 20000 && FC >= 10)
                {
                    ret = true;
                    fc = FC;
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        private void RequestValueChange4Both(ValueSet value)
        {
            // The same step goes to both sliders; this method sends no report itself.
            this.eqGainLeft.ChangeValue(value);
            this.eqGainRight.ChangeValue(value);
        }

        private void SetLocalizedText()
        {
            this.Text = Resources.CaptionEQExtendedDialog;
            this.groupBoxGainSettings.Text = Resources.GroupBoxGainlevel;
            // Q and FC captions are shared by both channel groups.
            this.lblQ.Text = this.lblQr.Text = Resources.lblQ;
            this.lblFC.Text = this.lblFCr.Text = Resources.lblFC;
            this.lblHz.Text = Resources.lblHz;
            this.lblLeftCh.Text = Resources.lblLeftCh;
            this.lblRightCh.Text = Resources.lblRightCh;
            btnReset.Text = Resources.ButtonReset;
            btnBack.Text = Resources.BackESC;
            this.grpBoxLeftChannel.Text = Resources.lblLeftCh;
            this.grpBoxRightChannel.Text = Resources.lblRightCh;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Esc also reaches this, since the designer makes btnBack the CancelButton; closing
            // reports nothing, because each change was sent when it was made.
            this.Close();
        }

        private void ValueChanged4Ql(ValueSet value)
        {
            double q = 0;
            // An unparsable or out-of-range box makes the arrow do nothing, with no error box,
            // unlike DataHasChanged.
            if (!ValidateQ(ref q, txtQl))
            {
                return;
            }

            if (value == ValueSet.Down)
            {
                q -= 0.1;
            }
            if (value == ValueSet.Up)
            {
                q += 0.1;
            }
            // The stepped value must lie in 0.5 to 40.0, as ValidateQ accepts, or the text stays
            // as it is and nothing is reported. For example, 2.000 goes to 2.100, but 0.500
            // stepped down gives 0.4 and is ignored.
            if (q >= 0.5 && q <= 40.0)
            {
                // Only the text changes here; DataHasChanged then picks the new Q up from txtQl.
                txtQl.Text = q.ToString("0.000");
                DataHasChanged(ControlPosition.LeftGain, _index);
            }
        }

        private void ValueChanged4FCl(ValueSet value)
        {
            // FC steps by 10 Hz, so 1000 becomes 1010 on Up. 20000 Up gives 20010 and 10 Down
            // gives 0; both are out of range, so the text stays.
            int fc = 0;
            if (!ValidateFC(ref fc, txtFCl))
            {
                return;
            }

            if (value == ValueSet.Down)
            {
                fc -= 10;
            }
            if (value == ValueSet.Up)
            {
                fc += 10;
            }

            if (fc >= 10 && fc <= 20000)
            {
                txtFCl.Text = fc.ToString();
                // Unlike Q, FC is also pushed into the slider with SetFC before the report.
                this.eqGainLeft.SetFC(fc);
                DataHasChanged(ControlPosition.LeftGain, _index);
            }
        }

        private void ValueChanged4Qr(ValueSet value)
        {
            // Same path as left Q: 39.950 stepped up gives about 40.05, which is above 40.0, so
            // nothing changes.
            double q = 0;
            if (!ValidateQ(ref q, txtQr))
            {
                return;
            }

            if (value == ValueSet.Down)
            {
                q -= 0.1;
            }
            if (value == ValueSet.Up)
            {
                q += 0.1;
            }
            if (q >= 0.5 && q <= 40.0)
            {
                txtQr.Text = q.ToString("0.000");
                DataHasChanged(ControlPosition.RightGain, _index);
            }
        }

        private void ValueChanged4FCr(ValueSet value)
        {
            int fc = 0;
            // Mirrors the left FC path on the right box and slider.
            if (!ValidateFC(ref fc, txtFCr))
            {
                return;
            }

            if (value == ValueSet.Down)
            {
                fc -= 10;
            }
            if (value == ValueSet.Up)
            {
                fc += 10;
            }

            if (fc >= 10 && fc <= 20000)
            {
                txtFCr.Text = fc.ToString();
                this.eqGainRight.SetFC(fc);
                DataHasChanged(ControlPosition.RightGain, _index);
            }
        }

        private void txtQL_Leave(object sender, EventArgs e)
        {
            // Leaving a box re-validates it; an invalid value shows the error and returns focus to
            // the failing box.
            DataHasChanged(ControlPosition.LeftGain, _index);
        }

        private void txtFCL_Leave(object sender, EventArgs e)
        {
            DataHasChanged(ControlPosition.LeftGain, _index);
        }

        private void txtQR_Leave(object sender, EventArgs e)
        {
            DataHasChanged(ControlPosition.RightGain, _index);
        }

        private void txtFCR_Leave(object sender, EventArgs e)
        {
            DataHasChanged(ControlPosition.RightGain, _index);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            string msg = Resources.ResetValues;
            string caption = Resources.Question;
            if (DialogResult.Yes == MessageBox.Show(this, msg,
                 caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                //Set values to default for eq
                DataSingleEQ def = new DataSingleEQ();
                // Starting from the left slider's data keeps its other fields; only Q, gain and FC
                // are reset, and the right slider receives this same object.
                eqGainLeft.GetData(ref def);
                def.dQ = DataSingleEQ.GetDefaultQ();
                def.fGain = 0;
                // The default frequency depends on band index, channel selection and offset.
                def.iFrequence = UserControls.EQ2Channel.GetDefaultFC(_index, _channelSelection, _fcOffset);

                // The boxes must hold the defaults before DataHasChanged runs, since it takes Q
                // and FC from them; set later, the old values would be reported.
                this.txtFCl.Text = def.iFrequence.ToString();
                this.txtQl.Text = def.dQ.ToString("0.000");
                this.txtFCr.Text = def.iFrequence.ToString();
                this.txtQr.Text = def.dQ.ToString("0.000");

                this.eqGainLeft.SetData(def);
                DataHasChanged(ControlPosition.LeftGain, _index);

                // In the single-channel layout the right slider is left as it is, although its
                // boxes got the defaults above.
                if (!_LimitEQBand)
                {
                    this.eqGainRight.SetData(def);
                    DataHasChanged(ControlPosition.RightGain, _index);
                }
            }
        }
    }
}
