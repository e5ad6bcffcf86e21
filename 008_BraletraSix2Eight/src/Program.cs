/*
 * Starts the application and holds the state the rest of the program reads through its statics.
 * Main shows a splash screen and may run a self-update. It then takes the device running mode from
 * the command line or from a selection dialog, builds the preset settings and the chart
 * calculator, and reads the firmware version file. Next it starts the communication thread, starts
 * a WCF host when run automated, and runs the main form. InitLogging must run before the category
 * loggers are used, and InitDataStructs before any settings access. On exit Main sets _stopThread
 * and waits for the data thread to stop before stopping the calculator and the host.
 */
using Braletra.Core.Helper.Delegates;
using Braletra.Core.Helper;
using Braletra.Core.SelfUpdater;
using Braletra.InterprocessCommunication.Interface;
using Braletra.Six2Eight.ChartCalculation;
using Braletra.Six2Eight.Common;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.Modal_Forms;
using Braletra.Six2Eight.WCFServer;
using Braletra.Core.Win32APIWrapper;
using IniParser.Model;
using Lannotor.Core;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Serialization;
using System.Net;
using IniParser;
using System.IO.Compression;

namespace Braletra.Six2Eight
{
    public static class Program
    {
        #region Variables
        /// <summary>
        /// Created during type initialization, so it is usable at once in Main; the other loggers
        /// stay null until InitLogging runs.
        /// </summary>
        public static Logger Log = new Logger("MainApplication");
        /// <summary>
        /// Null until InitLogging; anything logging through these before then would dereference
        /// null.
        /// </summary>
        public static Logger LogBiQ = null;
        public static Logger LogComm = null;
        public static Logger LogChart = null;
        public static Logger LogInfo = null;
        public static Logger LogAutomation = null;

        /// <summary>
        /// One entry per preset, created by InitDataStructs and indexed elsewhere with
        /// (int)PresetDefinition.
        /// </summary>
        public static DataSettingsOverview[] _dataSettingsOverview = null;
        public static ChartCalculator _charCalculator = null;

        public static string _comPort = "";
        /// <summary>
        /// Set in Main's finally block before it waits for the data thread to stop; volatile makes
        /// that write visible to other threads without a lock.
        /// </summary>
        public static volatile bool _stopThread = false;
        public static frmMain _mainForm = null;
        /// <summary>
        /// Stays Undefined when the selection dialog is cancelled, and Main then ends with the
        /// no-device message.
        /// </summary>
        static RunningMode _runningMode = RunningMode.Undefined;
        /// <summary>
        /// Empty means no PIN is stored; the sync direction dialog treats that as protection being
        /// off.
        /// </summary>
        static string _devicePWD = string.Empty;

        /// <summary>
        /// Null until GetVersionsUpdateInformation finds the configured firmware file.
        /// </summary>
        public static string FirmwareFile;
        /// <summary>
        /// Stays 0 when the versions file or key is missing; a failed parse also leaves it 0,
        /// because TryParse writes its default on failure.
        /// </summary>
        public static float FirmwareVersion = 0;
        #endregion

        #region Other stuff
        public static Braletra.Six2Eight.UserControls.ChannelMemberShipChanged ChannelMemberShipChanged;
        public static bool RunAutomated;
        internal static ThreadedServiceHost<CommunicationServerImplementation, IDSPAutomation> WCFHost;

        /// <summary>
        /// Mixer input indexes of the main input pair, which keeps its gain when the other
        /// inputs get their start gain.
        /// </summary>
        public static class Mixer
        {
            public const int MainInputL = 0;
            public const int MainInputR = 1;
        }
        #endregion
        #region Functions

        /// <summary>
        /// Configures log4net from the log4net section of the application configuration file.
        /// Runs after the field initializers, but the loggers created there are log4net loggers
        /// of the same repository and log with this configuration from then on.
        /// </summary>
        static Program()
        {
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Log.Fatal("*******************************");
            Log.FatalFormat("6to8 started ({0})...", Application.ProductVersion);
            Log.Fatal("*******************************");
            Thread dataThread = null;
            try
            {
                // Must run before the first window is created, which is why it comes before the
                // splash; WinForms throws otherwise.
                Application.SetCompatibleTextRenderingDefault(false);

                frmSplash splash = new frmSplash();
                SplashScreen splashScreen = new SplashScreen(splash);
                splashScreen.Show();

                // Done before the update check and before StartWCFHostIfNeeded, which logs through
                // LogAutomation.
                InitLogging();

                CmdLineHelper hlpCmdLine = new CmdLineHelper(args);
                Log.Debug("Starting versions check...");
                SelfUpdater updater = new SelfUpdater(System.Windows.Forms.Application.ProductVersion, ConfigurationManager.AppSettings["VersionsFileURL"]);
                // Automated runs skip the update check entirely, so no dialog can block them.
                if (hlpCmdLine.RunAutomated == false && updater.NeedUpdate())
                {
                    Log.Info("Application needs to be updated");
                    string newsFile;
                    DialogResult res = DialogResult.None;
                    if (updater.DownloadNews(out newsFile))
                    {
                        // Any older extraction is deleted first because ZipFile.ExtractToDirectory
                        // throws when a target file already exists.
                        var tempDirectory = Path.Combine(Path.GetTempPath(), "8to12");

                        if (Directory.Exists(tempDirectory))
                        {
                            Directory.Delete(tempDirectory, true);
                        }
                        Directory.CreateDirectory(tempDirectory);
                        ZipFile.ExtractToDirectory(newsFile, tempDirectory);
                        // Picks the news file for the culture code read from the registry, and
                        // falls back to the English file when that file is absent.
                        var newsFileRtf = Path.Combine(tempDirectory, string.Format("whats_new_{0}.rtf", CultureSettingsHelper.GetCultureCode(CultureSettingsHelper.GetCultureCodeFromRegistry())));
                        if (!File.Exists(newsFileRtf)) // If the specific news file does not exist, we display the english version
                            newsFileRtf = Path.Combine(tempDirectory, "whats_new_EN.rtf");

                        frmInformation FormInformation = new frmInformation(newsFileRtf, false, null);
                        // The splash is hidden while a dialog is up and shown again once the
                        // answer is known, whichever way the user answered.
                        splashScreen.Hide();
                        res = FormInformation.ShowDialog();
                    }
                    else
                    {
                        splashScreen.Hide();
                        res = MessageBox.Show(Resources.AskForUpdate, Resources.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    if (res == DialogResult.Yes)
                    {
                        splashScreen.ShowAgain();

                        string downloadFile;
                        // The progress handler on the splash form receives the download progress
                        // events while the loop below waits.
                        if (updater.DownloadUpdateWithProgress(out downloadFile, new DownloadProgressChangedEventHandler(splash.client_DownloadProgressChanged)))
                        {
                            Log.Info("Waiting for the download to be finished...");
                            // Polls every 100 ms; DoEvents keeps the message loop running so the
                            // splash can repaint and show progress.
                            while (!updater.DownloadComplete())
                            {
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(100);
                            }
                            if (!updater.DownloadFailed())
                            {
                                Log.Info("Download complete, starting the setup and closing the app...");
                                // Launches the downloaded setup through the shell and returns;
                                // finally still runs, but the closing log lines after it are
                                // skipped.
                                Process.Start(downloadFile);
                                splashScreen.Close(0);
                                return;
                            }
                        }
                        // Reached both when the download could not start and when it failed;
                        // startup then carries on with the current version.
                        Log.Error("Unable to download the new file!");
                        MessageBox.Show(Resources.DownloadOfUpdatedFailed, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        splashScreen.ShowAgain();
                }
                // A mode given on the command line, or an automated run, skips the selection
                // dialog.
                if (hlpCmdLine.RunAutomated == false && hlpCmdLine.Mode == RunningMode.Undefined)
                {
                    frmDeviceTypeSelection frmSelectDeviceType = new frmDeviceTypeSelection();
                    if (frmSelectDeviceType.ShowDialog() == DialogResult.OK)
                    {
                        _runningMode = frmSelectDeviceType.GetDeviceSelection();
                    }
                }
                else
                {
                    _runningMode = hlpCmdLine.Mode;
                }

                if (_runningMode != RunningMode.Undefined)
                {
                    RunAutomated = hlpCmdLine.RunAutomated;
                    Log.InfoFormat("Running in device mode ***{0}***", _runningMode.ToString());
                    // Must precede the gain loop and the data thread, which both use
                    // _dataSettingsOverview.
                    InitDataStructs();

                    GetVersionsUpdateInformation();

                    // Mode8 sets every mixer input of all presets to 12 dB. ModeD24 sets the same
                    // except inputs 0 and 1 (Mixer.MainInputL/R), which keep their value.
                    if ((_runningMode == RunningMode.Mode8 || (_runningMode == RunningMode.ModeD24)))
                    {
                        // Default to mixer input gain 12dB
                        // For the ModeD24, exclude the XLR inputs
                        for (int i = 0; i < _dataSettingsOverview.Length; i++)
                        {
                            for (int j = 0; j < DataExchanger.NoOfInputs; j++)
                            {
                                if ((_runningMode != RunningMode.ModeD24) ||
                                   ((j != Mixer.MainInputL) && (j != Mixer.MainInputR)))
                                {
                                    _dataSettingsOverview[i].gainLevel.SetValue(12, j); // mixer input gain value 12dB
                                }
                            }
                        }
                    }

                    // The communication thread starts before the main form exists; the finally
                    // block later waits for it whatever path Main takes.
                    dataThread = new Thread(Braletra.Six2Eight.DataExchanger.GetComConfig);
                    dataThread.Start();

                    // Automated, the program is of no use without its control interface: it ends
                    // when the host cannot be started (the error is logged there).
                    if (StartWCFHostIfNeeded())
                    {
                        Application.EnableVisualStyles();
                        // The main form gets the splash's Close method as a delegate, so the
                        // splash stays up until the form decides to close it.
                        _mainForm = new frmMain(splashScreen.Close);
                        Application.Run(_mainForm);
                    }
                    else
                    {
                        // Reached only when an automated run could not start its host: no main
                        // form is shown, and finally still stops the data thread.
                        splashScreen.Close(0);
                    }
                }
                else
                {
                    Log.Fatal("No device has been selected, existing!!");
                    splashScreen.Hide();
                    MessageBox.Show(Resources.NoDeviceSelected, Resources.ResourceManager.GetString("Fatal"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The dialog shows the localized heading, the exception message and the stack
                // trace; the full exception goes to the log.
                var fatalErrorMessageText = string.Format("{0}\n{1}:{2}\n{3}: {4}",
                    Resources.ResourceManager.GetString("UnexpectedError"),
                    Resources.ResourceManager.GetString("Exception"), ex.Message,
                    Resources.ResourceManager.GetString("Stacktrace"), ex.StackTrace);

                Log.Fatal("Unexpected error occured in Main()", ex);
                MessageBox.Show(fatalErrorMessageText, Resources.ResourceManager.GetString("Fatal"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit path, including the update return and exceptions, and polls
                // every 500 ms until the data thread reports Stopped.
                _stopThread = true;
                while (dataThread != null && dataThread.ThreadState != System.Threading.ThreadState.Stopped)
                {
                    Log.Debug("Waiting for our communication thread to finish...");
                    System.Threading.Thread.Sleep(500);
                }
                if (_charCalculator != null)
                    _charCalculator.StopCalculation();
            }
            // Runs after finally and only on paths that did not return early.
            StopWCFHostIfNeeded();
            Log.Info("*******************************");
            Log.Info("End...");
            Log.Info("*******************************");
        }

        /// <summary>
        /// Returns true at once when not automated. When automated, it returns true only if the
        /// host object was created; otherwise it logs the error and returns false, and Main then
        /// skips the main form.
        /// </summary>
        private static bool StartWCFHostIfNeeded()
        {
            bool devModeAutomation = false;

            if (RunAutomated | devModeAutomation)
            {
                try
                {
                    // The endpoint URL is ConfigurationInformation.URL formatted with
                    // ConfigurationInformation.Address, served over a NetTcpBinding.
                    WCFHost = new ThreadedServiceHost<CommunicationServerImplementation, IDSPAutomation>(
                        string.Format(ConfigurationInformation.URL, ConfigurationInformation.Address),
                        ConfigurationInformation.Address,
                        new System.ServiceModel.NetTcpBinding());
                    return true;
                }
                catch (Exception e)
                {
                    LogAutomation.FatalFormat("Failed to start the WCF host with error {0}", e.Message);
                }
            }
            else
                return true;
            return false;
        }
        private static void StopWCFHostIfNeeded()
        {
            // The null check covers an automated run whose host construction threw.
            if (RunAutomated && WCFHost != null)
            {
                LogAutomation.Info("Trying to stop the automation interface...");
                WCFHost.Stop();
            }
        }
        /// <summary>
        /// Returns PresetDefinition.Undefined until Main has created the main form.
        /// </summary>
        public static PresetDefinition GetCurrentPreset()
        {
            if (_mainForm == null)
                return PresetDefinition.Undefined;
            return _mainForm.GetCurrentPreset();
        }
        /// <summary>
        /// Reads firmware/versions.txt as an INI file. The key is built from the running mode name
        /// with Mode removed: with a '.' separator, Mode8 gives 8.Version, so section 8 holds both
        /// Version and File. Every failure is logged and leaves FirmwareFile unset.
        /// </summary>
        private static void GetVersionsUpdateInformation()
        {
            string firmwareFolder = Path.Combine(Application.StartupPath, "firmware");
            string versionsFile = Path.Combine(firmwareFolder, "versions.txt");
            if (File.Exists(versionsFile))
            {
                // AllowDecimalPoint with a fixed culture accepts text like 1.25 regardless of the
                // user's locale; signs and thousands separators make the parse fail.
                NumberStyles styles = NumberStyles.AllowDecimalPoint;
                CultureInfo provider = CultureInfo.CreateSpecificCulture("en-EN");
                var parser = new FileIniDataParser();
                IniData data = parser.ReadFile(versionsFile);
                string versionKey = string.Format("{0}{1}Version", _runningMode.ToString().Replace("Mode", ""), data.SectionKeySeparator);

                if (!data.TryGetKey(versionKey, out string versionText))
                {
                    Log.ErrorFormat("Unable to find firmware versions information for key {0}", versionKey);
                    return; 
                }

                if (float.TryParse(versionText, styles, provider, out FirmwareVersion))
                {
                    // The file name is taken from the same mode section as the version and
                    // resolved against the firmware folder.
                    var file = data[_runningMode.ToString().Replace("Mode", "")]["File"];

                    if (File.Exists(Path.Combine(firmwareFolder, file)))
                    {
                        FirmwareFile = Path.Combine(firmwareFolder, file);
                        Log.InfoFormat("Found firmware file {0} with version {1}", FirmwareFile, FirmwareVersion.ToString("0.00"));
                    }
                    else
                        Log.ErrorFormat("Unable to find configured firmware file!");
                    
                }
            }
            else
                Log.ErrorFormat("Unable to find versions file at {0}", firmwareFolder);
        }


        /// <summary>
        /// Replaces the settings with four fresh entries and creates a new chart calculator; Main
        /// calls it once the running mode is known.
        /// </summary>
        public static void InitDataStructs()
        {  
            _dataSettingsOverview = new DataSettingsOverview[4];
            _charCalculator = new ChartCalculator();
            for (int i = 0; i < _dataSettingsOverview.Count(); i++)
            {
                _dataSettingsOverview[i] = new DataSettingsOverview();
            }
        }

        /// <summary>
        /// Creates the category loggers; every one stays null until this runs.
        /// </summary>
        public static void InitLogging()
        {
            LogBiQ = new Logger("BiQuad");
            LogComm = new Logger("Communication");
            LogChart = new Logger("ChartCalculation");
            LogInfo = new Logger("InformationWindows");
            LogAutomation = new Logger("Automation");
        }
        public static void RequestDataExchange()
        {
            IntPtr safeHandle = MultithreadingHelper.GetThreadSafeWindowHandle(_mainForm);
            Log.DebugFormat("Request initial data exchange. Sending window message to handle {0}", safeHandle.ToString());
            // 0x8000 is WM_APP, the start of the application-defined message range. PostMessage
            // queues it and returns without waiting, so the main form handles it on its own
            // thread.
            Win32APICalls.PostMessage(safeHandle, 0x8000u, 0, 0);
        }
        /// <summary>
        /// Sends the preset to the device only once DataExchanger is initialized, then updates the
        /// main form's controls if the form exists; either step is skipped on its own.
        /// </summary>
        public static void SetPreset4AllControls(PresetDefinition preset, Form sender)
        {
            Log.DebugFormat("Send preset change to all controls. Requested preset is {0}", preset.ToString());
            if (DataExchanger.IsInitialized())
                DataExchanger.SendPresetChange(preset, sender);
            if (_mainForm != null)
                _mainForm.SetPresetDefinition4AllControls(preset);
        }

        /// <summary>
        /// An index of -1 means nothing to show. Indexes from 1000 select pdftutorials.xml with
        /// 1000 subtracted, so 1003 opens PDF entry 3 and 5 opens video entry 5. The chosen entry's
        /// file, under the mapping's SubDirectory, is opened with the application Windows
        /// associates with it.
        /// </summary>
        public static void ShowVideoOrPdfTutorial(int index)
        {
            if (index == -1)
                return;
            /* Because this tutorial function is now shared between video and pdf files, 
             * we've added a simple check in here, which checks if the index is greater 
             * than 1000 which then calls the pdf file tutorial
             */
            DataVideoData VideoData = new DataVideoData();

            string appCurrentFolder = Application.StartupPath;
            Log.DebugFormat("Application is running in folder {0}", appCurrentFolder);
            string videoMappingFile;
            if (index >= 1000)
            {
                index = index - 1000;
                videoMappingFile = Path.Combine(appCurrentFolder, "pdftutorials.xml");
            }
            else
            {
                videoMappingFile = Path.Combine(appCurrentFolder, "videotutorials.xml");
            }
            


            // A missing mapping file or a failed deserialization is reported to the user, and
            // nothing is started.
            if (!File.Exists(videoMappingFile))
            {
                string message = string.Format(Resources.VideoConfigFileNotFound, videoMappingFile);
                Log.Fatal(message);
                MessageBox.Show(message, Resources.Fatal, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                Log.DebugFormat("Trying to load data from file {0}", videoMappingFile);
                XmlSerializer SerializerObj = new XmlSerializer(typeof(DataVideoData));
                using (StreamReader m_StreamReader = new StreamReader(videoMappingFile))
                {
                    VideoData = (DataVideoData)SerializerObj.Deserialize(m_StreamReader);
                }
                Log.InfoFormat("Sucuessfully load data from file {0}", videoMappingFile);
            }
            catch (Exception ex)
            {
                Log.FatalFormat("Unable to load configuration data from file {0}. Error occured => {1}", videoMappingFile, ex.Message);
                MessageBox.Show(string.Format(Resources.VideoConfigFileLoadFailed, videoMappingFile), Resources.Fatal, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            // An index past the end of the mapping is logged and reported as a faulty
            // configuration file.
            if (index < VideoData.VideoMapping.Length)
            {
                var tmpVideoFile = Path.Combine(appCurrentFolder, VideoData.SubDirectory, VideoData.VideoMapping[index].FileName);
                if (!File.Exists(tmpVideoFile))
                {
                    MessageBox.Show(string.Format(Resources.ResourceManager.GetString("VideoFileNotFound"), tmpVideoFile), Resources.Fatal, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                Log.DebugFormat("Trying to find accociated application for file {0}", tmpVideoFile);

                var application = Win32APICalls.FindExecutable(tmpVideoFile);

                // An empty result means no associated application was found. The user may then
                // start the VLCPlayer resource through its own associated application; this path
                // always returns afterwards.
                if (application == string.Empty)
                {
                    Log.FatalFormat("Unable to find an application which is able to play our video or pdf file {0}", tmpVideoFile);
                    if (MessageBox.Show(string.Format(Resources.VideoConfigFileNoExeFound, tmpVideoFile), Resources.Fatal, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        application = Win32APICalls.FindExecutable(Resources.VLCPlayer);
                        Log.InfoFormat("Creating a process with command line {0} {1}",
                            application,
                            Resources.VLCPlayer);

                        var proc = Process.Start(new ProcessStartInfo
                        {
                            FileName = application,
                            Arguments = Resources.VLCPlayer
                        });
                        Log.DebugFormat("Created video process with id {0}", proc.Id.ToString());
                    }
                    return;
                }

                Log.InfoFormat("Creating a process with command line {0} {1}",
                    application,
                    tmpVideoFile);

                // The path is quoted so that spaces in folder names reach the player as one
                // argument.
                var process = Process.Start(new ProcessStartInfo
                {
                    FileName = application,
                    Arguments = string.Format("\"{0}\"", tmpVideoFile)
                });
                Log.DebugFormat("Created video process with id {0}", process.Id.ToString());

            }
            else
            {
                Log.FatalFormat("The given configuration data from file {0} seems not to be correct as index {1} has been request, but there are only {2} items",
                    videoMappingFile, index.ToString(), VideoData.VideoMapping.Length.ToString());
                MessageBox.Show(string.Format(Resources.VideoConfigFileIncorrect, videoMappingFile), Resources.Fatal, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Requires InitDataStructs to have run; it sets the flag on all four presets alike.
        /// </summary>
        public static void SetMixerVolumeAdaption4AllPresets(bool enabled)
        {
            for (int i = 0; i < _dataSettingsOverview.Length; i++)
            {
                _dataSettingsOverview[i].mixer.VolumeAdaption = enabled;
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public static void ChannelMemberShipChangedEvent()
        {
            if (ChannelMemberShipChanged != null)
                ChannelMemberShipChanged();
        }

        #region Running Mode getter
        public static RunningMode GetRunningMode()
        {
            return _runningMode;
        }

        public static void SetRunningMode(RunningMode mode)
        {
            _runningMode = mode;
        }
        /// <summary>
        /// Only stores the PIN in memory; an empty string switches protection off for the dialogs
        /// reading it.
        /// </summary>
        public static void SetDevicePWD(string pwd, bool modifyDevice = false)
        {
            _devicePWD = pwd;
        }

        public static string GetDevicePWD()
        {
            return _devicePWD;
        }
        #endregion
        #endregion
    }
}
