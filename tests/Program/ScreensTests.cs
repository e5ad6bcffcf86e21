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
    /// through a control lands in the preset's data.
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

        private static T Part<T>(object eqChannel, string name)
        {
            object list = Field<object>(eqChannel, "_eqList");
            return (T)list.GetType().GetField(name).GetValue(list);
        }

        private static void FreshProgram()
        {
            Prog.InitLogging();
            Prog.InitDataStructs();
            Prog.ChannelMemberShipChanged = null;
        }

        [Fact]
        public void MainEqStepAndBandDialogLandInThePreset()
        {
            FreshProgram();
            var main = new MainControl(null, CustomUserControls.MainControl);
            main.SetPreset(PresetDefinition.Preset2);
            main.DePopulateData();
            EQ2Channel rear = Field<EQ2Channel[]>(main, "_eqChannels")[1];
            DataEQChannelPair pair = Prog._dataSettingsOverview[1].EQs.ChannelPairSelection[1];

            // the step control between the channels moves both gains of band 5 by 1 dB
            Call(Part<ControlAll[]>(rear, "Middle")[4], "btnUp_Click", null, EventArgs.Empty);
            Assert.Equal(1.0f, pair.PairChannels[0].EQList[4].fGain);
            Assert.Equal(1.0f, pair.PairChannels[1].EQList[4].fGain);
            Assert.Equal(63, pair.PairChannels[1].EQList[4].iFrequence);

            // frmEQExtended reports the right channel of band 7
            DataSingleEQ fromDialog = new DataSingleEQ();
            fromDialog.fGain = -2.5f;
            fromDialog.iFrequence = 1234;
            fromDialog.dQ = 2.5;
            Call(rear, "DataChangedByExtention", ControlPosition.RightGain, 6, fromDialog);
            DataSingleEQ band = pair.PairChannels[1].EQList[6];
            Assert.Equal(new object[] { -2.5f, 1234, 2.5, true }, new object[] { band.fGain, band.iFrequence, band.dQ, band.enabled });
            Assert.Equal(0f, pair.PairChannels[0].EQList[6].fGain);
            Assert.Equal("Q2.5", Part<Label[]>(rear, "QLabelR")[6].Text);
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
        public void InputEqHasNineOctaveBandsAndOnOffSwitchesThePairs()
        {
            FreshProgram();
            var mixer = new Mixer(null, CustomUserControls.Mixer);
            mixer.SetPreset(PresetDefinition.Preset3);
            mixer.DePopulateData();
            EQ2Channel[] inputs = Field<EQ2Channel[]>(mixer, "_EQChannel");
            DataEQBands bands = Prog._dataSettingsOverview[2].EQs.ChannelPairSelection[4].PairChannels[0];

            Assert.Equal(9, Array.FindAll(Part<CustomIndexedButton[]>(inputs[1], "Buttons"), b => b != null).Length);
            Assert.Null(Part<Braletra.Core.UserControls.Base.SingleEQ[]>(inputs[1], "Right")[0]);
            Assert.Equal(new[] { 63, 16000 }, new[] { bands.EQList[0].iFrequence, bands.EQList[8].iFrequence });

            Call(mixer, "btnEQonoff_Click", null, EventArgs.Empty);
            mixer.DePopulateData();
            Assert.False(bands.EQList[8].enabled);
            Assert.False(inputs[1].Enabled);
        }

        [Fact]
        public void RoutingAndPresetLinksOfTheMainMixerLandInThePreset()
        {
            FreshProgram();
            int membershipEvents = 0;
            Prog.ChannelMemberShipChanged += delegate { membershipEvents++; };
            var mixer = new SingleMixer(null, null, null, null, null, 0, PresetDefinition.Preset1);
            mixer.DePopulateData();
            DataMixerMatrix main = Prog._dataSettingsOverview[0].mixer.MixerMatrix[0];
            MixerRoutingSettings routing = Field<MixerRoutingSettings>(mixer, "mixerRoutingSettings");

            Field<CheckBox>(routing, "chkRoutingPair").Checked = true;
            Field<ComboBox>(routing, "cmbOutput_12").SelectedIndex = 2;
            Assert.Equal(1 | (2 << 3), main.RoutingInformation & 0x19);
            Assert.Equal(2, membershipEvents);

            MixerPresetSettingsxtox links = Field<MixerPresetSettingsxtox>(mixer, "mixerPresetSettingsxtox");
            Field<ComboBox>(links, "cmbPresetFilter").SelectedIndex = 3;
            Assert.Equal(PresetDefinition.Preset4, main.PresetSettings.Filter);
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
