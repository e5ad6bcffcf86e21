/*
 * Shows twelve per-channel SingleTimeDelay editors and a CombineChannelDuo for one display mode
 * (Level, Phase, Delay or InDelay), and links them to the preset's settings in
 * Program._dataSettingsOverview. The constructor first builds the designer layout. It then adds
 * three panels to tPanel and two 3-by-2 tables holding _delays[0..5] and _delays[6..11], then
 * localizes captions and sets the tab order, each step reading what an earlier one created.
 * Children report edits through OnDataHasChanged, which writes the value into the mode's data set
 * and sends it through DataExchanger, and they request focus moves through OnMove2NextArea.
 * DePopulateData loads stored values into the children while _inititializing is set, so any
 * OnDataHasChanged call during that load returns early; PopulateData hands the data set to each
 * child's GetData.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Braletra.Six2Eight.DataStructs;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Six2Eight.Helper;

namespace Braletra.Six2Eight.UserControls

{
    /// <summary>
    /// In Mode6to8AS outside InDelay, slot numbers and channel selections differ for slots 4 to 7;
    /// CreateChildControls and ChangeMuteState must keep the same mapping.
    /// </summary>
    public class TimeDelay : CustomUserControl
    {
        /// <summary>
        /// Only Ch1 to Ch3 are used, as offsets 0 to 2 inside a group of three slots in
        /// LocalizeControls.
        /// </summary>
        private enum Delay
        {
            Ch1,
            Ch2,
            Ch3,
            Ch4,
            Ch5,
            Ch6,
            Ch7,
            Ch8
        };

        private enum CombinedDelay
        {
            Ch12,
            Ch34,
            Ch56,
            Ch78
        }

        /// <summary>
        /// Fixed in the constructor; it selects which data set (timeDelay, gainLevel or phaseShift)
        /// is read and written, and it changes captions and which slots are enabled.
        /// </summary>
        private SingleTimeDelay.DisplayMode _DisplayMode;
        private Panel _panel1;
        private Panel _panel2;
        private Panel _panel3;

        private TableLayoutPanel _tableLayoutPanel1;
        private TableLayoutPanel _tableLayoutPanel2;
        private CombineChannelDuo _chDuo;

        /// <summary>
        /// Slots 0 to 5 sit in _tableLayoutPanel1 and slots 6 to 11 in _tableLayoutPanel2;
        /// CreateChildControls fills the array, so nothing may index it before that call.
        /// </summary>
        private SingleTimeDelay[] _delays = new SingleTimeDelay[12];

        /// <summary>
        /// True until the constructor finishes and again during DePopulateData; while it is set,
        /// OnDataHasChanged ignores every notification.
        /// </summary>
        private bool _inititializing = true;
        /// <summary>
        /// Constructor of the timedelay control.
        /// </summary>
        /// <param name="callerDialog">The control type that this timedelay is displayed.</param>
        /// <param name="ourMode">Time / Level / Phase</param>
        public TimeDelay(CustomUserControls callerDialog, SingleTimeDelay.DisplayMode ourMode)
        {
            _callerDialog = callerDialog;
            _DisplayMode = ourMode;

            // Order matters: InitializeComponent creates tPanel and lblPresent,
            // CreateChildControls needs tPanel and fills _delays, and LocalizeControls and
            // DefineTabStopOrder index into _delays.
            InitializeComponent();
            CreateChildControls();
            LocalizeControls();
            DefineTabStopOrder();

            _helpVideoIndex = HelpIndex.TimeDelay;

            // Cleared only at the end, so any OnDataHasChanged call made while children were built
            // and localized is ignored.
            _inititializing = false;
        }

        public override void Activate()

        {
            // Focus always starts at slot 0.
            _delays[0].Activate();
        }

        public override void SetPreset(PresetDefinition preset)
        {
            base.SetPreset(preset);
            // The caption is rebuilt after base.SetPreset so it shows the preset then held in
            // _presetDefinition.
            SetCaptionText();
        }

        public override void LocalizeControls()
        {
            SetCaptionText();
            // InDelay shows no title at all.
            switch (_DisplayMode)
            {
                case SingleTimeDelay.DisplayMode.Level:
                    lblTimeDelay.Text = Six2Eight.Localization.Resources.ResourceManager.GetString("GainLevelCaption");
                    break;
                case SingleTimeDelay.DisplayMode.Phase:
                    lblTimeDelay.Text = Six2Eight.Localization.Resources.ResourceManager.GetString("PhaseShiftCaption");
                    break;
                case SingleTimeDelay.DisplayMode.Delay:
                    lblTimeDelay.Text = Six2Eight.Localization.Resources.ResourceManager.GetString("TimeDelayCaption");
                    break;
                case SingleTimeDelay.DisplayMode.InDelay:
                    lblTimeDelay.Text = String.Empty;
                    break;
            }
            string channelButtonLabel = Six2Eight.Localization.Resources.ResourceManager.GetString("ChannelGroupDescription");
            string delayValueLabel = Six2Eight.Localization.Resources.ResourceManager.GetString("ChannelTabDescription");

            // Walks the twelve slots in four groups of three and numbers them from 1. For example,
            // group 2 gives slots 6, 7 and 8 the numbers 7, 8 and 9 in the ChannelGroupDescription
            // format.
            for (int index = 0; index < 4; index++)
            {
                _delays[(index * 3) + ((int)Delay.Ch1)].SetButtonText(String.Format(channelButtonLabel,((3*index) + 1).ToString()));
                _delays[(index * 3) + ((int)Delay.Ch1)].LocalizeControls();
                _delays[(index * 3) + ((int)Delay.Ch2)].SetButtonText(String.Format(channelButtonLabel, ((3 * index) + 2).ToString()));
                _delays[(index * 3) + ((int)Delay.Ch2)].LocalizeControls();
                _delays[(index * 3) + ((int)Delay.Ch3)].SetButtonText(String.Format(channelButtonLabel, ((3 * index) + 3).ToString()));
                _delays[(index * 3) + ((int)Delay.Ch3)].LocalizeControls();
            }

            // Passes localization on to the combined-channel control when it exists.
            if (_chDuo != null)
            {
                _chDuo.LocalizeControls();
            }

        }

        public Size GetPanel3ClientSize()
        {
            // Returns an empty Size (0 by 0) until CreatePanels has created the third panel.
            if (_panel3 != null)
                return _panel3.ClientRectangle.Size;
            return new Size();
        }

        public void OnMove2NextArea(Direction dir, uint currentIndex, ControlPosition currentPosition)
        {
            // Slot 0 moves only forward, and a backward request there does nothing. Slot 11 always
            // moves back to slot 10 whatever the direction. Every other slot steps one slot in the
            // given direction. currentPosition is not used.
            switch (currentIndex)
            {
                case 0:
                    if (dir == Direction.Forward)
                    {
                        _delays[currentIndex + 1].Activate();
                    }
                    break;
                    
                case 11:
                    _delays[currentIndex - 1].Activate();
                    break;
                default:
                    if (dir == Direction.Forward)
                    {
                        _delays[currentIndex + 1].Activate();
                    }
                    else
                    {
                        _delays[currentIndex - 1].Activate();
                    }
                    break;
            }
        }

        public void OnDataHasChanged(int newValue, int index)
        {
            // Returning here keeps values loaded during construction or DePopulateData from being
            // written back or sent.
            if (_inititializing)
            {
                return;
            }

            Program.Log.InfoFormat("Value of {0} has changed on control {1}. new value is {2}",
                (_DisplayMode == SingleTimeDelay.DisplayMode.Delay) ? "time delay" : "gain level", index.ToString(), newValue.ToString());
            DataChannelBase newData = new DataChannelBase();

            // Picks the preset's data set for the mode. Delay and InDelay share timeDelay, but
            // InDelay writes 12 positions further on (see SetValueBasedOnControlPosition).
            switch (_DisplayMode)
            {
                case SingleTimeDelay.DisplayMode.Delay:
                case SingleTimeDelay.DisplayMode.InDelay:
                    newData = Program._dataSettingsOverview[(int)_presetDefinition].timeDelay;
                    SetValueBasedOnControlPosition(ref newData, index, newValue);
                    break;
                case SingleTimeDelay.DisplayMode.Level:
                    newData = Program._dataSettingsOverview[(int)_presetDefinition].gainLevel;
                    SetValueBasedOnControlPosition(ref newData, index, newValue);
                    break;
                case SingleTimeDelay.DisplayMode.Phase:
                    newData = Program._dataSettingsOverview[(int)_presetDefinition].phaseShift;
                    SetValueBasedOnControlPosition(ref newData, index, newValue);
                    break;
                default:
                    break;
            }
            // Delay, InDelay and Level go through the shared delay/gain sender with the preset and
            // mode; Phase uses its own sender below.
            if (_DisplayMode == SingleTimeDelay.DisplayMode.Delay || 
                _DisplayMode == SingleTimeDelay.DisplayMode.InDelay ||
                _DisplayMode == SingleTimeDelay.DisplayMode.Level)
            {
                DataExchanger.SendChanges4DelayOrGain(_presetDefinition, _DisplayMode); 
                if (_DisplayMode == SingleTimeDelay.DisplayMode.Level)
                {
                    // A gain edit also makes the character calculator refresh the edited index.
                    Program._charCalculator.RefreshChannel4GainChange(index);
                }
            }
            if (_DisplayMode == SingleTimeDelay.DisplayMode.Phase)
            {
                DataExchanger.SendPhaseShift(_presetDefinition);
            }
        }
    
        public void CloseThisControl()
        {
            // Hands this control and the dialog that opened it to the registered delegate, if one
            // is set.
            if (_childWndDelegate != null)
                _childWndDelegate(this, _callerDialog);
        }

        public ChangeValue GetChangeValueDelegate(int channelNumber)
        {
            // Wraps the child's ChangeValue method in a ChangeValue delegate; an index of 12 or
            // more is logged and raised as InvalidOperationException.
            if (channelNumber < _delays.Length)
            {
                return new ChangeValue(_delays[channelNumber].ChangeValue);
            }

            string message = String.Format("Invalid channelNumber {0} requested!", channelNumber.ToString());
            Program.Log.ErrorFormat(message);
            throw new InvalidOperationException(message);
        }

        public ChangeValue GetChangeBigValueDelegate(int channelNumber)
        {
            // Same lookup and error handling as GetChangeValueDelegate, but bound to
            // ChangeBigValue.
            if (channelNumber < _delays.Length)
            {
                return new ChangeValue(_delays[channelNumber].ChangeBigValue);
            }

            string message = String.Format("Invalid channelNumber {0} requested!", channelNumber.ToString());
            Program.Log.ErrorFormat(message);
            throw new InvalidOperationException(message);
        }

        public SingleTimeDelay.DisplayMode GetDisplayMode()
        {
            return _DisplayMode;
        }

        public void RegisterMuteDelegate(ButtonClicked btnClicked)
        {
            // The same handler is registered on all twelve slots.
            for (int index = 0; index < _delays.Length; index++)
            {
                _delays[index].RegisterMuteDelegate(btnClicked);
            }
        }

        /// <summary>
        /// Change the mute state of a single channel delay
        /// </summary>
        /// <param name="channel">To-be-changed channel (0..11)</param>
        /// <param name="muted">new state mute / unmute</param>
        public void ChangeMuteState(int channel, bool muted)
        {
            // Maps a channel to its slot. In Mode6to8AS outside InDelay, channels 6 and 7 live in
            // slots 4 and 5, and channels 10 and 11 in slots 6 and 7, mirroring the selections
            // made in CreateChildControls. Example: channel 10 minus 4 gives _delays[6]. In every
            // other case a channel uses its own number as slot.
            int subtrahend = 0;
            if (Program.GetRunningMode() == RunningMode.Mode6to8AS &&
                _DisplayMode != SingleTimeDelay.DisplayMode.InDelay)
            {
                switch(channel)
                {
                    case 6:
                    case 7:
                        subtrahend += 2;
                        break;
                    case 10:
                    case 11:
                        subtrahend += 4;
                        break;
                }
            }
            _delays[channel - subtrahend].SetMute(muted);
        }

        /// <summary>
        /// Defines the tab order of the 4 stlittable channelgroups. The singe channels within one group
        /// are traversed by using the arrow keys.
        /// </summary>
        private void DefineTabStopOrder()
        {
            // Gives slots 0 to 7, in pairs, tab indexes 0, 1, 3, 4, 6, 7, 9 and 10; for example,
            // index 3 gives slots 6 and 7 the values 9 and 10. Slots 8 to 11 keep the TabIndex
            // they already had.
            for (int index=0; index < 4; index++)
            {
                _delays[index * 2].TabIndex = 0 + index * 3;
                _delays[index * 2 + 1].TabIndex = 1 + index * 3;
            }
        }

        private void SetValueBasedOnControlPosition(ref DataChannelBase data, int index, int newValue)
        {
            int shift = 0;
            // InDelay values are stored 12 positions after the slot index, so slot 3 writes
            // position 15.
            if (_DisplayMode == SingleTimeDelay.DisplayMode.InDelay)
                shift = 12;
            data.SetValue(newValue, index + shift);
        }

        /// <summary>
        /// Creates the controls that are dynamically needed for this UserControl. Existing UserControls will
        /// be generated twelve times, built in a grid and then added to the panel container.
        /// </summary>
        private void CreateChildControls()
        {
            int shift = 0;
            CreatePanels();
            CreateTableLayouts();
            // In Mode6to8AS outside InDelay, some channel selections are moved. Shift 2 sends top
            // row 2 (slots 4, 5) to channels 6 and 7, and shift*2 = 4 sends bottom row 0 (slots 6,
            // 7) to channels 10 and 11. In every other case a slot's channel selection equals its
            // index.
            if (Program.GetRunningMode() == RunningMode.Mode6to8AS &&
                _DisplayMode != SingleTimeDelay.DisplayMode.InDelay)
            {
                shift = 2;
            }
            for (int index = 0; index < 3; index++)
            {
                // ControlPosition advances by enum arithmetic, 2 per row, so row 1 gets TopLeft +
                // 2 and row 2 gets TopLeft + 4.
                _delays[index*2] = new SingleTimeDelay(OnMove2NextArea, ControlPosition.TopLeft + 2 * index,
                    OnDataHasChanged, CloseThisControl, _DisplayMode, (DataBase.ChannelSelection)( index*2 + 
                    (index == 2? shift:0)));
                // Top slots go into _tableLayoutPanel1 at column 0 or 1 and row index; anchoring
                // on all four sides lets them stretch with their cell.
                _tableLayoutPanel1.Controls.Add(_delays[index * 2], 0, index);
                _delays[index*2].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                _delays[index * 2 + 1] = new SingleTimeDelay(OnMove2NextArea, ControlPosition.TopRight + 2 * index,
                    OnDataHasChanged, CloseThisControl, _DisplayMode, (DataBase.ChannelSelection)(index*2 + 1 + 
                    (index == 2?shift:0)));
                _tableLayoutPanel1.Controls.Add(_delays[index*2 + 1], 1, index);
                _delays[index * 2 + 1].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                // Bottom slots are index*2 + 6 and index*2 + 7, placed the same way in
                // _tableLayoutPanel2.
                _delays[index * 2 + 6] = new SingleTimeDelay(OnMove2NextArea, ControlPosition.BottomLeft + 2 * index,
                    OnDataHasChanged, CloseThisControl, _DisplayMode, (DataBase.ChannelSelection)(index*2 + 6 + 
                    (index == 0? shift*2:0)));
                _tableLayoutPanel2.Controls.Add(_delays[index * 2 + 6], 0, index);
                _delays[index * 2 + 6].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                _delays[index * 2 + 7] = new SingleTimeDelay(OnMove2NextArea, ControlPosition.BottomRight + 2 * index,
                    OnDataHasChanged, CloseThisControl, _DisplayMode, (DataBase.ChannelSelection)(index*2 + 7 + 
                    (index == 0?shift*2:0)));
                _tableLayoutPanel2.Controls.Add(_delays[index * 2 + 7], 1, index);
                _delays[index * 2 + 7].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                // InDelay disables all six bottom slots; PopulateData and DePopulateData also
                // visit only slots 0 to 5 in that mode.
                if (_DisplayMode == SingleTimeDelay.DisplayMode.InDelay)
                {
                    _delays[index * 2 + 6].Enabled = false;
                    _delays[index * 2 + 7].Enabled = false;
                }
                // Mode6to8AS disables bottom rows 1 and 2, which are slots 8 to 11, leaving slots
                // 0 to 7 usable.
                if (Program.GetRunningMode() == RunningMode.Mode6to8AS && index > 0)
                {
                    _delays[index * 2 + 6].Enabled = false;
                    _delays[index * 2 + 7].Enabled = false;
                }

            }
            // The combined-channel control gets this instance and the same display mode, and goes
            // into the third panel.
            _chDuo = new CombineChannelDuo(this, _DisplayMode);
            _panel3.Controls.Add(_chDuo);
        }

        /// <summary>
        /// Creates the two dynamic TableLayoutPanels with 3 rows and 2 columns each.
        /// They are put into its container panel and anchored to fill up the space.
        /// </summary>
        private void CreateTableLayouts()
        {
            // Must run after CreatePanels, because these tables are sized from and added to the
            // panels it creates.
            _tableLayoutPanel1 = new TableLayoutPanel();
            _tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                AnchorStyles.Left | AnchorStyles.Right;
            _tableLayoutPanel1.Size = _panel1.ClientSize;
            _tableLayoutPanel1.RowCount = 3;
            _tableLayoutPanel1.ColumnCount = 2;
            _tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            _tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.333333F));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.333333F));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.333333F));
            _panel1.Controls.Add(_tableLayoutPanel1);

            _tableLayoutPanel2 = new TableLayoutPanel();
            _tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                AnchorStyles.Left | AnchorStyles.Right;
            _tableLayoutPanel2.Size = _panel1.ClientSize;
            _tableLayoutPanel2.RowCount = 3;
            _tableLayoutPanel2.ColumnCount = 2;
            _tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            _tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            _tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 33.333333F));
            _tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 33.333333F));
            _tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 33.333333F));
            _panel2.Controls.Add(_tableLayoutPanel2);
        }

        private void CreatePanels()
        {
            // Needs tPanel from InitializeComponent; the three panels fill columns 0, 1 and 2, and
            // each spans all three rows.
            _panel1 = new Panel();
            this.tPanel.SetRowSpan(_panel1, 3);
            this.tPanel.Controls.Add(_panel1, 0, 0);
            _panel1.BorderStyle = BorderStyle.FixedSingle;
            _panel1.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            _panel1.Width = _panel1.Width - 20;

            _panel2 = new Panel();
            this.tPanel.SetRowSpan(_panel2, 3);
            this.tPanel.Controls.Add(_panel2, 1, 0);
            _panel2.BorderStyle = BorderStyle.FixedSingle;
            _panel2.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            _panel2.Width = _panel2.Width - 20;
            _panel3 = new Panel();
            this.tPanel.SetRowSpan(_panel3, 3);
            this.tPanel.Controls.Add(_panel3, 2, 0);
            _panel3.BorderStyle = BorderStyle.FixedSingle;
            _panel3.Width = _panel3.Width - 20;
            _panel3.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
        }

        /// <summary>
        /// The label is getting a new caption based on the preset definition.
        /// </summary>
        private void SetCaptionText()
        {
            // Looks the label up by its Name. Controls returns null for an unknown key, so if
            // lblPresent were renamed, the Text assignments below would throw.
            Control presetLabel = this.Controls["lblPresent"];
            if (_DisplayMode == SingleTimeDelay.DisplayMode.InDelay)
            {
                presetLabel.Text = String.Empty;
            }
            else
            {
                presetLabel.Text = HeaderLoader.GetPresentText(_presetDefinition);
            }
        }
 
        #region overrides

        public override void PopulateData()
        {
            // Nothing is read while no preset is chosen.
            if (_presetDefinition == PresetDefinition.Undefined)
                return;

            DataChannelBase newData = new DataChannelBase();
            switch (_DisplayMode)
            {
                case SingleTimeDelay.DisplayMode.Delay:
                case SingleTimeDelay.DisplayMode.InDelay:
                    newData = Program._dataSettingsOverview[(int)_presetDefinition].timeDelay;
                    break;
                case SingleTimeDelay.DisplayMode.Level:
                    newData = Program._dataSettingsOverview[(int)_presetDefinition].gainLevel;
                    break;
                case SingleTimeDelay.DisplayMode.Phase:
                    newData = Program._dataSettingsOverview[(int)_presetDefinition].phaseShift;
                    break;
                default:
                    break;
            }

            // In InDelay only the six top slots are enabled, so only slots 0 to 5 are visited.
            int delayListSize = _delays.Length;
            if (_DisplayMode == SingleTimeDelay.DisplayMode.InDelay)
            {
                delayListSize = 6;
            }

            for (int index = 0; index < delayListSize; index++)
            {
                // Each child receives the selected data set by reference through GetData.
                _delays[index].GetData(ref newData);
            }
        }

        public override void DePopulateData()
        {
            // Suppresses OnDataHasChanged while SetData pushes the stored values into the
            // children.
            _inititializing = true;

            int delayListSize = _delays.Length;
            if (_DisplayMode == SingleTimeDelay.DisplayMode.InDelay)
            {
                delayListSize = 6;
            }

            for (int index = 0; index < delayListSize; index++)
            {
                // Each slot gets the whole data set of the current preset for the mode; continue
                // moves on to the next slot.
                switch (_DisplayMode)
                {
                    case SingleTimeDelay.DisplayMode.Phase:
                        _delays[index].SetData(Program._dataSettingsOverview[(int)_presetDefinition].phaseShift);
                        continue;
                    case SingleTimeDelay.DisplayMode.Delay:
                    case SingleTimeDelay.DisplayMode.InDelay:
                        _delays[index].SetData(Program._dataSettingsOverview[(int)_presetDefinition].timeDelay);
                        continue;
                    case SingleTimeDelay.DisplayMode.Level:
                        _delays[index].SetData(Program._dataSettingsOverview[(int)_presetDefinition].gainLevel);
                        continue;
                    default:
                        break;
                }
            }
            _inititializing = false;
        }
        #endregion

        #region Event Handlers

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Runs PopulateData before closing, so the children's values reach the data set before
            // the owner takes over.
            PopulateData();
            CloseThisControl();
        }

        #endregion

        #region Designer Part
        /// <summary>
        /// Designer component container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblTimeDelay;
        private Label lblPresent;
        /// <summary>
        /// tPanel is a 3-by-3 grid with columns at 35, 35 and 30 percent; CreatePanels puts one
        /// panel in each column.
        /// </summary>
        private TableLayoutPanel tPanel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose call, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            this.tPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblPresent = new System.Windows.Forms.Label();
            this.lblTimeDelay = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tPanel
            // 
            this.tPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tPanel.ColumnCount = 3;
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tPanel.Location = new System.Drawing.Point(6, 51);
            this.tPanel.Name = "tPanel";
            this.tPanel.RowCount = 3;
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tPanel.Size = new System.Drawing.Size(1081, 505);
            this.tPanel.TabIndex = 15;
            // 
            // lblPresent
            // 
            this.lblPresent.Location = new System.Drawing.Point(0, 36);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.Size = new System.Drawing.Size(1087, 13);
            this.lblPresent.TabIndex = 13;
            this.lblPresent.Text = "(Present 1)";
            this.lblPresent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPresent.Visible = false;
            // 
            // lblTimeDelay
            // 
            this.lblTimeDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeDelay.Location = new System.Drawing.Point(1, 10);
            this.lblTimeDelay.Name = "lblTimeDelay";
            this.lblTimeDelay.Size = new System.Drawing.Size(1086, 27);
            this.lblTimeDelay.TabIndex = 0;
            this.lblTimeDelay.Text = "Time Delay";
            this.lblTimeDelay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TimeDelay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tPanel);
            this.Controls.Add(this.lblPresent);
            this.Controls.Add(this.lblTimeDelay);
            this.Name = "TimeDelay";
            this.Size = new System.Drawing.Size(1090, 559);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
