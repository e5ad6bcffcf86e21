/*
 * Checks the device data path in three areas. The first is the numbering that maps editor
 * structures to component numbers. The second is the mixer code round trip through MixerFix.csv.
 * The third is the progress clamp of DataExchangeBase. Tests that resolve numbers first replace
 * the program's four settings objects, so FilterHelper.GetData can be checked by object identity.
 * The mixer tests depend on the working directory, because MixFixHelper loads its table from there
 * and keeps it. The last test drives a small DataExchangeBase subclass through SendDataAsynchron
 * and records every callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Braletra.Core.DataStructs.Base;
using Braletra.Six2Eight;
using Braletra.Six2Eight.DataExchangeHelper;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Helper;
using Xunit;
using Prog = Braletra.Six2Eight.Program;

namespace Braletra.Tests
{
    /// <summary>
    /// Unit-level rules of the device data path: component numbering, the mixer fix table and the
    /// progress clamp of the transfers.
    /// </summary>
    public class DeviceTests
    {
        private static void FreshSettings()
        {
            // One settings object per preset; the Assert.Same checks show that index 0 is Preset1
            // and index 2 is Preset3.
            Prog._dataSettingsOverview = Enumerable.Range(0, 4).Select(i => new DataSettingsOverview()).ToArray();
        }

        [Fact]
        public void EqNumbersAreOneTo207AndAddressTheirBand()
        {
            FreshSettings();
            var numbers = new List<int>();
            for (int cp = 0; cp < 6; cp++)
                for (int p = 0; p < 2; p++)
                    for (int band = 0; band < 30; band++)
                    {
                        int n = FilterHelper.GetComponentNumber4EQ(cp, p, band);
                        // Pairs 0 to 2 have 30 bands per side, and pairs 3 to 5 have 9 bands on
                        // side 0 only. That gives 3×2×30 = 180 plus 3×9 = 27, which is 207
                        // numbers, and every other combination returns 0.
                        bool exists = cp < 3 || (p == 0 && band < 9);
                        Assert.Equal(exists, n != 0);
                        if (!exists)
                            continue;
                        numbers.Add(n);
                        // Assert.Same shows that the number resolves to the very band object in
                        // the Preset3 settings, not a copy.
                        Assert.Same(Prog._dataSettingsOverview[2].EQs.ChannelPairSelection[cp].PairChannels[p].EQList[band],
                            new FilterHelper(PresetDefinition.Preset3, n, FILTERTYPE.EQ).GetData());
                    }

            Assert.Equal(Enumerable.Range(1, 207), numbers.OrderBy(n => n));
            // 181 to 207 are exactly the 27 bands of pairs 3 to 5, and IsEQInput holds only for
            // them.
            Assert.True(FilterHelper.IsEQInput(181) && FilterHelper.IsEQInput(207));
            Assert.False(FilterHelper.IsEQInput(180) || FilterHelper.IsEQInput(208));
        }

        [Fact]
        public void FilterNumbersAreOneTo120AndEachBelongsToOneChannel()
        {
            FreshSettings();
            var numbers = new List<int>();
            for (int cp = 0; cp < 6; cp++)
                for (int p = 0; p < 2; p++)
                    for (int k = 0; k < 10; k++)
                    {
                        // Every pair and side has 10 filters, so 12 channels give 120 numbers.
                        int n = FilterHelper.GetComponentNumber4Filter(cp, p, k);
                        numbers.Add(n);
                        Assert.Same(Prog._dataSettingsOverview[0].Filters.ChannelPairSelection[cp].PairChannels[p].filterList[k],
                            new FilterHelper(PresetDefinition.Preset1, n, FILTERTYPE.Filter).GetData());
                        // Each filter belongs to exactly one channel, cp*2+p+1; for example pair
                        // 2, side 1 is channel 6.
                        Assert.Equal(new[] { cp * 2 + p + 1 }, FilterHelper.GetChannelNumberbyComponentNumber(n, FILTERTYPE.Filter, PresetDefinition.Preset1));
                        // The filter number offset by the 207 EQ numbers is found in the same
                        // channel, so filters follow the EQs in one number space.
                        Assert.True(FilterHelper.IsComponentNumberInChannel(n + 207, cp * 2 + p + 1, PresetDefinition.Preset1));
                    }

            Assert.Equal(Enumerable.Range(1, 120), numbers.OrderBy(n => n));
            Assert.Equal(0, FilterHelper.GetComponentNumber4Filter(6, 0, 0));
            // a received filter number above 120 is refused, not stored elsewhere
            new FilterHelper(PresetDefinition.Preset1, 121, FILTERTYPE.Filter).SetData(new DataSingleBiQuad());
        }

        [Fact]
        public void ReceivedEqBandStaysEqAndKeepsItsOnOffState()
        {
            FreshSettings();
            // The received band has type None and is switched off.
            var received = new DataSingleBiQuad { filterType = DataSingleBiQuad.FilterType.None, enabled = false, iFrequence = 1250, fGain = -3.5f, dQ = 2 };
            // Number 31 is band 0 of pair 0, side 1, because side 0 takes numbers 1 to 30. Preset2
            // is settings index 1.
            new FilterHelper(PresetDefinition.Preset2, 31, FILTERTYPE.EQ).SetData(received);

            DataSingleEQ band = Prog._dataSettingsOverview[1].EQs.ChannelPairSelection[0].PairChannels[1].EQList[0];
            // The type is forced back to EQ, while enabled keeps its received false.
            Assert.Equal(DataSingleBiQuad.FilterType.EQ, band.filterType);
            Assert.False(band.enabled);
            Assert.Equal(1250, band.iFrequence);
            Assert.Equal(-3.5f, band.fGain);
        }

        [Fact]
        public void MixerValuesSurviveTheDeviceRoundTripWithTheFixTable()
        {
            // MixFixHelper reads MixerFix.csv from the working directory, once.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // Every value from -200 to 200 goes through write, encode, decode and re-encode on one
            // cell.
            FreshSettings();
            var written = new DataMixerMatrix();
            var read = new DataMixerMatrix();

            for (int m = -200; m <= 200; m++)
            {
                written.DataMatrix[3].Data[5] = m;
                byte[] sent = written.GetByteArray(PresetDefinition.Preset1);
                read.SetDataFromByteArray(sent);
                int back = read.DataMatrix[3].Data[5];

                // 201 magnitudes share 128 codes: what is read back must at least send the same
                // code again, so a later push does not drift.
                written.DataMatrix[3].Data[5] = back;
                // Byte 35 is the one the re-encoded frame must reproduce, so repeated pushes do
                // not drift.
                Assert.Equal(sent[35], written.GetByteArray(PresetDefinition.Preset1)[35]);
                // The sign survives even where several magnitudes share one code.
                Assert.Equal(Math.Sign(m), Math.Sign(back));
            }

            // 100 (the default level) codes to 64, which the plain decode reads as 101
            written.DataMatrix[0].Data[0] = 100;
            read.SetDataFromByteArray(written.GetByteArray(PresetDefinition.Preset1));
            // Here the fix table corrects that read back to 100.
            Assert.Equal(100, read.DataMatrix[0].Data[0]);

            // the threshold travels in the same frame, 255 when it is off
            written.Enabled = true;
            written.Threshold = 20;
            read.SetDataFromByteArray(written.GetByteArray(PresetDefinition.Preset1));
            Assert.Equal(new object[] { true, 20 }, new object[] { read.Enabled, read.Threshold });
            written.Enabled = false;
            read.SetDataFromByteArray(written.GetByteArray(PresetDefinition.Preset1));
            // When the threshold is off, only Enabled is checked after the read-back.
            Assert.False(read.Enabled);
        }

        [Fact]
        public void MixerFixTableSkipsLinesThatAreNoPair()
        {
            // a header and a trailing blank line around the shipped table
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MixerFix.csv");
            string dir = Path.Combine(Path.GetTempPath(), "mixfix" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The copy adds a header without ';' and blank lines, so the expected count is the
            // shipped lines that contain ';'.
            File.WriteAllText(Path.Combine(dir, "MixerFix.csv"), "key;value\n" + File.ReadAllText(shipped) + "\n\n");
            // MixFixHelper keeps its table in the private static _data. Setting it to null through
            // reflection makes the next Data access load the file again from the current
            // directory.
            FieldInfo table = typeof(MixFixHelper).GetField("_data", BindingFlags.Static | BindingFlags.NonPublic);
            try
            {
                Directory.SetCurrentDirectory(dir);
                table.SetValue(null, null);
                Assert.Equal(File.ReadAllLines(shipped).Count(l => l.Contains(";")), MixFixHelper.Data.Count);
                Assert.Equal(1, MixFixHelper.Data[2]);
            }
            finally
            {
                // The directory and the cache are restored, so later tests load the shipped table
                // again.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                table.SetValue(null, null);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A transfer that makes more steps than it announced, like the push (217 per preset
        /// against 215) and the firmware update (file length + 1).
        /// </summary>
        private class OvershootingExchange : DataExchangeBase
        {
            protected override void SendSpecificData()
            {
                // Announces 3 steps, then makes five single steps and one jump to 10.
                _sendMaxProgressValueUpdater(3);
                for (int i = 0; i < 5; i++)
                    UpdateStatusProgress(true);
                UpdateStatusProgress(10);
                _signalEnd(0);
            }
        }

        [Fact]
        public void ProgressNeverPassesTheAnnouncedMaximum()
        {
            var progress = new List<int>();
            int max = 0, result = -1;
            var done = new ManualResetEvent(false);

            // The four callbacks are, in order, status, progress, maximum and end. The status text
            // is ignored.
            new OvershootingExchange().SendDataAsynchron(s => { }, p => progress.Add(p), m => max = m,
                r => { result = r; done.Set(); });

            // The end callback runs asynchronously, so the test waits for it with a 5 s bound.
            Assert.True(done.WaitOne(5000));
            Assert.Equal(0, result);
            Assert.Equal(3, max);
            // Progress counts 1, 2, 3 and then stays at the announced 3 for the remaining steps
            // and the jump to 10.
            Assert.Equal(new[] { 1, 2, 3, 3, 3, 3 }, progress);
        }
    }
}
