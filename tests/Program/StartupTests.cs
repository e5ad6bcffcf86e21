/*
 * Tests start-up pieces of the program: the main window as frmMain builds it, the language switch
 * and a preset file round-trip through XmlSerializer. It also covers command-line parsing, the
 * update check's version comparison, the update question and status dialogs, and the tutorial
 * mapping files. Tests that build a main window set an en-US culture first. In finally they
 * restore the saved culture, dispose the window and stop Prog._charCalculator, since the program
 * data and the thread culture are shared across the Program collection. The dialog tests act on a
 * dialog through a WinForms timer or a worker thread while ShowDialog or ShowIt blocks the test
 * thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.SelfUpdater;
using Braletra.Six2Eight;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Common;
using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.Modal_Forms;
using Braletra.Six2Eight.UserControls;
using log4net.Appender;
using Xunit;
using Prog = Braletra.Six2Eight.Program;

namespace Braletra.Tests
{
    /// <summary>
    /// Start-up (J1, J2, J18, J24, J25): the main window, the start-up dialogs, the update check's
    /// version, the command line, the tutorial mappings and a saved preset file.
    /// </summary>
    [Collection("Program")]
    public class StartupTests
    {
        /// <summary>
        /// Finds exactly one control with this name anywhere below parent; Single throws when there
        /// is none or more than one.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Resets logging and the data, clears ChannelMemberShipChanged, sets the model's running
        /// mode and the culture, then builds the window. The splash's Close is handed to frmMain so
        /// the window can close it.
        /// </summary>
        private static frmMain NewMainWindow(RunningMode mode, SplashScreen splash)
        {
            Prog.InitLogging();
            Prog.InitDataStructs();
            Prog.ChannelMemberShipChanged = null;
            Prog.SetRunningMode(mode);
            // the culture Windows gives the program (the test host has the invariant one)
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            return new frmMain(splash.Close);
        }

        [Fact]
        public void MainWindowBuildsItsFiveScreensForTheModelAndClosesTheSplash()
        {
            // Saved so that both cultures can be restored in finally.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            var splashForm = new frmSplash();
            var splash = new SplashScreen(splashForm);
            splash.Show();
            frmMain window = NewMainWindow(RunningMode.Mode6to8AS, splash);
            try
            {
                Assert.IsType<StartControl>(window.GetSpecificUserControl(CustomUserControls.StartPanel));
                Assert.IsType<SettingsOverviewControl>(window.GetSpecificUserControl(CustomUserControls.OverviewSettingsControl));
                Assert.IsType<Mixer>(window.GetSpecificUserControl(CustomUserControls.Mixer));
                Assert.IsType<OutControl>(window.GetSpecificUserControl(CustomUserControls.OutControl));
                Assert.IsType<MainControl>(window.GetSpecificUserControl(CustomUserControls.MainControl));
                // The window title starts with the model's resource name, with its line breaks
                // turned into spaces.
                Assert.StartsWith(Resources.BraletraOne_6to8AS.Replace("\r\n", " "), window.Text);
                // eight mute buttons in this model; save/load and the screens wait for a preset
                Assert.Equal(8, Enumerable.Range(1, 12).Count(i => window.Controls.Find("btnCH" + i, true).Length == 1));
                Assert.False(Find<Button>(window, "btnSave").Enabled);
                Assert.False(Find<Button>(window, "btnOut").Enabled);
                // The splash form is already disposed once the constructor has returned, through
                // the Close passed in.
                Assert.True(splashForm.IsDisposed);
                Assert.True(Find<SplitContainer>(window, "splitContainer2").Panel1.ClientSize.Height >= 690);
            }
            finally
            {
                window.Dispose();
                Prog._charCalculator.StopCalculation();
                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ChoosingDeutschRelocalisesTheWindowsCaptions()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            frmMain window = NewMainWindow(RunningMode.Mode8to12AS, new SplashScreen(new frmSplash()));
            ComboBox languages = Find<ComboBox>(window, "cmbLanguage");
            // Restored in finally so that the language choice does not carry over to later tests.
            int before = languages.SelectedIndex;
            try
            {
                CultureInfo german = new CultureInfo("de");
                // Deutsch is the first of the twelve languages
                languages.SelectedIndex = 0;

                // Selecting the entry switches the thread's UI culture to German at once. The
                // captions are compared with the German resource strings, and the label must
                // differ from the English one.
                Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
                Assert.Equal(Resources.ResourceManager.GetString("BackESC", german), Find<Button>(window, "btnBack").Text);
                Assert.Equal(Resources.ResourceManager.GetString("btnSave", german), Find<Button>(window, "btnSave").Text);
                Assert.Equal(Resources.ResourceManager.GetString("lblLanguage", german), Find<Label>(window, "lblLanguage").Text);
                Assert.NotEqual(Resources.ResourceManager.GetString("lblLanguage", new CultureInfo("en")), Find<Label>(window, "lblLanguage").Text);
                // kept for the next start
                string key = @"HKEY_CURRENT_USER\" + Resources.ResourceManager.GetString("RegistryCurrentUserPath", new CultureInfo("en"));
                Assert.Equal("0", Microsoft.Win32.Registry.GetValue(key, "CultureIndex", null));
            }
            finally
            {
                languages.SelectedIndex = before;
                window.Dispose();
                Prog._charCalculator.StopCalculation();
                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SavedPresetFileReadsBackEqual()
        {
            // Edits preset index 2 so that the file holds non-default gain, mute, delay, mixer and
            // filter values.
            Prog.InitDataStructs();
            Prog._charCalculator.StopCalculation();
            DataSettingsOverview preset = Prog._dataSettingsOverview[2];
            preset.gainLevel.SetValue(12, 3);
            preset.gainLevel.Mute(5);
            preset.timeDelay.SetValue(480, 1);
            preset.mixer.Delay = 7;
            DataSingleBiQuad filter = preset.Filters.ChannelPairSelection[1].PairChannels[0].filterList[0];
            filter.filterType = DataSingleBiQuad.FilterType.BandStop;
            filter.slewRate = DataSingleBiQuad.SlewRate.SR24DB;
            filter.qSelection = DataSingleBiQuad.QSelection.Butterworth;
            filter.iFrequence = 80;

            // as btnSave_Click writes and LoadSettingsFromFile reads a preset file
            var serializer = new XmlSerializer(typeof(DataSettingsOverview));
            string file = Path.GetTempFileName();
            try
            {
                using (TextWriter writer = new StreamWriter(file))
                {
                    serializer.Serialize(writer, preset);
                }
                DataSettingsOverview read;
                using (TextReader reader = new StreamReader(file))
                {
                    read = (DataSettingsOverview)serializer.Deserialize(reader);
                }

                // Serializing the read object again must give the file's text. A StringWriter
                // declares utf-16, so that is replaced with utf-8 before the comparison.
                var again = new StringWriter();
                serializer.Serialize(again, read);
                Assert.Equal(File.ReadAllText(file), again.ToString().Replace("utf-16", "utf-8"));
                Assert.True(read.gainLevel.IsMuted(5));
                // filter is the edited object from the program data, compared field by field with
                // IsEqual.
                Assert.True(filter.IsEqual(read.Filters.ChannelPairSelection[1].PairChannels[0].filterList[0]));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CommandLineWithoutModeLeavesTheModeUndefined()
        {
            // With no arguments the mode is Undefined and RunAutomated is off. A RunningMode:
            // argument names the enum value, and /runautomated turns automation on.
            var none = new CmdLineHelper(new string[0]);
            Assert.Equal(RunningMode.Undefined, none.Mode);
            Assert.False(none.RunAutomated);

            var given = new CmdLineHelper(new[] { "RunningMode:Mode6to8AS", "/runautomated" });
            Assert.Equal(RunningMode.Mode6to8AS, given.Mode);
            Assert.True(given.RunAutomated);

            // The value must match the enum name's case: Mode6to8as gives Undefined.
            Assert.Equal(RunningMode.Undefined, new CmdLineHelper(new[] { "RunningMode:Mode6to8as" }).Mode);
        }

        [Fact]
        public void ProgramVersionIsReadByTheUpdateCheck()
        {
            // what Application.ProductVersion gives when Rensazo.exe runs
            Assembly program = typeof(Prog).Assembly;
            var informational = (AssemblyInformationalVersionAttribute)program.GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute));
            // Falls back to the assembly version when the informational version attribute is
            // absent.
            string productVersion = informational != null ? informational.InformationalVersion : program.GetName().Version.ToString();

            VersionsInfo current = new VersionsInfo(productVersion);
            VersionsInfo newer = new VersionsInfo(productVersion);
            // newer differs from current only by a build number one higher, and it carries the
            // setup and news links.
            newer.BuildNumber++;
            newer.URL = "setup";
            newer.NewsURL = "news";
            var versions = new Versions();
            versions.availableVersions.Add(newer);

            string url, news;
            // A newer entry in availableVersions is reported with its URL; once the list holds
            // only the current version, nothing is reported.
            Assert.True(versions.NewVersionAvailable(current, out url, out news));
            Assert.Equal("setup", url);
            versions.availableVersions[0] = current;
            Assert.False(versions.NewVersionAvailable(current, out url, out news));
        }

        [Fact]
        public void UpdateQuestionShowsTheNewsAndAnswersYes()
        {
            string news = Path.GetTempFileName();
            try
            {
                // A minimal RTF file whose text the dialog must show.
                File.WriteAllText(news, @"{\rtf1\ansi Version 9 news\par}");
                var question = new frmInformation(news, false, null);
                Assert.Contains("Version 9 news", Find<RichTextBox>(question, "rtbInformation").Text);
                // The timer clicks Yes on the UI thread 300 ms after ShowDialog starts blocking,
                // and stops itself first so it clicks only once.
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (s, e) => { timer.Stop(); Find<Button>(question, "btnYes").PerformClick(); };
                timer.Start();
                Assert.Equal(DialogResult.Yes, question.ShowDialog());
                // The dialog's title is the Question resource string.
                Assert.Equal(Resources.Question, question.Text);
            }
            finally
            {
                File.Delete(news);
            }
        }

        [Fact]
        public void TutorialIndexFrom1000ReadsThePdfMappingBelowItTheVideoMapping()
        {
            Prog.InitLogging();
            // Log events go to a MemoryAppender, so the test can read which mapping file the
            // tutorial call tried to open.
            var log = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(Prog).Assembly), log);
            Func<int, string> mappingRead = index =>
            {
                log.Clear();
                // the test host's start-up folder has no mapping files: the message names the one read
                ModalDialogs.CloseDialogsWhile(() => Prog.ShowVideoOrPdfTutorial(index));
                return string.Join("\n", log.GetEvents().Select(e => e.RenderedMessage));
            };
            // MixerOptPdf reads pdftutorials.xml and MixerOpt reads videotutorials.xml.
            Assert.Contains("pdftutorials.xml", mappingRead((int)HelpIndex.MixerOptPdf));
            Assert.Contains("videotutorials.xml", mappingRead((int)HelpIndex.MixerOpt));

            // beside the program every help index has its entry (array position index % 1000)
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            var serializer = new XmlSerializer(typeof(DataVideoData));
            // Negative enum values are skipped. Each index picks its file by whether it is at
            // least 1000 and its entry by index % 1000, so 1003, for example, reads entry 3 of
            // pdftutorials.xml.
            foreach (int index in Enum.GetValues(typeof(HelpIndex)).Cast<int>().Where(i => i >= 0))
            {
                DataVideoData data;
                using (var reader = new StreamReader(Path.Combine(folder, index >= 1000 ? "pdftutorials.xml" : "videotutorials.xml")))
                {
                    data = (DataVideoData)serializer.Deserialize(reader);
                }
                // The mapped file lies in the data's SubDirectory beside the program; its full
                // path is the assert's message.
                string file = Path.Combine(folder, data.SubDirectory, data.VideoMapping[index % 1000].FileName);
                Assert.True(File.Exists(file), file);
            }
        }

        [Theory]
        [InlineData(0, DialogResult.OK)]
        [InlineData(1, DialogResult.No)]
        [InlineData(2, DialogResult.Retry)]
        public void StatusDialogEndsWithTheWorkersSignalAndClampsItsProgress(int endSignal, DialogResult expected)
        {
            // Exceptions raised on the UI thread are caught through Application.ThreadException,
            // so a cross-thread error fails the test at the Assert.Null below.
            Exception uiError = null;
            ThreadExceptionEventHandler handler = (s, e) => uiError = e.Exception;
            Application.ThreadException += handler;
            try
            {
                var status = new frmStatus(null, "Done");
                // The worker sets the text and a maximum of 5, then reports 7 steps and the end
                // signal, all from outside the UI thread.
                var worker = new Thread(() =>
                {
                    status.SetMessageText("Sending");
                    status.SetMaxProgressLevel(5);
                    for (int i = 1; i <= 7; i++)
                    {
                        // the push makes more steps than it announces
                        status.SetProgress(i);
                        Thread.Sleep(30);
                    }
                    status.HandleEndSignal(endSignal);
                });
                // The worker starts only once the dialog's message loop runs, 100 ms after ShowIt
                // is entered.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => { timer.Stop(); worker.Start(); };
                timer.Start();

                // End signal 0 gives OK, 1 gives No and 2 gives Retry, and progress reported past
                // 5 stays at the maximum of 5.
                Assert.Equal(expected, status.ShowIt());
                Assert.Null(uiError);
                Assert.Equal(5, Find<ProgressBar>(status, "progressBar").Value);
            }
            finally
            {
                Application.ThreadException -= handler;
            }
        }

        [Fact]
        public void StatusDialogKeepsAnEndSignalThatCameBeforeShowIt()
        {
            // The end signal arrives before ShowIt is called; ShowIt must still return Retry for
            // it rather than waiting.
            var status = new frmStatus(null, "Done");
            status.HandleEndSignal(2);
            Assert.Equal(DialogResult.Retry, status.ShowIt());
        }
    }
}
