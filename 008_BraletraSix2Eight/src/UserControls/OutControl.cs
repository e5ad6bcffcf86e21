/*
 * Shows the output settings as a row of tabs. The first tab holds an inner tab control with one
 * ParaEQ per channel pair, and tabs 1 to 3 hold TimeDelay controls in delay, level and phase mode.
 * Preset changes, loading and unloading of data, and localization are passed on to every child
 * control, after the heading and preset labels above the tabs are refreshed and centred.
 * PreSelectTab lets a caller open a given tab and activate its TimeDelay control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.Helper;
using Resources = Braletra.Six2Eight.Localization.Resources;
using Braletra.Six2Eight.Interfaces;

namespace Braletra.Six2Eight.UserControls
{
    public partial class OutControl : CustomUserControl, ITabPreSelection
    {
        private List<CustomUserControl> _timeDelayControls = new List<CustomUserControl>();
        private List<ParaEQ> _paraEQs = new List<ParaEQ>();

        /// <summary>
        /// These are the positions in tabSettings of the delay, level and phase pages. Tab 0 is the
        /// ParaEQ page.
        /// </summary>
        private static int _tabIndexDelay = 1;
        private static int _tabIndexLevel = 2;
        private static int _tabIndexPhase = 3;


        public OutControl()
        {
            InitializeComponent();
            CreateChildControls();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one also fills the top tab texts from
        /// resources.
        /// </summary>
        public OutControl(CallChildWindowDelegate myChildWndDelegate, CustomUserControls callerDialog)
        {
            _childWndDelegate = myChildWndDelegate;
            _callerDialog = callerDialog;
            InitializeComponent();
            CreateChildControls();
            AdaptControlText();
        }

        public override void LocalizeControls()
        {
            AdaptControlText();
            // The preset label uses a 1-based number, so enum value 0 shows the "Preset1"
            // resource.
            AdjustControls((int)_presetDefinition + 1);

            foreach (var delayControl in _timeDelayControls)
            {
                delayControl.LocalizeControls();
            }

            foreach (var paraEQ in _paraEQs)
            {
                paraEQ.LocalizeControls();
            }

            for (int i = 0; i < tabParaEQChannels.TabPages.Count; i++)
            {
                // Tab i lists channels 2i+1 and 2i+2, so tab 2 shows channels 5 and 6.
                tabParaEQChannels.TabPages[i].Text = string.Format(Resources.ChannelTabDescription, i * 2 + 1, i * 2 + 2);
            }

        }

        private void AdaptControlText()
        {
            // The resource holds one line per top tab, in tab order. Splitting on '\n' and then
            // removing '\r' handles both kinds of line ending. The resource must have at least as
            // many lines as there are tabs.
            var tabTexts = Resources.ResourceManager.GetString("OutControlTabText").Split('\n');
            int splitIndex = 0;
            foreach (TabPage tab in tabSettings.TabPages)
            {
                tab.Text = tabTexts[splitIndex].Replace("\r", "");
                splitIndex++;
            }
        }

        public override void SetPreset(PresetDefinition preset)
        {
            base.SetPreset(preset);

            // _presetDefinition is read after the base call, and then the same preset is passed to
            // every child.
            int currentPreset = (int)_presetDefinition;
            currentPreset++;
            AdjustControls(currentPreset);

            foreach (var delayControl in _timeDelayControls)
            {
                delayControl.SetPreset(preset);
            }

            foreach (var paraEQ in _paraEQs)
            {
                paraEQ.SetPreset(preset);
            }
        }

        public TimeDelay GetGainControl()
        {
            // Every entry in _timeDelayControls is a TimeDelay, so the cast holds. The method
            // returns the first one in level mode, or null if there is none.
            foreach (TimeDelay timeDelay in _timeDelayControls)
            {
                if (timeDelay.GetDisplayMode() == SingleTimeDelay.DisplayMode.Level)
                {
                    return timeDelay;
                }
            }
            return null;
        }

        public override void DePopulateData()
        {
            foreach (CustomUserControl control in _timeDelayControls)
            {
                control.DePopulateData();
            }

            foreach (var paraEQ in _paraEQs)
            {
                paraEQ.DePopulateData();
            }
        }

        public override void PopulateData()
        {
            foreach (var timeDelayControl in _timeDelayControls)
            {
                timeDelayControl.PopulateData();
            }

            foreach (var paraEQ in _paraEQs)
            {
                paraEQ.PopulateData();
            }
        }

        public void PreSelectTab(int index)
        {
            // Tab 0 has no TimeDelay, so activation happens only for an index n above 0, using
            // entry n - 1.
            if(index < tabSettings.TabCount)
            {
                if (index > 0 && _timeDelayControls[index-1] != null)
                {
                    _timeDelayControls[index-1].Activate();
                }
                tabSettings.SelectedIndex = index;
            }
        }

        /// <summary>
        /// _timeDelayControls is filled in Delay, Level, Phase order, the order of their tabs, so
        /// PreSelectTab finds tab n's control at n - 1.
        /// </summary>
        private void CreateChildControls()
        {
            TimeDelay AbsDelayControl = new TimeDelay(CustomUserControls.OutControl, SingleTimeDelay.DisplayMode.Delay);
            tabSettings.TabPages[_tabIndexDelay].Controls.Add(AbsDelayControl);
            _timeDelayControls.Add(AbsDelayControl);

            // TimeDelay
            TimeDelay levelControl = new TimeDelay(CustomUserControls.OutControl, SingleTimeDelay.DisplayMode.Level);
            tabSettings.TabPages[_tabIndexLevel].Controls.Add(levelControl);
            _timeDelayControls.Add(levelControl);

            TimeDelay PhaseControl = new TimeDelay(CustomUserControls.OutControl, SingleTimeDelay.DisplayMode.Phase);
            tabSettings.TabPages[_tabIndexPhase].Controls.Add(PhaseControl);
            _timeDelayControls.Add(PhaseControl);

            // The count is taken before the loop because the else branch makes the tab count
            // smaller.
            int tabPagesCount = tabParaEQChannels.TabCount;
            int tabOffset = 0;

            for (int i = 0; i < tabPagesCount; i++)
            {
                // In Mode6to8AS only the first four channel tabs get a ParaEQ, and from i = 2
                // onward the channel index skips one per tab, so i = 0, 1, 2, 3 give ParaEQ 0, 1,
                // 3, 5. The other modes use ParaEQ i.
                if(i > 1 && Program.GetRunningMode() == RunningMode.Mode6to8AS)
                {
                    tabOffset++;
                }

                if (Program.GetRunningMode() != RunningMode.Mode6to8AS || i < 4)
                {
                    ParaEQ paraEq = new ParaEQ(i + tabOffset);
                    tabParaEQChannels.TabPages[i].Controls.Add(paraEq);
                    _paraEQs.Add(paraEq);
                    tabParaEQChannels.TabPages[i].Text = string.Format(Resources.ChannelTabDescription, i * 2 + 1, i * 2 + 2);
                }
                else
                {
                    // This removes the last page, not page i. With six design-time tabs, i = 4
                    // removes page 5 and i = 5 removes page 4, which leaves four.
                    tabParaEQChannels.TabPages.RemoveAt(tabParaEQChannels.TabCount-1);
                }
            }
        }

        private void AdjustControls(int currentPreset)
        {
            // These are looked up by name in Controls and are the designer labels with the same
            // names.
            Control lblOutcontrol = Controls["lblOutcontrol"];
            Control lblPresent = Controls["lblPresent"];

            lblOutcontrol.Text = Resources.ResourceManager.GetString("lblOutcontrol");

            string localSetupName = Resources.ResourceManager.GetString("Preset" + currentPreset.ToString());
            lblPresent.Text = localSetupName;

            // Each label is centred with Left = (Width - label width) / 2, so a 1097-wide label in
            // a 1100-wide control sits at 1.
            lblOutcontrol.Left = (Width - lblOutcontrol.Width) / 2;
            lblPresent.Left = (Width - lblPresent.Width) / 2;
        }
    }
}
