/*
 * Checks how presets are copied into the program's static preset array. A private instance method
 * of frmMain is reached by reflection on an instance whose constructor never ran, and its result
 * is read back from Prog._dataSettingsOverview. Each test must call FreshPresets first, because
 * both tests write into that shared array, and the Program collection keeps them from running
 * alongside other tests that use it. One test round-trips a preset through an XML file and copies
 * only some parts of it. The other copies a whole preset, then checks that the target gets objects
 * of its own and that the other presets stay unchanged.
 */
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
    /// dialogs in front of it do not run under Mono); the device information window (J23) is tested
    /// against the device stand-in (ScreensDeviceTests).
    /// </summary>
    [Collection("Program")]
    public class PresetCopyTests
    {
        /// <summary>
        /// Invokes frmMain.CopyData(source, target, selection) and returns its bool. The overload
        /// is picked by the runtime type of source, so a DataSettingsOverview argument selects the
        /// overload taking that type. If no overload matches, GetMethod returns null and the Invoke
        /// call throws.
        /// </summary>
        private static bool CopyData(object source, int target, PresetCopySelection selection)
        {
            // CopyData uses the window only for its error box.
            frmMain form = (frmMain)FormatterServices.GetUninitializedObject(typeof(frmMain));
            // The finalizer is suppressed so that it never runs on a form whose constructor was
            // skipped by GetUninitializedObject.
            GC.SuppressFinalize(form);
            MethodInfo copy = typeof(frmMain).GetMethod("CopyData", BindingFlags.Instance | BindingFlags.NonPublic,
                null, new[] { source.GetType(), typeof(int), typeof(PresetCopySelection) }, null);
            return (bool)copy.Invoke(form, new[] { source, target, selection });
        }

        /// <summary>
        /// Serializes a preset to an XML string, so whole presets can be compared by value before
        /// and after a copy.
        /// </summary>
        private static string Xml(DataSettingsOverview preset)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(DataSettingsOverview)).Serialize(writer, preset);
            return writer.ToString();
        }

        /// <summary>
        /// Sets the 8-to-12 running mode and replaces the shared array with four default presets,
        /// so indices 0 to 3 exist and all start equal.
        /// </summary>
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
            // Marks one value in each part of the file. The asserts below show that gain, delay
            // channel 0 and the filter arrive, while delay channel 12, the EQ gain and the mixer
            // delay belong to parts left out of the copy.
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

                // The four parts set to false here are left out of the copy; the asserts below
                // show that gain, delay channel 0 and the output filters are still copied.
                var onlyOut = new PresetCopySelection { MixerSettings = false, InputEQ = false, InputDelay = false, MainEQ = false };
                Assert.True(CopyData(read, 1, onlyOut));
            }
            finally
            {
                File.Delete(path);
            }

            // The parts that were left out are compared with a fresh default preset, so the check
            // holds whatever the default values are.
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
            // Gives each preset its own values (gain channel 3 = i + 1, one EQ gain = i, mixer
            // delay = 10 + i), so a value tells which preset it came from; preset 0, for example,
            // holds 1, 0 and 10.
            for (int i = 0; i < 4; i++)
            {
                Prog._dataSettingsOverview[i].gainLevel.channels[3] = i + 1;
                Prog._dataSettingsOverview[i].EQs.ChannelPairSelection[1].PairChannels[1].EQList[4].fGain = i;
                Prog._dataSettingsOverview[i].mixer.Delay = 10 + i;
            }
            // Preset 0's main mixer links its EQ to Preset4, a link that the copy must not carry
            // over to the target.
            Prog._dataSettingsOverview[0].mixer.MixerMatrix[0].PresetSettings.EQ = PresetDefinition.Preset4;
            // XML snapshots of the three presets that are not the target, taken before the copy.
            string[] others = new[] { 0, 1, 3 }.Select(i => Xml(Prog._dataSettingsOverview[i])).ToArray();

            Assert.True(CopyData(Prog._dataSettingsOverview[0], 2, new PresetCopySelection()));

            DataSettingsOverview target = Prog._dataSettingsOverview[2];
            Assert.Equal(1, target.gainLevel.channels[3]);
            Assert.Equal(0, target.EQs.ChannelPairSelection[1].PairChannels[1].EQList[4].fGain);
            Assert.Equal(10, target.mixer.Delay);
            // the target keeps its own preset links; an unset one now names the target itself
            Assert.Equal(PresetDefinition.Preset3, target.mixer.MixerMatrix[0].PresetSettings.EQ);
            Assert.Equal(others, new[] { 0, 1, 3 }.Select(i => Xml(Prog._dataSettingsOverview[i])).ToArray());

            // Changing the source after the copy must leave the target as it was; this fails if
            // the copy shares the EQ or mixer objects with the source instead of making its own.
            Prog._dataSettingsOverview[0].EQs.ChannelPairSelection[1].PairChannels[1].EQList[4].fGain = 9;
            Prog._dataSettingsOverview[0].mixer.Delay = 99;
            Assert.Equal(0, target.EQs.ChannelPairSelection[1].PairChannels[1].EQList[4].fGain);
            Assert.Equal(10, target.mixer.Delay);
        }
    }
}
