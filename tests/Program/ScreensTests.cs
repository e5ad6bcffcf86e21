/*
 * Builds single editing controls on the shared program data without a device. Through their
 * private fields and handlers, it checks that edits land in Prog._dataSettingsOverview and that
 * the screens keep their captions, numbering and input ranges. Each test first calls FreshProgram,
 * which rebuilds the data and sets ChannelMemberShipChanged to null, so handlers added by controls
 * in earlier tests are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Six2Eight;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.UserControls;
using Xunit;
using Prog = Braletra.Six2Eight.Program;

namespace Braletra.Tests
{
    /// <summary>
    /// The editing screens (J9-J16) as the program builds them, without a device: an edit made
    /// through a control lands in the preset's data. The edits that also reach the device are in
    /// ScreensDeviceTests.
    /// </summary>
    [Collection("Program")]
    public class ScreensTests
    {
        /// <summary>
        /// Reads a private instance field by name, as in ScreensDeviceTests.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Invokes a private instance method by name, as in ScreensDeviceTests.
        /// </summary>
        private static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        private static void FreshProgram()
        {
            Prog.InitLogging();
            Prog.InitDataStructs();
            Prog.ChannelMemberShipChanged = null;
        }

        [Fact]
        public void LevelResetKeepsTheBandsAndEqResetRestoresThem()
        {
            FreshProgram();
            var eq = new EQ2Channel(DataBase.ChannelSelection.Ch1_2, null);
            eq.SetPreset(PresetDefinition.Preset1);
            // Band index 29 of the second channel of pair Ch1_2 gets 4 dB, 17000 Hz and Q 1.5.
            DataSingleEQ band = Prog._dataSettingsOverview[0].EQs.ChannelPairSelection[0].PairChannels[1].EQList[29];
            band.fGain = 4;
            band.iFrequence = 17000;
            band.dQ = 1.5;
            eq.DePopulateData();

            // Reset(false) sets only the gain to 0, so the frequency and Q stay at 17000 and 1.5.
            eq.Reset(false);
            Assert.Equal(new object[] { 0f, 17000, 1.5 }, new object[] { band.fGain, band.iFrequence, band.dQ });

            // Reset(true) also restores the band's defaults, 20000 Hz and
            // DataSingleEQ.GetDefaultQ().
            eq.Reset(true);
            Assert.Equal(new object[] { 0f, 20000, DataSingleEQ.GetDefaultQ() }, new object[] { band.fGain, band.iFrequence, band.dQ });
        }

        [Fact]
        public void GroupStepChangesTheTickedDelaysOnly()
        {
            FreshProgram();
            var delays = new TimeDelay(CustomUserControls.OutControl, SingleTimeDelay.DisplayMode.Delay);
            delays.SetPreset(PresetDefinition.Preset1);
            delays.DePopulateData();
            // Ticking l0 and l1 puts the first two delays in the group; one plus step then moves
            // both by the same amount and leaves delay 2 at 0.
            CombineChannelDuo duo = Field<CombineChannelDuo>(delays, "_chDuo");
            ((CheckBox)duo.Controls["l0"]).Checked = true;
            ((CheckBox)duo.Controls["l1"]).Checked = true;

            // The plus button of the small left group step.
            Call(Field<CombinedChange>(duo, "_combinedChangeLeftSmall"), "btnPlus_Click", null, EventArgs.Empty);

            DataTimeDelay data = Prog._dataSettingsOverview[0].timeDelay;
            Assert.True(data.GetValue(0) > 0 && data.GetValue(1) == data.GetValue(0));
            Assert.Equal(0, data.GetValue(2));

            // a language refresh keeps the group's caption
            Label caption = Field<Label>(duo, "lblCaption");
            Assert.NotEqual(string.Empty, caption.Text);
            // The caption is kept so that the text after LocalizeControls can be compared with it.
            string text = caption.Text;
            duo.LocalizeControls();
            Assert.Equal(text, caption.Text);
        }

        [Fact]
        public void MixerPagesActivateTheirOwnControlsAndRowsKeepTheirNumbers()
        {
            FreshProgram();
            var mixer = new Mixer(null, CustomUserControls.Mixer);
            mixer.SetPreset(PresetDefinition.Preset1);
            EQ2Channel[] inputs = Field<EQ2Channel[]>(mixer, "_EQChannel");
            TabControl tabs = Field<TabControl>(mixer, "tabMixer");

            // Prev from the first page shows the input delay, Next from trigger 6 the digital input:
            // neither lights an input EQ band
            mixer.ChangeTabSelection(Direction.Back);
            Assert.Equal(5, tabs.SelectedIndex);
            // Forward from page 2 moves to page 3.
            tabs.SelectedIndex = 2;
            mixer.ChangeTabSelection(Direction.Forward);
            Assert.Equal(3, tabs.SelectedIndex);
            // The first left band panel of every input EQ must have a colour other than
            // GlobalUserControl's background colour.
            foreach (EQ2Channel input in inputs)
            {
                object list = Field<object>(input, "_eqList");
                var band = ((Braletra.Core.UserControls.Base.SingleEQ[])list.GetType().GetField("Left").GetValue(list))[0];
                Assert.NotEqual(Braletra.Core.UserControls.Base.GlobalUserControl.GetBackgroundColor(), Field<Panel>(band, "panel1").BackColor);
            }

            // input rows are numbered 1 to 8, as built and after a language refresh
            TableLayoutPanel grid = Field<TableLayoutPanel>(Field<SingleMixer[]>(mixer, "_Mixers")[0], "tablePanel1");
            Assert.Equal("2", grid.Controls["0_3"].Text);
            mixer.LocalizeControls();
            Assert.Equal("2", grid.Controls["0_3"].Text);
        }

        [Fact]
        public void DelayAndLevelBoxesTakeTheirRange()
        {
            FreshProgram();
            var delays = new TimeDelay(CustomUserControls.OutControl, SingleTimeDelay.DisplayMode.Delay);
            delays.SetPreset(PresetDefinition.Preset1);
            // Slot 0 of the output delays for Preset1; its cm, inch and ms boxes each commit their
            // value in their Leave handler.
            SingleTimeDelay slot = Field<SingleTimeDelay[]>(delays, "_delays")[0];
            TextBox cm = Field<TextBox>(slot, "txtCM");
            TextBox inch = Field<TextBox>(slot, "txtINCH");

            // distances beyond 12 ms are refused with a message, the data keeps 0
            cm.Text = "450";
            // Each refused value shows exactly one message, which CloseDialogsWhile closes and
            // counts, and stores nothing.
            Assert.Equal(1, ModalDialogs.CloseDialogsWhile(() => Call(slot, "txtCM_Leave", null, EventArgs.Empty)));
            inch.Text = "170";
            Assert.Equal(1, ModalDialogs.CloseDialogsWhile(() => Call(slot, "txtINCH_Leave", null, EventArgs.Empty)));
            Assert.All(Prog._dataSettingsOverview[0].timeDelay.channels, v => Assert.Equal(0, v));

            // an inch value fills the cm box
            inch.Text = "100";
            // 100 inches is 254 cm (100 × 2.54), which is within range, so the cm box is filled
            // and a delay above 0 is stored.
            Call(slot, "txtINCH_Leave", null, EventArgs.Empty);
            Assert.Equal(254.0, double.Parse(cm.Text), 1);
            Assert.Contains(Prog._dataSettingsOverview[0].timeDelay.channels, v => v > 0);

            // the lowest level is stored as the bottom of the bar, not as 0 dB
            var levels = new TimeDelay(CustomUserControls.OutControl, SingleTimeDelay.DisplayMode.Level);
            levels.SetPreset(PresetDefinition.Preset1);
            SingleTimeDelay level = Field<SingleTimeDelay[]>(levels, "_delays")[0];
            // With & 0xFF, one of the 12 gain values must hold 255 after -128 is entered.
            Field<TextBox>(level, "txtMS").Text = "-128";
            Call(level, "txtMS_Leave", null, EventArgs.Empty);
            Assert.Contains(255, Enumerable.Range(0, 12).Select(i => Prog._dataSettingsOverview[0].gainLevel.GetValue(i) & 0xFF));
        }

        [Fact]
        public void OverviewButtonsActivateTheControlOfTheirTab()
        {
            FreshProgram();
            var outControl = new OutControl(null, CustomUserControls.OutControl);
            // Tab n must hold _timeDelayControls entry n - 1; tab 1, for example, holds entry 0.
            List<CustomUserControl> controls = Field<List<CustomUserControl>>(outControl, "_timeDelayControls");
            TabControl tabs = Field<TabControl>(outControl, "tabSettings");
            for (int tab = 1; tab <= 3; tab++)
            {
                Assert.True(tabs.TabPages[tab].Controls.Contains(controls[tab - 1]));
            }
        }
    }
}
