/*
 * Builds the main settings page as three tabs, each holding one EQ2Channel plus three buttons: EQ
 * on/off, reset, and level reset. The tab captions are derived from the current preset's mixer
 * routing and the running mode. The constructors call InitializeComponent, then
 * CreateChildControls, then AdaptControlText; that order matters because the latter two read
 * tabControl1 and the child arrays. Populate, depopulate, preset and localization calls are passed
 * on to every EQ2Channel, and the button handlers act on the channel of the currently selected
 * tab.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;
using Braletra.Core.Helper;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Six2Eight.Interfaces;

namespace Braletra.Six2Eight.UserControls
{
    public partial class MainControl : CustomUserControl, ITabPreSelection
    {
        /// <summary>
        /// Parallel per-tab arrays sized by tabControl1.TabCount, so index i in each of them
        /// belongs to tab page i and to channel selection i.
        /// </summary>
        private EQ2Channel[] _eqChannels;
        private Button[] _onOffButtons;
        private Button[] _resetButtons;
        private Button[] _resetLevelButtons;

        #region Constructor

        public MainControl()
            : base()
        {
            InitializeComponent();
            CreateChildControls();
            AdaptControlText();

            // Channel membership changes re-run AdaptControlText so the tab captions follow the
            // new routing.
            Program.ChannelMemberShipChanged +=
                new ChannelMemberShipChanged(AdaptControlText);
        }

        /// <summary>
        /// Same build sequence as the parameterless constructor, but it first stores the
        /// child-window delegate and the caller dialog.
        /// </summary>
        public MainControl( CallChildWindowDelegate myChildWndDelegate,
                            CustomUserControls callerDialog)
        {
            _childWndDelegate = myChildWndDelegate;
            _callerDialog = callerDialog;
            InitializeComponent();
            CreateChildControls();
            AdaptControlText();
            Program.ChannelMemberShipChanged +=
                new ChannelMemberShipChanged(AdaptControlText);

        }
        #endregion
        #region Properties & Methods

        /// <summary>
        /// Uses a non-short-circuit OR, so every channel is asked even after one reports an open
        /// dialog.
        /// </summary>
        public override bool HasControlModalDialogsOpen()
        {
            bool result = false;
            foreach (var eqChannel in _eqChannels)
                result |= eqChannel.HasControlModalDialogsOpen();
            return result;
        }

        /// <summary>
        /// Closes the dialog of the first channel that has one open and returns that channel's
        /// result; it returns false when no channel has an open dialog.
        /// </summary>
        public override bool CloseModalDialog()
        {
            foreach (var eqChannel in _eqChannels)
                if (eqChannel.HasControlModalDialogsOpen())
                    return eqChannel.CloseModalDialog();
            return false;
        }

        public override void LocalizeControls()
        {
            this.AdaptControlText();
            foreach (var ctrl in _eqChannels)
                ctrl.LocalizeControls();
            // The loop bound is TabCount, which matches the button array lengths because
            // CreateChildControls sized them from the same count.
            for (int i = 0; i < this.tabControl1.TabCount; i++)
            {
                _onOffButtons[i].Text = Braletra.Six2Eight.Localization.Resources.btnEQonoff;
                _resetButtons[i].Text = Braletra.Six2Eight.Localization.Resources.btnReset;
                _resetLevelButtons[i].Text = Braletra.Six2Eight.Localization.Resources.btnLevelReset;
            }
        }
        /// <summary>
        /// Sets the heading and preset labels and builds all three tab captions, so it must run
        /// again whenever the preset, routing or language changes.
        /// </summary>
        private void AdaptControlText()
        {
            Label lblMain = (Label)Controls["lblMaincontrol"];
            Label lblPres = (Label)Controls["lblPresent"];
            lblMain.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("lblMaincontrol");
            // The preset enum's name is used as the resource key for the preset label text.
            string presname = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString(_presetDefinition.ToString());
            lblPres.Text = presname;
            // Centring uses the control's current width, so the labels are re-centred on every
            // call.
            lblMain.Left = (this.Width - lblMain.Width) / 2;
            lblPres.Left = (this.Width - lblPres.Width) / 2;
    
            // get routing from corresponding data
            int output11Index = 0;
            int output12Index = 1;
            bool stereo = true;

            // The default indices 0 and 1 and stereo mode are kept when no preset is defined,
            // because the routing lookup needs a valid preset index.
            if (_presetDefinition != PresetDefinition.Undefined)
            {
                int lRouting = Program._dataSettingsOverview[(int)_presetDefinition].mixer.MixerMatrix[0].RoutingInformation;
                if ((lRouting & 0x01) == 0x01)
                {     // OUT1 bit 1 is left/right selector. 0 means separate, 1 means stereo => if bit0 ==1 mono...
                    stereo = false;
                }
                // Worked example: for lRouting 0x0B, bit 0 is set so stereo becomes false, (0x0B &
                // 0x06) >> 1 = 1 and (0x0B & 0x18) >> 3 = 1; each index can range from 0 to 3.
                output11Index = (lRouting & 0x06)>>1; // extract routing to channel group 1 and 2
                output12Index = (lRouting & 0x018)>>3; // extract routing to channel group 1 and 2

            }
            // In Mode6to8AS mode the upper channel numbers in the captions are lowered by this
            // offset.
            int adapt = 0;
            if (Program.GetRunningMode() == RunningMode.Mode6to8AS)
            {
                adapt = 2;
            }
            else
            {
                adapt = 0;
            }

            // In stereo mode outside Mode6to8AS, tab 0 ends at 8 and tab 1 covers group 9 to 10;
            // in Mode6to8AS, tab 0 ends at 6 and tab 1 shows only a dash.
            if (stereo)
            {
                tabControl1.TabPages[0].Text = string.Format("{0}\n{1}-{2}",
                Braletra.Six2Eight.Localization.Resources.ChannelTab1,
                 string.Format(Braletra.Six2Eight.Localization.Resources.ChannelGroupDescription, 1),
                 (8 - adapt));
                if (Program.GetRunningMode() == RunningMode.Mode6to8AS)
                {
                    tabControl1.TabPages[1].Text = string.Format("{0}\n-", Braletra.Six2Eight.Localization.Resources.ChannelTab2);

                }
                else
                {
                    tabControl1.TabPages[1].Text = string.Format("{0}\n{1}-10",
                    Braletra.Six2Eight.Localization.Resources.ChannelTab2,
                     string.Format(Braletra.Six2Eight.Localization.Resources.ChannelGroupDescription, 9 - adapt));

                }
            }
            else // with outputs configured as channel 1/2 3/4 ... mapping changes!
            {
                // In the other mode the ranges become 1–6 and 7–10, or with adapt 2 they become
                // 1–4 and 5–6, since 7 - 2 = 5 and 10 - 4 = 6.
                tabControl1.TabPages[0].Text = string.Format("{0}\n{1}-{2}",
                   Braletra.Six2Eight.Localization.Resources.ChannelTab1,
                    string.Format(Braletra.Six2Eight.Localization.Resources.ChannelGroupDescription, 1),
                    6 - adapt);
                tabControl1.TabPages[1].Text = string.Format("{0}\n{1}-{2}",
                   Braletra.Six2Eight.Localization.Resources.ChannelTab2,
                    string.Format(Braletra.Six2Eight.Localization.Resources.ChannelGroupDescription, 7 - adapt),
                   10 - adapt * 2);
            }


            // The routing indices pick entries from the semicolon-separated resource lists, and
            // the third tab's caption joins the two picked entries as "first/second".
            string strChannelto8 = Braletra.Six2Eight.Localization.Resources.cmbOutput_11_values.Split(';')[output11Index];
            string strChannel12 =  Braletra.Six2Eight.Localization.Resources.cmbOutput_12_values.Split(';')[output12Index];

            string strRoutePinToXDesc = string.Format("{0}/{1}", strChannelto8, strChannel12);

            tabControl1.TabPages[2].Text = strRoutePinToXDesc;

        }

        /// <summary>
        /// The arrays are kept if they already exist, but every call still creates new channels and
        /// buttons for each tab and adds them to the pages.
        /// </summary>
        private void CreateChildControls()
        {
            // These controls actually only need to be created once
            if (_eqChannels == null)
                _eqChannels = new EQ2Channel[tabControl1.TabCount];
            if (_onOffButtons == null)
                _onOffButtons = new Button[tabControl1.TabCount];
            if (_resetButtons == null)
                _resetButtons = new Button[tabControl1.TabCount];
            if (_resetLevelButtons == null)
                _resetLevelButtons = new Button[tabControl1.TabCount];
            // For better readability
            int tabWidth = tabControl1.ClientRectangle.Width;
            int tabHeigth = tabControl1.ClientRectangle.Height;
            for (int i = 0; i < tabControl1.TabCount; i++)
            {
                // The tab index is cast directly to the channel selection, so the tab order fixes
                // which channel pair each page edits.
                _eqChannels[i] = new EQ2Channel((DataBase.ChannelSelection) i, null);
                this.tabControl1.TabPages[i].Controls.Add(_eqChannels[i]);
                _eqChannels[i].Left = (tabWidth - _eqChannels[i].Width) / 2;
                _onOffButtons[i] = new Button();
                _onOffButtons[i].Click += new EventHandler(btnEQonoff_Click);
                _onOffButtons[i].Width = 112;
                _onOffButtons[i].Height = 40;
                this.tabControl1.TabPages[i].Controls.Add(_onOffButtons[i]);
                // The buttons sit 15 pixels below the EQ control and are 112 pixels wide with
                // 20-pixel gaps. With a client width of 1094, for example, the on/off button is at
                // (1094 - 224 - 20) / 3 = 283, the reset button at 415 and the level-reset button
                // at 547.
                _onOffButtons[i].Top = _eqChannels[i].Height + 15;
                _onOffButtons[i].Left = (tabWidth - 2 * _onOffButtons[i].Width - 20) / 3;
                _onOffButtons[i].Text = Braletra.Six2Eight.Localization.Resources.btnEQonoff;
                // Add Reset Button
                _resetButtons[i] = new Button();
                _resetButtons[i].Click += new EventHandler(btnReset_Click);
                _resetButtons[i].Width = _onOffButtons[i].Width;
                _resetButtons[i].Height = _onOffButtons[i].Height;
                _resetButtons[i].Text = Braletra.Six2Eight.Localization.Resources.btnReset;
                // Add Level Reset Button
                _resetLevelButtons[i] = new Button();
                _resetLevelButtons[i].Click += new EventHandler(btnLevelReset_Click);
                _resetLevelButtons[i].Width = _onOffButtons[i].Width;
                _resetLevelButtons[i].Height = _onOffButtons[i].Height;
                _resetLevelButtons[i].Text = Braletra.Six2Eight.Localization.Resources.btnLevelReset;
                this.tabControl1.TabPages[i].Controls.Add(_resetButtons[i]);
                this.tabControl1.TabPages[i].Controls.Add(_resetLevelButtons[i]);
                _resetLevelButtons[i].Top = _resetButtons[i].Top = _onOffButtons[i].Top;
                _resetButtons[i].Left = _onOffButtons[i].Left + _onOffButtons[i].Width + 20;
                _resetLevelButtons[i].Left = _resetButtons[i].Left + _resetButtons[i].Width + 20;
            }
        }
        #endregion

        #region ITabPreSelection Members

        /// <summary>
        /// Indices at or beyond the tab count are ignored, so the current selection stays as it is.
        /// </summary>
        public void PreSelectTab(int index)
        {
            if (index < tabControl1.TabCount)
                tabControl1.SelectedIndex = index;
        }

        #endregion

        #region Implement Base Class Abstracts

        /// <summary>
        /// The null check covers calls that arrive before CreateChildControls has built the
        /// channels.
        /// </summary>
        public override void DePopulateData()
        {
            base.DePopulateData();
            if (_eqChannels != null)
            {
                foreach (EQ2Channel ctrl in _eqChannels)
                    ctrl.DePopulateData();
            }
        }
        public override void PopulateData()
        {
            base.PopulateData();
            if (_eqChannels != null)
            {
                foreach (EQ2Channel ctrl in _eqChannels)
                    ctrl.PopulateData();
            }
        }

        /// <summary>
        /// The base call runs before AdaptControlText, which reads _presetDefinition for the preset
        /// label and the routing lookup, and before the preset is passed on to every channel.
        /// </summary>
        public override void SetPreset(PresetDefinition preset)
        {
            base.SetPreset(preset);
            AdaptControlText();
            if (_eqChannels != null)
            {
                foreach (EQ2Channel ctrl in _eqChannels)
                    ctrl.SetPreset(preset);
            }
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// The sender is ignored. Each on/off button sits on its own tab page, so the selected tab
        /// index identifies the channel that is toggled.
        /// </summary>
        private void btnEQonoff_Click(object sender, EventArgs e)
        {
            // just toggle the enabled state of the selected channel
            bool enabled =
                _eqChannels[tabControl1.SelectedIndex].Enabled;
            _eqChannels[tabControl1.SelectedIndex].Enabled = !enabled;
            // ... then populate the data tree
            for (int j = 0;
                j < EQ2Channel.GetEQCount((DataBase.ChannelSelection)tabControl1.SelectedIndex);
                j++)
            {
                // Both channels of the selected pair are written in the preset's data tree, so the
                // stored EQ state matches the control's new Enabled value.
                Program._dataSettingsOverview[(int)_presetDefinition].EQs.ChannelPairSelection[tabControl1.SelectedIndex].PairChannels[0].EQList[j]
                    .enabled = !enabled;
                Program._dataSettingsOverview[(int)_presetDefinition].EQs.ChannelPairSelection[tabControl1.SelectedIndex].PairChannels[1].EQList[j]
                    .enabled = !enabled;
            }

            // The filters are recalculated after the data tree changes, so they reflect the new
            // on/off state.
            Program._charCalculator.RefreshAllFilters();

            // Data is sent to the device only when the data exchanger is initialized; otherwise
            // the change stays local.
            if (DataExchanger.IsInitialized())
            {
                // The send runs asynchronously and reports its message, progress, maximum and end
                // signal to the status form. ShowIt returning No is treated as a failed transfer
                // and shows an error box.
                var stuffer =
                    new DataExchange4EQonAndoff(_presetDefinition, (DataBase.ChannelSelection)tabControl1.SelectedIndex);
                var frm = new frmStatus(Program._mainForm, Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("Done"));
                stuffer.SendDataAsynchron(new Core.Helper.Delegates.SendStatusMessage(frm.SetMessageText),
                                        new Core.Helper.Delegates.SendProgress(frm.SetProgress),
                                        new Core.Helper.Delegates.SendMaxProgressValue(frm.SetMaxProgressLevel),
                                        new Core.Helper.Delegates.SignalEnd(frm.HandleEndSignal),
                                        false);
                if (frm.ShowIt() == DialogResult.No)
                {
                    string msg = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("FailedSendingEQData");

                    string caption =
                        Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("Error");
                    MessageBox.Show(msg, caption, MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
            }
        }
        /// <summary>
        /// After a Yes confirmation, the selected tab's channel is reset with true, while the
        /// level-reset handler below passes false.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            string msg = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("ResetValues");
            string caption =
                Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("Question");
            DialogResult reply = MessageBox.Show(this, msg, caption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (reply == DialogResult.Yes)
            {
                _eqChannels[tabControl1.SelectedIndex].Reset(true);
            }
        }
        /// <summary>
        /// This mirrors btnReset_Click but uses its own prompt text and passes false to Reset.
        /// </summary>
        private void btnLevelReset_Click(object sender, EventArgs e)
        {
            string msg = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("ResetLevelValues");
            string caption =
                Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("Question");
            DialogResult reply = MessageBox.Show(this, msg, caption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (reply == DialogResult.Yes)
            {
                _eqChannels[tabControl1.SelectedIndex].Reset(false);
            }
        }
        #endregion
    }
}
