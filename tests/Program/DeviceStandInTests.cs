using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper.Delegates;
using Braletra.Six2Eight;
using Braletra.Six2Eight.Communication;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.UserControls;
using Xunit;
using Prog = Braletra.Six2Eight.Program;

namespace Braletra.Tests
{
    /// <summary>
    /// The device stand-in (stubs/dsp-device) on a link of its own, with the program's SerialCom
    /// found on it through IdentifyOurPort, as GetComConfig does. Started once for the device and
    /// automation tests. The stand-in plays a 8to12Pro: a program of another model scanning the
    /// same /dev/ttyUSB* links on this machine does not take it for its device.
    /// </summary>
    public class DeviceStandInFixture : IDisposable
    {
        private readonly Process _device;

        public string Link { get; }
        public SerialCom Com { get; }

        public DeviceStandInFixture()
        {
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourceFile()), "../.."));
            var random = new Random();
            do
            {
                Link = "/dev/ttyUSB9" + random.Next(100, 1000);
            } while (File.Exists(Link));

            _device = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" --model 8to12Pro --firmware 1.7 --link {1}", Path.Combine(root, "stubs/dsp-device/dsp_device.py"), Link))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            Task<string> ready = _device.StandardOutput.ReadLineAsync();
            if (!ready.Wait(10000) || ready.Result != Link)
                throw new InvalidOperationException("the device stand-in did not start on " + Link);

            // MixFixHelper reads MixerFix.csv from the working directory
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Prog.InitLogging();
            PrepareEditor();
            Com = new SerialCom();
            DataExchanger.SetSerialComObject(Com);
            Connect();
        }

        private static string SourceFile([CallerFilePath] string path = "")
        {
            return path;
        }

        /// <summary>
        /// A fresh editor state of the device's model, without a main window.
        /// </summary>
        public static void PrepareEditor()
        {
            Prog.SetRunningMode(RunningMode.Mode8to12Pro);
            Prog._mainForm = null;
            Prog.InitDataStructs();
            Prog._charCalculator.StopCalculation();
            DataExchanger.DSPMuted = false;
            DropStatusHandlers();
        }

        /// <summary>
        /// Main windows of earlier tests were disposed without closing, so their status bar
        /// handlers are still registered with SerialCom.
        /// </summary>
        public static void DropStatusHandlers()
        {
            foreach (string name in new[] { "_OnConnectionStatusChanged", "_OnPresetChanged" })
                typeof(SerialCom).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>
        /// Ends a main window of a test: the program forgets it and its routing handler, and
        /// SerialCom its status bar handlers.
        /// </summary>
        public static void DisposeMainWindow(frmMain window)
        {
            Prog._mainForm = null;
            if (window != null)
                window.Dispose();
            Prog.ChannelMemberShipChanged = null;
            DropStatusHandlers();
        }

        /// <summary>
        /// One search pass of GetComConfig (until found, at most a few passes); the device must be
        /// found on our link, not on another stand-in of this machine.
        /// </summary>
        public void Connect()
        {
            for (int pass = 0; pass < 3 && !Com.IdentifyOurPort(); pass++)
                Thread.Sleep(1000);
            Assert.True(DataExchanger.IsInitialized());
            Assert.Equal(Link, DataExchanger.GetComPort());
        }

        public void Dispose()
        {
            DataExchanger.UnconnectDevice();
            DataExchanger.SetSerialComObject(null);
            Process.Start("kill", "-TERM " + _device.Id).WaitForExit();
            if (!_device.WaitForExit(5000))
                _device.Kill();
            if (File.Exists(Link))
                File.Delete(Link);
        }
    }

    [CollectionDefinition("DeviceStandIn")]
    public class DeviceStandInCollection : ICollectionFixture<DeviceStandInFixture>
    {
    }

    /// <summary>
    /// The device jobs against the stand-in (J3, J4, J5, J6, J27): sync in both directions, the
    /// PIN check, factory defaults and the firmware update.
    /// </summary>
    [Collection("DeviceStandIn")]
    public class DeviceStandInTests
    {
        private readonly DeviceStandInFixture _fixture;

        public DeviceStandInTests(DeviceStandInFixture fixture)
        {
            _fixture = fixture;
            DeviceStandInFixture.PrepareEditor();
        }

        private static DataExchangeBase NewExchange(string typeName, params object[] args)
        {
            return (DataExchangeBase)Activator.CreateInstance(typeof(Prog).Assembly.GetType("Braletra.Six2Eight." + typeName),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        /// <summary>
        /// Runs a transfer (start returns at once, the end comes through the SignalEnd) and
        /// returns its end code.
        /// </summary>
        private static int RunTransfer(Action<SignalEnd> start, int timeoutSeconds)
        {
            int result = -1;
            var done = new ManualResetEvent(false);
            start(r => { result = r; done.Set(); });
            Assert.True(done.WaitOne(timeoutSeconds * 1000), "the transfer did not end");
            return result;
        }

        private static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static string Xml(DataSettingsOverview settings)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(DataSettingsOverview)).Serialize(writer, settings);
            return writer.ToString();
        }

        /// <summary>
        /// Different values in every preset: levels (one channel muted), delays, phases, the four
        /// mixers with their settings and thresholds, EQ bands and filters.
        /// </summary>
        private static void FillEditor()
        {
            int[] mixerValues = { 0, 100, -100, 60, -60, 200, 10, -75 };
            for (int p = 0; p < 4; p++)
            {
                DataSettingsOverview s = Prog._dataSettingsOverview[p];
                for (int ch = 0; ch < 12; ch++)
                {
                    s.gainLevel.channels[ch] = 2 * p + 3 * ch;
                    s.phaseShift.channels[ch] = (ch + p) % 3 == 0 ? 1 : 0;
                }
                s.gainLevel.Mute(p + 1);
                for (int ch = 0; ch < 18; ch++)
                    s.timeDelay.channels[ch] = 100 * p + 7 * ch;

                s.mixer.Delay = 4 + p;
                for (int m = 0; m < 4; m++)
                {
                    DataMixerMatrix matrix = s.mixer.MixerMatrix[m];
                    for (int row = 0; row < matrix.DataMatrix.Length; row++)
                        for (int k = 0; k < matrix.DataMatrix[row].Data.Length; k++)
                            matrix.DataMatrix[row].Data[k] = mixerValues[(row + k + m + p) % mixerValues.Length];
                    // the device keeps one threshold byte per mixer: mixer 1's is also the
                    // switching-off delay, a disabled mixer's is 255
                    matrix.Enabled = m != 2;
                    matrix.Threshold = m == 0 ? s.mixer.Delay : m == 2 ? 255 : 16 * m + p;
                    matrix.RoutingInformation = p + 1;
                    matrix.PresetSettings.EQ = (PresetDefinition)((p + 1) % 4);
                    matrix.PresetSettings.Filter = (PresetDefinition)p;
                    matrix.PresetSettings.Delay = (PresetDefinition)((p + m) % 4);
                    matrix.InputSignalTrigger = m % 3;
                    matrix.BackfadeDelay = 3 + m;
                }

                for (int cp = 0; cp < 6; cp++)
                {
                    DataSingleEQ band = s.EQs.ChannelPairSelection[cp].PairChannels[0].EQList[cp + p];
                    band.fGain = -6 + p + cp;
                    band.iFrequence = 250 * (cp + 1);
                    band.dQ = 2;
                    band.enabled = cp != 1;

                    DataSingleBiQuad filter = s.Filters.ChannelPairSelection[cp].PairChannels[1].filterList[p];
                    filter.enabled = true;
                    filter.filterType = cp % 2 == 0 ? DataSingleBiQuad.FilterType.HighPass : DataSingleBiQuad.FilterType.LowPass;
                    filter.slewRate = DataSingleBiQuad.SlewRate.SR12DB;
                    filter.qSelection = DataSingleBiQuad.QSelection.Butterworth;
                    filter.iFrequence = 100 + 1000 * cp;
                }
            }
        }

        [Fact]
        public void AllFourPresetsWrittenToTheDeviceReadBackIntoAFreshEditor()
        {
            FillEditor();
            DataExchangeBase push = NewExchange("InitialDataExchange");
            Assert.Equal(0, RunTransfer(end => push.SendDataAsynchron(s => { }, p => { }, m => { }, end, false), 150));
            string[] written = Prog._dataSettingsOverview.Select(Xml).ToArray();

            Prog.InitDataStructs();
            Prog._charCalculator.StopCalculation();
            DataExchangeBase read = NewExchange("InitialDataExchange");
            MethodInfo getData = read.GetType().GetMethod("GetDataAsynchron");
            Assert.Equal(0, RunTransfer(end => getData.Invoke(read, new object[] {
                new SendStatusMessage(s => { }), new SendProgress(p => { }), new SendMaxProgressValue(m => { }), end }), 150));

            for (int p = 0; p < 4; p++)
                Assert.Equal(written[p], Xml(Prog._dataSettingsOverview[p]));
        }

        [Fact]
        public void AWrongPinIsRefusedAndTheDevicesPinOpensTheSync()
        {
            PresetDefinition preset = DataExchanger.GetPreset();
            Prog.SetDevicePWD("2468");
            Assert.True(DataExchanger.SendMixerSettings(preset, 4, false));

            // the next connect reads the PIN block (StartDataSync) and checks its CRC
            Prog.SetDevicePWD(string.Empty);
            Assert.True(DataExchanger.SendMixerSettings(preset, 4, true));
            Assert.Equal("2468", Prog.GetDevicePWD());

            using (var question = new frmSyncDirectionQuestion())
            {
                MethodInfo checkPwd = typeof(frmSyncDirectionQuestion).GetMethod("CheckPWD", BindingFlags.Instance | BindingFlags.NonPublic);
                TextBox oldPin = (TextBox)question.Controls.Find("txtOldPIN", true).Single();
                bool accepted = true;

                oldPin.Text = "2486";
                ModalDialogs.CloseDialogsWhile(() => accepted = (bool)checkPwd.Invoke(question, null));
                Assert.False(accepted);

                oldPin.Text = "2468";
                Assert.True((bool)checkPwd.Invoke(question, null));
            }

            // a new PIN is kept only when the push is confirmed, and switching the protection off
            // drops it
            Prog.SetDevicePWD(string.Empty);
            using (var question = new frmSyncDirectionQuestion())
            {
                ((RadioButton)question.Controls.Find("radioActivated", true).Single()).Checked = true;
                question.Controls.Find("txtNewPIN1", true).Single().Text = "1357";
                question.Controls.Find("txtNewPIN2", true).Single().Text = "1357";
                Assert.Equal(1, ModalDialogs.CloseDialogsWhile(() => Click(question, "btn2Amp_Click")));
                Assert.Equal(string.Empty, Prog.GetDevicePWD());

                ((RadioButton)question.Controls.Find("radioDeActivated", true).Single()).Checked = true;
                Assert.Equal(0, ModalDialogs.CloseDialogsWhile(() => Click(question, "btn2App_Click")));
                Assert.Equal(DialogResult.Yes, question.DialogResult);
                Assert.Equal(string.Empty, Prog.GetDevicePWD());
            }

            // protection off again: the block reads back as no PIN
            Prog.SetDevicePWD(string.Empty);
            Assert.True(DataExchanger.SendMixerSettings(preset, 4, false));
            Prog.SetDevicePWD("0000");
            Assert.True(DataExchanger.SendMixerSettings(preset, 4, true));
            Assert.Equal(string.Empty, Prog.GetDevicePWD());
        }

        [Fact]
        public void FactoryDefaultsResetThePresetOnTheDevice()
        {
            DataSettingsOverview s = Prog._dataSettingsOverview[2];
            s.gainLevel.channels[0] = 30;
            s.gainLevel.Mute(1);
            s.timeDelay.channels[5] = 400;
            Assert.True(DataExchanger.SendChanges4DelayOrGain(PresetDefinition.Preset3, SingleTimeDelay.DisplayMode.Level));
            Assert.True(DataExchanger.SendChanges4DelayOrGain(PresetDefinition.Preset3, SingleTimeDelay.DisplayMode.Delay));

            Assert.True(DataExchanger.SendFactoryDefaults(PresetDefinition.Preset3));

            Assert.True(DataExchanger.SendChanges4DelayOrGain(PresetDefinition.Preset3, SingleTimeDelay.DisplayMode.Level, true));
            Assert.True(DataExchanger.SendChanges4DelayOrGain(PresetDefinition.Preset3, SingleTimeDelay.DisplayMode.Delay, true));
            Assert.Equal(0, s.gainLevel.channels[0]);
            Assert.False(s.gainLevel.IsMuted(1));
            Assert.Equal(0, s.timeDelay.channels[5]);
        }

        [Fact]
        public void AFirmwareFileSentLineByLineIsInstalledOnTheDevice()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "firmware", "Rensazo_8to12Pro_1.8.hex");
            Assert.Equal(1.7f, DataExchanger.GetFirmwareVersion(), 2);
            var progress = new System.Collections.Generic.List<int>();
            int max = 0;

            // without a device no line is sent, which ends as a failure
            DataExchanger.UnconnectDevice();
            DataExchangeBase offline = NewExchange("DataExchange4FirmwareUpdate", file);
            Assert.Equal(1, RunTransfer(end => offline.SendDataAsynchron(s => { }, p => { }, m => { }, end, false), 10));
            _fixture.Connect();

            DataExchangeBase update = NewExchange("DataExchange4FirmwareUpdate", file);
            Assert.Equal(0, RunTransfer(end => update.SendDataAsynchron(s => { }, p => progress.Add(p), m => max = m, end, false), 60));
            Assert.Equal((int)new FileInfo(file).Length, max);
            Assert.Equal(max, progress.Last());

            // after the upload the program lets the device go; the next search finds the new version
            DataExchanger.UnconnectDevice();
            _fixture.Connect();
            Assert.Equal(1.8f, DataExchanger.GetFirmwareVersion(), 2);
        }
    }

    /// <summary>
    /// Closes every form an action opens modally (message boxes included) after a moment, and
    /// tells how many it closed.
    /// </summary>
    internal static class ModalDialogs
    {
        public static int CloseDialogsWhile(Action action)
        {
            int closed = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    form.Close();
                    closed++;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return closed;
        }
    }
}
