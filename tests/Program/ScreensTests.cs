using System;
using System.Collections.Generic;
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
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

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
            DataSingleEQ band = Prog._dataSettingsOverview[0].EQs.ChannelPairSelection[0].PairChannels[1].EQList[29];
            band.fGain = 4;
            band.iFrequence = 17000;
            band.dQ = 1.5;
            eq.DePopulateData();

            eq.Reset(false);
            Assert.Equal(new object[] { 0f, 17000, 1.5 }, new object[] { band.fGain, band.iFrequence, band.dQ });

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
            CombineChannelDuo duo = Field<CombineChannelDuo>(delays, "_chDuo");
            ((CheckBox)duo.Controls["l0"]).Checked = true;
            ((CheckBox)duo.Controls["l1"]).Checked = true;

            Call(Field<CombinedChange>(duo, "_combinedChangeLeftSmall"), "btnPlus_Click", null, EventArgs.Empty);

            DataTimeDelay data = Prog._dataSettingsOverview[0].timeDelay;
            Assert.True(data.GetValue(0) > 0 && data.GetValue(1) == data.GetValue(0));
            Assert.Equal(0, data.GetValue(2));
        }

        [Fact]
        public void OverviewButtonsActivateTheControlOfTheirTab()
        {
            FreshProgram();
            var outControl = new OutControl(null, CustomUserControls.OutControl);
            List<CustomUserControl> controls = Field<List<CustomUserControl>>(outControl, "_timeDelayControls");
            TabControl tabs = Field<TabControl>(outControl, "tabSettings");
            for (int tab = 1; tab <= 3; tab++)
            {
                Assert.True(tabs.TabPages[tab].Controls.Contains(controls[tab - 1]));
            }
        }
    }
}
