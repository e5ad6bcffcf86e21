/*
 * Edits two settings of one mixer matrix entry, the back-fade delay and the input signal trigger,
 * through two combo boxes. SetPresetAndIndex chooses which entry of Program._dataSettingsOverview
 * the control works on, so it must be called before SetData loads that entry into the boxes or
 * GetData writes the boxes back into it. Every selection change in either box is passed on to the
 * handler given through SetDataChangedHandler, and this includes changes made by SetData itself. A
 * help button opens a WPF picture window owned by this control.
 */
using System;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;
using Braletra.Core.CustomControls;
using Braletra.Six2Eight.WPFDialogs;
using System.Windows.Interop;
using static Braletra.Six2Eight.Helper.MixerTriggerHelper;
using static Braletra.Six2Eight.UserControls.SingleMixer;
using Braletra.Six2Eight.Helper;

namespace Braletra.Six2Eight.UserControls
{
    public partial class MixerSignalTriggerSettings : UserControl
    {
        /// <summary>
        /// Together with _currentMixerIndex, this selects the entry in
        /// Program._dataSettingsOverview that GetData and SetData read and write.
        /// </summary>
        private PresetDefinition _currentPreset = PresetDefinition.Undefined;
        private int _currentMixerIndex = 0;
        /// <summary>
        /// Called on each selection change of either combo box. It may stay null, and then changes
        /// are not reported.
        /// </summary>
        private MixerSignalDataChanged _dataChangedHandler;

        public MixerSignalTriggerSettings()
        {
            InitializeComponent();
            InitializeLocalComponents();
        }

        private void InitializeLocalComponents()
        {
            // The trigger list has 14 entries. Position 0 and positions 9 to 13 are localized
            // texts, while positions 1 to 8 show their own number. GetData relies on this order.
            cmbTiggerChannel.Items.Add(Resources.SignalTrigger0);

            for (int i = 1; i <= 8; i++) cmbTiggerChannel.Items.Add(i.ToString());

            cmbTiggerChannel.Items.Add(Resources.SignalTrigger9);
            cmbTiggerChannel.Items.Add(Resources.SignalTrigger10);
            cmbTiggerChannel.Items.Add(Resources.SignalTrigger11);
            cmbTiggerChannel.Items.Add(Resources.SignalTrigger12);
            cmbTiggerChannel.Items.Add(Resources.SignalTrigger13);

            // There are six entries, 0 to 5, so the selected position is the same number as the
            // back-fade value that GetData writes.
            for (int i = 0; i <= 5; i++) cmbBackFade.Items.Add(i.ToString());


            btnHelp.Image = Resources.help;
            btnHelp.BackColor = System.Drawing.Color.Transparent;
            btnHelp.FlatStyle = FlatStyle.Flat;
            btnHelp.FlatAppearance.BorderSize = 0;
            btnHelp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        }

        public void LocalizeControls()
        {
            LocalizationHelper.LocalizeControls(this);
        }

        public void SetPresetAndIndex(PresetDefinition preset, int index)
        {
            _currentPreset = preset;
            _currentMixerIndex = index;
        }

        internal void SetDataChangedHandler(MixerSignalDataChanged handler)
        {
            _dataChangedHandler = handler;
        }

        public void GetData()
        {
            // SelectedIndex is -1 when nothing is selected.
            var localBackFade = cmbBackFade.SelectedIndex;
            var localTriggerChannel = cmbTiggerChannel.SelectedIndex;

            Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].BackfadeDelay = localBackFade;

            // Positions 0 to 8 are stored as they are. Positions 9 to 13 are stored as fixed
            // codes, for example position 10 is stored as 52. A position of -1 falls to default
            // and leaves the stored trigger unchanged.
            switch (localTriggerChannel)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].InputSignalTrigger
                        = localTriggerChannel;
                    break;
                case 9:
                    Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].InputSignalTrigger = 18;
                    break;
                case 10:
                    Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].InputSignalTrigger = 52;
                    break;
                case 11:
                    Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].InputSignalTrigger = 86;
                    break;
                case 12:
                    Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].InputSignalTrigger = 120;
                    break;
                case 13:
                    Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].InputSignalTrigger = 154;
                    break;
                default:
                    break;
            }
        }

        public void SetData()
        {
            // Assigning SelectedIndex below raises SelectedIndexChanged whenever the position
            // changes, so loading data can itself call the data-changed handler.
            if (DataExchanger.GetFirmwareVersion() >= 1.6f)
            {
                int backFade = Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].BackfadeDelay;
                // A stored delay of 6 or more is shown as the last entry, 5.
                if (backFade >= cmbBackFade.Items.Count) cmbBackFade.SelectedIndex = 5;
                else cmbBackFade.SelectedIndex = Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].BackfadeDelay;

                var trigger = Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[_currentMixerIndex].InputSignalTrigger;
                // The stored trigger holds one of the codes written by GetData, so
                // GetSignalTriggerIndex is relied on to turn it back into a list position, which
                // then becomes the selection.
                cmbTiggerChannel.SelectedIndex = GetSignalTriggerIndex(_currentPreset, _currentMixerIndex, trigger);
            }
            else
            {
                // Below firmware 1.6 the stored values are not read at all: the delay box shows 5
                // and the trigger lookup is given -1.
                cmbBackFade.SelectedIndex = 5;
                cmbTiggerChannel.SelectedIndex = GetSignalTriggerIndex(_currentPreset, _currentMixerIndex, -1);
            }
        }

        public void SetAccess(bool enable)
        {
            Program.Log.InfoFormat("Setting access mode to {0} of mixer", enable.ToString());
            cmbTiggerChannel.Enabled = enable;
            cmbBackFade.Enabled = enable;
        }

        private void HandleDataChange()
        {
            _dataChangedHandler?.Invoke();
        }

        private void cmbTiggerChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleDataChange();
        }

        private void cmbBackFade_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleDataChange();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpPictureWindow helpWindow = new HelpPictureWindow();

            WindowInteropHelper helper = new WindowInteropHelper(helpWindow);
            // Setting Owner to this control's WinForms handle ties the WPF window to it, while
            // ShowDialog blocks until the window closes.
            helper.Owner = Handle;

            helpWindow.SetImage("/Rensazo;component/Resources/new_features_mixer.png");
            helpWindow.ShowDialog();
        }
    }

}
