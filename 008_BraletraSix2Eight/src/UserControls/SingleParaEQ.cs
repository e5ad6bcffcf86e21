/*
 * Edits one biquad filter stage through a type combo box, a subtype combo box, text boxes for
 * centre frequency, Q, bandwidth and gain, and a vertical scroll bar that mirrors the gain.
 * SetData loads a DataSingleBiQuad into the controls with _initializing set, so the combo handlers
 * it triggers still set which inputs are enabled and visible, but the SetAccess helpers write no
 * defaults and no change is reported. GetData reads the controls back into a DataSingleBiQuad.
 * User edits are checked when a box is left or Return is pressed, and each accepted change calls
 * the DataHasChangedOnExpertFilter delegate with this control's three indices. When a partner is
 * set with SetRightChannelControl, type, subtype and accepted texts are copied to it, while a
 * control marked combined with SetCombinedFlag has its type combo disabled, is enabled by no
 * helper and reports no changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Braletra.Six2Eight.Localization;

using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.Core.CustomControls;


namespace Braletra.Six2Eight.UserControls
{
    public partial class SingleParaEQ : UserControl
    {
        #region Types

        /// <summary>
        /// Signature of the host callback; DataHasChanged passes it the channel pair, pair and
        /// index values held by this control, so the host can tell which stage changed.
        /// </summary>
        public delegate void DataHasChangedOnExpertFilter(int channelPairIndex, int pairIndex, int index);

        // entries of the type combo box
        private enum TypeIndex : int
        {
            /// <summary>
            /// Each value is used as a cmbType item index (SelectedIndex is cast to and from this
            /// enum), so the list loaded from Resources.FilterType must keep this order; None is
            /// the -1 of an empty selection.
            /// </summary>
            None = -1,
            Flat = 0,
            HP = 1,
            LP = 2,
            HighShelf = 3,
            LowShelf = 4,
            Notch = 5,
            EQ = 6,
            Allpass = 7,
        }

        // entries of the subtype combo box
        private enum TypeSubTypeIndex : int
        {
            /// <summary>
            /// Names share values because cmbSubType holds one of two lists loaded by FillCombos: 0
            /// and 1 mean Linkwitz and Bessel in the normal list, but the first- and second-order
            /// all-pass entries in the all-pass list, so the right name depends on the selected
            /// type.
            /// </summary>
            None = -1,
            Linkwitz = 0,
            AllPass1st = 0,
            Bessel = 1,
            AllPass2nd = 1,
            Butterworth6 = 2,
            Butterworth12 = 3,
            Tschebyscheff = 4,
            VariableQ = 5,
        }

        #endregion

        #region Private class fields

        /// <summary>
        /// While true, DataHasChanged reports nothing, ValidateAndUpdate returns false, the scroll
        /// bar handler does nothing and the SetAccess helpers skip their default texts; it is
        /// raised around programmatic updates so the events they cascade into stay quiet.
        /// </summary>
        private bool _initializing = false;
        /// <summary>
        /// Written into data._componentIndex by GetData; set through SetComponentNumberAndIndex.
        /// </summary>
        private int _componentNumber = 0;

        // information about component filter
        private int _channelPairIndex;
        /// <summary>
        /// These indices are only passed on, unchanged, to the change handler by DataHasChanged.
        /// </summary>
        private int _index;
        private int _pairIndex;
        /// <summary>
        /// True when SetCombinedFlag marked this control as combined: no helper then enables an
        /// input, the type combo stays disabled and DataHasChanged reports nothing.
        /// </summary>
        private bool _usesLeftChannel = false;
        /// <summary>
        /// Partner control; when set, type and subtype selections and accepted texts are copied
        /// into it, and its own handlers then run on the copied selections.
        /// </summary>
        private SingleParaEQ _RightChannel;
        /// <summary>
        /// Null after the designer constructor; DataHasChanged then reports nothing until
        /// SetDataChangedHandler supplies one.
        /// </summary>
        private DataHasChangedOnExpertFilter _dataChangedHandler;

        // determines the subtype of the current type if this type has subtypes at all
        private TypeSubTypeIndex _lastIndex = TypeSubTypeIndex.None;

        // this component is a (stereo) pair of mono components
        // determines the current type of all mono components
        private TypeIndex _currentMode = TypeIndex.None;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the indices at 0 and the handler null, so changes are reported only after
        /// SetDataChangedHandler is called.
        /// </summary>
        public SingleParaEQ()
        {
            // for the designer
            Initialize();

            LocalizeControls();
        }

        /// <summary>
        /// The indices are stored before Initialize; the combo events Initialize cascades into are
        /// silenced by _initializing in any case.
        /// </summary>
        public SingleParaEQ(DataHasChangedOnExpertFilter handler, int channelPairIndex, int pairIndex, int index)
        {
            this._dataChangedHandler = handler;
            this._index = index;
            this._pairIndex = pairIndex;
            this._channelPairIndex = channelPairIndex;
            Initialize();

            LocalizeControls();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Moves keyboard focus to the type combo box.
        /// </summary>
        public void Activate()
        {
            cmbType.Focus();
        }

        /// <summary>
        /// componentNumber ends up in the data written by GetData; index is the last value passed
        /// to the change handler.
        /// </summary>
        public void SetComponentNumberAndIndex(int componentNumber, int index)
        {
            this._componentNumber = componentNumber;
            this._index = index;
        }

        /// <summary>
        /// Replaces any earlier handler; passing null turns notifications off.
        /// </summary>
        public void SetDataChangedHandler(DataHasChangedOnExpertFilter handler)
        {
            this._dataChangedHandler = handler;
        }

        /// <summary>
        /// Registered in Initialize for the Return key on the four text boxes, so pressing Return
        /// checks a value the same way as leaving the box does.
        /// </summary>
        public void OnProcessKeys(object sender, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                // ValidateAndUpdate also reports the change on success; on failure it has shown a
                // message and put focus back on the box.
                if (ValidateAndUpdate(sender))
                {
                    // if we are part of a pair: set also the other channel the same way
                    if (sender is CustomFloatTextBox && _RightChannel != null)
                    {
                        // get the corresponding wFactorTextBox from the right channel
                        CustomFloatTextBox sourceBox = (CustomFloatTextBox)sender;
                        // The partner's box is found by the same control Name. Setting Text does
                        // not raise the partner's Leave event, so the copied value is not checked
                        // again there.
                        _RightChannel.GetTextBoxByName(sourceBox.Name).Text = sourceBox.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the caller's DataSingleBiQuad from the current control state. The enabled test
        /// uses cmbType.SelectedIndex, while the filter type switch uses _currentMode; both are set
        /// by the type handler.
        /// </summary>
        public void GetData(ref DataSingleBiQuad data)
        {
            // Reused for both the Q and the gain parse.
            double result = 0;

            // set data instance number
            data._componentIndex = _componentNumber;

            // A value above 0 excludes Flat (0) and an empty selection (-1); both go to the
            // disabled branch at the end.
            if (cmbType.SelectedIndex > 0)
            {
                // filter present
                data.enabled = true;
                // Default for every type; only the HP and LP cases below replace it with the value
                // derived from the subtype.
                data.qSelection = DataSingleBiQuad.QSelection.VariableQ;

                // Subtype VariableQ, no subtype, type EQ and type Allpass (so both all-pass
                // subtypes) take Q from txtQ, or 0 if it will not parse. Named subtypes take the
                // fixed Q of their family. The switch below may still overwrite dQ.
                if ((cmbSubType.SelectedIndex == (int)TypeSubTypeIndex.VariableQ || cmbSubType.SelectedIndex == (int)TypeSubTypeIndex.None || cmbType.SelectedIndex == (int)TypeIndex.EQ || cmbType.SelectedIndex == (int)TypeIndex.Allpass))
                {
                    // VariableQ or an eq or an allpass
                    if (double.TryParse(txtQ.Text, out result) == false)
                        data.dQ = 0;
                    else
                        data.dQ = (float)result;
                }
                else
                    data.dQ = BiQuadCalculator.GetQFactor(Convert2QSelection((TypeSubTypeIndex)cmbSubType.SelectedIndex));


                // Writes straight into data.iFrequence; an unparsable or empty box gives 0.
                if (int.TryParse(txtFC.Text, out data.iFrequence) == false)
                {
                    data.iFrequence = 0;
                }


                // read BandWidth
                int bw = 0;
                // Bandwidth is used only by the Notch case below, to derive Q.
                if (int.TryParse(txtBW.Text, out bw) == false)
                {
                    bw = 0;
                }
                // equalizer and the shelving filter gain both use same field in the 
                // temporary object, because the SingleParaEQ in the GUI only 
                // consists of one TextBox for gain
                if (double.TryParse(txtGain.Text, out result) == false)
                {
                    // An empty or unparsable gain box, as after a high- or low-pass selection,
                    // gives 0 dB.
                    data.fGain = 0;
                }
                else
                    data.fGain = (float)result;

                // Each case sets filterType and may replace the dQ chosen above.
                switch (_currentMode)
                {
                    // Shelves ignore txtQ and the subtype and always take the Butterworth Q.
                    case TypeIndex.HighShelf:
                        data.filterType = DataSingleBiQuad.FilterType.HighShelf;
                        data.slewRate = DataSingleBiQuad.SlewRate.SRUndefined;
                        data.dQ = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.Butterworth);
                        break;
                    case TypeIndex.LowShelf:
                        data.filterType = DataSingleBiQuad.FilterType.LowShelf;
                        data.slewRate = DataSingleBiQuad.SlewRate.SRUndefined;
                        data.dQ = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.Butterworth);
                        break;
                    // Q is derived from Fc over bandwidth: Fc 1000 and BW 50 give 20.0. With a
                    // bandwidth of 0 the dQ chosen above is kept.
                    case TypeIndex.Notch:
                        data.filterType = DataSingleBiQuad.FilterType.Notch;
                        data.slewRate = DataSingleBiQuad.SlewRate.SRUndefined;
                        if (bw != 0)
                            data.dQ = Math.Round(((double)data.iFrequence / (double)bw), 3);
                        break;
                    // Butterworth6 is the only subtype that gives SR12DB, so Convert2SubTypeIndex
                    // can tell the two Butterworth entries apart when loading.
                    case TypeIndex.HP:
                        data.filterType = DataSingleBiQuad.FilterType.HighPass;

                        // algorithm works by accident the other way round
                        if (cmbSubType.SelectedIndex == (int)TypeSubTypeIndex.Butterworth6)
                            data.slewRate = DataSingleBiQuad.SlewRate.SR12DB;
                        else
                            data.slewRate = DataSingleBiQuad.SlewRate.SR24DB;
                        // Both Butterworth subtypes map to QSelection.Butterworth; the slew rate
                        // chosen above is what keeps them apart.
                        data.qSelection = Convert2QSelection((TypeSubTypeIndex)cmbSubType.SelectedIndex);
                        break;
                    case TypeIndex.LP:
                        data.filterType = DataSingleBiQuad.FilterType.LowPass;

                        // algorithm works by accident the other way round
                        if (cmbSubType.SelectedIndex == (int)TypeSubTypeIndex.Butterworth6)
                            data.slewRate = DataSingleBiQuad.SlewRate.SR12DB;
                        else
                            data.slewRate = DataSingleBiQuad.SlewRate.SR24DB;
                        data.qSelection = Convert2QSelection((TypeSubTypeIndex)cmbSubType.SelectedIndex);
                        break;
                    // EQ keeps the Q read from txtQ and the gain read above.
                    case TypeIndex.EQ:
                        data.filterType = DataSingleBiQuad.FilterType.EQ;
                        data.slewRate = DataSingleBiQuad.SlewRate.SRUndefined;
                        break;
                    // Only subtype 1 gives the double all-pass; subtype 0 or no subtype gives the
                    // single one. slewRate is not assigned for all-pass and keeps the caller's
                    // value.
                    case TypeIndex.Allpass:
                        if (cmbSubType.SelectedIndex == (int)TypeSubTypeIndex.AllPass2nd)
                        {
                            data.filterType = DataSingleBiQuad.FilterType.AllPassDouble;
                        }
                        else
                        {
                            data.filterType = DataSingleBiQuad.FilterType.AllPassSingle;
                        }
                        break;
                }

                // Skips the clearing of the disabled branch below.
                return;
            }

            // no filter; clear Object
            data.enabled = false;
            // An inactive stage is stored as a zeroed EQ with enabled false; qSelection is not
            // touched here.
            data.filterType = DataSingleBiQuad.FilterType.EQ;
            data.dQ = 0;
            data.iFrequence = 0;
            data.fGain = 0;
            data.slewRate = DataSingleBiQuad.SlewRate.SRUndefined;
        }


        /// <summary>
        /// Loads a stage into the controls. Setting the combo indices runs their handlers at once,
        /// which enable inputs and may write defaults, so the stored values are written after each
        /// selection.
        /// </summary>
        public void SetData(DataSingleBiQuad data)
        {
            // Keeps the handlers triggered below from writing SetAccess defaults or calling the
            // change handler.
            _initializing = true;


            if (data.enabled == true)
            {
                // Runs cmbType_SelectedIndexChanged synchronously; a filterType without a case in
                // Convert2TypeIndex gives -1. For a notch, bandwidth is then derived back from Q:
                // iFrequence 1000 and dQ 20 give "50", the reverse of GetData, truncated to an
                // integer.
                cmbType.SelectedIndex = (int)Convert2TypeIndex(data);

                // bw enabled currently only used for notch
                if ((data.filterType == DataSingleBiQuad.FilterType.Notch) && (data.dQ != 0))
                    txtBW.Text = ((int)((double)data.iFrequence / data.dQ)).ToString();


                // Q enabled only used for HighPass, LowPass, AllPass1st, Allpass2nd
                if (data.filterType == DataSingleBiQuad.FilterType.HighPass
                    || data.filterType == DataSingleBiQuad.FilterType.LowPass
                    || data.filterType == DataSingleBiQuad.FilterType.AllPassSingle
                    || data.filterType == DataSingleBiQuad.FilterType.AllPassDouble)
                {
                    if (data.qSelection != DataSingleBiQuad.QSelection.VariableQ)
                    {
                        BiQuadCalculator.GetQFactor(data.qSelection);
                    }

                    // Reloads the subtype list that fits the type, all-pass or normal, and clears
                    // the selection, so the index set next picks from the right list.
                    FillCombos(Convert2TypeIndex(data));

                    // allpass
                    if (data.filterType == DataSingleBiQuad.FilterType.AllPassSingle)
                        cmbSubType.SelectedIndex = (int)TypeSubTypeIndex.AllPass1st;
                    else if (data.filterType == DataSingleBiQuad.FilterType.AllPassDouble)
                        cmbSubType.SelectedIndex = (int)TypeSubTypeIndex.AllPass2nd;
                    else
                        cmbSubType.SelectedIndex = (int)Convert2SubTypeIndex(data.qSelection, data.slewRate);
                    
                    // Written after the subtype selection because the subtype handler puts the
                    // family's standard Q into txtQ; the stored dQ wins.
                    txtQ.Text = data.dQ.ToString("0.000");
                }

                // gain enabled only for HighShelf, LowShelf; used also by EQ
                if (data.filterType == DataSingleBiQuad.FilterType.HighShelf 
                    || data.filterType == DataSingleBiQuad.FilterType.LowShelf)
                {
                    // One decimal, the same format the scroll bar handler writes.
                    txtGain.Text = data.fGain.ToString("0.0");
                    // Keeps the scroll bar in step with the loaded gain.
                    AdaptGainValueToScrollbar(data.fGain);
                }

                // for EQ Q enabled too
                if (data.filterType == DataSingleBiQuad.FilterType.EQ)
                {
                    // EQ shows both Q and gain, so both boxes and the scroll bar are set.
                    txtQ.Text = data.dQ.ToString("0.000");
                    txtGain.Text = data.fGain.ToString("0.0");
                    AdaptGainValueToScrollbar(data.fGain);
                }

                // Fc is written last because the type and subtype handlers triggered above may
                // have put a default frequency into txtFC.
                txtFC.Text = data.iFrequence.ToString();
            }
            else
            {
                // set to 'inactive'
                cmbType.SelectedIndex = 0;
            }

            // Reporting is back on; this method itself does not call the change handler.
            _initializing = false;
        }


        /// <summary>
        /// Maps a gain in dB to a scroll position, 0 at the top for +12 dB down to 48 for -12 dB,
        /// 0.5 dB per step. Example: 3.5 dB gives 24 - 7 = 17; 3.7 dB gives 24 - (int)7.4 = 17 as
        /// well, because the cast truncates.
        /// </summary>
        private void AdaptGainValueToScrollbar(float fGain)
        {
            int slider_pos = 0;

            // invert
            slider_pos = 24 - (int)(fGain * 2);

            // set scrollbar
            _initializing = true;
            // ScrollBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so the
            // gain is expected within ±12 dB here. The flag keeps vScrollBar1_ValueChanged from
            // writing the text back.
            this.vScrollBar1.Value = slider_pos;
            _initializing = false;
        }

        /// <summary>
        /// Reports the combined flag set by SetCombinedFlag.
        /// </summary>
        public bool UsesLeftChannel()
        {
            return _usesLeftChannel;
        }

        // called by stereo BiQuadPair to update internal state
        public void SetCombinedFlag(bool isCombined)
        {
            _initializing = true;

            // This flag keeps every helper from enabling inputs and keeps DataHasChanged silent.
            _usesLeftChannel = isCombined;

            // Resetting to Flat runs the type handler, which disables and clears all inputs
            // without reporting, because _initializing is set.
            cmbType.SelectedIndex = 0;
            // A combined control's type is then only changed in code, for example by a partner
            // that copies its selection here.
            cmbType.Enabled = !isCombined;
            
            _initializing = false;
        }


        /// <summary>
        /// Replaces the text of labels whose Name is a key in the localization resources; a missing
        /// or empty entry keeps the designer text.
        /// </summary>
        public void LocalizeControls()
        {
            string stringFromRM;

            // Only direct children are visited, and the full type name must match exactly, so
            // classes derived from Label are skipped.
            foreach (Control varControl in this.Controls)      // for all controls
            {
                // check if type is Label
                if (varControl.GetType().ToString() == "System.Windows.Forms.Label")
                {
                    stringFromRM = Resources.ResourceManager.GetString(varControl.Name);

                    if (stringFromRM != null && stringFromRM != "")
                        varControl.Text = stringFromRM;
                }
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Loads the subtype list for a filter type and clears its selection. The resource text is
        /// split on CRLF and ';', and each piece becomes one item, so item positions must match
        /// TypeSubTypeIndex.
        /// </summary>
        private void FillCombos(TypeIndex filtertype)
        {
            if (filtertype == TypeIndex.Allpass)
            {
                String[] subtypes = Resources.FilterSubTypeAllPass.Replace("\r\n", ";").Split(';');
                cmbSubType.Items.Clear();
                this.cmbSubType.Items.AddRange(subtypes);
            }
            else
            {
                // normal case
                String[] subtypes = Resources.FilterSubType.Replace("\r\n", ";").Split(';');
                cmbSubType.Items.Clear();
                this.cmbSubType.Items.AddRange(subtypes);
                
            }

            // A change to -1 raises cmbSubType_SelectedIndexChanged with None; if the selection
            // was already -1 no event is raised.
            this.cmbSubType.SelectedIndex = -1;
            this.cmbSubType.Text = "";
        }

        /// <summary>
        /// Null is allowed and stops the copying of changes to a partner.
        /// </summary>
        public void SetRightChannelControl(SingleParaEQ rightChannel)
        {
            _RightChannel = rightChannel;
        }

        /// <summary>
        /// Looks up a child by its Name key and casts it; used by the partner's OnProcessKeys to
        /// find the matching box.
        /// </summary>
        internal CustomFloatTextBox GetTextBoxByName(string name)
        {
            return (CustomFloatTextBox)Controls[name];
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Builds the controls, loads the type list, selects Flat and hooks the Return key, all
        /// while reporting is suppressed.
        /// </summary>
        private void Initialize()
        {
            _initializing = true;

            // Must come first: every control used below is created here.
            InitializeComponent();

            // fill FilterTypes
            String[] filtertypes = Resources.FilterType.Replace("\r\n", ";").Replace("\n", ";").Split(';');
            // Item positions must match TypeIndex, because the handlers cast SelectedIndex to it.
            this.cmbType.Items.AddRange(filtertypes);

            // Selecting type 0 runs the type handler's Flat branch, which also loads the normal
            // subtype list through FillCombos.
            DeactivateAll();

            // assign delegates for return key to all controls
            Keys[] keyArr = { Keys.Return };
            // Each box calls OnProcessKeys with itself as sender when Return is pressed.
            txtQ.RegisterKeys(OnProcessKeys, keyArr);
            txtFC.RegisterKeys(OnProcessKeys, keyArr);
            txtBW.RegisterKeys(OnProcessKeys, keyArr);
            txtGain.RegisterKeys(OnProcessKeys, keyArr);

            _initializing = false;
        }

        /// <summary>
        /// Maps a subtype to the Q family used by BiQuadCalculator. Both Butterworth entries give
        /// Butterworth; None and the all-pass meanings, which share values with Linkwitz and
        /// Bessel, are not told apart here.
        /// </summary>
        private DataSingleBiQuad.QSelection Convert2QSelection(TypeSubTypeIndex currentType)
        {
            switch (currentType)
            {
                case TypeSubTypeIndex.Bessel:
                    return DataSingleBiQuad.QSelection.Bessel;
                case TypeSubTypeIndex.Butterworth12:
                    return DataSingleBiQuad.QSelection.Butterworth;
                case TypeSubTypeIndex.Butterworth6:
                    return DataSingleBiQuad.QSelection.Butterworth;
                case TypeSubTypeIndex.Linkwitz:
                    return DataSingleBiQuad.QSelection.Linkwitz;
                case TypeSubTypeIndex.Tschebyscheff:
                    return DataSingleBiQuad.QSelection.Tschebyscheff;
                case TypeSubTypeIndex.VariableQ:
                    return DataSingleBiQuad.QSelection.VariableQ;
                default:
                    break;
            }

            // Reached for None or any value without a case.
            return DataSingleBiQuad.QSelection.Undefined;
        }

        /// <summary>
        /// Reverse of Convert2QSelection for loading. The slew rate decides between the two
        /// Butterworth entries: SR12DB gives Butterworth6, any other rate gives Butterworth12,
        /// matching what GetData writes.
        /// </summary>
        private TypeSubTypeIndex Convert2SubTypeIndex(DataSingleBiQuad.QSelection qSelection, DataSingleBiQuad.SlewRate rate)
        {
            switch (qSelection)
            {
                case DataSingleBiQuad.QSelection.Undefined:
                    return TypeSubTypeIndex.None;
                case DataSingleBiQuad.QSelection.Linkwitz:
                    return TypeSubTypeIndex.Linkwitz;
                case DataSingleBiQuad.QSelection.Bessel:
                    return TypeSubTypeIndex.Bessel;
                case DataSingleBiQuad.QSelection.Butterworth:
                    if (rate == DataSingleBiQuad.SlewRate.SR12DB)
                        return TypeSubTypeIndex.Butterworth6;
                    else
                        return TypeSubTypeIndex.Butterworth12;
                case DataSingleBiQuad.QSelection.Tschebyscheff:
                    return TypeSubTypeIndex.Tschebyscheff;
                case DataSingleBiQuad.QSelection.VariableQ:
                    return TypeSubTypeIndex.VariableQ;
                default:
                    break;
            }

            return TypeSubTypeIndex.None;
        }

        /// <summary>
        /// Maps a stored filter type to a type combo index; both all-pass kinds give Allpass, and
        /// any other value gives None (-1).
        /// </summary>
        private TypeIndex Convert2TypeIndex(DataSingleBiQuad biQuadData)
        {
            TypeIndex result = TypeIndex.None;

            switch (biQuadData.filterType)
            {
                case DataSingleBiQuad.FilterType.HighPass:
                    result = TypeIndex.HP;
                    break;
                case DataSingleBiQuad.FilterType.LowPass:
                    result = TypeIndex.LP;
                    break;
                case DataSingleBiQuad.FilterType.HighShelf:
                    result = TypeIndex.HighShelf;
                    break;
                case DataSingleBiQuad.FilterType.LowShelf:
                    result = TypeIndex.LowShelf;
                    break;
                case DataSingleBiQuad.FilterType.Notch:
                    result = TypeIndex.Notch;
                    break;
                case DataSingleBiQuad.FilterType.EQ:
                    result = TypeIndex.EQ;
                    break;
                case DataSingleBiQuad.FilterType.AllPassSingle:
                case DataSingleBiQuad.FilterType.AllPassDouble:
                    result = TypeIndex.Allpass;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Starting state: type Flat selected, every input disabled, and the Q box shown instead of
        /// the bandwidth box.
        /// </summary>
        private void DeactivateAll()
        {
            cmbType.Enabled = true;
            cmbType.SelectedIndex = 0;

            cmbSubType.Enabled = false;

            txtFC.Enabled = false;
            txtBW.Enabled = false;
            txtQ.Enabled = false;
            txtGain.Enabled = false;
            vScrollBar1.Enabled = false;

            ModifyQFields(true);
        }

        /// <summary>
        /// Q and bandwidth share the same position on the control; true shows Q, false shows
        /// bandwidth, which only Notch uses.
        /// </summary>
        private void ModifyQFields(bool enable)
        {
            txtQ.Visible = enable;
            lblQX.Visible = enable;

            txtBW.Visible = !enable;
            lblBW.Visible = !enable;
        }

        #endregion

        #region GUI event handlers

        /// <summary>
        /// On success, the partner's Fc text is copied; its Leave event is not raised, so it is not
        /// checked again there.
        /// </summary>
        private void txtFC_Leave(object sender, EventArgs e)
        {
            // validate input
            if (ValidateAndUpdate(sender))
            {
                // if we are part of a pair: set also the other channel the same way
                if (_RightChannel != null)
                    _RightChannel.txtFC.Text = txtFC.Text;
            }
        }

        /// <summary>
        /// Q is copied to the partner only when it passes the 0.5 to 40 check.
        /// </summary>
        private void txtQ_Leave(object sender, EventArgs e)
        {
            if (ValidateAndUpdate(sender))
            {
                // if we are part of a pair: set also the other channel the same way
                if (_RightChannel != null)
                    _RightChannel.txtQ.Text = txtQ.Text;
            }
        }

        /// <summary>
        /// Gain is copied to the partner only when it passes the ±12 dB check; the partner's scroll
        /// bar is not moved.
        /// </summary>
        private void txtGain_Leave(object sender, EventArgs e)
        {
            if (ValidateAndUpdate(sender))
            {
                // if we are part of a pair: set also the other channel the same way
                if (_RightChannel != null)
                    _RightChannel.txtGain.Text = txtGain.Text;
            }
        }

        /// <summary>
        /// Bandwidth is copied to the partner only when it passes the frequency and notch checks.
        /// </summary>
        private void txtBW_Leave(object sender, EventArgs e)
        {
            if (ValidateAndUpdate(sender))
            {
                // if we are part of a pair: set also the other channel the same way
                if (_RightChannel != null)
                    _RightChannel.txtBW.Text = txtBW.Text;
            }
        }

        /// <summary>
        /// Applies a new type: it loads the subtype list, copies the selection to the partner,
        /// records _currentMode for GetData, then shows the type's picture and enables and fills
        /// its inputs. Types without a subtype report at once; HP, LP and Allpass report only when
        /// a subtype is picked.
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedType = cmbType.SelectedIndex;
            // FillCombos clears the subtype selection, which can run the subtype handler's None
            // branch. The SetAccess helper called below then replaces its 500 Hz with the type's
            // default.
            FillCombos((TypeIndex)selectedType);
            // if we are part of a pair: set mode for the other channel
            if (_RightChannel != null)
                _RightChannel.cmbType.SelectedIndex = cmbType.SelectedIndex;

            // GetData needs this property to know how stuff is set
            _currentMode = (TypeIndex)selectedType;

            // _currentMode must already be set here, because GetData reads it rather than the
            // combo box.
            switch ((TypeIndex)selectedType)
            {
                case TypeIndex.None:
                case TypeIndex.Flat:
                    // Flat and no selection disable and clear every input and show Q in place of
                    // bandwidth.
                    this.pictureBox1.Image = null;

                    this.txtFC.Enabled = false;
                    this.txtBW.Enabled = false;
                    this.txtQ.Enabled = false;
                    this.txtGain.Enabled = false;
                    this.vScrollBar1.Enabled = false;
                    this.cmbSubType.Enabled = false;
                    this.cmbSubType.SelectedIndex = -1;

                    this.txtBW.Text = "";
                    this.txtQ.Text = "";
                    this.txtFC.Text = "";
                    this.txtGain.Text = "";
                    this.vScrollBar1.Value = 0;

                    // Resets which of the two shared boxes is shown.
                    ModifyQFields(true);

                    DataHasChanged();
                    break;
                case TypeIndex.HighShelf:
                    this.pictureBox1.Image = (Image)Resources.ResourceManager.GetObject("HighShelf");
                    ModifyQFields(true);

                    SetAccess4Shelf((TypeIndex)selectedType);
                    DataHasChanged();
                    break;
                case TypeIndex.LowShelf:
                    this.pictureBox1.Image = (Image)Resources.ResourceManager.GetObject("LowShelf");
                    ModifyQFields(true);

                    SetAccess4Shelf((TypeIndex)selectedType);
                    DataHasChanged();
                    break;
                case TypeIndex.Notch:
                    this.pictureBox1.Image = (Image)Resources.ResourceManager.GetObject("Notch");
                    // Notch is the only type that shows the bandwidth box instead of Q.
                    ModifyQFields(false);

                    SetAccess4Notch((TypeIndex)selectedType);
                    DataHasChanged();
                    break;
                case TypeIndex.HP:
                    this.pictureBox1.Image = (Image)Resources.ResourceManager.GetObject("HighPass");
                    ModifyQFields(true);

                    // No report here: the subtype combo is now enabled and empty, and the report
                    // comes from cmbSubType_SelectedIndexChanged when a subtype is chosen.
                    SetAccess4HLPass((TypeIndex)selectedType);
                    break;
                case TypeIndex.LP:
                    this.pictureBox1.Image = (Image)Resources.ResourceManager.GetObject("LowPass");
                    ModifyQFields(true);

                    SetAccess4HLPass((TypeIndex)selectedType);
                    break;
                case TypeIndex.EQ:
                    this.pictureBox1.Image = (Image)Resources.ResourceManager.GetObject("EQ");
                    ModifyQFields(true);

                    SetAccess4EQ((TypeIndex)selectedType);
                    // EQ has no subtype, so the host is notified here.
                    DataHasChanged();
                    break;
                case TypeIndex.Allpass:
                    this.pictureBox1.Image = (Image)Resources.ResourceManager.GetObject("AllPass");
                    ModifyQFields(true);

                    // Like HP and LP, an all-pass waits for a subtype before reporting.
                    SetAccess4AllPass((TypeIndex)selectedType);
                    break;
            }
        }

        /// <summary>
        /// Applies a subtype choice. For normal types a named subtype enables Fc and writes the
        /// family's Q, while for all-pass it only enables the inputs. No selection disables the
        /// inputs and sends no report.
        /// </summary>
        private void cmbSubType_SelectedIndexChanged(object sender, EventArgs e)
        {
            TypeSubTypeIndex currentIndex = (TypeSubTypeIndex)cmbSubType.SelectedIndex;


            // if we are part of a pair: set mode for the other channel
            if (_RightChannel != null)
                _RightChannel.cmbSubType.SelectedIndex = cmbSubType.SelectedIndex;

            // The same index means different subtypes in the two lists, so all-pass is handled
            // separately.
            if (cmbType.SelectedIndex != (int)TypeIndex.Allpass)
            {

                // normall filters
                switch (currentIndex)
                {
                    // Reached when FillCombos or a SetAccess helper clears the selection; the
                    // inputs stay disabled until a subtype is picked.
                    case TypeSubTypeIndex.None:
                        int defaultFrequency = 500;

                        this.txtFC.Enabled = false;
                        this.txtQ.Enabled = false;
                        this.txtGain.Enabled = false;
                        this.vScrollBar1.Enabled = false;
                        this.txtBW.Enabled = false;

                        this.txtFC.Text = defaultFrequency.ToString();
                        this.txtGain.Text = "";

                        break;
                    case TypeSubTypeIndex.Bessel:
                        // Runs before the Q text is set; it loads the type's default Fc only when
                        // the previous subtype was None.
                        SetAccess4SubType();
                        this.txtQ.Text = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.Bessel).ToString("0.000");

                        DataHasChanged();
                        break;
                    case TypeSubTypeIndex.Butterworth6:
                    case TypeSubTypeIndex.Butterworth12:
                        SetAccess4SubType();
                        this.txtQ.Text = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.Butterworth).ToString("0.000");

                        DataHasChanged();
                        break;
                    case TypeSubTypeIndex.Linkwitz:
                        SetAccess4SubType();
                        this.txtQ.Text = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.Linkwitz).ToString("0.000");

                        DataHasChanged();
                        break;
                    case TypeSubTypeIndex.Tschebyscheff:
                        SetAccess4SubType();
                        this.txtQ.Text = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.Tschebyscheff).ToString("0.000");

                        DataHasChanged();
                        break;
                    // VariableQ starts at Q 1.000, and it is the only normal subtype whose Q box
                    // is enabled.
                    case TypeSubTypeIndex.VariableQ:
                        SetAccess4SubType();
                        this.txtQ.Text = (1.0f).ToString("0.000");
                        // Must come after SetAccess4SubType, which disables the Q box.
                        if (_usesLeftChannel == false)
                            this.txtQ.Enabled = true;

                        DataHasChanged();
                        break;
                }
            }
            else
            {
                // all-pass filters
                if (currentIndex == TypeSubTypeIndex.None)
                {
                    int defaultFrequency = 500;

                    this.txtFC.Enabled = false;
                    this.txtQ.Enabled = false;
                    this.txtGain.Enabled = false;
                    this.vScrollBar1.Enabled = false;
                    this.txtBW.Enabled = false;

                    this.txtFC.Text = defaultFrequency.ToString();
                    this.txtGain.Text = "";
                }
                else
                {
                    // Enables Fc, and Q only for the second-order entry, then reports.
                    SetAccess4AllPassSubType();
                    DataHasChanged();
                }
            }
            // Updated last, so SetAccess4SubType still sees the previous subtype while the handler
            // runs.
            _lastIndex = currentIndex;
        }

        /// <summary>
        /// Sets up a notch: Fc and bandwidth enabled, no subtype, and when not loading, defaults Fc
        /// 1000 and BW 50 with gain 0 dB.
        /// </summary>
        private void SetAccess4Notch(TypeIndex index)
        {
            int defaultFrequency = 0;
            int gain = 0;
            int bw = 0;
            float q = 0;
            GetParametersOfFilterType(index, out defaultFrequency, out q, out bw);

            // A notch has no subtype; if a subtype was selected, this raises the subtype handler's
            // None branch.
            this.cmbSubType.SelectedIndex = -1;

            if (_usesLeftChannel == false)
            {
                txtFC.Enabled = true;
                txtBW.Enabled = true;

                txtQ.Enabled = false;
                txtGain.Enabled = false;
                vScrollBar1.Enabled = false;
                cmbSubType.Enabled = false;
            }

            // Skipped during SetData, which writes the stored values itself.
            if (!_initializing)
            {
                txtBW.Text = bw.ToString();
                txtQ.Text = "";
                txtFC.Text = defaultFrequency.ToString();
                txtGain.Text = gain.ToString();
                // Gain 0 puts the scroll bar at position 24, its centre.
                AdaptGainValueToScrollbar((float)gain);
            }
        }

        /// <summary>
        /// Sets up a high or low shelf: Fc, gain and the scroll bar enabled. When not loading, Fc
        /// 1000 and gain 0 dB are written.
        /// </summary>
        private void SetAccess4Shelf(TypeIndex index)
        {
            int defaultFrequency = 0;
            int gain = 0;
            int bw = 0;
            float q = 0;
            GetParametersOfFilterType(index, out defaultFrequency, out q, out bw);

            this.cmbSubType.SelectedIndex = -1;

            if (_usesLeftChannel == false)
            {
                txtFC.Enabled = true;
                txtGain.Enabled = true;
                vScrollBar1.Enabled = true;

                txtBW.Enabled = false;
                txtQ.Enabled = false;
                cmbSubType.Enabled = false;
            }

            if (!_initializing)
            {
                // Default bandwidth 50 is written even though ModifyQFields(true) has hidden the
                // bandwidth box for shelves.
                if (bw > 0)
                    txtBW.Text = bw.ToString();
                else
                    txtBW.Text = "";
                txtQ.Text = "";
                txtFC.Text = defaultFrequency.ToString();
                txtGain.Text = gain.ToString();
                AdaptGainValueToScrollbar((float)gain);
            }
        }

        /// <summary>
        /// Sets up HP or LP: every input stays disabled until a subtype is chosen. When not
        /// loading, Q 1.000 and the default Fc (6300 for HP, 120 for LP) are written and the gain
        /// is cleared.
        /// </summary>
        private void SetAccess4HLPass(TypeIndex index)
        {
            int defaultFrequency = 500;
            int bw = 0;
            float q = 0;
            GetParametersOfFilterType(index, out defaultFrequency, out q, out bw);

            if (_usesLeftChannel == false)
            {
                txtFC.Enabled = false;
                txtQ.Enabled = false;
                txtGain.Enabled = false;
                vScrollBar1.Enabled = false;
                txtBW.Enabled = false;
                cmbSubType.Enabled = true;
            }

            // Cleared even during SetData, which selects the stored subtype afterwards.
            this.cmbSubType.SelectedIndex = -1;

            if (!_initializing)
            {
                txtQ.Text = q.ToString("0.000");
                txtFC.Text = defaultFrequency.ToString();
                txtGain.Text = "";
            }
        }

        /// <summary>
        /// Sets up the EQ: Fc, Q, gain and scroll bar enabled. When not loading, Fc 1000, Q 4.000
        /// and 0.0 dB are written.
        /// </summary>
        private void SetAccess4EQ(TypeIndex index)
        {
            int defaultFrequency = 1000;
            int gain = 0;
            float q = 4.0f;
            int bw = 0;
            GetParametersOfFilterType(index, out defaultFrequency, out q, out bw);

            if (_usesLeftChannel == false)
            {
                txtFC.Enabled = true;
                txtQ.Enabled = true;
                txtGain.Enabled = true;
                vScrollBar1.Enabled = true;

                txtBW.Enabled = false;
                cmbSubType.Enabled = false;
            }

            if (!_initializing)
            {
                this.cmbSubType.SelectedIndex = -1;
                txtQ.Text = q.ToString("0.000");
                txtFC.Text = defaultFrequency.ToString();
                txtGain.Text = ((float)gain).ToString("0.0");
                AdaptGainValueToScrollbar((float)gain);
            }
        }

        /// <summary>
        /// Sets up an all-pass: inputs wait for a subtype. When not loading, Fc 1000 and Q 1.000
        /// are written and gain and bandwidth are cleared.
        /// </summary>
        private void SetAccess4AllPass(TypeIndex index)
        {
            int defaultFrequency = 1000;
            float q = 1.0f;
            GetParametersOfFilterType(index, out defaultFrequency, out q, out _);


            if (_usesLeftChannel == false)
            {
                txtFC.Enabled = false;
                txtQ.Enabled = false;
                txtGain.Enabled = false;
                vScrollBar1.Enabled = false;
                txtBW.Enabled = false;
                cmbSubType.Enabled = true;
            }

            this.cmbSubType.SelectedIndex = -1;

            if (!_initializing)
            {
                txtQ.Text = q.ToString("0.000");
                txtFC.Text = defaultFrequency.ToString();
                txtGain.Text = "";
                txtBW.Text = "";
            }
        }

        /// <summary>
        /// Enables Fc and disables Q, gain and bandwidth for a named subtype. The type's default Fc
        /// is loaded only when the previous subtype was None, so changing between subtypes keeps an
        /// Fc the user typed.
        /// </summary>
        private void SetAccess4SubType()
        {
            if (_lastIndex == TypeSubTypeIndex.None)
            {
                // default frequency of the filter type
                int fc = 500;
                int bw = 0;
                float q = 0.0f;

                TypeIndex index = (TypeIndex)cmbType.SelectedIndex;

                this.GetParametersOfFilterType(index, out fc, out q, out bw);

                txtFC.Text = fc.ToString();
                txtGain.Text = "";
            }

            if (_usesLeftChannel == false)
            {
                txtFC.Enabled = true;

                txtQ.Enabled = false;
                txtGain.Enabled = false;
                txtBW.Enabled = false;
            }

        }

        /// <summary>
        /// Enables Fc for an all-pass subtype; Q can be edited only for the second-order entry.
        /// </summary>
        private void SetAccess4AllPassSubType()
        {
            if (_usesLeftChannel == false)
            {
                txtFC.Enabled = true;

                txtGain.Enabled = false;
                vScrollBar1.Enabled = false;
                txtBW.Enabled = false;

                if (cmbSubType.SelectedIndex == (int)TypeSubTypeIndex.AllPass1st)
                {
                    // first order filter
                    txtQ.Enabled = false;
                }
                else
                {
                    // second order filter
                    txtQ.Enabled = true;
                }


            }
        }

        /// <summary>
        /// Default Fc, Q and bandwidth per type; Flat and None get Fc 1200, Q 1.0, BW 0. Callers'
        /// starting values are always overwritten because these are out parameters.
        /// </summary>
        private void GetParametersOfFilterType(TypeIndex index, out int fw, out float q, out int bw)
        {
            bw = 0;
            q = 1.0f;
            fw = 1200;

            switch (index)
            {
                case TypeIndex.HighShelf:
                    fw = 1000; bw = 50;
                    break;
                case TypeIndex.LowShelf:
                    fw = 1000; bw = 50;
                    break;
                case TypeIndex.Notch:
                    fw = 1000; bw = 50;
                    break;
                case TypeIndex.HP:
                    fw = 6300; q = 1.0f;
                    break;
                case TypeIndex.LP:
                    fw = 120; q = 1.0f;
                    break;
                case TypeIndex.EQ:
                    fw = 1000; q = 4.0f;
                    break;
                case TypeIndex.Allpass:
                    fw = 1000; q = 1.0f;
                    break;
            }
        }

        #region Validation

        /// <summary>
        /// Checks Fc or bandwidth, whichever box is the sender: both must be 10 to 20000 Hz. For a
        /// notch, the Q that results from Fc over bandwidth must also lie between 0.5 and 120. On
        /// failure a message is shown and focus goes back to the box.
        /// </summary>
        private bool ValidateFCInput(object sender)
        {
            int convertResult = 0;
            bool errorOccured = false;

            TextBox box = (TextBox)sender;
            string currentString = box.Text;
            // leave field to introduce fields with 0
            if (currentString == "")
            {
                // An empty box counts as 0, which fails the 10 Hz minimum below.
                convertResult = 0;
            }
            else
            {
                try
                {
                    convertResult = Convert.ToInt32(currentString);
                }
                catch (FormatException)
                {
                    errorOccured = true;
                }
                catch (OverflowException)
                {
                    errorOccured = true;
                }
            }

            // Example: "5" or "25000" fails, and "abc" fails through the FormatException.
            if (errorOccured || convertResult < 10 || convertResult > 20000)
            {
                // format exception: show error message and 
                // reset data back to the original settings
                MessageBox.Show(Resources.ResourceManager.GetString("InvalidFrequence"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                box.Focus();
                return false;
            }

            if (cmbType.SelectedIndex == (int)TypeIndex.Notch)
            {
                // check for other notch field
                int convertOtherResult = 0;
                bool notchErrorCheck = true;

                double doubleResult = 0.0;
                if (box.Name == "txtFC")
                {
                    // box is frequ center ;: look for bw
                    if (int.TryParse(txtBW.Text, out convertOtherResult) == false)
                    {
                        notchErrorCheck = false;
                    }
                    else
                    {
                        // Example: Fc 1000 with BW 50 gives Q 20.0, which passes; BW 2500 gives
                        // 0.4, which fails. A bandwidth of "0" divides to infinity and also fails.
                        doubleResult = Math.Round((double)convertResult / (double)convertOtherResult, 3);
                    }
                }

                if (box.Name == "txtBW")
                {
                    // box is bw' ;: look for frequ center
                    if (int.TryParse(txtFC.Text, out convertOtherResult) == false)
                    {
                        notchErrorCheck = false;
                    }
                    else
                    {
                        doubleResult = Math.Round((double)convertOtherResult / (double)convertResult, 3);
                    }
                }
                
                // Also fails when the other box of the pair will not parse as an integer.
                if (!notchErrorCheck || doubleResult > 120.0 || doubleResult < 0.5)
                {
                    // format exception: show error message and 
                    // reset data back to the original settings
                    MessageBox.Show(Resources.ResourceManager.GetString("InvalidNotchParameters"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    box.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Accepts a Q from 0.5 to 40, parsed with the current culture; on failure a message is
        /// shown and focus goes back to the box.
        /// </summary>
        private bool ValidateQInput(object sender)
        {
            double convertResult = 0;
            bool errorOccured = false;

            CustomFloatTextBox box = (CustomFloatTextBox)sender;
            string currentString = box.Text;
            // leave field to introduce fields with 0
            if (currentString == "")
            {
                // An empty box counts as 0, which fails the 0.5 minimum.
                currentString = "0";
            }

            try
            {
                convertResult = Convert.ToDouble(currentString);
            }
            catch (FormatException)
            {
                errorOccured = true;
            }
            catch (OverflowException)
            {
                errorOccured = true;
            }

            if (errorOccured || convertResult < 0.5 || convertResult > 40.0)
            {
                // format exception: show error message and 
                // reset data back to the original settings
                MessageBox.Show(Resources.ResourceManager.GetString("InvalidQ"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                box.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Accepts a gain from -12 to +12 dB; on success the scroll bar is moved to match.
        /// </summary>
        private bool ValidateGainInput(object sender)
        {
            double convertResult = 0;
            bool errorOccured = false;

            CustomFloatTextBox box = (CustomFloatTextBox)sender;
            string currentString = box.Text;
            // leave field to introduce fields with 0
            if (currentString == "")
            {
                // Unlike Q, an empty gain counts as 0 dB and passes.
                currentString = "0";
            }

            try
            {
                convertResult = Convert.ToDouble(currentString);
            }
            catch (FormatException)
            {
                errorOccured = true;
            }
            catch (OverflowException)
            {
                errorOccured = true;
            }

            if (errorOccured || convertResult < -12.0 || convertResult > 12.0)
            {
                // format exception: show error message and 
                // reset data back to the original settings
                MessageBox.Show(Resources.ResourceManager.GetString("InvalidGain"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                box.Focus();
                errorOccured = true;
            }

            // Only an accepted value moves the scroll bar, so a rejected entry leaves it at its
            // last valid position.
            if (!errorOccured)
            {
                AdaptGainValueToScrollbar((float)convertResult);
            }

            return !errorOccured;
        }

        /// <summary>
        /// Picks the check by the sender's Name and reports the change on success. While
        /// _initializing is set it returns false, so the Leave handlers then copy nothing to the
        /// partner.
        /// </summary>
        private bool ValidateAndUpdate(object sender)
        {
            bool result = false;

            if (_initializing == false && sender is CustomFloatTextBox)
            {
                switch (((CustomFloatTextBox)sender).Name)
                {
                    case "txtBW":
                    case "txtFC":
                        result = ValidateFCInput(sender);
                        break;
                    case "txtQ":
                        result = ValidateQInput(sender);
                        break;
                    case "txtGain":
                        result = ValidateGainInput(sender);
                        break;
                    default:
                        break;
                }
            }

            // otherwise always data has changed, so update
            if (result)
                DataHasChanged();
                
            return result;
        }

        /// <summary>
        /// Reports only outside initialisation, with a handler present and when this control is not
        /// combined.
        /// </summary>
        private void DataHasChanged()
        {
            if (!_initializing && (_dataChangedHandler != null) && (!_usesLeftChannel))
                _dataChangedHandler(_channelPairIndex, _pairIndex, _index);
        }

        #endregion

        #endregion

        /// <summary>
        /// Converts the scroll position to a gain text and reports it; this is the reverse of
        /// AdaptGainValueToScrollbar.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            if (!_initializing)
            {
                int scrollValue = vScrollBar1.Value;
                // Positions above 48 are held at 48, so the gain never goes below -12 dB.
                if (scrollValue > 48)
                    scrollValue = 48;

                // Example: position 10 gives -(5 - 12) = 7.0 dB, 24 gives 0.0 and 48 gives -12.0.
                double value = -((scrollValue / 2.0) - 12);
                txtGain.Text = value.ToString("0.0");
                DataHasChanged();
            }
        }
    }
}
