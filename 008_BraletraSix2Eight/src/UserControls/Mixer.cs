/*
 * Hosts a tabbed mixer screen: the leading pages each hold a SingleMixer, the second-to-last page
 * holds three EQ2Channel panels for input channel pairs, and the last page holds a TimeDelay. The
 * constructor fixes each tab's role by its position. SetPreset, PopulateData, DePopulateData and
 * LocalizeControls each walk the tabs and pass the call to the child on each page according to
 * that index. Children report edits through delegates back into this control, which sends them
 * through DataExchanger unless _initializing is set while a tab is being activated. Moving between
 * pages wraps around at both ends and activates the child on the page that is reached.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using Braletra.Six2Eight.Localization;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.Core.CustomControls;
using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.UserControls;

namespace Braletra.Six2Eight.UserControls
{
    public partial class Mixer : CustomUserControl, Braletra.Six2Eight.Interfaces.ITabPreSelection
    {
        /// <summary>
        /// Indexed by tab index and sized TabCount - 1. The slot at the EQ tab index is never
        /// filled, and the delay tab (the last index) has no slot at all, so only mixer tabs may
        /// index this array.
        /// </summary>
        private SingleMixer[] _Mixers;
        /// <summary>
        /// One control per input channel pair. The selections are consecutive, starting at
        /// ChEQIn12, so element j covers channels 2j+1 and 2j+2.
        /// </summary>
        private EQ2Channel[] _EQChannel;
        private TimeDelay _TimeDelay;

        /// <summary>
        /// Tab roles are set once in the constructor. All the per-tab loops compare against these
        /// fields to choose which child to call.
        /// </summary>
        private int _tabIndexInEQ;
        private int _tabIndexInDelay;
        private int _tabIndexMainMixer;
        private int _tabIndexDigitalIn;
        private int _tabIndexTriggerCh5;
        private int _tabIndexTriggerCh6;

        /// <summary>
        /// Kept so LocalizeControls can rewrite the channel-pair headings, which are built in code
        /// rather than in the designer.
        /// </summary>
        private Label[] _InEQHeaderLabels;
        
        private enum TablePosition { EQ, Q, ParaEQ };

        /// <summary>
        /// While true, the DataChangedOn* handlers send nothing. It is raised around Activate calls
        /// during tab switches.
        /// </summary>
        private bool _initializing = false;
        /// <summary>
        /// These three buttons are created only once, with the first EQ panel. They act on all EQ
        /// channels together.
        /// </summary>
        private Button _resetButtons;
        private Button _resetLevelButtons;
        private Button _onOffButtons;
        
        #region Contructor/Initializes
        public Mixer(CallChildWindowDelegate myChildWndDelegate, Braletra.Core.CustomControls.CustomUserControls callerDialog)
        {
            // Stored in base-class fields. CloseThisControl later uses them to hand control back
            // to the caller.
            _childWndDelegate = myChildWndDelegate;
            _callerDialog = callerDialog;

            _helpVideoIndex = HelpIndex.MixerOpt;
            _helpPDFIndex = HelpIndex.MixerOptPdf;

            
            InitializeComponent();

            // The first three roles count from the front and the last three from the end of the
            // tab list. With the six designer pages this gives main 0, triggers 1 and 2,
            // digital-in 3, EQ 4 and delay 5.
            _tabIndexMainMixer = 0;
            _tabIndexTriggerCh5 = 1;
            _tabIndexTriggerCh6 = 2;
            _tabIndexDigitalIn = tabMixer.TabCount - 3;
            _tabIndexInEQ = tabMixer.TabCount - 2;
            _tabIndexInDelay = tabMixer.TabCount - 1;
            // The first call runs before any child exists. The fixed tab texts and the preset
            // label can be set then, while mixer tabs are left alone when no preset is defined.
            SetCaptionText();
            // Must follow the index assignments, because it uses them to decide which control goes
            // on each page.
            CreateChildControls();

            DefineTabStopOrder();

            // Loads the current preset values into every child, now that all of them exist.
            PopulateData();

            tabMixer.Selecting += new TabControlCancelEventHandler(HelpersMisc.OnTabSelecting);            
        }

        public override void SetPreset(PresetDefinition preset)
        {
            // The base call updates the preset this control reads. The caption refresh and the
            // children then work with the new preset.
            base.SetPreset(preset);
            SetCaptionText();
            for (int i = 0; i < tabMixer.TabCount; i++)
            {
                if (i == _tabIndexInEQ)
                {
                    for (int j = 0; j < _EQChannel.Length; j++)
                    {
                        _EQChannel[j].SetPreset(preset);
                    }
                }
                else if (i == _tabIndexInDelay)
                {
                    _TimeDelay.SetPreset(preset);
                }
                else
                {
                    _Mixers[i].SetPreset(preset);
                }
            }
        }

        public override void LocalizeControls()
        {
            // Skips null slots, such as the unused EQ entry in _Mixers.
            for (int i = 0; i < _Mixers.Length; i++)
            {
                if (_Mixers[i] != null)
                    _Mixers[i].LocalizeControls();
            }
            for (int i = 0; i < tabMixer.TabCount; i++)
            {
                if (i == _tabIndexInEQ)
                {
                    // The navigation buttons are found by the names "btn1" and "btn2" given in
                    // AddButtonsToTabControl, so those names must stay in step.
                    Button btnPrev = (Button)tabMixer.TabPages[i].Controls["btn1"];
                    Button btnNext = (Button)tabMixer.TabPages[i].Controls["btn2"];
                    btnPrev.Text = Resources.ButtonPrevious;
                    btnNext.Text = Resources.ButtonNext;
                    _onOffButtons.Text = Resources.btnEQonoff;
                    _resetButtons.Text = Resources.btnReset;
                    _resetLevelButtons.Text = Resources.btnLevelReset;

                    for (int j = 0; j < _EQChannel.Length; j++)
                    {
                        _EQChannel[j].LocalizeControls();
                        // Rebuilds the heading for channels 2j+1/2j+2 in the new language, for
                        // example "1" and "2" when j is 0.
                        _InEQHeaderLabels[j].Text = string.Format(Resources.lblInEQDescription, j * 2 + 1, j * 2 + 2);
                    }
                }
                else if (i == _tabIndexInDelay)
                {
                    Button btnPrev = (Button)tabMixer.TabPages[i].Controls["btn1"];
                    Button btnNext = (Button)tabMixer.TabPages[i].Controls["btn2"];
                    btnPrev.Text = Resources.ButtonPrevious;
                    btnNext.Text = Resources.ButtonNext;

                    _TimeDelay.LocalizeControls();
                }
                else
                {
                    // Resource keys are numbered from 1 by tab, so tab 0 reads "MixerDesc1" and
                    // "MixerChkBox1", matching CreateChildControls.
                    _Mixers[i].SetDescriptionText(Resources.ResourceManager.GetString("MixerDesc" + (i + 1).ToString()));
                    _Mixers[i].SetCheckBoxText(Resources.ResourceManager.GetString("MixerChkBox" + (i + 1).ToString()));

                }
            }
            SetCaptionText();
            if (_EQChannel != null)
            {
                for (int i = 0; i < _EQChannel.Length; i++)
                {
                    _EQChannel[i].LocalizeControls();
                }
            }


        }

        public override void PopulateData()
        {
            // Dispatches on the same tab roles as SetPreset. Each child reads its own values from
            // the stored settings.
            for (int i = 0; i < tabMixer.TabCount; i++)
            {
                if (i == _tabIndexInEQ)
                {
                    for (int j = 0; j < _EQChannel.Length; j++)
                    {
                        _EQChannel[j].PopulateData();
                    }
                }
                else if (i == _tabIndexInDelay && _TimeDelay != null)
                {
                    _TimeDelay.PopulateData();
                }
                else
                {
                    _Mixers[i].PopulateData();
                }
            }

        }

        public override void DePopulateData()
        {
            // Mirrors PopulateData. Each child writes its on-screen state back.
            for (int i = 0; i < tabMixer.TabCount; i++)
            {
                if (i == _tabIndexInEQ)
                {
                    for (int j = 0; j < _EQChannel.Length; j++)
                    {
                        _EQChannel[j].DePopulateData();
                    }
                }
                else if (i == _tabIndexInDelay && _TimeDelay != null)
                {
                    _TimeDelay.DePopulateData();
                }
                else
                {
                    _Mixers[i].DePopulateData();
                }
            }
            // Repaints the tab strip after the children have been updated.
            tabMixer.Refresh();
        }

        public override bool HasControlModalDialogsOpen()
        {
            // In the open windows
            if (_tabIndexInEQ == this.tabMixer.SelectedIndex)
            {
                foreach (EQ2Channel controlEQ in _EQChannel)
                {
                    if (controlEQ.HasControlModalDialogsOpen())
                        return true;
                }
            }
            return false;

        }

        public override bool CloseModalDialog()
        {
            // Unlike the check above, this ignores the current tab. It closes the dialog of the
            // first channel that has one open and returns that call's result.
            foreach (EQ2Channel controlEQ in _EQChannel)
            {
                if (controlEQ.HasControlModalDialogsOpen())
                    return controlEQ.CloseModalDialog();
            }
            return false;
        }

        

        #endregion Constructor/Initialize

        #region Active Delegates
        /// <summary>
        /// Callback given to each EQ2Channel to move focus to the next or previous channel pair,
        /// wrapping at both ends.
        /// </summary>
        public void OnMove2NexInEQ(Direction dir, UInt32 currentIndex)
        {
            // Starting at 0 is what makes Forward wrap: with three channels, Forward from index 2
            // fails the bound check and lands on 0.
            UInt32 newIndex = 0;
            switch (dir)
            {
                case Direction.Forward:
                    if (currentIndex < _EQChannel.Length - 1)
                    {
                        newIndex = currentIndex + 1;
                    }
                    break;
                case Direction.Back:
                    if (currentIndex > 0)
                    {
                        newIndex = currentIndex - 1;
                    }
                    else
                    {
                        // Back from 0 goes to the last channel, index 2 when there are three.
                        newIndex = (UInt32)_EQChannel.Length - 1;
                    }
                    break;
            }
            _EQChannel[newIndex].Activate();
        }
        
        public void CloseThisControl()
        {
            if (_childWndDelegate != null)
            {
                // Tells the caller to close this control and return to callerDialog.
                _childWndDelegate(this, _callerDialog);
            }
        }


        /// <summary>
        /// Change the tab index on the tabcontrol. The position of the Mixer Preselection/Second Mixer window will be set as well.
        /// </summary>
        public void ChangeTabSelection(Direction dir)
        {
            // Back from tab 0 wraps to the last tab, and Forward from the delay tab wraps to tab
            // 0. For example, with six tabs, Forward from 5 gives 0 and Back from 0 gives 5.
            int newTab = tabMixer.SelectedIndex;
            if (dir == Direction.Back)
            {
                if (newTab == 0)
                {
                    newTab = tabMixer.TabCount - 1;
                }
                else
                {
                    newTab--;
                }
            }
            else
            {
                if (newTab == _tabIndexInDelay)
                {
                    newTab = 0;
                }
                else
                {
                    newTab++;
                }
            }
            // Setting the index raises tabMixer_SelectedIndexChanged when the value actually
            // changes.
            tabMixer.SelectedIndex = newTab;
            // As in tabMixer_SelectedIndexChanged: the EQ page opens on its first channel pair,
            // the delay page needs no activation, every other page activates its mixer.
            if (newTab == _tabIndexInEQ)
            {
                _EQChannel[0].Activate();
            }
            else if (newTab != _tabIndexInDelay)
            {
                _Mixers[newTab].Activate();
            }
                
        }

        /// <summary>
        /// Called by a SingleMixer with its index whenever its matrix data changes. Nothing is sent
        /// until DataExchanger has been initialized.
        /// </summary>
        public void DataChangedOnMixer(int index)
        {
            if (!_initializing && DataExchanger.IsInitialized())
            {
                DataExchanger.SendMixerSettings(_presetDefinition, index);
            }
        }

        /// <summary>
        /// Sends the threshold settings for the whole current preset, not just one mixer.
        /// </summary>
        public void DataChangedOnMixerThreshold()
        {
            if (!_initializing && DataExchanger.IsInitialized())
            {
                DataExchanger.SendMixerThresholdSettings(_presetDefinition);
            }
        }

        public void DataChangedOnMixerVolumeAdaption()
        {
            if (!_initializing && DataExchanger.IsInitialized())
            {
                DataExchanger.SendVolumeAdaption(_presetDefinition);
            }
        }

        /// <summary>
        /// Activates the page's mixer before the page is shown, with sending suppressed. The EQ and
        /// delay tabs have no mixer, so only the tab change happens for them.
        /// </summary>
        public void PreSelectTab(int index)
        {
            _initializing = true;
            // The length check and null check stop the EQ slot and the delay index from reaching
            // _Mixers.
            if (index < _Mixers.Length && _Mixers[index] != null)
            {
                _Mixers[index].Activate();
            }
            
            tabMixer.SelectedIndex = index;
            _initializing = false;
        }
        
        #endregion Active Delegates

        #region private Helper

        private void DefineTabStopOrder()
        {
        }

        private void CreateChildControls()
        {
            // Sized TabCount - 1 because the delay page, which is the last one, never gets a
            // mixer.
            _Mixers = new SingleMixer[tabMixer.TabCount - 1];
            _EQChannel = new EQ2Channel[3];
            for (int i = 0; i < tabMixer.TabCount; i++)
            {
                // Each page's own client size is used to place that page's controls.
                int maxClientW = tabMixer.TabPages[i].ClientRectangle.Width;
                int maxClientH = tabMixer.TabPages[i].ClientRectangle.Height;
                if (i == _tabIndexInEQ)
                {
                    _InEQHeaderLabels = new Label[3];
                    for (int j = 0; j < 3; j++)
                    {
                        CreateInEQControls(i, maxClientW, maxClientH, j);
                    }
                    // Only the EQ and delay pages get Previous/Next buttons here. Mixer pages are
                    // handed ChangeTabSelection and do their own navigation.
                    AddButtonsToTabControl(i, maxClientW);
                }
                else if (i == _tabIndexInDelay)
                {

                    AddButtonsToTabControl(i, maxClientW);

                    // TimeDelay is built in its input-delay display mode, owned by the Mixer view.
                    _TimeDelay = new TimeDelay(CustomUserControls.Mixer, SingleTimeDelay.DisplayMode.InDelay);
                    tabMixer.TabPages[i].Controls.Add(_TimeDelay);

                }
                else
                {
                    // Each mixer gets four callbacks: matrix changes, threshold changes, volume
                    // adaption, and SetCaptionText, so that a changed signal trigger updates the
                    // tab headings.
                    SingleMixer newMixer = new SingleMixer(
                        new ChangeTab(this.ChangeTabSelection),
                        new SingleMixer.MixerDataChanged(this.DataChangedOnMixer),
                        new SingleMixer.MixerThresholdDataChanged(this.DataChangedOnMixerThreshold),
                        new SingleMixer.MixerThresholdDataChanged(this.DataChangedOnMixerVolumeAdaption),
                        new SingleMixer.MixerThresholdDataChanged(this.SetCaptionText),
                        i,
                        _presetDefinition);
                    tabMixer.TabPages[i].Controls.Add(newMixer);
                    _Mixers[i] = newMixer;

                    newMixer.SetDescriptionText(Resources.ResourceManager.GetString("MixerDesc" + (i + 1).ToString()));
                    newMixer.SetCheckBoxText(Resources.ResourceManager.GetString("MixerChkBox" + (i + 1).ToString()));
                    // The main mixer's checkbox is always checked and cannot be changed. The
                    // checkbox on every other mixer can be edited.
                    if (i == 0)
                    {
                        newMixer.EnableCheckBox(false);
                        newMixer.CheckBoxChecked(true);
                    }
                    else
                    {
                        newMixer.EnableCheckBox(true);
                    }
                    // Only the digital-in page and the two trigger pages show signal-trigger
                    // settings. SetCaptionText builds those pages' headings from the chosen
                    // trigger.
                    if (i == _tabIndexDigitalIn || i == _tabIndexTriggerCh5 || i == _tabIndexTriggerCh6)
                        newMixer.ShowSignalTriggerSettings(true);

                }
            }
        }

        /// <summary>
        /// Adds the Previous/Next pair at the top of a page and wires it to ChangeTabSelection.
        /// </summary>
        private void AddButtonsToTabControl(int i, int maxClientW)
        {
            // Buttons
            Button btnPrev = new Button();
            // LocalizeControls finds the buttons by these names.
            btnPrev.Name = "btn1";

            Button btnNext = new Button();
            btnNext.Name = "btn2";
            tabMixer.TabPages[i].Controls.Add(btnPrev);
            tabMixer.TabPages[i].Controls.Add(btnNext);

            btnPrev.TabStop = true;
            btnNext.TabStop = true;

            btnPrev.Text = Resources.ButtonPrevious;
            btnNext.Text = Resources.ButtonNext;
            btnPrev.Width = btnNext.Width = 90;
            btnPrev.Height = btnNext.Height = 39;
            btnPrev.Top = btnNext.Top = 12;
            btnPrev.Left = 3;
            // Right-aligns Next with a margin. On a page 1086 pixels wide, the left edge is 1086 -
            // 90 - 3 - 19 = 974.
            btnNext.Left = maxClientW - btnNext.Width - btnPrev.Left - 19;


            btnPrev.Click += new EventHandler(btnPrev_Click);
            btnNext.Click += new EventHandler(btnNext_Click);

        }

        /// <summary>
        /// Builds one bordered panel with a 50-pixel heading over an EQ2Channel for channel pair
        /// inEQCount. The first call also builds the shared action buttons below the panels.
        /// </summary>
        private void CreateInEQControls(int tabIndex, int maxClientW, int maxClientH, int inEQCount)
        {
            // Adding the count to ChEQIn12 relies on the enum values being consecutive: 0, 1 and 2
            // select the pairs 1/2, 3/4 and 5/6.
            EQ2Channel controlEQChannel = new EQ2Channel(DataBase.ChannelSelection.ChEQIn12 + inEQCount, new OnMove2NextInEQ(this.OnMove2NexInEQ));

            Panel pnl = new Panel();

            pnl.BorderStyle = BorderStyle.FixedSingle;

            pnl.Top = (maxClientH - controlEQChannel.Height) / 3;
            // Puts the three panels in columns a third of the page apart. With a width of 1086
            // they start at 25, 387 and 749.
            pnl.Left = maxClientW / 3 * inEQCount + 25;
            pnl.Size = controlEQChannel.Size;
            // The extra 65 pixels make room for the heading, so the channel control is placed at
            // Top 65.
            pnl.Height += 65;
            
            controlEQChannel.Top = 65;
            controlEQChannel.Left = 0;

            Label lblHeader = new Label();
            lblHeader.Text = string.Format(Resources.lblInEQDescription, inEQCount * 2 + 1, inEQCount * 2 + 2);
            lblHeader.Font = new Font(lblHeader.Font.FontFamily, 12, FontStyle.Bold);
            lblHeader.BackColor = SystemColors.ControlDark;

            lblHeader.AutoSize = false;
            // Uses the client width so the heading fits inside the panel's border.
            lblHeader.Width = pnl.ClientRectangle.Width;
            lblHeader.Height = 50;
            lblHeader.TextAlign = ContentAlignment.MiddleCenter;
            lblHeader.Top = 0;
            lblHeader.Left = 0;

            _InEQHeaderLabels[inEQCount] = lblHeader;

            tabMixer.TabPages[tabIndex].Controls.Add(pnl);
            pnl.Controls.Add(lblHeader);
            pnl.Controls.Add(controlEQChannel);

            _EQChannel[inEQCount] = controlEQChannel;
            // The shared buttons are placed using the first panel's bottom edge. This assumes all
            // three panels have the same top and height.
            if (inEQCount == 0)
            {
                _onOffButtons = new Button();
                _onOffButtons.Click += new EventHandler(btnEQonoff_Click);
                _onOffButtons.Width = 112;
                _onOffButtons.Height = 40;
                _onOffButtons.Top = pnl.Top + pnl.Height + 40;
                // Centres a row of three 112-pixel buttons with 20-pixel gaps. With width 1086,
                // On/Off sits at 543 - 168 - 20 = 355, Reset at 487 and Level reset at 619.
                _onOffButtons.Left = (maxClientW / 2) - (_onOffButtons.Width * 3 / 2) - 20;
                _onOffButtons.Text = Resources.btnEQonoff;

                _resetButtons = new Button();
                _resetButtons.Click += new EventHandler(btnReset_Click);
                
                _resetButtons.Width = _onOffButtons.Width;
                _resetButtons.Height = _onOffButtons.Height;
                _resetButtons.Top = pnl.Top + pnl.Height + 40;
                _resetButtons.Left = (maxClientW / 2) - (_resetButtons.Width / 2);
                _resetButtons.Text = Resources.btnReset;
                
                
                _resetLevelButtons = new Button();
                _resetLevelButtons.Click += new EventHandler(btnLevelReset_Click);
                
                _resetLevelButtons.Width = _resetButtons.Width;
                _resetLevelButtons.Height = _resetButtons.Height;
                _resetLevelButtons.Top = pnl.Top + pnl.Height + 40;
                _resetLevelButtons.Left = (maxClientW / 2) + (_onOffButtons.Width / 2) + 20;
                _resetLevelButtons.Text = Resources.btnLevelReset;
                

                tabMixer.TabPages[tabIndex].Controls.Add(_onOffButtons);
                tabMixer.TabPages[tabIndex].Controls.Add(_resetButtons);
                tabMixer.TabPages[tabIndex].Controls.Add(_resetLevelButtons);
                

            }

        }

        /// <summary>
        /// Toggles each channel pair on its own. A pair that was disabled becomes enabled and the
        /// other way round, so pairs that were in different states stay different.
        /// </summary>
        private void btnEQonoff_Click(object sender, EventArgs e)
        {
            

            foreach (EQ2Channel controlEQ in _EQChannel)
            {
                bool NewState = !controlEQ.Enabled;
                controlEQ.Enabled = NewState;

                // Change the values
                for (int i = 0; i < EQ2Channel.GetEQCount(controlEQ.GetChannelSelection()); i++)
                {
                    // Writes the new state into the stored settings, but only into the EQ list of
                    // the pair's first channel (PairChannels[0]) for the current preset.
                    Program._dataSettingsOverview[(int)_presetDefinition].EQs.ChannelPairSelection[(int)controlEQ.GetChannelSelection()].PairChannels[0].EQList[i].enabled = NewState;
                }
                

                // set data on devcie AND recalculate the filters and send the data to 4iG
                Program._charCalculator.RefreshAllFilters();
                // Runs once per channel pair, so one click can show the status dialog up to three
                // times.
                if (DataExchanger.IsInitialized())
                {
                    DataExchange4EQonAndoff dataEx = new DataExchange4EQonAndoff(_presetDefinition, controlEQ.GetChannelSelection());
                    frmStatus frmStat = new frmStatus(Program._mainForm, Resources.Done);
                    dataEx.SendDataAsynchron(frmStat.SetMessageText, frmStat.SetProgress, frmStat.SetMaxProgressLevel, frmStat.HandleEndSignal);
                    // A No result from the status dialog means the send did not finish, and an
                    // error box is shown.
                    if (frmStat.ShowIt() == DialogResult.No)
                    {
                        string msg = Resources.FailedSendingEQData;
                        string caption = Resources.Error;
                        MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
               
            }


        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            string msg = Resources.ResetValues;
            string caption = Resources.Question;
            // After a Yes, all three pairs are reset with Reset(true). The level reset button
            // passes false instead.
            if (MessageBox.Show(this, msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (EQ2Channel control in _EQChannel)
                {
                    control.Reset(true);
                }
            }
        }

        private void btnLevelReset_Click(object sender, EventArgs e)
        {
            string msg = Resources.ResetLevelValues;
            string caption = Resources.Question;
            if (MessageBox.Show(this, msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (EQ2Channel control in _EQChannel)
                {
                    control.Reset(false);
                }
            }
        }

        /// <summary>
        /// Refreshes the preset label, the caption and every tab's heading and tooltip. Mixer edits
        /// call it back through a delegate, so headings follow trigger changes.
        /// </summary>
        private void SetCaptionText()
        {
            // Looked up by name. This reaches the same label as the lblPresent field.
            this.Controls["lblPresent"].Text = HeaderLoader.GetPresentText(_presetDefinition);
            lblTimeDelay.Text = Resources.MixerCaption;

            string strTabHeaderText = string.Empty;
            string strToolTip = string.Empty;
            bool hasToSkipTabSetting = false;
            for (int i = 0; i < tabMixer.TabCount; i++)
            {
                hasToSkipTabSetting = false;
                if (i == _tabIndexInEQ)
                {
                    strTabHeaderText = Resources.TabTextMixerEQ;
                    strToolTip = Resources.TabToolTextMixerEQ;
                }
                else if (i == _tabIndexInDelay)
                {
                    strTabHeaderText = Resources.TabTextMixerInDelay;
                    strToolTip = Resources.TabToolTextMixerInDelay;
                }
                else if (i == _tabIndexMainMixer)
                {
                    strTabHeaderText = Resources.TabTextMixerMain;
                    strToolTip = Resources.TabToolTextMixerMain;
                }
                else
                {
                    // Only the digital-in and trigger pages reach this branch. The branch needs
                    // _Mixers, which exists only after CreateChildControls.
                    if (_presetDefinition != PresetDefinition.Undefined)
                    {
                        int tempSignalIndex = Program._dataSettingsOverview[(int)_presetDefinition].mixer.MixerMatrix[i].InputSignalTrigger;
                        int IndexInCombo = _Mixers[i].GetSignalTriggerIndex(tempSignalIndex);
                        // Combo positions 1 to 8 are shown as numbers. Any other position uses the
                        // resource "SignalTrigger{n}", so position 0 reads "SignalTrigger0".
                        if (IndexInCombo > 0 && IndexInCombo <= 8)
                        {
                            strTabHeaderText = string.Format(Resources.TabTextMixerDyn, IndexInCombo);
                        }
                        else
                        {
                            strTabHeaderText = string.Format(Resources.TabTextMixerDyn, Resources.ResourceManager.GetString(string.Format("SignalTrigger{0}", IndexInCombo)));
                        }
                        
                        strToolTip = string.Empty;
                    }
                    else
                    {
                        // With no preset there is no trigger to show, and the page keeps its
                        // current heading.
                        hasToSkipTabSetting = true;
                    }
                }
                if (!hasToSkipTabSetting)
                {
                    tabMixer.TabPages[i].Text = strTabHeaderText;
                    tabMixer.TabPages[i].ToolTipText = strToolTip;
                }
            }
            tabMixer.Refresh();
        }

        #endregion private



        #region Events Incomming

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Refreshes the children from the stored data before handing control back to the
            // caller.
            PopulateData();

            CloseThisControl();
        }

        private void tabMixer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Suppresses sending while the new page's child is activated.
            _initializing = true;
            int newIndex = tabMixer.SelectedIndex;
            if (newIndex == _tabIndexInEQ)
            {
                // The EQ page always opens on its first channel pair. The delay page needs no
                // activation.
                _EQChannel[0].Activate();
            }
            else if (newIndex == _tabIndexInDelay)
            {
            }
            else
            {
                _Mixers[newIndex].Activate(); 
            }
            _initializing = false;
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            ChangeTabSelection(Direction.Back);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            ChangeTabSelection(Direction.Forward);
        }


        #endregion Events
    }

    
}
