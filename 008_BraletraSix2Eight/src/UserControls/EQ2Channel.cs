using System;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.UserControls.Base;
using Braletra.Six2Eight.DataExchangeHelper;

namespace Braletra.Six2Eight.UserControls
{
    /// <summary>
    /// Graphic EQ of one channel selection. Pairs 0-2 (main EQ) have 30 bands for the left and the
    /// right channel with a step control between them; pairs 3-5 (input EQ) have 9 bands of one
    /// channel. Every change is written to the preset's data, sent to the device when connected
    /// and passed to the chart.
    /// </summary>
    public class EQ2Channel : CustomUserControl
    {
        /// <summary>
        /// Reports a band changed in frmEQExtended: pos is LeftGain or RightGain, index the band.
        /// </summary>
        public delegate void OnEQChangedByExtention(ControlPosition pos, int index, DataSingleEQ data);

        #region Variables

        /// <summary>
        /// Nominal 1/3-octave centre frequencies, 25 Hz to 20 kHz, one per band of a 30-band EQ.
        /// </summary>
        private static readonly int[] _defaultFC = new int[] { 25, 31, 40, 50, 63, 80, 100, 125, 160, 200,
            250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000,
            2500, 3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000, 20000 };

        /// <summary>
        /// The 9-band EQs take every third frequency (octaves) starting at 63 Hz, so they span 63
        /// Hz to 16 kHz.
        /// </summary>
        private const int _octaveStep = 3;
        private const int _limitedFcOffset = 4;

        private const int _columnWidth = 34;
        private const int _margin = 5;

        private DataBase.ChannelSelection _channelSelection;
        private OnMove2NextInEQ _moveInEQ;
        private EQList _eqList = new EQList();
        private int _eqCount;
        private bool _isPair;
        private int _fcOffset;
        /// <summary>
        /// Position of this control among its siblings, reported when the focus leaves an edge.
        /// </summary>
        private uint _ownIndex;

        #endregion

        #region Constructor

        public EQ2Channel(DataBase.ChannelSelection channelSelection, OnMove2NextInEQ moveInEQ)
        {
            _channelSelection = channelSelection;
            _moveInEQ = moveInEQ;
            _eqCount = GetEQCount(channelSelection);
            _isPair = _eqCount == 30;
            _fcOffset = _isPair ? 0 : _limitedFcOffset;
            _ownIndex = (uint)(_isPair ? (int)channelSelection : (int)channelSelection - (int)DataBase.ChannelSelection.ChEQIn12);

            SetDefaultFrequencies();
            CreateChildControls();
        }

        #endregion

        #region Static

        /// <summary>
        /// 30 bands for the main EQ pairs 0-2, 9 for the input EQs 3-5.
        /// </summary>
        public static int GetEQCount(DataBase.ChannelSelection channelSelection)
        {
            if ((int)channelSelection < (int)DataBase.ChannelSelection.ChEQIn12)
            {
                return 30;
            }
            return 9;
        }

        /// <summary>
        /// Default centre frequency of a band. offset is the first entry of the 1/3-octave series
        /// used; a 9-band EQ steps through the series by octaves.
        /// </summary>
        public static int GetDefaultFC(int index, DataBase.ChannelSelection channelSelection, int offset)
        {
            if (GetEQCount(channelSelection) == 30)
            {
                return _defaultFC[offset + index];
            }
            return _defaultFC[offset + index * _octaveStep];
        }

        #endregion

        #region Implement Base Class Abstracts

        public override void Activate()
        {
            _eqList.Left[0].Activate();
        }

        public override void PopulateData()
        {
            if (_presetDefinition == PresetDefinition.Undefined)
            {
                return;
            }

            for (int pair = 0; pair < GetPairCount(); pair++)
            {
                for (int band = 0; band < _eqCount; band++)
                {
                    DataSingleEQ data = GetData(pair, band);
                    GetSingleEQ(pair, band).GetData(ref data);
                }
            }
        }

        /// <summary>
        /// Loads the preset's bands into the controls. The control is enabled as the first band of
        /// the first channel is, which the EQ on/off buttons keep equal for all bands.
        /// </summary>
        public override void DePopulateData()
        {
            if (_presetDefinition == PresetDefinition.Undefined)
            {
                return;
            }

            for (int pair = 0; pair < GetPairCount(); pair++)
            {
                for (int band = 0; band < _eqCount; band++)
                {
                    GetSingleEQ(pair, band).SetData(GetData(pair, band));
                    UpdateQLabel(pair, band);
                }
            }
            this.Enabled = GetData(0, 0).enabled;
        }

        public override void LocalizeControls()
        {
            if (_modalDialogShown && _modalDialog is frmEQExtended)
            {
                ((frmEQExtended)_modalDialog).LocalizeControls();
            }
        }

        #endregion

        #region Methods

        public DataBase.ChannelSelection GetChannelSelection()
        {
            return _channelSelection;
        }

        /// <summary>
        /// true resets every band to its default frequency, the default Q and 0 dB; false sets
        /// only the gains to 0 dB. Each band is sent, then the chart is recalculated once.
        /// </summary>
        public void Reset(bool resetEQValues)
        {
            if (_presetDefinition == PresetDefinition.Undefined)
            {
                return;
            }

            for (int pair = 0; pair < GetPairCount(); pair++)
            {
                for (int band = 0; band < _eqCount; band++)
                {
                    DataSingleEQ data = GetData(pair, band);
                    data.fGain = 0;
                    if (resetEQValues)
                    {
                        data.iFrequence = GetDefaultFC(band, _channelSelection, _fcOffset);
                        data.dQ = DataSingleEQ.GetDefaultQ();
                    }
                    GetSingleEQ(pair, band).SetData(data);
                    UpdateQLabel(pair, band);

                    if (DataExchanger.IsInitialized())
                    {
                        DataExchanger.SendEQ(_presetDefinition, (int)_channelSelection, pair, band);
                    }
                }
            }
            Program._charCalculator.RefreshAllFilters();
        }

        #endregion

        #region Private Implementation

        private int GetPairCount()
        {
            return _isPair ? 2 : 1;
        }

        private DataSingleEQ GetData(int pair, int band)
        {
            return GetData(_presetDefinition, pair, band);
        }

        private DataSingleEQ GetData(PresetDefinition preset, int pair, int band)
        {
            return Program._dataSettingsOverview[(int)preset].EQs.ChannelPairSelection[(int)_channelSelection].PairChannels[pair].EQList[band];
        }

        private SingleEQ GetSingleEQ(int pair, int band)
        {
            return pair == 0 ? _eqList.Left[band] : _eqList.Right[band];
        }

        /// <summary>
        /// Fresh preset data has no frequency; its bands get the default frequencies in all four
        /// presets.
        /// </summary>
        private void SetDefaultFrequencies()
        {
            for (PresetDefinition preset = PresetDefinition.Preset1; preset <= PresetDefinition.Preset4; preset++)
            {
                for (int pair = 0; pair < GetPairCount(); pair++)
                {
                    for (int band = 0; band < _eqCount; band++)
                    {
                        DataSingleEQ data = GetData(preset, pair, band);
                        if (data.iFrequence == 0)
                        {
                            data.iFrequence = GetDefaultFC(band, _channelSelection, _fcOffset);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One column per band: left gain, its Q, (step control for both), the band button, (right
        /// Q and right gain).
        /// </summary>
        private void CreateChildControls()
        {
            this.SuspendLayout();
            Font smallFont = new Font(this.Font.FontFamily, 6.75f);
            int bottom = 0;

            for (int i = 0; i < _eqCount; i++)
            {
                int left = _margin + i * _columnWidth;
                int top = 0;

                SingleEQ eqLeft = new SingleEQ((uint)i, HandleMove2NextControlEvent, HandleMove2NextAreaEvent,
                    ControlPosition.LeftGain, DataHasChanged);
                eqLeft.Location = new Point(left, top);
                this.Controls.Add(eqLeft);
                _eqList.Left[i] = eqLeft;
                top += eqLeft.Height + 2;

                _eqList.QLabelL[i] = CreateQLabel(left, top, smallFont);
                top += _eqList.QLabelL[i].Height + 2;

                if (_isPair)
                {
                    int band = i;
                    ControlAll middle = new ControlAll((uint)i);
                    middle.BorderStyle = BorderStyle.FixedSingle;
                    middle.Location = new Point(left - 1, top);
                    middle.SetControlPosition(ControlPosition.GainControlAll);
                    middle.SetDirectionDelegate(HandleMove2NextAreaEvent);
                    middle.SetNextAreaDelegate(HandleMove2NextAreaEvent);
                    middle.RegisterChangeValue(delegate (ValueSet vSet) { ChangeValue4Both(band, vSet); });
                    this.Controls.Add(middle);
                    _eqList.Middle[i] = middle;
                    top += middle.Height + 4;
                }

                CustomIndexedButton button = new CustomIndexedButton(i, OpenExtendedDialog);
                button.Font = smallFont;
                button.Text = (i + 1).ToString();
                button.Size = new Size(30, 22);
                button.Location = new Point(left - 3, top);
                button.TabStop = false;
                this.Controls.Add(button);
                _eqList.Buttons[i] = button;
                top += button.Height + 4;

                if (_isPair)
                {
                    _eqList.QLabelR[i] = CreateQLabel(left, top, smallFont);
                    top += _eqList.QLabelR[i].Height + 2;

                    SingleEQ eqRight = new SingleEQ((uint)i, HandleMove2NextControlEvent, HandleMove2NextAreaEvent,
                        ControlPosition.RightGain, DataHasChanged);
                    eqRight.Location = new Point(left, top);
                    this.Controls.Add(eqRight);
                    _eqList.Right[i] = eqRight;
                    top += eqRight.Height;
                }
                bottom = top;
            }

            this.Size = new Size(2 * _margin + _eqCount * _columnWidth, bottom + 4);
            this.ResumeLayout(false);
        }

        private Label CreateQLabel(int left, int top, Font font)
        {
            Label lbl = new Label();
            lbl.AutoSize = false;
            lbl.Font = font;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            lbl.Size = new Size(_columnWidth, 14);
            lbl.Location = new Point(left - (_columnWidth - 24) / 2, top);
            this.Controls.Add(lbl);
            return lbl;
        }

        private void UpdateQLabel(int pair, int band)
        {
            Label lbl = pair == 0 ? _eqList.QLabelL[band] : _eqList.QLabelR[band];
            lbl.Text = string.Format("Q{0:0.0}", GetData(pair, band).dQ);
        }

        /// <summary>
        /// Sends one band when connected and lets the chart recalculate it.
        /// </summary>
        private void SendAndRefresh(int pair, int band)
        {
            if (DataExchanger.IsInitialized())
            {
                DataExchanger.SendEQ(_presetDefinition, (int)_channelSelection, pair, band);
            }
            Program._charCalculator.RefreshSingleFilter(
                FilterHelper.GetComponentNumber4EQ((int)_channelSelection, pair, band), FILTERTYPE.EQ);
        }

        /// <summary>
        /// A gain control reports a change: its values go into the preset and out.
        /// </summary>
        private void DataHasChanged(ControlPosition pos, int index)
        {
            if (_presetDefinition == PresetDefinition.Undefined)
            {
                return;
            }

            int pair = pos == ControlPosition.RightGain ? 1 : 0;
            DataSingleEQ data = GetData(pair, index);
            GetSingleEQ(pair, index).GetData(ref data);
            SendAndRefresh(pair, index);
        }

        /// <summary>
        /// frmEQExtended reports gain, frequency and Q of one band; the enabled state stays.
        /// </summary>
        private void DataChangedByExtention(ControlPosition pos, int index, DataSingleEQ newData)
        {
            int pair = pos == ControlPosition.RightGain ? 1 : 0;
            DataSingleEQ data = GetData(pair, index);
            data.fGain = newData.fGain;
            data.iFrequence = newData.iFrequence;
            data.dQ = newData.dQ;

            GetSingleEQ(pair, index).SetData(data);
            UpdateQLabel(pair, index);
            SendAndRefresh(pair, index);
        }

        private void ChangeValue4Both(int band, ValueSet vSet)
        {
            _eqList.Left[band].ChangeValue(vSet);
            _eqList.Right[band].ChangeValue(vSet);
        }

        /// <summary>
        /// Opens the band dialog modally; its changes arrive through DataChangedByExtention.
        /// </summary>
        private void OpenExtendedDialog(int index)
        {
            if (_presetDefinition == PresetDefinition.Undefined)
            {
                return;
            }

            using (frmEQExtended dlg = new frmEQExtended(!_isPair))
            {
                dlg.SetIndexAndChSelection(index, _channelSelection);
                dlg.SetOffset(_fcOffset);
                dlg.SetInitialData(GetData(0, index), _isPair ? GetData(1, index) : null);
                dlg.SetDataChangedDelegate(new OnEQChangedByExtention(DataChangedByExtention));
                dlg.LocalizeControls();

                _modalDialog = dlg;
                _modalDialogShown = true;
                try
                {
                    dlg.ShowDialog(this);
                }
                finally
                {
                    _modalDialogShown = false;
                    _modalDialog = null;
                }
            }
        }

        /// <summary>
        /// Arrow keys on a gain control: Forward/Back go to the next/previous band of the same
        /// channel. At the first or last band the focus leaves this control through the move
        /// delegate, or wraps around without one.
        /// </summary>
        private void HandleMove2NextControlEvent(Direction dir, uint currentIndex, ControlPosition currentPosition)
        {
            int index = (int)currentIndex;
            int pair = currentPosition == ControlPosition.RightGain ? 1 : 0;

            switch (dir)
            {
                case Direction.Forward:
                    if (index + 1 < _eqCount)
                    {
                        GetSingleEQ(pair, index + 1).Activate();
                    }
                    else
                    {
                        LeaveAtEdge(Direction.Forward, pair);
                    }
                    break;
                case Direction.Back:
                    if (index > 0)
                    {
                        GetSingleEQ(pair, index - 1).Activate();
                    }
                    else
                    {
                        LeaveAtEdge(Direction.Back, pair);
                    }
                    break;
            }
        }

        /// <summary>
        /// Tab order through a band column: left gain, step control, right gain, then the next
        /// band. The step control reports Down (to the right gain) and Back (to the left gain).
        /// </summary>
        private void HandleMove2NextAreaEvent(Direction dir, uint currentIndex, ControlPosition currentPosition)
        {
            int index = (int)currentIndex;

            switch (currentPosition)
            {
                case ControlPosition.LeftGain:
                    if (dir == Direction.Forward)
                    {
                        if (_isPair)
                        {
                            _eqList.Middle[index].Activate();
                        }
                        else if (index + 1 < _eqCount)
                        {
                            _eqList.Left[index + 1].Activate();
                        }
                        else
                        {
                            LeaveAtEdge(Direction.Forward, 0);
                        }
                    }
                    else if (dir == Direction.Back)
                    {
                        if (index == 0)
                        {
                            LeaveAtEdge(Direction.Back, GetPairCount() - 1);
                        }
                        else
                        {
                            GetSingleEQ(GetPairCount() - 1, index - 1).Activate();
                        }
                    }
                    break;

                case ControlPosition.GainControlAll:
                    if (dir == Direction.Down)
                    {
                        _eqList.Right[index].Activate();
                    }
                    else if (dir == Direction.Back)
                    {
                        _eqList.Left[index].Activate();
                    }
                    break;

                case ControlPosition.RightGain:
                    if (dir == Direction.Forward)
                    {
                        if (index + 1 < _eqCount)
                        {
                            _eqList.Left[index + 1].Activate();
                        }
                        else
                        {
                            LeaveAtEdge(Direction.Forward, 0);
                        }
                    }
                    else if (dir == Direction.Back)
                    {
                        _eqList.Middle[index].Activate();
                    }
                    break;
            }
        }

        /// <summary>
        /// Hands the focus to the neighbouring EQ control, or wraps to the other end of the given
        /// channel when there is no move delegate.
        /// </summary>
        private void LeaveAtEdge(Direction dir, int pair)
        {
            if (_moveInEQ != null)
            {
                _moveInEQ(dir, _ownIndex);
            }
            else
            {
                GetSingleEQ(pair, dir == Direction.Forward ? 0 : _eqCount - 1).Activate();
            }
        }

        #endregion
    }
}
