/*
 * Drives the real editing controls and the device information path while the DeviceStandInFixture
 * is connected. Each test edits through a control's private fields or handlers, reached by
 * reflection, then calls FreshEditor to rebuild the program's data. It then calls a DataExchanger
 * Send method with a final true, and the asserts show that this fills the rebuilt objects from the
 * device. References taken after FreshEditor are the ones the read fills; references taken before
 * it would still hold the edit. The DeviceStandIn collection keeps these tests in sequence, since
 * they share the connected device and the static program data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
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
    /// The editing screens (J9-J16) and the device information (J23) with the device stand-in
    /// connected: an edit made through a control lands in the preset's data and in the device,
    /// checked by reading the block back through the program's own read path into a fresh editor.
    /// </summary>
    [Collection("DeviceStandIn")]
    public class ScreensDeviceTests
    {
        /// <summary>
        /// The collection's connected device fixture; it is used directly only to reconnect after
        /// UnconnectDevice.
        /// </summary>
        private readonly DeviceStandInFixture _fixture;

        /// <summary>
        /// xUnit builds a new instance for each test, so PrepareEditor runs before every test.
        /// </summary>
        public ScreensDeviceTests(DeviceStandInFixture fixture)
        {
            _fixture = fixture;
            DeviceStandInFixture.PrepareEditor();
        }

        /// <summary>
        /// Reads a private instance field by name. A misspelt name gives a null FieldInfo, and the
        /// GetValue call then throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Invokes a private instance method by name; an exception thrown inside arrives wrapped in
        /// a TargetInvocationException.
        /// </summary>
        private static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>
        /// Reads a public field, such as Middle, Right, Buttons or QLabelR, of the private _eqList
        /// object inside an EQ2Channel.
        /// </summary>
        private static T Part<T>(object eqChannel, string name)
        {
            object list = Field<object>(eqChannel, "_eqList");
            return (T)list.GetType().GetField(name).GetValue(list);
        }

        /// <summary>
        /// Forgets the editor's data, so what follows is read from the device.
        /// </summary>
        private static DataSettingsOverview FreshEditor(PresetDefinition preset)
        {
            Prog.InitDataStructs();
            Prog._charCalculator.StopCalculation();
            // The preset enum value serves directly as the array index: Preset2 gives index 1 and
            // Preset3 gives index 2, matching the direct reads elsewhere in this file.
            return Prog._dataSettingsOverview[(int)preset];
        }

        [Fact]
        public void MixerCellRoutingAndLinkReachTheDeviceAndTheRoutingMovesTheMuteButtons()
        {
            // Builds the whole window with all its screens; it is released through
            // DisposeMainWindow in finally.
            var window = new frmMain(null);
            try
            {
                // Uses the preset the device reports, so the window's controls and the later read
                // address the same preset.
                PresetDefinition preset = DataExchanger.GetPreset();
                window.SetPresetDefinition4AllControls(preset);
                var mixer = (Mixer)window.GetSpecificUserControl(CustomUserControls.Mixer);
                // Mixer index 0 is the main mixer; its SingleMixer holds the cell grid, the
                // routing controls and the preset-link controls.
                SingleMixer main = Field<SingleMixer[]>(mixer, "_Mixers")[0];
                Control group1 = window.Controls.Find("panelChGroup1", true).Single();
                Control group2 = window.Controls.Find("panelChGroup2", true).Single();
                Control ch7 = window.Controls.Find("btnCH7", true).Single();
                // Before the pair is joined, CH7 sits in the first group.
                Assert.Same(group1, ch7.Parent);

                // Cell [2, 1] of the edit grid. The read-back finds its value at
                // DataMatrix[1].Data[2], so the grid's first index picks the Data entry and the
                // second index picks the DataMatrix row.
                NumBoxWithLabel cell = Field<NumBoxWithLabel[,]>(main, "_mixerEditFields")[2, 1];
                Field<CustomNumericTextBox>(cell, "customNumericTextBox1").Text = "-60";
                // Pressing Enter through the KeyDown handler commits the typed -60 to the data.
                Call(cell, "customNumericTextBox1_KeyDown", null, new KeyEventArgs(Keys.Enter));
                MixerRoutingSettings routing = Field<MixerRoutingSettings>(main, "mixerRoutingSettings");
                Field<CheckBox>(routing, "chkRoutingPair").Checked = true;
                Field<ComboBox>(routing, "cmbOutput_12").SelectedIndex = 2;
                MixerPresetSettingsxtox links = Field<MixerPresetSettingsxtox>(main, "mixerPresetSettingsxtox");
                // Index 3 of the filter link list reads back as Preset4.
                Field<ComboBox>(links, "cmbPresetFilter").SelectedIndex = 3;

                // the pair joined: the CH7/CH8 buttons go to the second group, its label follows
                Assert.Same(group2, ch7.Parent);
                Assert.Same(group2, window.Controls.Find("btnCH8", true).Single().Parent);
                Assert.Equal("CH 5+6", window.Controls.Find("lblCh12", true).Single().Text);

                // matrix is taken after FreshEditor, so it holds only what the read below brings
                // from the device.
                DataMixerMatrix matrix = FreshEditor(preset).mixer.MixerMatrix[0];
                Assert.True(DataExchanger.SendMixerSettings(preset, 0, true));
                Assert.Equal(-60, matrix.DataMatrix[1].Data[2]);
                // 1 | (2 << 3) is 17. Under the 0x19 mask only bits 0, 3 and 4 count, so bit 0
                // must be set and bits 3 to 4 must hold 2.
                Assert.Equal(1 | (2 << 3), matrix.RoutingInformation & 0x19);
                Assert.Equal(PresetDefinition.Preset4, matrix.PresetSettings.Filter);

                // Unchecking the pair moves the buttons back; this is checked on the window only,
                // not on the device.
                Field<CheckBox>(routing, "chkRoutingPair").Checked = false;
                Assert.Same(group1, ch7.Parent);
            }
            finally
            {
                DeviceStandInFixture.DisposeMainWindow(window);
            }
        }

        [Fact]
        public void MainEqStepAndBandDialogReachTheDevice()
        {
            var main = new MainControl(null, CustomUserControls.MainControl);
            main.SetPreset(PresetDefinition.Preset2);
            main.DePopulateData();
            // _eqChannels[1] is the second channel pair, read back below through
            // ChannelPairSelection[1].
            EQ2Channel rear = Field<EQ2Channel[]>(main, "_eqChannels")[1];

            // the step control between the channels moves both gains of band 5 by 1 dB
            Call(Part<ControlAll[]>(rear, "Middle")[4], "btnUp_Click", null, EventArgs.Empty);
            // frmEQExtended reports the right channel of band 7
            DataSingleEQ fromDialog = new DataSingleEQ();
            // The dialog's values are -2.5 dB, 1234 Hz and Q 2.5, passed for the right gain of
            // band index 6.
            fromDialog.fGain = -2.5f;
            fromDialog.iFrequence = 1234;
            fromDialog.dQ = 2.5;
            Call(rear, "DataChangedByExtention", ControlPosition.RightGain, 6, fromDialog);
            // The right Q label of band index 6 takes the dialog's Q and shows it as Q2.5.
            Assert.Equal("Q2.5", Part<Label[]>(rear, "QLabelR")[6].Text);

            // pair comes from the rebuilt data, and the three reads below fill it.
            DataEQChannelPair pair = FreshEditor(PresetDefinition.Preset2).EQs.ChannelPairSelection[1];
            // Band index 4 is read for both halves because the step moved both of them; band index
            // 6 is read only for half 1, the right channel.
            foreach (int half in new[] { 0, 1 })
                Assert.True(DataExchanger.SendEQ(PresetDefinition.Preset2, 1, half, 4, true));
            Assert.True(DataExchanger.SendEQ(PresetDefinition.Preset2, 1, 1, 6, true));
            // The step raised both gains to 1 dB (compared to one decimal place) and left band 4's
            // frequency at 63.
            Assert.Equal(1.0f, pair.PairChannels[0].EQList[4].fGain, 1);
            Assert.Equal(1.0f, pair.PairChannels[1].EQList[4].fGain, 1);
            Assert.Equal(63, pair.PairChannels[1].EQList[4].iFrequence);
            DataSingleEQ band = pair.PairChannels[1].EQList[6];
            Assert.Equal(-2.5f, band.fGain, 1);
            Assert.Equal(1234, band.iFrequence);
            Assert.Equal(2.5, band.dQ, 1);
        }

        [Fact]
        public void InputEqHasNineOctaveBandsAndOnOffSendsThePairs()
        {
            // The mixer for Preset3, whose data sits at index 2; the input EQ data is read from
            // ChannelPairSelection[4].
            var mixer = new Mixer(null, CustomUserControls.Mixer);
            mixer.SetPreset(PresetDefinition.Preset3);
            mixer.DePopulateData();
            EQ2Channel[] inputs = Field<EQ2Channel[]>(mixer, "_EQChannel");
            DataEQBands bands = Prog._dataSettingsOverview[2].EQs.ChannelPairSelection[4].PairChannels[0];
            // Nine non-null band buttons and no right band at position 0 mean a single row of nine
            // bands; the first is at 63 Hz and the last, index 8, at 16000 Hz.
            Assert.Equal(9, Array.FindAll(Part<CustomIndexedButton[]>(inputs[1], "Buttons"), b => b != null).Length);
            Assert.Null(Part<Braletra.Core.UserControls.Base.SingleEQ[]>(inputs[1], "Right")[0]);
            Assert.Equal(new[] { 63, 16000 }, new[] { bands.EQList[0].iFrequence, bands.EQList[8].iFrequence });

            // one status window per pair; each ends by itself with the transfer
            Call(mixer, "btnEQonoff_Click", null, EventArgs.Empty);
            // The click switches the EQ off on screen; the read below shows band 8's enabled flag
            // off on the device.
            Assert.False(inputs[1].Enabled);

            // Right after the rebuild band 8 is still on, so only the read can turn it off.
            bands = FreshEditor(PresetDefinition.Preset3).EQs.ChannelPairSelection[4].PairChannels[0];
            Assert.True(bands.EQList[8].enabled);
            Assert.True(DataExchanger.SendEQ(PresetDefinition.Preset3, 4, 0, 8, true));
            Assert.False(bands.EQList[8].enabled);
        }

        [Fact]
        public void OutFilterTypeAndFrequencyReachTheDevice()
        {
            // The output control for Preset4. _paraEQs[2] is read back as ChannelPairSelection[2],
            // and its _leftChannel as PairChannels[0], filter slots 3 and 4.
            var outControl = new OutControl(null, CustomUserControls.OutControl);
            outControl.SetPreset(PresetDefinition.Preset4);
            outControl.DePopulateData();
            ParaEQ pair = Field<System.Collections.Generic.List<ParaEQ>>(outControl, "_paraEQs")[2];
            SingleParaEQ filter = Field<SingleParaEQ[]>(pair, "_leftChannel")[3];

            // Type index 2 reads back as LowPass. The typed 1200 is committed by txtFC_Leave,
            // which is why that handler is called after setting the text.
            Field<ComboBox>(filter, "cmbType").SelectedIndex = 2;
            CustomNumericTextBox fc = Field<CustomNumericTextBox>(filter, "txtFC");
            fc.Text = "1200";
            Call(filter, "txtFC_Leave", fc, EventArgs.Empty);
            // the EQ type has no subtype: choosing it is the whole edit
            SingleParaEQ eq = Field<SingleParaEQ[]>(pair, "_leftChannel")[4];
            // Type index 6 reads back as the EQ type.
            Field<ComboBox>(eq, "cmbType").SelectedIndex = 6;

            DataSettingsOverview s = FreshEditor(PresetDefinition.Preset4);
            Assert.True(DataExchanger.SendFilters(PresetDefinition.Preset4, null, true));
            DataSingleBiQuad read = s.Filters.ChannelPairSelection[2].PairChannels[0].filterList[3];
            Assert.True(read.enabled);
            Assert.Equal(DataSingleBiQuad.FilterType.LowPass, read.filterType);
            Assert.Equal(1200, read.iFrequence);
            read = s.Filters.ChannelPairSelection[2].PairChannels[0].filterList[4];
            Assert.True(read.enabled);
            Assert.Equal(DataSingleBiQuad.FilterType.EQ, read.filterType);
        }

        [Fact]
        public void OutDelayLevelAndPhaseStepsReachTheDevice()
        {
            // the delay and phase bars are inverted: Up adds delay and turns the phase to 180°,
            // Down adds attenuation
            var steps = new[] { Tuple.Create(SingleTimeDelay.DisplayMode.Delay, ValueSet.Up),
                Tuple.Create(SingleTimeDelay.DisplayMode.Level, ValueSet.Down), Tuple.Create(SingleTimeDelay.DisplayMode.Phase, ValueSet.Up) };
            // Each display mode builds its own TimeDelay for Preset2 and steps slot 2 once, and
            // all three edits land in the preset data at index 1.
            foreach (var step in steps)
            {
                var control = new TimeDelay(CustomUserControls.OutControl, step.Item1);
                control.SetPreset(PresetDefinition.Preset2);
                control.DePopulateData();
                SingleTimeDelay slot = Field<SingleTimeDelay[]>(control, "_delays")[2];
                slot.ChangeValue(step.Item2);
                // leaving the box asks nothing, the phase box at 180 degrees included
                Assert.Equal(0, ModalDialogs.CloseDialogsWhile(() => Call(slot, "txtMS_Leave", null, EventArgs.Empty)));
            }
            // Snapshot of the edited values before the data is rebuilt; for levels only the low
            // byte of each of the 12 gain values is kept.
            DataSettingsOverview s = Prog._dataSettingsOverview[1];
            int[] delays = s.timeDelay.channels.ToArray();
            int[] levels = Enumerable.Range(0, 12).Select(i => s.gainLevel.GetValue(i) & 0xFF).ToArray();
            int[] phases = s.phaseShift.channels.ToArray();
            // Ensures each step changed something, so equal arrays after the read cannot come from
            // two sets of zeros.
            Assert.True(delays.Any(v => v > 0) && levels.Any(v => v > 0) && phases.Any(v => v > 0));

            s = FreshEditor(PresetDefinition.Preset2);
            // Delay, level and phase are separate reads, each filling the rebuilt s.
            Assert.True(DataExchanger.SendChanges4DelayOrGain(PresetDefinition.Preset2, SingleTimeDelay.DisplayMode.Delay, true));
            Assert.True(DataExchanger.SendChanges4DelayOrGain(PresetDefinition.Preset2, SingleTimeDelay.DisplayMode.Level, true));
            Assert.True(DataExchanger.SendPhaseShift(PresetDefinition.Preset2, true));
            Assert.Equal(delays, s.timeDelay.channels);
            Assert.Equal(levels, Enumerable.Range(0, 12).Select(i => s.gainLevel.GetValue(i) & 0xFF));
            Assert.Equal(phases, s.phaseShift.channels);
        }

        [Fact]
        public void DelaysTypedIntoScreensBuiltBeforeTheDeviceIsFoundReachTheDevice()
        {
            // as at the start: the main window sizes its delay bars before GetComConfig finds the
            // device, whose rate then converts the typed milliseconds
            DataExchanger.UnconnectDevice();
            // The window is built while no device is connected; the fixture connects before any
            // delay is typed.
            var window = new frmMain(null);
            try
            {
                _fixture.Connect();
                window.SetPresetDefinition4AllControls(PresetDefinition.Preset2);
                // The mixer's input delay control and the first output delay control.
                var input = Field<TimeDelay>(window.GetSpecificUserControl(CustomUserControls.Mixer), "_TimeDelay");
                var output = (TimeDelay)Field<List<CustomUserControl>>(window.GetSpecificUserControl(CustomUserControls.OutControl), "_timeDelayControls")[0];
                // Input slot 1 gets 1.5 ms and output slot 6 gets 5 ms. The read finds input slot
                // 1 at channel 13, an offset of 12, and output slot 6 at channel 6.
                foreach (var typed in new[] { Tuple.Create(input, 1, "1.5"), Tuple.Create(output, 6, "5") })
                {
                    SingleTimeDelay slot = Field<SingleTimeDelay[]>(typed.Item1, "_delays")[typed.Item2];
                    Field<CustomFloatTextBox>(slot, "txtMS").Text = typed.Item3;
                    Call(slot, "txtMS_Leave", null, EventArgs.Empty);
                }

                // Samples per millisecond come from the device's rate. At 48000 Hz, for example,
                // that is 48, so 1.5 ms must read back as 72 and 5 ms as 240.
                double samplesPerMs = DataExchanger.GetSampleFrequence() / 1000;
                DataSettingsOverview s = FreshEditor(PresetDefinition.Preset2);
                Assert.True(DataExchanger.SendChanges4DelayOrGain(PresetDefinition.Preset2, SingleTimeDelay.DisplayMode.Delay, true));
                Assert.Equal(1.5 * samplesPerMs, s.timeDelay.channels[13]);
                Assert.Equal(5 * samplesPerMs, s.timeDelay.channels[6]);
            }
            finally
            {
                DeviceStandInFixture.DisposeMainWindow(window);
            }
        }

        [Fact]
        public void DeviceInformationDecodesTheStandInsInfoAndVUMeterReplies()
        {
            // the preset the main window's preset buttons make active on the device
            PresetDefinition active = PresetDefinition.Preset3;
            DataExchanger.SendPresetChange(active, null, true);
            DataSettingsOverview s = Prog._dataSettingsOverview[(int)active];
            DataMixerMatrix main = s.mixer.MixerMatrix[0];
            // Sets what the info reply must show: a trigger flag, the EQ, filter and delay links,
            // a level of 20 on channel 0 and a mute on channel 1. Each is sent to the device
            // before the info read.
            main.InputSignalTrigger = 1;
            main.PresetSettings.EQ = PresetDefinition.Preset3;
            main.PresetSettings.Filter = PresetDefinition.Preset4;
            main.PresetSettings.Delay = PresetDefinition.Preset2;
            Assert.True(DataExchanger.SendMixerSettings(active, 0), "mixer");
            s.gainLevel.channels[0] = 20;
            s.gainLevel.Mute(1);
            Assert.True(DataExchanger.SendChanges4DelayOrGain(active, SingleTimeDelay.DisplayMode.Level), "levels");

            // the reply is in the data when the read returns
            var info = new DeviceInformationData();
            Assert.True(DataExchanger.SendDSPInfo(active, info), "info");
            Assert.True(info.TriggerCh5Enabled);
            Assert.False(info.MainMixerEnabled);
            // The links come back as the numbers 3, 4 and 2 for Preset3, Preset4 and Preset2.
            Assert.Equal(new[] { 3, 4, 2 }, new[] { info.MainEQPreset, info.FilterPreset, info.DelayPreset });
            Assert.True(info.DelayPresetActive);
            Assert.Equal(48f, info.Speed);
            Assert.Equal(-20f, info.NoiseGateLevel);
            Assert.False(info.IsNoiseGateOn);

            // VU readings are taken inside an enabled session, and the finally block always
            // disables the session again.
            DataExchanger.EnableVUMeterSession();
            try
            {
                Assert.True(DataExchanger.SendDSPVUMeter(active, info), "VU meters");
                // Waits until output 1 differs from -80 or 2000 ms pass; the wait's result is not
                // checked, because the asserts after the session do that.
                SpinWait.SpinUntil(() => info.OutChannels[1] != -80, 2000);
            }
            finally
            {
                DataExchanger.DisableVUMeterSession();
            }
            // a test signal on the inputs; output 1 attenuated by 20 / 2 dB, output 2 muted
            Assert.All(info.InChannels, v => Assert.InRange(v, -30, -10));
            // Output 0 is input 0 lowered by 10, and output 2 equals input 2 unchanged.
            Assert.Equal(info.InChannels[0] - 10, info.OutChannels[0]);
            Assert.Equal(-167, info.OutChannels[1]);
            Assert.Equal(info.InChannels[2], info.OutChannels[2]);
        }
    }
}
