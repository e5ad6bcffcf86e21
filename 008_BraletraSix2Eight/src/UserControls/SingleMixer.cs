/*
 * Edits one entry of the shared mixer data,
 * Program._dataSettingsOverview[preset].mixer.MixerMatrix[_index], through a 9 × 12 table. Column
 * 0 and rows 0–1 hold labels, and the remaining 8 × 10 cells hold number boxes kept in
 * _mixerEditFields. DePopulateData copies the stored matrix, threshold, enable flag, preset
 * choices and routing into the controls. PopulateData copies them back, or writes defaults when
 * the preset is undefined. Single edits go straight into the shared data through the
 * DataHasChanged callbacks, which then notify the parent with this control's index. The
 * _initializing flag is raised during construction and during DePopulateData, so events fired by
 * changes made in code do not write back or notify.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Six2Eight.Helper;
using System.Drawing;
using randz.CustomControls;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight.UserControls
{
    /// <summary>
    /// Single input settings.
    /// </summary>
    public partial class SingleMixer : UserControl
    {
        /// <summary>
        /// Trigger to inform parent control about data changed
        /// </summary>
        public delegate void MixerDataChanged(int index);

        internal delegate void MixerSignalDataChanged();

        /// <summary>
        /// Parameterless notification type shared by the threshold, volume and trigger-channel
        /// callbacks passed to the constructor.
        /// </summary>
        public delegate void MixerThresholdDataChanged();

        /// <summary>
        /// Parent callback used by the Previous and Next buttons through ChangeTab; when it is null
        /// the buttons do nothing.
        /// </summary>
        private ChangeTab _changeTab;
        private int _index;
        /// <summary>
        /// Chooses which entry of Program._dataSettingsOverview is read and written; while it is
        /// Undefined, PopulateData writes defaults and the checkbox handler stores nothing.
        /// </summary>
        private PresetDefinition _currentPreset = PresetDefinition.Undefined;
        private MixerDataChanged _dataChangedHandler;
        private MixerThresholdDataChanged _dataThresholdHandler;
        private MixerThresholdDataChanged _dataVolumeAdaptionHandler;
        private MixerThresholdDataChanged _triggerChannelChanged;
        /// <summary>
        /// Indexed [matrix column, matrix row], which is [table column − 1, table row − 2], so
        /// field [x, y] corresponds to DataMatrix[y].Data[x].
        /// </summary>
        NumBoxWithLabel[,] _mixerEditFields;
        /// <summary>
        /// Header labels of table columns 5 and 6, keyed by column number, whose text
        /// HandleChannelMembershipChangedEvent rewrites.
        /// </summary>
        Dictionary<int, VerticalLabel> _TextControls;
        /// <summary>
        /// True while controls are being set from code; the callbacks that check it neither store
        /// values nor notify the parent.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// Create an instance of UserControl SingleMixer.
        /// </summary>
        /// <param name="changeTab">Trigger.</param>
        /// <param name="dataChanged">Trigger</param>
        /// <param name="tabIndex">Index of selfie.</param>
        /// <param name="preset">Preset settings.</param>
        public SingleMixer(ChangeTab changeTab, MixerDataChanged dataChanged, MixerThresholdDataChanged thresholdData, MixerThresholdDataChanged volumeData, MixerThresholdDataChanged triggerChannelChanged, int tabIndex, PresetDefinition preset)
        {
            // Raised before InitializeComponent, so events fired while the designer controls and
            // child controls are set up are ignored by the guarded handlers.
            _initializing = true;
            InitializeComponent();
            _changeTab = changeTab;
            _index = tabIndex;
            _currentPreset = preset;
            _dataChangedHandler = dataChanged;
            _dataThresholdHandler = thresholdData;
            _dataVolumeAdaptionHandler = volumeData;
            _triggerChannelChanged = triggerChannelChanged;
            // Sized from the designer table, so InitializeComponent must run first: 9 columns and
            // 12 rows give an 8 × 10 grid once the label column and the two header rows are left
            // out.
            _mixerEditFields = new NumBoxWithLabel[tablePanel1.ColumnCount - 1, tablePanel1.RowCount - 2];
            _TextControls = new Dictionary<int, VerticalLabel>();

            // Both steps read _index or _mixerEditFields, so they must come after the field
            // assignments above.
            AdaptAndRegisterComponents();
            CreateChildObjects();
            mixerSignalTriggerSettings.SetDataChangedHandler(DataHasChangedOnTriggerSettings);
            _initializing = false;
            // Static event subscription; on each channel membership change the handler retitles
            // header columns 5 and 6.
            Program.ChannelMemberShipChanged += HandleChannelMembershipChangedEvent;
        }

        /// <summary>
        /// Moves values from the controls into the shared data for the current preset; with an
        /// undefined preset it instead seeds defaults into presets 0–3.
        /// </summary>
        public void PopulateData()
        {
            if (_currentPreset == PresetDefinition.Undefined)
            {
                if (_index == 0)
                {
                    // Main mixer default for presets 0–3: threshold 6, input row 0 sent at 100 to
                    // even output columns (0, 2, 4, 6) and input row 1 to odd ones (1, 3, 5, 7);
                    // both rows are fully overwritten and the other rows are left as they are.
                    for (int i = 0; i < 4; i++)
                    {
                        Program._dataSettingsOverview[i].mixer.MixerMatrix[_index].Threshold = 6;

                        for (int x = 0; x < tablePanel1.ColumnCount - 1; x++)
                        {

                            Program._dataSettingsOverview[i].mixer.MixerMatrix[_index].DataMatrix[0].Data[x] = (x % 2 == 0 ? 100 : 0);
                            Program._dataSettingsOverview[i].mixer.MixerMatrix[_index].DataMatrix[1].Data[x] = (x % 2 == 1 ? 100 : 0);
                        }
                    }
                }
                else
                {
                    // Every other mixer only gets threshold 255 in presets 0–3; its matrix is left
                    // untouched.
                    for (int i = 0; i < 4; i++)
                    {
                        Program._dataSettingsOverview[i].mixer.MixerMatrix[_index].Threshold = 255;
                    }
                }
            }
            else
            {
                mixerSignalTriggerSettings.GetData();

                for (int x = 0; x < tablePanel1.ColumnCount - 1; x++)
                {
                    for (int y = 0; y < tablePanel1.RowCount - 2; y++)
                    {
                        Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].DataMatrix[y].Data[x] = _mixerEditFields[x, y].GetValue();
                    }
                }
                // The scroll bar holds the threshold minus 45, so scroll value 30 is stored as 75;
                // DePopulateData subtracts the same 45.
                Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].Threshold = 45 + scrollThreshold.Value;


                // Copies each preset choice, from EQ up to Delay.
                for (var i = PresetEnum.EQ; i <= PresetEnum.Delay; i = i + 1)
                {
                    Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].PresetSettings.SetData(i, mixerPresetSettingsxtox.GetData(i));
                }
                Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].RoutingInformation = mixerRoutingSettings.GetData();
            }
        }

        /// <summary>
        /// Loads the current preset's values into the controls; _initializing keeps the handlers
        /// these assignments fire from storing or notifying.
        /// </summary>
        public void DePopulateData()
        {

            _initializing = true;
            if (_index == 0)
            {
                // The main mixer has no threshold or trigger option, so its grid is always shown
                // as active.
                chkActivateTrigger.Checked = true;
            }
            else
            {
                // Undoes the +45 offset used when storing; for example, a stored 90 shows as 45,
                // and anything below 45 is clamped to 0.
                int threshold = Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].Threshold - 45;
                chkActivateTrigger.Checked = Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].Enabled;
                // Trigger settings become accessible only when this mixer is enabled and the
                // firmware allows it.
                ShowSignalTriggerSettings(Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].Enabled);
                if (threshold < 0)
                {
                    scrollThreshold.Value = 0;
                }
                else if (threshold > 149)
                {
                    scrollThreshold.Value = 145;
                }
                else
                {
                    scrollThreshold.Value = threshold;
                }
            }
            for (int x = 0; x < tablePanel1.ColumnCount - 1; x++)
            {
                for (int y = 0; y < tablePanel1.RowCount - 2; y++)
                {
                    _mixerEditFields[x, y].SetValue(Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].DataMatrix[y].Data[x]);
                }
            }
            mixerPresetSettingsxtox.SetData(Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].PresetSettings, _currentPreset);
            mixerRoutingSettings.SetData(Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].RoutingInformation);
            mixerSignalTriggerSettings.SetData();
            _initializing = false;
        }

        /// <summary>
        /// Reapplies resource texts; input row labels are found by their "x_y" names, so
        /// CreateChildObjects must have created them first.
        /// </summary>
        public void LocalizeControls()
        {
            string template = "xx";

            // Only x == 0 does any work: table rows 2–9 are numbered 1–8, and rows 10 and 11
            // become Digital L and Digital R.
            for (int x = 0; x < tablePanel1.ColumnCount; x++)
            {
                for (int y = 2; y < tablePanel1.RowCount; y++)
                {
                    if (x == 0)
                    {
                        if (y < tablePanel1.RowCount - 2)
                        {
                            HandleLabelToTable(template, y - 1, x, y, false);
                        }
                        else
                        {
                            string placeholder = String.Empty;
                            if (y == tablePanel1.RowCount - 2)
                            {
                                placeholder = template.Replace("xx", "Digital L");
                            }
                            else
                            {
                                placeholder = template.Replace("xx", "Digital R");
                            }
                            HandleLabelToTable(placeholder, y - 1, x, y, false);
                        }
                    }
                }
            }

            this.btnPrev.Text = Resources.ButtonPrevious;
            this.btnNext.Text = Resources.ButtonNext;
            this.lblThreshold.Text = Resources.lblThreshold;
            this.lblIn.Text = Resources.lblIn;
            this.lblOut.Text = Resources.lblOut;
            this.mixerSignalTriggerSettings.LocalizeControls();
            this.mixerPresetSettingsxtox.LocalizeControls();
            if (this.mixerRoutingSettings != null)
                this.mixerRoutingSettings.LocalizeControls();
        }

        /// <summary>
        /// Delegates to MixerTriggerHelper, passing this control's preset and mixer index.
        /// </summary>
        public int GetSignalTriggerIndex(int dspValue)
        {
            return MixerTriggerHelper.GetSignalTriggerIndex(_currentPreset, _index, dspValue);
        }

        /// <summary>
        /// Mixer index 0 is the main channel: it hides the threshold, checkbox and signal-trigger
        /// controls and shows routing, while every other index hides routing.
        /// </summary>
        private void AdaptAndRegisterComponents()
        {
            if (_index == 0) // main channel settings.
            {
                scrollThreshold.Visible = false;
                lblThreshold.Visible = false;
                lblMax.Visible = false;
                lblMin.Visible = false;
                chkActivateTrigger.Visible = false;
                mixerSignalTriggerSettings.Visible = false;
                mixerRoutingSettings.Visible = true;
            }
            else
            {
                mixerRoutingSettings.Visible = false;
            }

            this.btnPrev.Text = Resources.ButtonPrevious;
            this.btnNext.Text = Resources.ButtonNext;
            this.lblThreshold.Text = Resources.lblThreshold;

            // Sends preset and routing edits to the DataHasChanged callbacks below, which store
            // them into the shared data.
            mixerPresetSettingsxtox.SetDataChangedHandler(DataHasChanged);
            mixerRoutingSettings.SetDataChangedHandler(DataHasChanged);
        }

        private void ChangeTab(Direction dir)
        {
            if (_changeTab != null)
            {
                _changeTab(dir);
            }
        }

        /// <summary>
        /// Fills the 9 × 12 table: columns 1–8 get bold vertical header labels spanning rows 0–1,
        /// column 0 of rows 2–11 gets input labels, and every other cell gets a number box.
        /// </summary>
        private void CreateChildObjects()
        {
            string template = "xx";

            for (int x = 0; x < tablePanel1.ColumnCount; x++)
            {
                for (int y = 0; y < tablePanel1.RowCount; y++)
                {
                    if (y < 2)
                    {
                        if(x > 0 && y == 0)
                        {
                            // create and set the labels
                            VerticalLabel label = new VerticalLabel();
                            label.Font = new Font(label.Font,FontStyle.Bold);
                            label.Name = "1_0";
                            // In Mode6to8AS, columns 5 and 6 use resource keys with a _6to8AS
                            // suffix, for example Mixer_Out_5_6to8AS.
                            if( (x == 5 || x == 6) && Program.GetRunningMode() == RunningMode.Mode6to8AS)
                                label.Text = Resources.ResourceManager.GetString(string.Format("Mixer_Out_{0}_6to8AS",x));
                           else
                                label.Text = Resources.ResourceManager.GetString(string.Format("Mixer_Out_{0}",x));

                    
                            // stay still the same drawmode as the content
                            label.TextDrawMode = randz.CustomControls.DrawMode.System;
                            label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                            // span the lables over two rows.
                            tablePanel1.SetRowSpan(label, 2);

                            tablePanel1.Controls.Add(label, x, 0);

                            // Kept so HandleChannelMembershipChangedEvent can rewrite these two
                            // headers; keys 5 and 6 always exist once this loop has run.
                            if(x == 5 || x == 6)
                                _TextControls.Add(x,label);
                        }
                    }
                    else
                    {
                        if (x == 0)
                        {
                            if (y < tablePanel1.RowCount - 2)
                            {
                                // Input row labels are numbered 1, 2, 3, … for table rows 2, 3, 4,
                                // …, as LocalizeControls numbers them.
                                HandleLabelToTable(template, y - 1, x, y, true);
                            }
                            else
                            {
                                // Rows 10 and 11 are the last two; their text has no xx left, so
                                // the number passed to HandleLabelToTable does not appear.
                                string placeholder = String.Empty;
                                if (y == tablePanel1.RowCount - 2)
                                {
                                    placeholder = template.Replace("xx", "Digital L");
                                }
                                else
                                {
                                    placeholder = template.Replace("xx", "Digital R");
                                }
                                HandleLabelToTable(placeholder, y - 1, x, y, true);
                            }
                        }
                        else
                        {
                            // Matrix coordinates are table coordinates minus the label column and
                            // the header rows, so table cell (3, 4) is matrix (2, 2); these are
                            // the indices DataHasChanged(x, y, newValue) writes.
                            NumBoxWithLabel ctrl = new NumBoxWithLabel(x - 1, y - 2, DataHasChanged,-200,200);
                            if(Program.GetRunningMode() == RunningMode.Mode4to6 || Program.GetRunningMode() == RunningMode.ModeD24 || Program.GetRunningMode() == RunningMode.ModeD21304)
                            {
                                // In these modes matrix row 2 and matrix column 3 are locked; for
                                // example, table cell (4, 5) is matrix (3, 3) and is disabled.
                                if(y - 2 == 2 || x - 1 == 3)
                                {
                                    ctrl.Enabled = false;
                                }
                            }

                            if(Program.GetRunningMode() == RunningMode.Mode6to8AS)
                            {
                                // A y − 1 of 7 or 8 means table rows 8 and 9, which are matrix
                                // rows 6 and 7, the inputs labelled 7 and 8.
                                if (y - 1 == 7 || y - 1 == 8)
                                    ctrl.Enabled = false;
                            }


                            // Every cell starts at 0 until DePopulateData loads the stored values.
                            ctrl.SetValue(0);
                            tablePanel1.Controls.Add(ctrl, x, y);
                            ctrl.Anchor = AnchorStyles.None;
                            _mixerEditFields[x - 1, y - 2] = ctrl;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the main mixer's routing word (MixerMatrix[0]) to choose header texts for columns
        /// 5 and 6; with an undefined preset it uses input mode 0 and output mode 1.
        /// </summary>
        private void HandleChannelMembershipChangedEvent()
        {
            int inputMode = 0;
            int outputMode = 1;

            if (_currentPreset != PresetDefinition.Undefined)
            {
                var routeData = Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[0].RoutingInformation;

                // Bits 1–2 give the input mode and bits 3–4 the output mode, each from 0 to 3; for
                // example, routeData 13 (binary 01101) gives input 2 and output 1.
                inputMode = (routeData & 6) >> 1;
                outputMode = (routeData & 24) >> 3;

            }
            
            // Each mode picks an entry from a semicolon-separated resource list, so each list
            // needs an entry at every mode index in use.
            var inValue = Resources.cmbOutput_11_values.Split(';')[inputMode];
            var outValue = Resources.cmbOutput_12_values.Split(';')[outputMode];

            // The leading newline moves the mode text onto a second line of the header label.
            _TextControls[5].Text = string.Format("\n{0}",inValue);
            _TextControls[6].Text = string.Format("\n{0}",outValue);
        }

        /// <summary>
        /// Either creates a bold, right-aligned label named "x_y" and places it in the table, or,
        /// when addControl is false, finds the existing label by that name so it can be retitled.
        /// </summary>
        private void HandleLabelToTable(string template, int indexNumber4TextReplacement, int coord_x, int coord_y, Boolean addControl)
        {
            Label lbl = null;
            if (addControl)
            {
                lbl = new Label();
                lbl.Name = coord_x.ToString() + "_" + coord_y.ToString();
                lbl.TextAlign = ContentAlignment.MiddleRight;
                lbl.AutoSize = false;

                lbl.Font = new Font(lbl.Font, FontStyle.Bold);

            }
            else
            {
                lbl = (Label)(tablePanel1.Controls[(coord_x.ToString() + "_" + coord_y.ToString())]);
            }
            // Every xx in the template is replaced by the number; for example, "xx" with 3 gives
            // "3".
            lbl.Text = template.Replace("xx", indexNumber4TextReplacement.ToString());
            lbl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            if (addControl)
            {
                tablePanel1.Controls.Add(lbl, coord_x, coord_y);
            }

        }

        public void SetCheckBoxText(string text)
        {
            chkActivateTrigger.Text = text;
        }

        /// <summary>
        /// Access is granted only when requested and the firmware version is at least 1.6; with
        /// older firmware the trigger settings are always locked.
        /// </summary>
        public void ShowSignalTriggerSettings(bool enable)
        {
            if (DataExchanger.GetFirmwareVersion() >= 1.6F)
            {
                mixerSignalTriggerSettings.SetAccess(enable);
            }
            else
            {
                mixerSignalTriggerSettings.SetAccess(false);
            }
        }

        public void EnableCheckBox(bool enable)
        {
            chkActivateTrigger.Enabled = enable;
        }

        public void CheckBoxChecked(bool checkedFlag)
        {
            chkActivateTrigger.Checked = checkedFlag;
        }

        public void SetDescriptionText(string text)
        {
            lblDescription.Text = text;
        }

        /// <summary>
        /// Runs the checkbox handler directly, so the grid and trigger access match the current
        /// check state, then focuses the first cell.
        /// </summary>
        public void Activate()
        {
            chkActivateTrigger_CheckedChanged(null,null);
            _mixerEditFields[0, 0].Focus();
        }

        #region Callbacks

        /// <summary>
        /// Called by the number boxes with matrix coordinates; unlike the other overloads it does
        /// not check _initializing.
        /// </summary>
        public void DataHasChanged(int x, int y, int newValue)
        {
            Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].DataMatrix[y].Data[x] = newValue;
            if (_dataChangedHandler != null)
            {
                _dataChangedHandler(_index);
            }
        }

        /// <summary>
        /// Ignored during initialization; otherwise collects the trigger settings, stores routing
        /// and refreshes filters through DataHasChanged(), then fires the trigger-channel callback.
        /// </summary>
        public void DataHasChangedOnTriggerSettings()
        {
            if (!_initializing)
            {
                mixerSignalTriggerSettings.GetData();
                DataHasChanged();
                _triggerChannelChanged?.Invoke();
            }
        }

        /// <summary>
        /// Stores one preset choice of the given type for this mixer, then notifies the parent.
        /// </summary>
        public void DataHasChanged(PresetEnum type, PresetDefinition preset)
        {
            if (!_initializing)
            {
                Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].PresetSettings.SetData(type, preset);
                if (_dataChangedHandler != null)
                {
                    _dataChangedHandler(_index);
                }
            }
        }
        /// <summary>
        /// Saves the routing value from the routing control, refreshes all filters in the shared
        /// calculator, then notifies the parent with this mixer's index.
        /// </summary>
        public void DataHasChanged()
        {
            if (!_initializing)
            {
                Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].RoutingInformation = mixerRoutingSettings.GetData();

                Program._charCalculator.RefreshAllFilters();

                if (_dataChangedHandler != null)
                {
                    _dataChangedHandler(_index);
                }
            }
        }
        /// <summary>
        /// Every read and write of _dataSettingsOverview here uses _currentPreset, so this sets
        /// which preset later calls affect; the preset and index are also passed to the signal
        /// trigger settings.
        /// </summary>
        public void SetPreset(PresetDefinition preset)
        {
            _currentPreset = preset;

            mixerSignalTriggerSettings.SetPresetAndIndex(preset,_index);
        }

        #endregion Callbacks

        #region UI event handling

        private void SingleMixer_Load(object sender, EventArgs e)
        {

        }


        private void btnPrev_Click(object sender, EventArgs e)
        {
            ChangeTab(Direction.Back);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            ChangeTab(Direction.Forward);
        }


        /// <summary>
        /// The enable flag and scroll bar are updated only for a defined preset outside
        /// initialization, but the grid and trigger access follow the check state in every case,
        /// including calls from DePopulateData and Activate.
        /// </summary>
        private void chkActivateTrigger_CheckedChanged(object sender, EventArgs e)
        {
            if (_currentPreset != PresetDefinition.Undefined)
            {
                if (!_initializing)
                {
                    Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].Enabled = chkActivateTrigger.Checked;
                    scrollThreshold.Enabled = chkActivateTrigger.Checked;
                }
            }

            if (!chkActivateTrigger.Checked)
            {

                // Unchecked: every number box is disabled and the trigger settings are locked.
                for (int x = 0; x < tablePanel1.ColumnCount - 1; x++)
                {
                    for (int y = 0; y < tablePanel1.RowCount - 2; y++)
                    {                       
                        _mixerEditFields[x, y].EnableNumBox(false);
                    }
                }
                ShowSignalTriggerSettings(false);

            }
            else
            {
                for (int x = 0; x < tablePanel1.ColumnCount - 1; x++)
                {
                    for (int y = 0; y < tablePanel1.RowCount - 2; y++)
                    {                        
                        _mixerEditFields[x, y].EnableNumBox(true);
                    }
                }
                ShowSignalTriggerSettings(true);
            }
            // The parent hears of the change only for a defined preset and outside initialization.
            if (_dataThresholdHandler != null)
            {
                if (_currentPreset != PresetDefinition.Undefined)
                {
                    if (!_initializing)
                        _dataThresholdHandler();
                }
            }
        }

        private void scrollThreshold_ValueChanged(object sender, EventArgs e)
        {
            if (!_initializing)
            {
                // Stores the offset threshold, so scroll value 0 becomes 45, then notifies the
                // threshold callback.
                Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_index].Threshold = 45 + scrollThreshold.Value;
                if(_dataThresholdHandler != null)
                {
                    _dataThresholdHandler();
                }
            }
        }
        #endregion UI event handling
    }
}
