using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Braletra.Six2Eight;
using Braletra.Six2Eight.DataStructs;
using Xunit;
using Prog = Braletra.Six2Eight.Program;

namespace Braletra.Tests
{
    /// <summary>
    /// The logic under the WPF jobs: loading a preset file (J19) and copying presets (J20) go
    /// through frmMain's private CopyData, called here on a frmMain without window (the WPF
    /// dialogs in front of it do not run under Mono); the device information window (J23) decodes
    /// the device's replies in DeviceInformationData.
    /// </summary>
    [Collection("Program")]
    public class PresetCopyTests
    {
        private static bool CopyData(object source, int target, PresetCopySelection selection)
        {
            // CopyData uses the window only for its error box.
            frmMain form = (frmMain)FormatterServices.GetUninitializedObject(typeof(frmMain));
            GC.SuppressFinalize(form);
            MethodInfo copy = typeof(frmMain).GetMethod("CopyData", BindingFlags.Instance | BindingFlags.NonPublic,
                null, new[] { source.GetType(), typeof(int), typeof(PresetCopySelection) }, null);
            return (bool)copy.Invoke(form, new[] { source, target, selection });
        }

        private static string Xml(DataSettingsOverview preset)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(DataSettingsOverview)).Serialize(writer, preset);
            return writer.ToString();
        }

        private static void FreshPresets()
        {
            Prog.InitLogging();
            Prog.SetRunningMode(RunningMode.Mode8to12AS);
            Prog._dataSettingsOverview = Enumerable.Range(0, 4).Select(i => new DataSettingsOverview()).ToArray();
        }

        [Fact]
        public void PresetFileLoadsOnlyTheChosenParts()
        {
            FreshPresets();
            var file = new DataSettingsOverview();
            file.gainLevel.channels[0] = 7;
            file.timeDelay.channels[0] = 100;
            file.timeDelay.channels[12] = 50;
            file.Filters.ChannelPairSelection[0].PairChannels[0].filterList[0].iFrequence = 1234;
            file.EQs.ChannelPairSelection[0].PairChannels[0].EQList[0].fGain = 5;
            file.mixer.Delay = 33;
            string path = Path.GetTempFileName();
            try
            {
                // written as btnSave_Click writes it, read back as LoadSettingsFromFile reads it
                using (var stream = new FileStream(path, FileMode.Create))
                    new XmlSerializer(typeof(DataSettingsOverview)).Serialize(stream, file);
                DataSettingsOverview read;
                using (var stream = new FileStream(path, FileMode.Open))
                    read = (DataSettingsOverview)new XmlSerializer(typeof(DataSettingsOverview)).Deserialize(stream);

                var onlyOut = new PresetCopySelection { MixerSettings = false, InputEQ = false, InputDelay = false, MainEQ = false };
                Assert.True(CopyData(read, 1, onlyOut));
            }
            finally
            {
                File.Delete(path);
            }

            DataSettingsOverview loaded = Prog._dataSettingsOverview[1];
            Assert.Equal(7, loaded.gainLevel.channels[0]);
            Assert.Equal(100, loaded.timeDelay.channels[0]);
            Assert.Equal(1234, loaded.Filters.ChannelPairSelection[0].PairChannels[0].filterList[0].iFrequence);
            var untouched = new DataSettingsOverview();
            Assert.Equal(untouched.timeDelay.channels[12], loaded.timeDelay.channels[12]);
            Assert.Equal(untouched.EQs.ChannelPairSelection[0].PairChannels[0].EQList[0].fGain, loaded.EQs.ChannelPairSelection[0].PairChannels[0].EQList[0].fGain);
            Assert.Equal(untouched.mixer.Delay, loaded.mixer.Delay);
        }

        [Fact]
        public void CopyFillsTheTargetWithItsOwnObjectsAndLeavesTheOtherPresets()
        {
            FreshPresets();
            for (int i = 0; i < 4; i++)
            {
                Prog._dataSettingsOverview[i].gainLevel.channels[3] = i + 1;
                Prog._dataSettingsOverview[i].EQs.ChannelPairSelection[1].PairChannels[1].EQList[4].fGain = i;
                Prog._dataSettingsOverview[i].mixer.Delay = 10 + i;
            }
            Prog._dataSettingsOverview[0].mixer.MixerMatrix[0].PresetSettings.EQ = PresetDefinition.Preset4;
            string[] others = new[] { 0, 1, 3 }.Select(i => Xml(Prog._dataSettingsOverview[i])).ToArray();

            Assert.True(CopyData(Prog._dataSettingsOverview[0], 2, new PresetCopySelection()));

            DataSettingsOverview target = Prog._dataSettingsOverview[2];
            Assert.Equal(1, target.gainLevel.channels[3]);
            Assert.Equal(0, target.EQs.ChannelPairSelection[1].PairChannels[1].EQList[4].fGain);
            Assert.Equal(10, target.mixer.Delay);
            // the target keeps its own preset links; an unset one now names the target itself
            Assert.Equal(PresetDefinition.Preset3, target.mixer.MixerMatrix[0].PresetSettings.EQ);
            Assert.Equal(others, new[] { 0, 1, 3 }.Select(i => Xml(Prog._dataSettingsOverview[i])).ToArray());

            Prog._dataSettingsOverview[0].EQs.ChannelPairSelection[1].PairChannels[1].EQList[4].fGain = 9;
            Prog._dataSettingsOverview[0].mixer.Delay = 99;
            Assert.Equal(0, target.EQs.ChannelPairSelection[1].PairChannels[1].EQList[4].fGain);
            Assert.Equal(10, target.mixer.Delay);
        }

        [Fact]
        public void DeviceInformationDecodesTheInfoReply()
        {
            FreshPresets();
            // 26-byte reply to 0x69: 07 E9 ?? status, 20 data bytes, 13, check
            byte[] reply = new byte[26];
            reply[0] = 7;
            reply[1] = 0xE9;
            byte[] data = { 0x83, 2, 4, 0x85, 2, 31, 0x88, 21, 5, 6, 7, 0x45, 40 };
            Array.Copy(data, 0, reply, 4, data.Length);
            reply[24] = 13;
            // as SerialCom.HandleReceivedData4DSPInfo hands it on
            byte[] payload = new byte[20];
            Array.Copy(reply, 4, payload, 0, payload.Length);

            var info = new DeviceInformationData();
            info.SetRawInfoData(payload);

            Assert.True(info.FadeLockActive);
            Assert.True(info.TriggerDigitalEnabled);
            Assert.False(info.MainMixerEnabled || info.TriggerCh5Enabled || info.TriggerCh6Enabled);
            Assert.Equal(3, info.MainEQPreset);
            Assert.Equal(5, info.FilterPreset);
            Assert.Equal(6, info.DelayPreset);
            Assert.True(info.DelayPresetActive);
            Assert.Equal(ConnectionType.Optical, info.ConnectionType);
            Assert.Equal(48f, info.Speed);
            Assert.True(info.IsNoiseGateOn);
            Assert.Equal(-4f, info.NoiseGateLevel);
            Assert.Equal(24f, info.LevelVolume);
            Assert.Equal(5, info.LevelBalance);
            Assert.Equal(6, info.LevelFader);
            Assert.Equal(7, info.SubLevel);
            Assert.True(info.DeviceInformation.CanBusActive && info.DeviceInformation.CanBusPdc && info.DeviceInformation.CanBusAux);
            Assert.False(info.DeviceInformation.CanBusFse);
            Assert.Equal(-20f, info.DeviceInformation.CanBusVolume);
        }

        [Fact]
        public void DeviceInformationDecodesTheVUMeterReply()
        {
            FreshPresets();
            // 28-byte reply: 4 header bytes, 10 input and 12 output meters, 13, check
            byte[] reply = new byte[28];
            for (int i = 0; i < 22; i++)
                reply[4 + i] = (byte)(87 + i);
            byte[] meters = new byte[22];
            Array.Copy(reply, 4, meters, 0, meters.Length);

            var info = new DeviceInformationData();
            info.SetRawVUMeterData(meters);

            Assert.Equal(Enumerable.Range(0, 10).Select(i => -80 + i), info.InChannels);
            Assert.Equal(Enumerable.Range(10, 12).Select(i => -80 + i), info.OutChannels);
        }
    }
}
