/*
 * Tests the automation contract end to end. The server implementation type is looked up by name in
 * the program assembly, hosted through ThreadedServiceHost on a free loopback port, and called
 * through a net.tcp channel. The test first checks refusals while disconnected and before a preset
 * exists. It then applies delay, gain, phase, EQ, filter and mute calls and inspects the preset's
 * live settings. Finally it rebuilds the data structures and reads each section back from the
 * fixture's device, so the values must have reached the device and not only the editor. The
 * collection attribute keeps this class from running in parallel with others in the same
 * collection.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.InterprocessCommunication.Interface;
using Braletra.Six2Eight;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.UserControls;
using Xunit;
using Prog = Braletra.Six2Eight.Program;

namespace Braletra.Tests
{
    /// <summary>
    /// The automation interface (J30): CommunicationServerImplementation hosted through
    /// ThreadedServiceHost with the binding Program.StartWCFHostIfNeeded uses, called through a
    /// WCF channel, with the device stand-in connected.
    /// </summary>
    [Collection("DeviceStandIn")]
    public class AutomationTests
    {
        private readonly DeviceStandInFixture _fixture;

        public AutomationTests(DeviceStandInFixture fixture)
        {
            _fixture = fixture;
            // This runs once per test, because xUnit constructs the class per test; the fixture
            // itself is shared across the collection.
            DeviceStandInFixture.PrepareEditor();
        }

        private static int FreePort()
        {
            // Port 0 makes the system choose a free port. The listener is stopped at once so the
            // service host can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void EveryOperationReachesThePresetAndTheDevice()
        {
            string port = FreePort().ToString();
            // ConfigurationInformation.URL is a format string that takes the port as {0}.
            string url = string.Format(ConfigurationInformation.URL, port);
            // The implementation type is known only by name, so the generic host type is built at
            // run time.
            Type hostType = typeof(ThreadedServiceHost<,>).MakeGenericType(
                typeof(Prog).Assembly.GetType("Braletra.Six2Eight.WCFServer.CommunicationServerImplementation"), typeof(IDSPAutomation));
            // Activator picks the (url, port, binding) constructor. As CoreHelperTests shows, the
            // host serves once it is constructed.
            object host = Activator.CreateInstance(hostType, url, port, new NetTcpBinding());
            var factory = new ChannelFactory<IDSPAutomation>(new NetTcpBinding(), new EndpointAddress(url));
            IDSPAutomation dsp = factory.CreateChannel();
            frmMain window = null;
            try
            {
                // the device is lost: nothing is sent
                DataExchanger.UnconnectDevice();
                // While disconnected, the calls answer false instead of throwing.
                Assert.False(dsp.IsDSPConnected());
                Assert.False(dsp.SetGainLevel(-3, 1));

                _fixture.Connect();
                Assert.True(dsp.IsDSPConnected());

                // found, but no preset yet (the main window sets it after the sync)
                window = new frmMain(null);
                // The window is registered as the program's main form, but the gain call is still
                // refused until the preset is set from the device below.
                Prog._mainForm = window;
                Assert.False(dsp.SetGainLevel(-3, 1));
                window.SetPresetDefinition4AllControls(DataExchanger.GetPreset());
                PresetDefinition preset = Prog.GetCurrentPreset();
                Assert.NotEqual(PresetDefinition.Undefined, preset);
                // s is the live settings object of that preset, so the asserts below see exactly
                // what the automation calls stored.
                DataSettingsOverview s = Prog._dataSettingsOverview[(int)preset];

                // 2.5 ms at 48 kHz = 120 samples; input channel 2 lies in slot 13
                Assert.True(dsp.SetTimeDelay(2.5f, 3, true));
                // 1 ms at 48 kHz is 48 samples, and false marks the channel as an input.
                Assert.True(dsp.SetTimeDelay(1f, 2, false));
                Assert.True(dsp.SetGainLevel(-6.5f, 4));
                Assert.True(dsp.SetPhaseShift(true, 5));
                Assert.True(dsp.SetEQ(1, 0, 4, 2f, -4.5f, 800));
                Assert.True(dsp.SetFilter(2, 1, 0, true, DataSingleBiQuad.FilterType.LowPass, DataSingleBiQuad.SlewRate.SR12DB,
                    DataSingleBiQuad.QSelection.Butterworth, 0.9f, 0, 1200));
                // Output channel numbers are one-based, so channel 3 is index 2.
                Assert.Equal(120, s.timeDelay.channels[2]);
                Assert.Equal(48, s.timeDelay.channels[13]);
                // These asserts compare raw stored codes, 13 for the -6.5 dB gain and 1 for the
                // inverted phase, not dB values.
                Assert.Equal(13, s.gainLevel.channels[3]);
                Assert.Equal(1, s.phaseShift.channels[4]);
                DataSingleBiQuad filter = s.Filters.ChannelPairSelection[2].PairChannels[1].filterList[0];
                // SetFilter was given Q 0 with a Butterworth selection. The stored dQ stays 0, and
                // BiQuadCalculatorTests shows that a Q of 0 is calculated as Butterworth.
                Assert.Equal(0.0, filter.dQ);

                // mute and unmute channel 3 with channel 4 muted: the neighbours keep their state
                Assert.True(dsp.MuteChannel(4, true));
                Assert.True(dsp.MuteChannel(3, true));
                // MuteChannel is one-based while IsMuted takes an index: channel 4 is index 3 and
                // channel 3 is index 2.
                Assert.True(s.gainLevel.IsMuted(2) && s.gainLevel.IsMuted(3) && !s.gainLevel.IsMuted(1));
                Assert.True(dsp.MuteChannel(3, false));
                Assert.True(!s.gainLevel.IsMuted(2) && s.gainLevel.IsMuted(3) && !s.gainLevel.IsMuted(1));
                // Channel 12 shows that both calls succeed at the top of the range, and the
                // read-back below checks that index 11 ends unmuted.
                Assert.True(dsp.MuteChannel(12, true));
                Assert.True(dsp.MuteChannel(12, false));

                // what the device holds now, read back into a fresh editor state
                Prog.InitDataStructs();
                Prog._charCalculator.StopCalculation();
                s = Prog._dataSettingsOverview[(int)preset];
                // Each call with true fills the fresh settings from the fixture's device, and all
                // of them must succeed before any value is compared.
                Assert.True(DataExchanger.SendChanges4DelayOrGain(preset, SingleTimeDelay.DisplayMode.Delay, true));
                Assert.True(DataExchanger.SendChanges4DelayOrGain(preset, SingleTimeDelay.DisplayMode.Level, true));
                Assert.True(DataExchanger.SendPhaseShift(preset, true));
                Assert.True(DataExchanger.SendEQ(preset, 1, 0, 4, true));
                Assert.True(DataExchanger.SendFilters(preset, null, true));

                Assert.Equal(120, s.timeDelay.channels[2]);
                Assert.Equal(48, s.timeDelay.channels[13]);
                // Only the low byte of GetValue is compared with the 13 stored earlier.
                Assert.Equal(13, s.gainLevel.GetValue(3) & 0xFF);
                Assert.True(!s.gainLevel.IsMuted(2) && s.gainLevel.IsMuted(3) && !s.gainLevel.IsMuted(11));
                Assert.Equal(1, s.phaseShift.channels[4]);
                DataSingleEQ band = s.EQs.ChannelPairSelection[1].PairChannels[0].EQList[4];
                Assert.Equal(800, band.iFrequence);
                // Gain and Q are compared to one decimal place.
                Assert.Equal(-4.5f, band.fGain, 1);
                Assert.Equal(2, band.dQ, 1);
                filter = s.Filters.ChannelPairSelection[2].PairChannels[1].filterList[0];
                Assert.True(filter.enabled);
                Assert.Equal(DataSingleBiQuad.FilterType.LowPass, filter.filterType);
                Assert.Equal(DataSingleBiQuad.SlewRate.SR12DB, filter.slewRate);
                // For the filter, only enabled, type, slope and frequency are compared after the
                // read-back.
                Assert.Equal(1200, filter.iFrequence);
            }
            finally
            {
                ((ICommunicationObject)dsp).Abort();
                // The channel and factory are aborted rather than closed. The host is stopped
                // through reflection because its type is only known at run time, and the window is
                // disposed last.
                factory.Abort();
                hostType.GetMethod("Stop").Invoke(host, null);
                DeviceStandInFixture.DisposeMainWindow(window);
            }
        }
    }
}
