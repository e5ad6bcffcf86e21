/*
 * Main window of the device console. It builds the channel mute buttons, swaps the navigable user
 * controls (start panel, settings overview, mixer, output and main control) into the right-hand
 * panel, and keeps the status bar in step with the connection and preset callbacks that SerialCom
 * delivers, moving them onto the UI thread. Program._dataSettingsOverview holds one settings entry
 * per preset and is shared by every control. The preset buttons, file load and save, preset copy
 * and factory defaults each read or rewrite one entry. The result then reaches every control
 * through SetPresetDefinition4AllControls and, when a device is connected, the device through
 * InitialDataExchange. A message filter added on Load turns messages 0x8000 and 0x8001 into the
 * data-sync and chart flows and Escape into back navigation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.Core.Helper.Delegates;
using Braletra.Core.UserControls.Base;
using Braletra.InterprocessCommunication.Interface;
using Braletra.Six2Eight.Communication;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.Modal_Forms;
using Braletra.Six2Eight.UserControls;
using Microsoft.Win32;
using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.WPFUserControls;

namespace Braletra.Six2Eight
{
    public partial class frmMain : Form, IMessageFilter
    {
        /// <summary>
        /// Win32 key message numbers compared against Message.Msg in PreFilterMessage; only
        /// WM_KEYDOWN is tested there, so key-up messages always pass through unfiltered.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        /// <summary>
        /// Callback supplied by the constructor's caller and invoked with 0 as the last step of
        /// construction; the null-conditional call lets a null callback be passed.
        /// </summary>
        private SignalEnd _CloseSplashscreen;
        /// <summary>
        /// Default BackColor of the preset buttons, captured right after InitializeComponent and
        /// before any highlight is applied; it is put back on the buttons that are not the active
        /// preset, and on all four when navigating to StartPanel.
        /// </summary>
        Color _oldColor;
        /// <summary>
        /// Threads that host the chart and device-information dialogs; they are kept so a new
        /// thread is created only when none exists yet or the previous one has stopped or aborted.
        /// </summary>
        Thread _chartDialogThread;
        Thread _deviceInformationDialogThread;
        /// <summary>
        /// One slot per CustomUserControls value, indexed by the enum's integer value; the length
        /// is the largest enum value plus one, so every value has a slot. Only the five slots
        /// filled in LoadCustomControls are non-null: loops over the array skip nulls, while direct
        /// indexing (ShowControl, CallChildWindowDelegate) assumes a filled slot.
        /// </summary>
        private CustomUserControl[] _usercontrols = new CustomUserControl[Enum.GetValues(typeof(CustomUserControls)).Cast<int>().Max() + 1];
        /// <summary>
        /// _currentControl is the control now shown in splitContainer2.Panel1; _lastControl is the
        /// one it replaced. RestoreLastWindows returns to it, and the side buttons use it as the
        /// sender whose preset is handed on.
        /// </summary>
        private CustomUserControls _currentControl = CustomUserControls.Undefined;
        private CustomUserControls _lastControl = CustomUserControls.Undefined;
        /// <summary>
        /// _lastPreset is the last preset reported through UpdatePresetChangeStatus and is only
        /// used to redraw that status text after a language change; _currentPreset is the preset
        /// selected in this window and indexes Program._dataSettingsOverview for load, save, copy
        /// and the mute colours.
        /// </summary>
        private PresetDefinition _lastPreset = PresetDefinition.Undefined;
        private PresetDefinition _currentPreset = PresetDefinition.Undefined;
        /// <summary>
        /// Mute buttons in creation order. The default modes have 12 buttons, where list index
        /// equals channel index. Mode6to8AS has 8, and its entries 4 to 7 carry channel indices 6,
        /// 7, 10 and 11. ChangeMuteStateOnButton and PositionMuteButtons depend on this order.
        /// </summary>
        private List<CustomIndexedButton> _muteButtons = new List<CustomIndexedButton>();
        /// <summary>
        /// Row gap and first row top inside each channel panel; with 32-pixel buttons the rows sit
        /// at tops 20, 60, 100 and 140.
        /// </summary>
        private int _distanceBetweenButtons = 8;
        private int _topPositionBase = 20;
        /// <summary>
        /// Set by HandleGoBackEvent once the user has already confirmed closing, so
        /// frmMain_FormClosing closes without asking a second time.
        /// </summary>
        private bool _dontAskForClose = false;
        /// <summary>
        /// The chart form is created once on the chart thread and reused on later opens; the device
        /// information dialog is created and disposed on every open.
        /// </summary>
        private frmChart _chart = null;
        private Form _deviceInformationDialog = null;

        /// <summary>
        /// True while this class sets the language combo box itself, so ChangeLanguage ignores the
        /// resulting selection event instead of switching culture and writing the registry.
        /// </summary>
        bool _initializing = false;
        /// <summary>
        /// Last status passed to UpdateConnectionStatusBar; LocalizeStatusBar replays it so a
        /// language change redraws the connection text in the new language.
        /// </summary>
        ConnectionStatus _lastConnectionStatus;

        /// <summary>
        /// Is called to show a main window
        /// </summary>
        public frmMain(SignalEnd closeSplash)
        {
            InitializeComponent();
            // KeyPreview lets frmMain_KeyDown see the Alt shortcuts before the focused child
            // control handles the key.
            this.KeyPreview = true;
            _oldColor = this.btnPresent1.BackColor;
            _CloseSplashscreen = closeSplash;
            this.SuspendLayout();
            InitializeStatusBar();
            // The order of these steps matters: the user controls must exist before
            // LocalizeControls and ShowControl index the array, and the mute buttons must exist
            // before ChangeMuteStateOnButtons indexes _muteButtons.
            LoadCustomControls();
            CreateChildControls();
            LocalizeControls();
            SetCultureComboBoxIndex();
            ShowControl(CustomUserControls.StartPanel);
            ChangeMuteStateOnButtons();

            // The device status and preset callbacks are registered only after the UI is built.
            // Both handlers move themselves onto the UI thread with BeginInvoke, and
            // frmMain_FormClosing removes them again.
            SerialCom.SetStatusAndPresetChangeHandler(this.UpdateConnectionStatusBar, this.UpdatePresetChangeStatus);
            SetHeaderLabel();
            // Re-lays out the mute buttons whenever Program raises ChannelMemberShipChanged;
            // PositionMuteButtons reads the routing bits of the current preset each time.
            Program.ChannelMemberShipChanged += this.PositionMuteButtons;
            this.ResumeLayout(false);
            PerformLayout();

            if (Program.RunAutomated)
            {
                Program.Log.Info("We're running in automation mode => App will be started minimized");
                this.WindowState = FormWindowState.Minimized;
            }

            // This method is called to close the splash screen as soon as we are finished with initializing our UI
            _CloseSplashscreen?.Invoke(0);
        }

        /// <summary>
        /// Opens the per-user registry key whose path is read from the English resource string, so
        /// the path is the same whatever the UI language, and closes it if it exists; no value is
        /// read from it.
        /// </summary>
        private void CheckPreReleaseFeatureAvailability()
        {
            var regKeyPath = Resources.ResourceManager.GetString("RegistryCurrentUserPath", new System.Globalization.CultureInfo("en"));
            RegistryKey cuKey = Registry.CurrentUser.OpenSubKey(regKeyPath);

            if (cuKey != null)
            {// Key exists => Close it
                cuKey.Close();
            }
        }

        /// <summary>
        /// Picks the product name for the running mode; any other mode leaves the name empty. The
        /// header label keeps the resource's line breaks, while the window title replaces CRLF with
        /// a space and appends the application product version.
        /// </summary>
        private void SetHeaderLabel()
        {
            string name = string.Empty;
            switch (Program.GetRunningMode())
            {
                case RunningMode.Mode8to12AS:
                    {
                        name = Resources.BraletraOne_8to12AS;
                        break;
                    }
                case RunningMode.Mode6to8AS:
                    {
                        name = Resources.BraletraOne_6to8AS;
                        break;
                    }
                case RunningMode.Mode8to12Pro:
                    {
                        name = Resources.BraletraOne_8to12PRO;
                        break;
                    }
                case RunningMode.ModePIC8:
                    {
                        name = Resources.BraletraOne_PIC8;
                        break;
                    }
                default:
                    break;
            }
            this.lblBraletraOne.Text = name;
            this.Text = string.Format(@"{0} (v3 - {1})", name.Replace("\r\n", " "), System.Windows.Forms.Application.ProductVersion);
        }

        public PresetDefinition GetCurrentPreset()
        {
            return _currentPreset;
        }

        /// <summary>
        /// Swaps the control shown in splitContainer2.Panel1 and records the previous one in
        /// _lastControl for RestoreLastWindows. Asking for the control already shown returns it
        /// without centring, DePopulateData or Activate. The first call records StartPanel as
        /// the previous control. LoadCustomControls must have filled the slot for controlType.
        /// </summary>
        public CustomUserControl ShowControl(CustomUserControls controlType)
        {
            Program.Log.DebugFormat("ShowControl, controlType={0}", controlType.ToString());

            CustomUserControl newControl = _usercontrols[(int)controlType];

            if (controlType == _currentControl)
            {//Control is already displayed => nothing to do
                return newControl;
            }
            this.splitContainer2.Panel1.SuspendLayout();
            if (_currentControl != CustomUserControls.Undefined)
            {
                this.splitContainer2.Panel1.Controls.Remove(_usercontrols[(int)_currentControl]);
                _lastControl = _currentControl;
            }
            else
            {
                _lastControl = CustomUserControls.StartPanel;
            }

            _currentControl = controlType;

            int height = this.splitContainer2.Panel1.ClientRectangle.Height;
            int width = this.splitContainer2.Panel1.ClientRectangle.Width;

            int childHeight = newControl.Height;
            int childWidth = newControl.Width;

            //Positionbestimmung (zentriert)
            newControl.Left = (width - childWidth) / 2;
            newControl.Top = (height - childHeight) / 2;

            this.splitContainer2.Panel1.Controls.Add(newControl);

            this.splitContainer2.Panel1.Refresh();

            newControl.DePopulateData();

            newControl.Activate();
            return newControl;
        }

        /// <summary>
        /// Handed to SettingsOverviewControl as a lookup delegate. Undefined throws
        /// NotSupportedException; any other value returns its slot as is, which is null for a slot
        /// LoadCustomControls did not fill.
        /// </summary>
        public CustomUserControl GetSpecificUserControl(CustomUserControls controlType)
        {
            if (controlType != CustomUserControls.Undefined)
            {
                return _usercontrols[(int)controlType];
            }
            else
            {// Should NEVER happen
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Makes preset the window's current preset: highlights its button in the GlobalUserControl
        /// background colour, resets the other three, then gives each loaded user control the
        /// preset and calls DePopulateData, moves the curve calculator to it and recolours the mute
        /// buttons. Undefined falls to the default case, leaves the button colours unchanged and is
        /// still passed on.
        /// </summary>
        public void SetPresetDefinition4AllControls(PresetDefinition preset)
        {
            _currentPreset = preset;

            switch (preset)
            {
                case PresetDefinition.Preset1:
                    {
                        btnPresent1.BackColor = GlobalUserControl.GetBackgroundColor();
                        btnPresent2.BackColor = _oldColor;
                        btnPresent3.BackColor = _oldColor;
                        btnPresent4.BackColor = _oldColor;
                        break;
                    }
                case PresetDefinition.Preset2:
                    {
                        btnPresent1.BackColor = _oldColor;
                        btnPresent2.BackColor = GlobalUserControl.GetBackgroundColor();
                        btnPresent3.BackColor = _oldColor;
                        btnPresent4.BackColor = _oldColor;
                        break;
                    }
                case PresetDefinition.Preset3:
                    {
                        btnPresent1.BackColor = _oldColor;
                        btnPresent2.BackColor = _oldColor;
                        btnPresent3.BackColor = GlobalUserControl.GetBackgroundColor();
                        btnPresent4.BackColor = _oldColor;
                        break;
                    }
                case PresetDefinition.Preset4:
                    {
                        btnPresent1.BackColor = _oldColor;
                        btnPresent2.BackColor = _oldColor;
                        btnPresent3.BackColor = _oldColor;
                        btnPresent4.BackColor = GlobalUserControl.GetBackgroundColor();
                        break;
                    }
                default:
                    { }
                    break;
            }

            for (int i = 0; i < _usercontrols.Length; i++)
            {
                if (_usercontrols[i] != null)
                {
                    _usercontrols[i].SetPreset(preset);
                    _usercontrols[i].DePopulateData();
                }
            }

            // Adjust Preset in CharacteristicCurveCalculator
            Program._charCalculator.SetPreset(preset);

            // The mute colours depend on the new preset's gainLevel, so they are refreshed after
            // the switch.
            this.ChangeMuteStateOnButtons();
        }

        /// <summary>
        /// SerialCom may call this from another thread; BeginInvoke re-enters it asynchronously on
        /// the UI thread. The third status item (sendStatus) shows the enum value plus one, or
        /// empty text for Undefined, and the curve calculator follows the reported preset.
        /// </summary>
        public void UpdatePresetChangeStatus(PresetDefinition preset)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { UpdatePresetChangeStatus(preset); }));
                return;
            }

            this._lastPreset = preset;
            string presetText;
            if (preset == PresetDefinition.Undefined)
            {
                presetText = "";
            }
            else
            {
                presetText = string.Format(Resources.statusAmpPresetSelection, ((int)preset + 1).ToString());
            }
            this.status1.Items[2].Text = presetText;

            // Adjust Preset in CharacteristicCurveCalculator
            Program._charCalculator.SetPreset(preset);
        }

        /// <summary>
        /// Renders the connection state into the first status item. For Connected it formats the
        /// port and the firmware version with two decimals, so 1.7 shows as "1.70". A value outside
        /// the three cases leaves the text empty. HandleControlAccess then sets the device
        /// information button for the same status.
        /// </summary>
        public void UpdateConnectionStatusBar(ConnectionStatus status)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { UpdateConnectionStatusBar(status); }));
                return;
            }

            String connectText = "";
            _lastConnectionStatus = status;

            switch (status)
            {
                case Braletra.Core.Helper.Delegates.ConnectionStatus.OfflineMode:
                    {
                        connectText = Resources.OfflineMode;
                    }
                    break;
                case Braletra.Core.Helper.Delegates.ConnectionStatus.Unconnected:
                    {
                        connectText = Resources.statusAmpDisconnected;
                    }
                    break;
                case Braletra.Core.Helper.Delegates.ConnectionStatus.Connected:
                    {
                        string comPort = DataExchanger.GetComPort(), firmVersion = DataExchanger.GetFirmwareVersion().ToString("0.00");
                        connectText = String.Format(Resources.statusAmpConnected, comPort, firmVersion);
                    }
                    break;
            }
            this.HandleControlAccess(status);

            this.status1.Items[0].Text = connectText;
        }

        /// <summary>
        /// The device information button is enabled only while connected to firmware newer than
        /// 1.6; firmware 1.6 itself, offline mode and the unconnected state all disable it.
        /// </summary>
        private void HandleControlAccess(ConnectionStatus status)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => { HandleControlAccess(status); }));
                return;
            }

            switch (status)
            {
                case Braletra.Core.Helper.Delegates.ConnectionStatus.OfflineMode:
                {
                    this.btnDeviceInformation.Enabled = false;
                }
                break;
                case Braletra.Core.Helper.Delegates.ConnectionStatus.Unconnected:
                {
                    this.btnDeviceInformation.Enabled = false;
                }
                break;
                case Braletra.Core.Helper.Delegates.ConnectionStatus.Connected:
                {
                    if (DataExchanger.GetFirmwareVersion() > 1.6f)
                    {
                        this.btnDeviceInformation.Enabled = true;
                    }
                    else
                    {
                        this.btnDeviceInformation.Enabled = false;
                    }
                    
                }
                break;
            }
        }

        /// <summary>
        /// Message filter added to the application's message loop in frmMain_Load; returning true
        /// consumes the message so it is not dispatched further. Message 0x8000 runs the firmware
        /// check and, unless an update was started, the data sync; 0x8001 opens the chart; an
        /// Escape key-down triggers back navigation. All other messages return false and pass
        /// through.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // The key code is taken from WParam for every message but only has meaning for
            // WM_KEYDOWN, the one case where it is tested.
            Keys keyCode = (Keys)(int)m.WParam & Keys.KeyCode;
            if (m.Msg == 0x8000)
            {
                Program.Log.Debug("Received data exchange request on main window. Now showing the question dialog to the user...");

                if (this.CheckNewFirmware())
                {
                    // Nothing to do here!
                }
                else
                {
                    this.StartDataSync();
                }
                return true;
            }
            
            if (m.Msg == 0x8001)
            {
                this.InitShowChartDialog();
                return true;
            }

            if (m.Msg == WM_KEYDOWN && keyCode == Keys.Escape)
            {
                HandleGoBackEvent();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the bundled firmware is newer than the device's and the user
        /// agrees to install it; the update then runs and the caller skips the data sync. For
        /// example, device 1.50 and bundled 1.60 ask the question. In automation mode nothing is
        /// asked and false is returned.
        /// </summary>
        private bool CheckNewFirmware()
        {
            if (!Program.RunAutomated)
            {
                if (Program.FirmwareVersion > DataExchanger.GetFirmwareVersion())
                {// Firmware update available => show message
                    if (MessageBox.Show(
                            this,
                            string.Format(
                                Resources.NewFirmwareQuestionText,
                                DataExchanger.GetFirmwareVersion().ToString("0.00"),
                                Program.FirmwareVersion.ToString("0.00")),
                            Resources.NewFirmwareCaption,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question
                        ) == DialogResult.Yes)
                    {
                        UpdateFirmware(Program.FirmwareFile);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Re-applies the resource texts of the current UI culture to the culture list, the status
        /// bar, the form's own controls and every loaded user control; it runs at start-up and
        /// after each language change.
        /// </summary>
        private void LocalizeControls()
        {
            LocalizeCultureBox();
            LocalizeStatusBar();
            LocalizeLocalControls(this.Controls);

            for (int i = 0; i < _usercontrols.Length; i++)
            {
                if (_usercontrols[i] != null)
                {
                    _usercontrols[i].LocalizeControls();
                }
            }
        }

        private void LocalizeStatusBar()
        {
            UpdateConnectionStatusBar(_lastConnectionStatus);
            UpdatePresetChangeStatus(_lastPreset);

            String copyrightText = Resources.lblCopyright;

            this.status1.Items[1].Text = String.Format(copyrightText, System.DateTime.Now.Year.ToString());

            this.status1.Items[0].ToolTipText = Resources.ResourceManager.GetString("ToolTip_ConnectionStatus");
            this.status1.Items[1].ToolTipText = Resources.ResourceManager.GetString("ToolTip_Copyright");
            this.status1.Items[2].ToolTipText = Resources.ResourceManager.GetString("ToolTip_CurrentPreset");
        }

        private void LocalizeCultureBox()
        {
            // The culture list resource holds one entry per line; every line-break style is turned
            // into ';' before splitting, so CRLF, CR and LF files give the same list.
            string[] values = Resources.Cultures.Replace("\r\n", ";").Replace("\r", ";").Replace("\n", ";").Split(';');
            // The first call fills the list. Later calls overwrite the texts in place so the
            // selected index survives, but only when the count matches; a list of another length
            // is left as it is.
            if (this.cmbLanguage.Items.Count == 0)
            {
                this.cmbLanguage.Items.AddRange(values);
            }
            else if (this.cmbLanguage.Items.Count == values.Length)
            {
                _initializing = true;
                for (int i = 0; i < this.cmbLanguage.Items.Count; i++)
                {
                    this.cmbLanguage.Items[i] = values[i];
                }
                _initializing = false;
            }
        }

        /// <summary>
        /// HeaderLoader localizes the controls in the collection; the back button caption and the
        /// mute button captions are then set here.
        /// </summary>
        private void LocalizeLocalControls(Control.ControlCollection controls)
        {
            HeaderLoader.LocalizeLocalControls(controls);
            this.btnBack.Text = Resources.BackESC;
            this.LocalizeMuteButtons();
        }

        /// <summary>
        /// Creates the channel mute buttons as odd/even pairs in six rows of 32-pixel buttons at
        /// Left 5 and 74 and adds them to panelChGroup1 to panelChGroup3, looked up by name. Each
        /// button carries its zero-based channel index for MuteButtonsClick. In the default modes
        /// rows 0 to 3 (CH1 to CH8) go to panel 1 at tops 20, 60, 100 and 140, row 4 (CH9/CH10) to
        /// panel 2 and row 5 (CH11/CH12) to panel 3, both at top 20.
        /// </summary>
        private void CreateChildControls()
        {
            int top = _topPositionBase;
            int buttonHeight = 32;
            int distance = buttonHeight + _distanceBetweenButtons;

            int panelIndex = 1;
            for (int i = 0; i < 6; i++)
            {
                var btnOdd = new CustomIndexedButton(i * 2, new ButtonClicked(this.MuteButtonsClick));
                btnOdd.Height = buttonHeight;
                btnOdd.Width = 54;
                btnOdd.Top = top;
                btnOdd.Left = 5;
                btnOdd.Text = string.Format(Resources.ChannelNumberShort, ((i * 2) + 1));
                btnOdd.Name = "btnCH" + ((i * 2) + 1).ToString();

                var btnEven = new CustomIndexedButton(i * 2 + 1, new ButtonClicked(this.MuteButtonsClick));
                btnEven.Height = buttonHeight;
                btnEven.Width = 54;
                btnEven.Top = top;
                btnEven.Left = 74;
                btnEven.Text = string.Format(Resources.ChannelNumberShort, (i * 2) + 2);
                btnEven.Name = "btnCH" + ((i * 2) + 2).ToString();

                top = top + distance;

                // Mode6to8AS trace: rows 0 and 1 give CH1 to CH4 in panel 1 and rows 2 and 4 are
                // dropped. Row 3 keeps channel indices 6 and 7 but is relabelled CH5/CH6 ((3 - 1)
                // * 2 + 1 = 5) in panel 2; row 5 keeps indices 10 and 11 but is relabelled CH7/CH8
                // ((5 - 2) * 2 + 1 = 7) in panel 3. Eight buttons result.
                if (Program.GetRunningMode() == RunningMode.Mode6to8AS)
                {
                    switch (i)
                    {
                        case 0:
                        case 1:
                            {
                                panelIndex = 1;
                                break;
                            }
                        case 2:
                            {
                                // Ignore
                                btnOdd = null;
                                btnEven = null;
                                break;
                            }
                        case 3:
                            {
                                top = _topPositionBase;
                                panelIndex = 2;

                                btnOdd.Top = top;
                                btnEven.Top = top;

                                btnOdd.Text = string.Format(Resources.ChannelNumberShort, ((i - 1) * 2) + 1);
                                btnOdd.Name = "btnCH" + ((i - 1) * 2 + 1).ToString();
                                btnEven.Text = string.Format(Resources.ChannelNumberShort, ((i - 1) * 2) + 2);
                                btnEven.Name = "btnCH" + ((i - 1) * 2 + 2).ToString();
                                break;
                            }
                        case 4:
                            {
                                // Ignore
                                btnOdd = null;
                                btnEven = null;
                                break;
                            }
                        case 5:
                            {
                                top = _topPositionBase;
                                panelIndex = 3;

                                btnOdd.Top = top;
                                btnEven.Top = top;

                                btnOdd.Text = string.Format(Resources.ChannelNumberShort, ((i - 2) * 2) + 1);
                                btnOdd.Name = "btnCH" + ((i - 2) * 2 + 1).ToString();
                                btnEven.Text = string.Format(Resources.ChannelNumberShort, ((i - 2) * 2) + 2);
                                btnEven.Name = "btnCH" + ((i - 2) * 2 + 2).ToString();
                                break;
                            }
                        default:
                            {
                                // Ignore
                            }
                            break;
                    }
                }
                else
                {
                    // The top is reset only after row 3 has already taken its position, so the
                    // reset affects rows 4 and 5, which each begin a new panel at the first row.
                    switch (i)
                    {
                        case 0:
                        case 1:
                            {
                                panelIndex = 1;
                            }
                            break;
                        case 2:
                            {
                                panelIndex = 1;
                            }
                            break;
                        case 3:
                            {
                                panelIndex = 1;
                                top = _topPositionBase;
                            }
                            break;
                        case 4:
                            {
                                panelIndex = 2;
                                top = _topPositionBase;
                            }
                            break;
                        case 5:
                            {
                                panelIndex = 3;
                            }
                            break;
                    }
                }

                // A dropped row has null buttons and is neither listed nor added; adding in row
                // order keeps _muteButtons sorted by channel.
                if (btnOdd != null)
                {
                    _muteButtons.Add(btnOdd);
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls[string.Format("panelChGroup{0}", panelIndex)].Controls.Add(btnOdd);
                }
                if (btnEven != null)
                {
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls[string.Format("panelChGroup{0}", panelIndex)].Controls.Add(btnEven);
                    _muteButtons.Add(btnEven);
                }
            }

            // The initial placement is then corrected for the current routing; the group box is
            // sent to the back so the other Panel1 controls draw over it.
            this.PositionMuteButtons();
            this.splitContainer1.Panel1.Controls["grpBoxNormalInput"].SendToBack();
        }

        /// <summary>
        /// Moves the CH7/CH8 pair (CH5/CH6 in Mode6to8AS) between panel 1 and panel 2 and resizes
        /// and shifts the panels to match. A clear bit 0 in the first mixer matrix entry's
        /// RoutingInformation keeps the pair in panel 1 below the other rows; a set bit puts it at
        /// the top of panel 2. Without a preset the pair goes to panel 1, except in Mode6to8AS,
        /// where it goes to panel 2. Buttons are only added where missing, so repeated calls are
        /// stable.
        /// </summary>
        private void PositionMuteButtons()
        {
            bool level4Out12Enabled = true;
            // Pixel values used below: pos is panel 1's height without the pair, and pos2Initial
            // and pos3Initial are the base tops from which panels 2 and 3 are shifted by one
            // button row.
            int pos = 137;

            int pos2Initial = 440;
            int pos3Initial = 585;

            int pairIndexShift = 0;
            int topRowModifier = 3;

            int ch11Selection = 0;
            int ch12Selection = 1;

            if (_currentPreset != PresetDefinition.Undefined)
            {
                // Routing example: 13 (binary 01101) has bit 0 set, so the pair moves to panel 2;
                // (13 & 6) >> 1 = 2 selects the CH11 text and (13 & 24) >> 3 = 1 the CH12 text.
                // Both selections range from 0 to 3.
                int selection = Program._dataSettingsOverview[(int)_currentPreset].mixer.MixerMatrix[0].RoutingInformation;

                level4Out12Enabled = (selection & 1) != 1;
                ch11Selection = (selection & 6) >> 1;
                ch12Selection = (selection & 24) >> 3;
            }
            else
            {
                if (Program.GetRunningMode() == RunningMode.Mode6to8AS)
                {
                    level4Out12Enabled = false;
                }
            }

            // The CH11/CH12 labels show the entry at the selection index of the ';'-separated
            // resource lists; without a preset the defaults 0 and 1 apply.
            splitContainer1.Panel1.Controls["grpBoxNormalInput"]
                .Controls["panelChGroup3"]
                .Controls["lblCh11"]
                .Text = Resources.cmbOutput_11_values.Split(';')[ch11Selection];

            splitContainer1.Panel1.Controls["grpBoxNormalInput"]
                .Controls["panelChGroup3"]
                .Controls["lblCh12"]
                .Text = Resources.cmbOutput_12_values.Split(';')[ch12Selection];

            // Mode6to8AS has only 8 buttons, so the pair sits two places earlier in the list
            // (indices 4 and 5) and goes to the third row (topRowModifier 2); its panels are 24 or
            // 48 pixels shorter and higher.
            if (Program.GetRunningMode() == RunningMode.Mode6to8AS)
            {
                pairIndexShift = 2;
                topRowModifier = 2;
                pos = pos - 24;
                pos2Initial = pos2Initial - 24;
                pos3Initial = pos3Initial - 48;
            }

            CustomIndexedButton btnCan7 = _muteButtons[6 - pairIndexShift];
            CustomIndexedButton btnCan8 = _muteButtons[7 - pairIndexShift];

            if (level4Out12Enabled)
            {   // Bring Out11 and Out12 to the first panel
                // Taking the pair out of panel 2 lifts CH9 and CH10 (indices 8 and 9) back to the
                // first row there; those indices do not exist in Mode6to8AS, hence the mode
                // checks.
                if (splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Controls.Find(btnCan7.Name, false).Length > 0)
                {
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Controls.Remove(btnCan7);
                    if (Program.GetRunningMode() != RunningMode.Mode6to8AS)
                    {
                        _muteButtons[8].Top = _topPositionBase;
                    }
                    else
                    { // In Mode6to8AS we never see this button
                    }
                }
                if (splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Controls.Find(btnCan8.Name, false).Length > 0)
                {
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Controls.Remove(btnCan8);
                    if (Program.GetRunningMode() != RunningMode.Mode6to8AS)
                    {
                        _muteButtons[9 - (2 * pairIndexShift)].Top = _topPositionBase;
                    }
                    else
                    { // In Mode6to8AS we never see this button
                    }
                }

                // Default-mode example with the pair in panel 1: panel 1 height 137 + 40 = 177,
                // panel 2 top 440 + 40 = 480 and height 137 - 80 = 57, panel 3 top 585 - 40 = 545.
                splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Height = pos + (btnCan7.Height + _distanceBetweenButtons);
                splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Top = pos2Initial + (btnCan7.Height + _distanceBetweenButtons);
                splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Height = pos - ((2 * (btnCan7.Height + _distanceBetweenButtons)));

                splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup3"].Top = pos3Initial - (btnCan7.Height + _distanceBetweenButtons);


                // The pair is added only if missing and placed at row topRowModifier: 20 + 3 * 40
                // = 140 in the default modes, 20 + 2 * 40 = 100 in Mode6to8AS.
                if (splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Controls.Find(btnCan7.Name, false).Length == 0)
                {
                    btnCan7.Top = _topPositionBase + (topRowModifier * (btnCan7.Height + _distanceBetweenButtons));
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Controls.Add(btnCan7);
                }

                if (splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Controls.Find(btnCan8.Name, false).Length == 0)
                {
                    btnCan8.Top = _topPositionBase + (topRowModifier * (btnCan7.Height + _distanceBetweenButtons));
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Controls.Add(btnCan8);
                }
            }
            else
            {
                if (splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Controls.Find(btnCan7.Name, false).Length > 0)
                {
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Controls.Remove(btnCan7);
                }
                if (splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Controls.Find(btnCan8.Name, false).Length > 0)
                {
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Controls.Remove(btnCan8);
                }

                // Default-mode example with the pair in panel 2: panel 1 height 137, panel 2 top
                // 440 and height 137 - 40 = 97, panel 3 top 545.
                splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup1"].Height = pos;
                splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Top = pos2Initial;
                splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Height = pos - ((btnCan7.Height + _distanceBetweenButtons));

                splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup3"].Top = pos3Initial - (btnCan7.Height + _distanceBetweenButtons);

                // Back in panel 2 the pair takes the first row and CH9/CH10 (indices 8 and 9) move
                // one row down below it. _muteButtons[6 - pairIndexShift] is btnCan7 itself.
                if (splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Controls.Find(btnCan7.Name, false).Length == 0)
                {
                    if (Program.GetRunningMode() != RunningMode.Mode6to8AS)
                    {
                        _muteButtons[6 - pairIndexShift].Top = _topPositionBase;
                        _muteButtons[8].Top = _topPositionBase + (btnCan7.Height + _distanceBetweenButtons);
                    }
                    else
                    { // In Mode6to8AS we never see this button
                    }

                    btnCan7.Top = _topPositionBase;
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Controls.Add(btnCan7);
                }

                // Same for the second member of the pair; CH10 (index 9) moves one row down below
                // it.
                if (splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Controls.Find(btnCan8.Name, false).Length == 0)
                {
                    if (Program.GetRunningMode() != RunningMode.Mode6to8AS)
                    {
                        _muteButtons[7 - pairIndexShift].Top = _topPositionBase;
                        _muteButtons[9].Top = _topPositionBase + (btnCan8.Height + _distanceBetweenButtons);
                    }
                    else
                    { // In Mode6to8AS we never see this button
                    }
                    btnCan8.Top = _topPositionBase;
                    splitContainer1.Panel1.Controls["grpBoxNormalInput"].Controls["panelChGroup2"].Controls.Add(btnCan8);
                }
            }
        }

        /// <summary>
        /// Captions are rebuilt from the button names rather than from the carried index, so the
        /// Mode6to8AS relabelling (btnCH5 on channel index 6, for example) survives a language
        /// change.
        /// </summary>
        private void LocalizeMuteButtons()
        {
            foreach (CustomIndexedButton btn in _muteButtons)
            {
                btn.Text = string.Format(Resources.ChannelNumberShort, btn.Name.Replace("btnCH", ""));
            }
        }

        /// <summary>
        /// Runs for message 0x8000 and asks which way to synchronise. Yes reads everything from the
        /// device, No sends the console's data to it, and Cancel switches to offline mode.
        /// Automation mode skips the question and always sends. The window is disabled during a
        /// transfer so no user input reaches it meanwhile.
        /// </summary>
        private void StartDataSync()
        {
            string information;
            string caption;

            // Just to make the prest 1 visible in the preset selection field until mixer and delay settings are received
            DataExchanger.SendMixerSettings((this._currentPreset == PresetDefinition.Undefined ? PresetDefinition.Preset1 : this._currentPreset), 4, true);

            InitialDataExchange dataExchanger = new InitialDataExchange();
            frmSyncDirectionQuestion syncQuestion = new frmSyncDirectionQuestion();
            DialogResult result = DialogResult.Cancel;
            if (!Program.RunAutomated)
            {
                result = syncQuestion.ShowDialog(this);
            }
            else
            {
                result = DialogResult.No;
                Program.LogAutomation.Info("We are running in automation mode, so all data will be transferred from the Console to the DSP");
            }

            switch (result)
            {
                case DialogResult.Yes:
                {
                    this.Enabled = false;
                    this.GetAllDataFromDSP(dataExchanger);
                    this.Enabled = true;
                    break;
                }
                case DialogResult.No:
                {
                    this.Enabled = false;
                    this.SendAllData2DSP(dataExchanger);
                    this.Enabled = true;
                    break;
                }
                case DialogResult.Cancel:
                {
                    this.InitialzeOfflineMode();
                    break;
                }
            }

            // After a transfer the device's preset becomes the window's preset; the offline
            // warning in the other branch is shown even in automation mode.
            if (result != DialogResult.Cancel)
            {
                if (!Program.RunAutomated)
                {
                    information = Resources.ResourceManager.GetString("InformationPresetSelection");
                    caption = Resources.ResourceManager.GetString("Information");
                    MessageBox.Show(this, information, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                this.SetPresetDefinition4AllControls(DataExchanger.GetPreset());
            }
            else
            {
                information = Resources.ResourceManager.GetString("WorkingOffline");
                caption = Resources.ResourceManager.GetString("Warning");
                MessageBox.Show(this, information, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            this.Focus();
        }

        /// <summary>
        /// Starts the asynchronous read with the status dialog's methods as the message, progress,
        /// maximum and end callbacks, then acts on the result of ShowIt. Retry means corrupt data
        /// arrived: after an error message the console's data is sent to the device instead. No
        /// means the read failed. Any other result moves the curve calculator to the device's
        /// preset.
        /// </summary>
        private void GetAllDataFromDSP(InitialDataExchange dataExchanger)
        {
            string message;

            Program.Log.Info("Requesting all data from the connected amp...");
            using (frmStatus dlg = new frmStatus(this, Resources.ResourceManager.GetString("Done")))
            {
                dataExchanger.GetDataAsynchron(
                    new SendStatusMessage(dlg.SetMessageText),
                    new SendProgress(dlg.SetProgress),
                    new SendMaxProgressValue(dlg.SetMaxProgressLevel),
                    new SignalEnd(dlg.HandleEndSignal));

                DialogResult dlgResult = dlg.ShowIt();
                switch (dlgResult)
                {
                    case DialogResult.Retry:
                        {
                            message = Resources.ResourceManager.GetString("CorruptDataReceived");
                            string warning = Resources.ResourceManager.GetString("Error");
                            MessageBox.Show(message, warning, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            SendAllData2DSP(dataExchanger);
                            break;
                        }
                    case DialogResult.No:
                        {
                            message = Resources.ResourceManager.GetString("FailedReceivingAllData");
                            string warning = Resources.ResourceManager.GetString("Error");
                            MessageBox.Show(message, warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                    default:
                        {
                            Program._charCalculator.SetPreset(DataExchanger.GetPreset(), true);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Stops the port search and shows offline mode with no preset; UpdateConnectionStatusBar
        /// also disables the device information button for the offline status.
        /// </summary>
        private void InitialzeOfflineMode()
        {
            SerialCom.RequestDisableComPortSearch();
            this.UpdateConnectionStatusBar(Braletra.Core.Helper.Delegates.ConnectionStatus.OfflineMode);
            this.UpdatePresetChangeStatus(PresetDefinition.Undefined);
        }

        /// <summary>
        /// Same pattern as the read: the send runs asynchronously and reports through the status
        /// dialog, and only a No result is shown as a failure. Every initial sync passes false as
        /// the last argument, while file load and preset copy pass true.
        /// </summary>
        private void SendAllData2DSP(InitialDataExchange dataExchanger)
        {
            Program.Log.Info("Sending all data to the connected amp...");
            using (frmStatus dlg = new frmStatus(this, Resources.ResourceManager.GetString("Done")))
            {
                dataExchanger.SendDataAsynchron(
                    new SendStatusMessage(dlg.SetMessageText),
                    new SendProgress(dlg.SetProgress),
                    new SendMaxProgressValue(dlg.SetMaxProgressLevel),
                    new SignalEnd(dlg.HandleEndSignal),
                    false);

                DialogResult dlgResult = dlg.ShowIt();
                if (dlgResult == DialogResult.No)
                {
                    string information = Resources.ResourceManager.GetString("FailedSendingAllData");
                    string warning = Resources.ResourceManager.GetString("Error");
                    MessageBox.Show(information, warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Fills the five navigable slots. The settings overview receives CallChildWindowDelegate,
        /// the GetSpecificUserControl lookup, StartPanel and the key handler; Mixer, OutControl and
        /// MainControl receive OverviewSettingsControl. ChangeMuteStateOnButton is registered as
        /// the mute delegate of the output control's gain control.
        /// </summary>
        private void LoadCustomControls()
        {
            _usercontrols[(int)CustomUserControls.StartPanel] = new StartControl();
            _usercontrols[(int)CustomUserControls.OverviewSettingsControl] = new SettingsOverviewControl(this.CallChildWindowDelegate, this.GetSpecificUserControl, CustomUserControls.StartPanel, this.frmMain_KeyDown);
            _usercontrols[(int)CustomUserControls.Mixer] = new Mixer(this.CallChildWindowDelegate, CustomUserControls.OverviewSettingsControl);
            var outControl = new OutControl(CallChildWindowDelegate, CustomUserControls.OverviewSettingsControl);
            outControl.GetGainControl().RegisterMuteDelegate(this.ChangeMuteStateOnButton);
            _usercontrols[(int)CustomUserControls.OutControl] = outControl;
            _usercontrols[(int)CustomUserControls.MainControl] = new MainControl(this.CallChildWindowDelegate, CustomUserControls.OverviewSettingsControl);
        }

        private void InitializeStatusBar()
        {
            this.LocalizeStatusBar();
        }

        /// <summary>
        /// Back navigation for Escape, Alt+B and the back button. On the start panel it asks to
        /// close and, on Yes, sets _dontAskForClose so the closing handler does not ask again.
        /// Elsewhere it first closes an open modal dialog of the current control; only when none is
        /// open does it call PopulateData and navigate to the control returned by GetCallerDialog.
        /// </summary>
        private void HandleGoBackEvent()
        {
            if (_currentControl == CustomUserControls.StartPanel)
            {
                string question = Resources.ResourceManager.GetString("CloseApp");
                string caption = Resources.ResourceManager.GetString("Question");
                if (MessageBox.Show(question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    _dontAskForClose = true;
                    this.Close();
                }
            }
            else if (_currentControl != CustomUserControls.Undefined)
            {
                if (_currentControl != CustomUserControls.StartPanel)
                {
                    var currentControl = _usercontrols[(int)_currentControl];

                    if (currentControl.HasControlModalDialogsOpen())
                    {
                        currentControl.CloseModalDialog();
                    }
                    else
                    {
                        currentControl.PopulateData();
                        CallChildWindowDelegate(currentControl, currentControl.GetCallerDialog());
                    }
                }
            }
        }

        /// <summary>
        /// Returns to the control that was replaced last, or to StartPanel when none is recorded;
        /// the sender argument is not read.
        /// </summary>
        public void RestoreLastWindows(CustomUserControl sender)
        {
            this.ShowControl(_lastControl == CustomUserControls.Undefined ? CustomUserControls.StartPanel : _lastControl);
        }

        /// <summary>
        /// Navigation entry used by the user controls and the side buttons. Going to StartPanel
        /// clears the highlight on all four preset buttons. A non-null sender hands its preset to
        /// the target control before ShowControl; an Undefined preset is not passed on, and the
        /// target slot must be filled.
        /// </summary>
        public CustomUserControl CallChildWindowDelegate(CustomUserControl sender, CustomUserControls control)
        {
            if (control == CustomUserControls.StartPanel)
            {
                this.btnPresent1.BackColor = _oldColor;
                this.btnPresent2.BackColor = _oldColor;
                this.btnPresent3.BackColor = _oldColor;
                this.btnPresent4.BackColor = _oldColor;
            }

            if (sender != null)
            {
                PresetDefinition selectedPreset = sender.GetPreset();
                if (selectedPreset != PresetDefinition.Undefined)
                {
                    _usercontrols[(int)control].SetPreset(selectedPreset);
                }
            }

            return ShowControl(control);
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            this.LoadSettingsFromFile();
        }

        /// <summary>
        /// Loads a saved settings file into the current preset. Nothing happens when no preset is
        /// selected or the file dialog is not confirmed. Any exception, including an XML error, is
        /// logged and reported as a read failure.
        /// </summary>
        private void LoadSettingsFromFile()
        {
            if (_currentPreset == PresetDefinition.Undefined)
            {
                return;
            }

            BraletraOpenFileDialog ofd = new BraletraOpenFileDialog();
            ofd.Filter = Resources.ResourceManager.GetString("FileExtensionFilter");
            ofd.FilterIndex = 1;

            bool? result = ofd.ShowDialog();
            string fileName = ofd.FileName;

            if (result.HasValue && result.Value)
            {
                try
                {
                    PresetCopySelection selectionData = null;
                    Program.Log.DebugFormat("Trying to load data from file {0}", fileName);

                    // With the extended option the user chooses which parts to take over and can
                    // cancel; otherwise a default PresetCopySelection is used with the mixer
                    // settings switched off.
                    if (ofd.ShowExtendedCopyInformation)
                    {
                        var copyDlg = new frmLoadPreset();
                        copyDlg.Owner = this;
                        if (copyDlg.ShowDialog() == DialogResult.OK)
                        {
                            selectionData = copyDlg.GetCopySelection();
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        selectionData = new PresetCopySelection();
                        selectionData.MixerSettings = false; // We never load the mixer settings from a file as it breaks the program workflow
                    }

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataSettingsOverview));
                    DataSettingsOverview tempSettings;
                    using (FileStream xmlRead = new FileStream(fileName, FileMode.Open))
                    {
                        tempSettings = (DataSettingsOverview)xmlSerializer.Deserialize(xmlRead);
                    }
                    // The file's data is merged into the current preset through CopyData, which
                    // keeps the target's own per-entry preset links.
                    this.CopyData(tempSettings, (int)_currentPreset, selectionData);

                    // Delays above a limit are clamped. The limit is 12 divided by the sample
                    // period 1000 / rate: at a rate of 48000 it is 12 / (1000 / 48000) = 576,
                    // which is 12 ms of samples when the rate is in hertz.
                    int maxDelay = (int)(12.0 / (1000.0 / DataExchanger.GetSampleFrequence()));
                    for (int index = 0; index < Program._dataSettingsOverview[(int)_currentPreset].timeDelay.channels.Length; index++)
                    {
                        if (Program._dataSettingsOverview[(int)_currentPreset].timeDelay.channels[index] > maxDelay)
                        {
                            Program.LogComm.ErrorFormat("Received value {0} for channel {1} which is too high (maybe from an old configuration) => fixing it to {2}!", Program._dataSettingsOverview[(int)_currentPreset].timeDelay.channels[index].ToString(), (index + 1).ToString(), maxDelay.ToString());
                            Program._dataSettingsOverview[(int)_currentPreset].timeDelay.channels[index] = maxDelay;
                        }
                    }

                    // The loaded preset's volume adaption is applied to all presets, not only the
                    // current one.
                    Program.SetMixerVolumeAdaption4AllPresets(Program._dataSettingsOverview[(int)_currentPreset].mixer.VolumeAdaption);

                    Program.Log.InfoFormat("Sucuessfully load data from file {0}", fileName);
                    this.SetPresetDefinition4AllControls(this._currentPreset);
                    // With a device connected everything is sent at once while the window is
                    // disabled, passing true as the last argument, unlike the initial sync.
                    if (DataExchanger.IsInitialized())
                    {
                        MessageBox.Show(Resources.ResourceManager.GetString("FileReadOKAndSend"), Resources.ResourceManager.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        Program._mainForm.Enabled = false;
                        Program.Log.Info("Sending all data to the connected amp...");
                        using (frmStatus dlg = new frmStatus(Program._mainForm, Resources.ResourceManager.GetString("Done")))
                        {
                            InitialDataExchange dataExchanger = new InitialDataExchange();

                            dataExchanger.SendDataAsynchron(
                                new SendStatusMessage(dlg.SetMessageText),
                                new SendProgress(dlg.SetProgress),
                                new SendMaxProgressValue(dlg.SetMaxProgressLevel),
                                new SignalEnd(dlg.HandleEndSignal),
                                true);

                            DialogResult dlgResult = dlg.ShowIt();
                            if (dlgResult == DialogResult.No)
                            {
                                MessageBox.Show(Resources.ResourceManager.GetString("FailedSendingAllData"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        Program._mainForm.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show(Resources.ResourceManager.GetString("FileReadOK"), Resources.ResourceManager.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    Program.Log.Error("Failed to read xml file!");
                    Program.Log.Error(ex);
                    MessageBox.Show(Resources.ResourceManager.GetString("FileReadFailed"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Writes only the current preset's DataSettingsOverview as XML; nothing happens without a
        /// selected preset or a confirmed dialog, and any exception is logged and reported as a
        /// write failure.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (_currentPreset == PresetDefinition.Undefined)
            {
                return;
            }

            System.Windows.Forms.FileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            dlg.Filter = Resources.ResourceManager.GetString("FileExtensionFilter");
            dlg.FilterIndex = 1;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = dlg.FileName;
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataSettingsOverview));
                    TextWriter xmlwrite = new StreamWriter(fileName);
                    xmlSerializer.Serialize(xmlwrite, Program._dataSettingsOverview[(int)_currentPreset]);
                    xmlwrite.Close();
                    MessageBox.Show(Resources.ResourceManager.GetString("FileSaveOK"), Resources.ResourceManager.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    Program.Log.Error("Failed to write xml file!");
                    Program.Log.Error(ex);
                    MessageBox.Show(Resources.ResourceManager.GetString("FileWriteFailed"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Selecting a preset on the start panel also opens the settings overview; on any other
        /// control the view stays. The save, load and navigation buttons are enabled from the first
        /// selection on.
        /// </summary>
        private void btnPresent1_Click(object sender, EventArgs e)
        {
            Program.SetPreset4AllControls(PresetDefinition.Preset1, this);

            if (_currentControl == CustomUserControls.StartPanel)
            {
                this.ShowControl(CustomUserControls.OverviewSettingsControl);
            }

            EnableButtons();
        }

        /// <summary>
        /// Same as btnPresent1_Click for the second preset.
        /// </summary>
        private void btnPresent2_Click(object sender, EventArgs e)
        {
            Program.SetPreset4AllControls(PresetDefinition.Preset2, this);
            if (_currentControl == CustomUserControls.StartPanel)
            {
                this.ShowControl(CustomUserControls.OverviewSettingsControl);
            }

            EnableButtons();
        }

        /// <summary>
        /// Same as btnPresent1_Click for the third preset.
        /// </summary>
        private void btnPresent3_Click(object sender, EventArgs e)
        {
            Program.SetPreset4AllControls(PresetDefinition.Preset3, this);
            if (_currentControl == CustomUserControls.StartPanel)
            {
                this.ShowControl(CustomUserControls.OverviewSettingsControl);
            }

            EnableButtons();
        }

        /// <summary>
        /// Same as btnPresent1_Click for the fourth preset.
        /// </summary>
        private void btnPresent4_Click(object sender, EventArgs e)
        {
            Program.SetPreset4AllControls(PresetDefinition.Preset4, this);
            if (_currentControl == CustomUserControls.StartPanel)
            {
                this.ShowControl(CustomUserControls.OverviewSettingsControl);
            }

            EnableButtons();
        }

        private void EnableButtons()
        {
            this.btnSave.Enabled = true;
            this.btnLoad.Enabled = true;
            this.btnOut.Enabled = true;
            this.btnGraphicEQ.Enabled = true;
            this.btnInputAdjusting.Enabled = true;
        }

        /// <summary>
        /// index is the channel index carried by the button, or the Alt+digit value. The device's
        /// preset is preferred, with the window's preset as fallback; the new state is the inverse
        /// of the stored mute flag and is applied through the OutControl's gain control. With no
        /// preset on either side nothing happens.
        /// </summary>
        private void MuteButtonsClick(int index)
        {
            PresetDefinition preset = DataExchanger.GetPreset();
            if (preset == PresetDefinition.Undefined)
            {
                preset = this._currentPreset;
            }

            if (preset != PresetDefinition.Undefined)
            {
                bool state = !Program._dataSettingsOverview[(int)preset].gainLevel.IsMuted(index);
                var currentControl = this._usercontrols[(int)CustomUserControls.OutControl];

                if (currentControl.GetType() == typeof(OutControl))
                {
                    ((OutControl)currentControl).GetGainControl().ChangeMuteState(index, state);
                }
            }
        }

        /// <summary>
        /// Asks before closing unless HandleGoBackEvent already asked or automation is running;
        /// every accepted close removes the SerialCom handlers, while a refusal cancels the close
        /// and keeps them.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_dontAskForClose && !Program.RunAutomated)
            {
                string question = Resources.ResourceManager.GetString("CloseApp");
                string caption = Resources.ResourceManager.GetString("Question");
                if (MessageBox.Show(question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    SerialCom.removeStatusChangeHandler(this.UpdateConnectionStatusBar, this.UpdatePresetChangeStatus);
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                SerialCom.removeStatusChangeHandler(this.UpdateConnectionStatusBar, this.UpdatePresetChangeStatus);
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Walks all 12 channel indices; in Mode6to8AS ChangeMuteStateOnButton returns early for
        /// the four indices that have no button.
        /// </summary>
        private void ChangeMuteStateOnButtons()
        {
            for (int i = 0; i < 12; i++)
            {
                this.ChangeMuteStateOnButton(i);
            }
        }

        /// <summary>
        /// Maps a channel index to its button. In Mode6to8AS indices 4, 5, 8 and 9 have no button,
        /// 6/7 map to list entries 4/5 and 10/11 to 6/7; the other modes map one to one. Muted
        /// channels are drawn light grey, the others chartreuse; with no preset the colour is left
        /// unchanged.
        /// </summary>
        private void ChangeMuteStateOnButton(int index)
        {
            int correctionValueMute = 0;

            if (Program.GetRunningMode() == RunningMode.Mode6to8AS)
            {
                switch (index)
                {
                    case 4:
                    case 5:
                        {
                            // Ignore
                            return;
                        }
                    case 6:
                    case 7:
                        {
                            correctionValueMute = 2;
                            break;
                        }
                    case 8:
                    case 9:
                        {
                            // Ignore
                            return;
                        }

                    case 10:
                    case 11:
                        {
                            correctionValueMute = 4;
                            break;
                        }
                    default:
                        {
                            // Ignore
                        }
                        break;
                }
            }

            CustomIndexedButton button = this._muteButtons[index - correctionValueMute];

            PresetDefinition preset = DataExchanger.GetPreset();
            if (preset == PresetDefinition.Undefined)
            {
                preset = this._currentPreset;
            }

            if (preset != PresetDefinition.Undefined)
            {
                if (Program._dataSettingsOverview[(int)preset].gainLevel.IsMuted(index))
                {
                    button.BackColor = Color.LightGray;
                }
                else
                {
                    button.BackColor = Color.Chartreuse;
                }
            }
        }

        /// <summary>
        /// Alt shortcuts: D opens the off-delay dialog for the current preset, B goes back, F loads
        /// firmware, 1 to 8 toggle mute, L opens the log folder, V shows versions, N and P switch
        /// mixer tabs, U opens the terminal. Other keys and presses without Alt are ignored.
        /// </summary>
        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt)
            {
                Keys key = e.KeyCode;
                switch (key)
                {
                    case Keys.D:
                        {
                            if (this._currentPreset == PresetDefinition.Undefined)
                            {
                                return;
                            }

                            frmOffDelay dlg = new frmOffDelay(this._currentPreset);
                            dlg.ShowDialog(this);
                            break;
                        }
                    case Keys.B:
                        {
                            this.HandleGoBackEvent();
                            break;
                        }
                    case Keys.F: // firmware
                        {
                            this.LoadFirmware();
                            break;
                        }
                    case Keys.D1:
                    case Keys.D2:
                    case Keys.D3:
                    case Keys.D4:
                    case Keys.D5:
                    case Keys.D6:
                    case Keys.D7:
                    case Keys.D8:
                        {
                            // The digit maps straight to a channel index: Alt+1 gives 0 and Alt+8
                            // gives 7.
                            this.MuteButtonsClick(e.KeyCode - Keys.D1);
                            break;
                        }
                    case Keys.L:
                        {
                            this.HandleShowLogfileFolder();
                            break;
                        }
                    case Keys.V:
                        {
                            string text;
                            if (DataExchanger.IsInitialized())
                            {
                                // Firmware is shown with one decimal here, whereas the status bar
                                // uses two.
                                text = string.Format("{0}{1}\r\n{2}{3}",
                                    Resources.ResourceManager.GetString("CurrentVersion"),
                                    System.Windows.Forms.Application.ProductVersion.ToString(),
                                    Resources.ResourceManager.GetString("CurrentFirmware"),
                                    DataExchanger.GetFirmwareVersion().ToString("0.0"));
                            }
                            else
                            {
                                text = string.Format("{0}{1}", Resources.ResourceManager.GetString("CurrentVersion"),
                                    System.Windows.Forms.Application.ProductVersion.ToString());
                            }
                            MessageBox.Show(Program._mainForm, text, Resources.ResourceManager.GetString("Information"), MessageBoxButtons.OK);
                            break;
                        }
                    case Keys.N:
                    case Keys.P:
                        {
                            // Only the mixer reacts; Handled marks the key as consumed so it goes
                            // no further.
                            if (_currentControl == CustomUserControls.Mixer)
                            {
                                ((Mixer)_usercontrols[(int)_currentControl]).ChangeTabSelection(e.KeyCode == Keys.N ? Direction.Forward : Direction.Back);
                                e.Handled = true;
                            }

                            break;
                        }
                    case Keys.U:
                        {
                            var diag = new frmTerminal();
                            diag.ShowDialog(this);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The message filter is added here, so PreFilterMessage sees messages only after the form
        /// has loaded.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.AddMessageFilter(this);

            SetHeaderLabel();
            EnsureWindowSize();
        }

        /// <summary>
        /// If the form's size after loading differs from 1280 x 800 in either dimension, it is
        /// logged and reset to exactly that size.
        /// </summary>
        private void EnsureWindowSize()
        {
            int width = this.Width;
            int height = this.Height;

            Program.Log.DebugFormat("Current Window size is {0} x {1}", width.ToString(), height.ToString());
            if ((width != 1280) || (height != 800))
            {
                Program.Log.Error("Windows size was not correct, however we re-set it!");
                this.Width = 1280;
                this.Height = 800;
            }
        }

        /// <summary>
        /// Alt+F path: needs a connected device and a confirmed question before a firmware file is
        /// chosen and sent.
        /// </summary>
        private void LoadFirmware()
        {
            if (!DataExchanger.IsInitialized())
            {
                MessageBox.Show(Resources.NotConnected, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show(Resources.UpdateFirmware, Resources.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            string fileName = "";
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = Resources.FirmwareExtension;
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                fileName = dlg.FileName;
                this.UpdateFirmware(fileName);
            }
        }

        /// <summary>
        /// Sends the firmware file with the status dialog receiving progress. Exceptions are logged
        /// and shown with the file-read failure text.
        /// </summary>
        private void UpdateFirmware(string fileName)
        {
            try
            {
                Program.Log.DebugFormat("Trying to load data from file {0}", fileName);

                DataExchange4FirmwareUpdate dataExchanger = new DataExchange4FirmwareUpdate(fileName);

                this.Enabled = false;
                using (frmStatus dlg = new frmStatus(this, Resources.ResourceManager.GetString("Done")))
                {
                    dataExchanger.SendDataAsynchron(
                        new SendStatusMessage(dlg.SetMessageText),
                        new SendProgress(dlg.SetProgress),
                        new SendMaxProgressValue(dlg.SetMaxProgressLevel),
                        new SignalEnd(dlg.HandleEndSignal),
                        false);
                    // The form is enabled again before ShowIt returns a result.
                    this.Enabled = true;
                    if (dlg.ShowIt() == DialogResult.No)
                    {
                        string information = Resources.ResourceManager.GetString("FailedSendingFirmwareData");
                        string warning = Resources.ResourceManager.GetString("Error");
                        MessageBox.Show(information, warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // The device is disconnected after the dialog whatever its result.
                DataExchanger.UnconnectDevice();
            }
            catch (Exception ex)
            {
                Program.Log.Error("Failed to read xml file!");
                Program.Log.Error(ex);
                MessageBox.Show(Resources.ResourceManager.GetString("FileReadFailed"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Each activation moves focus to the first preset button.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            btnPresent1.Focus();
        }

        /// <summary>
        /// Reads the log folder from the LogFilePath value under the same key path in
        /// HKEY_LOCAL_MACHINE; a missing key or an empty value falls back to a fixed folder under
        /// CommonProgramFiles.
        /// </summary>
        private void HandleShowLogfileFolder()
        {
            string caption = Resources.ResourceManager.GetString("Question");
            string question = Resources.ResourceManager.GetString("ShowLogFileFolder");
            if (MessageBox.Show(this, question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                var regKeyPath = Resources.ResourceManager.GetString("RegistryCurrentUserPath", new System.Globalization.CultureInfo("en"));
                string rootLogFilePath = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + regKeyPath, "LogFilePath", string.Empty);

                if (string.IsNullOrEmpty(rootLogFilePath))
                {
                    rootLogFilePath = System.IO.Path.Combine(Environment.GetEnvironmentVariable("CommonProgramFiles"), "BRINENOR BRALETRA DSP");
                }

                // Quotes are stripped and the path is re-quoted so explorer receives it as a
                // single argument even when it contains spaces.
                System.Diagnostics.Process.Start("explorer.exe", "\"" + rootLogFilePath.Replace("\"", string.Empty) + "\"");
            }
        }

        /// <summary>
        /// Copies between two entries of Program._dataSettingsOverview by passing the source entry
        /// to the overload below.
        /// </summary>
        private bool CopyData(int source, int target, PresetCopySelection selectionData)
        {
            return this.CopyData(Program._dataSettingsOverview[source], target, selectionData);
        }

        /// <summary>
        /// Copies the parts chosen in selectionData from source into preset target and returns
        /// true, or shows an error and returns false on any exception. Each part is a deep copy
        /// made by an XML serialize and deserialize round trip, so the target shares no objects
        /// with the source. The target's per-entry Delay, EQ and Filter preset links are saved
        /// first and restored at the end, so a mixer copy cannot change them.
        /// </summary>
        private bool CopyData(DataSettingsOverview source, int target, PresetCopySelection selectionData)
        {
            bool returnValue = false;

            try
            {
                MixerPresetSettings[] presets = new MixerPresetSettings[Program._dataSettingsOverview[target].mixer.MixerMatrix.Length];
                for (int index = 0; index < presets.Length; index++)
                {
                    presets[index] = new MixerPresetSettings();
                    // An Undefined link is saved as the target itself: for target 2 an entry whose
                    // Delay link is Undefined is stored and later restored as (PresetDefinition)2.
                    presets[index].Delay = Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.Delay == PresetDefinition.Undefined ? (PresetDefinition)target : Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.Delay;
                    presets[index].EQ = Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.EQ == PresetDefinition.Undefined ? (PresetDefinition)target : Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.EQ;
                    presets[index].Filter = Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.Filter == PresetDefinition.Undefined ? (PresetDefinition)target : Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.Filter;
                }

                if (selectionData.MixerSettings)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(DataMixer));

                    MemoryStream stream = new MemoryStream();
                    serializer.Serialize(stream, source.mixer);

                    MemoryStream stream2 = new System.IO.MemoryStream(stream.ToArray());
                    stream.Close();
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataMixer));
                    Program._dataSettingsOverview[target].mixer = (DataMixer)xmlSerializer.Deserialize(stream2);
                    stream2.Close();
                }

                if (selectionData.InputEQ)
                {
                    CopyEQ(source, target, DataBase.ChannelSelection.ChEQIn12, 0);
                    CopyEQ(source, target, DataBase.ChannelSelection.ChEQIn34, 0);
                    CopyEQ(source, target, DataBase.ChannelSelection.ChEQIn56, 0);
                }

                // The input delay covers channels 12 to 17; the output part below copies delays 0
                // to 11 and phase and gain for all 18 channels.
                if (selectionData.InputDelay)
                {
                    for (int channel = 12; channel < 18; channel++)
                    {
                        Program._dataSettingsOverview[target].timeDelay.channels[channel] = source.timeDelay.channels[channel];
                    }
                }

                if (selectionData.MainEQ)
                {
                    // Every channel selection below ChEQIn12 is copied for both pair members (0 and
                    // 1). ChEQIn12 to ChEQIn56 belong to the input EQ above and use only member 0.
                    for (int index = 0; index < (int)DataBase.ChannelSelection.ChEQIn12; index++)
                    {
                        CopyEQ(source, target, (DataBase.ChannelSelection)index, 0);
                        CopyEQ(source, target, (DataBase.ChannelSelection)index, 1);
                    }
                }

                // Output copy: the filters are deep-copied, then delays for the first 12 channels
                // and phase and gain for all 18.
                if (selectionData.Out)
                {
                    XmlSerializer filterSerializer = new XmlSerializer(typeof(DataFilters));
                    MemoryStream filterStream = new MemoryStream();
                    filterSerializer.Serialize(filterStream, source.Filters);
                    MemoryStream filterStream2 = new MemoryStream(filterStream.ToArray());
                    filterStream.Close();
                    XmlSerializer xmlFilterSerializer = new XmlSerializer(typeof(DataFilters));
                    Program._dataSettingsOverview[target].Filters = (DataFilters)xmlFilterSerializer.Deserialize(filterStream2);
                    filterStream2.Close();

                    for (int channel = 0; channel < 18; channel++)
                    {
                        if (channel < 12)
                        {
                            Program._dataSettingsOverview[target].timeDelay.channels[channel] = source.timeDelay.channels[channel];
                        }

                        Program._dataSettingsOverview[target].phaseShift.channels[channel] = source.phaseShift.channels[channel];
                        Program._dataSettingsOverview[target].gainLevel.channels[channel] = source.gainLevel.channels[channel];
                    }
                }

                // Restore independant settings
                for (int index = 0; index < presets.Length; index++)
                {
                    Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.Delay = presets[index].Delay;
                    Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.EQ = presets[index].EQ;
                    Program._dataSettingsOverview[target].mixer.MixerMatrix[index].PresetSettings.Filter = presets[index].Filter;
                }

                // Optionally the source's links of the first matrix entry replace the restored
                // ones of the target.
                if (selectionData.GlobalMixerIndependantSettings)
                {
                    Program._dataSettingsOverview[target].mixer.MixerMatrix[0].PresetSettings.Delay = source.mixer.MixerMatrix[0].PresetSettings.Delay;
                    Program._dataSettingsOverview[target].mixer.MixerMatrix[0].PresetSettings.EQ = source.mixer.MixerMatrix[0].PresetSettings.EQ;
                    Program._dataSettingsOverview[target].mixer.MixerMatrix[0].PresetSettings.Filter = source.mixer.MixerMatrix[0].PresetSettings.Filter;
                }

                returnValue = true;
            }
            catch (Exception ex)
            {
                Program.Log.Error("Failed to copy the data structs from one to the other preset!");
                Program.Log.Error(ex);
                MessageBox.Show(this, Resources.ResourceManager.GetString("FailedToCopy"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return returnValue;
        }

        /// <summary>
        /// Deep-copies the EQ bands of one member (0 or 1) of a channel pair from source into the
        /// target preset; new serializers are built on each call.
        /// </summary>
        private static void CopyEQ(DataSettingsOverview source, int target, DataBase.ChannelSelection channelSelection, int channelPair)
        {
            XmlSerializer eqSerializer = new XmlSerializer(typeof(DataEQBands));

            MemoryStream eqStream = new MemoryStream();
            eqSerializer.Serialize(eqStream, source.EQs.ChannelPairSelection[(int)channelSelection].PairChannels[channelPair]);

            MemoryStream eqStream2 = new MemoryStream(eqStream.ToArray());
            eqStream.Close();
            XmlSerializer xmlEQSerializer = new XmlSerializer(typeof(DataEQBands));
            Program._dataSettingsOverview[target].EQs.ChannelPairSelection[(int)channelSelection].PairChannels[channelPair] = (DataEQBands)xmlEQSerializer.Deserialize(eqStream2);
            eqStream2.Close();
        }

        /// <summary>
        /// Sends all data with the status dialog, showing an error only for a No result.
        /// </summary>
        private void SendData2DSP()
        {
            Program.Log.Info("Sending all data to the connected amp...");
            using (frmStatus dlg = new frmStatus(this, Resources.ResourceManager.GetString("Done")))
            {
                InitialDataExchange dataExchanger = new InitialDataExchange();

                dataExchanger.SendDataAsynchron(
                    new SendStatusMessage(dlg.SetMessageText),
                    new SendProgress(dlg.SetProgress),
                    new SendMaxProgressValue(dlg.SetMaxProgressLevel),
                    new SignalEnd(dlg.HandleEndSignal),
                    false);

                DialogResult dlgResult = dlg.ShowIt();
                if (dlgResult == DialogResult.No)
                {
                    string information = Resources.ResourceManager.GetString("FailedSendingAllData");
                    string warning = Resources.ResourceManager.GetString("Error");
                    MessageBox.Show(information, warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// After the copy, a connected device is muted, switched to the target preset and sent all
        /// data; then the window selects the target preset, the device is unmuted and the preset
        /// change is sent again with the extra true flag. Offline, only the data is copied and the
        /// target is not selected.
        /// </summary>
        private void btnCopyPresets_Click(object sender, EventArgs e)
        {
            var dlg = new frmCopyPreset();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                int targetPreset = dlg.GetTargetPreset();
                int sourcePreset = dlg.GetSourcePreset();
                var selectionData = dlg.GetSelectionData();
                this.CopyData(sourcePreset, targetPreset, selectionData);
                if (DataExchanger.IsInitialized())
                {
                    DataExchanger.DSPMuted = true;
                    DataExchanger.SendPresetChange((PresetDefinition)targetPreset, this);
                    Program._mainForm.Enabled = false;
                    Program.Log.Info("Sending all data to the connected amp...");
                    using (frmStatus statusMsgDlg = new frmStatus(Program._mainForm, Resources.ResourceManager.GetString("Done")))
                    {
                        InitialDataExchange dataExchanger = new InitialDataExchange();

                        dataExchanger.SendDataAsynchron(
                            new SendStatusMessage(statusMsgDlg.SetMessageText),
                            new SendProgress(statusMsgDlg.SetProgress),
                            new SendMaxProgressValue(statusMsgDlg.SetMaxProgressLevel),
                            new SignalEnd(statusMsgDlg.HandleEndSignal),
                            true);

                        DialogResult dlgResult = statusMsgDlg.ShowIt();
                        if (dlgResult == DialogResult.No)
                        {
                            MessageBox.Show(Resources.ResourceManager.GetString("FailedSendingAllData"), Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    Program._mainForm.Enabled = true;
                    Program.SetPreset4AllControls((PresetDefinition)targetPreset, this);
                    DataExchanger.DSPMuted = false;
                    DataExchanger.SendPresetChange((PresetDefinition)targetPreset, this, true);
                }
            }
        }

        private void btnChart_Click(object sender, EventArgs e)
        {
            InitShowChartDialog();
        }

        /// <summary>
        /// Shows the chart on its own background thread with the current culture and UI culture
        /// copied, so its texts match the main window. A new thread is made when none exists or the
        /// last one stopped or aborted; Start is attempted only when the thread state is not
        /// exactly Background.
        /// </summary>
        private void InitShowChartDialog()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (_chartDialogThread == null)
            {
                _chartDialogThread = new Thread(this.ShowChartDialog);
            }
            if (_chartDialogThread.ThreadState == ThreadState.Stopped || _chartDialogThread.ThreadState == ThreadState.Aborted)
            {
                _chartDialogThread = new Thread(this.ShowChartDialog);
            }
            if (_chartDialogThread.ThreadState != ThreadState.Background)
            {
                _chartDialogThread.IsBackground = true;
                _chartDialogThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                _chartDialogThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                _chartDialogThread.Start();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs on the chart thread: waits 200 ms, creates the chart form on first use and shows it
        /// modally on this thread. An exception is logged as fatal and ends the thread.
        /// </summary>
        private void ShowChartDialog()
        {
            try
            {
                System.Threading.Thread.Sleep(200);
                if (_chart == null)
                {
                    _chart = new frmChart();
                }
                _chart.ShowDialog();
            }
            catch (Exception ex)
            {
                Program.Log.FatalFormat("Chart dialog thread crashed with exception {0}", ex.Message);
            }
        }

        /// <summary>
        /// Sets the culture combobox index.
        /// </summary>
        private void SetCultureComboBoxIndex()
        {
            // The first two letters of the current culture name, such as "de" from "de-DE", choose
            // the index when the registry holds no choice (-1). That path sets _initializing so
            // ChangeLanguage neither switches culture nor stores the index. A stored index is
            // selected normally, which raises the change event and applies that culture.
            string currentCulture = System.Globalization.CultureInfo.CurrentCulture.Name.Substring(0, 2);
            int cultureSelection = CultureSettingsHelper.GetCultureCodeFromRegistry();

            // If there was not yet a culture selected, get the list index based on the culture info
            if (cultureSelection == -1)
            {
                this._initializing = true;
                this.cmbLanguage.SelectedIndex = CultureSettingsHelper.GetCultureIndex(currentCulture);
                this._initializing = false;
            }
            else
            {
                this.cmbLanguage.SelectedIndex = cultureSelection;
            }
        }

        /// <summary>
        /// Sets both cultures of the UI thread to the specific culture for the selected entry, so
        /// later resource lookups use it, then re-localizes all controls and stores the index in
        /// the registry.
        /// </summary>
        private void ChangeLanguage()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => { ChangeLanguage(); }));
                return;
            }

            if (!_initializing)
            {
                int selectedItemIndex = this.cmbLanguage.SelectedIndex;
                System.Globalization.CultureInfo cultural = System.Globalization.CultureInfo.CreateSpecificCulture(CultureSettingsHelper.GetCultureCode(selectedItemIndex));

                Thread.CurrentThread.CurrentUICulture = cultural;
                Thread.CurrentThread.CurrentCulture = cultural;

                this.LocalizeControls();
                CultureSettingsHelper.SetCultureCodeToRegistry(selectedItemIndex);

                this.Refresh();
            }
        }

        /// <summary>
        /// Opens whats_new_&lt;code&gt;.rtf from the UpdateInformation folder next to the
        /// executable, using the code of the stored culture index and falling back to
        /// whats_new_EN.rtf. The dialog is centred horizontally on the main window and placed 193
        /// pixels above its vertical centre.
        /// </summary>
        private void ShowNews()
        {
            string informationFolder = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "UpdateInformation");
            string path = System.IO.Path.Combine(informationFolder, string.Format("whats_new_{0}.rtf", CultureSettingsHelper.GetCultureCode(CultureSettingsHelper.GetCultureCodeFromRegistry())));

            // Fall back to the English file if no localized one exists
            if (!File.Exists(path))
            {
                path = System.IO.Path.Combine(informationFolder, "whats_new_EN.rtf");
            }

            // Show it
            var frmNews = new frmInformation(path, true, null);

            frmNews.StartPosition = FormStartPosition.Manual;
            frmNews.Location = new Point(Location.X + this.Width / 2 - frmNews.Width / 2, Location.Y + this.Height / 2 - 193);
            frmNews.ShowDialog(this);
        }

        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ChangeLanguage();
        }

        /// <summary>
        /// After confirmation each of the four presets is selected on the device in turn and reset.
        /// The device's previous preset is selected again unless it equals the last one reset: with
        /// index 1 active the loop ends on index 3 and index 1 is sent again, with index 3 active
        /// no extra change is sent.
        /// </summary>
        private void btnFactoryDefaults_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.ResourceManager.GetString("WarningFactoryDefaults"), Resources.ResourceManager.GetString("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
            {
                Program.Log.Error("Sending factory defaults!!!!");
                var activePreset = DataExchanger.GetPreset();
                var lastPreset = PresetDefinition.Undefined;
                for (int presetIndex = 0; presetIndex < 4; presetIndex++)
                {
                    DataExchanger.SendPresetChange((PresetDefinition)presetIndex, Program._mainForm);
                    DataExchanger.SendFactoryDefaults((PresetDefinition)presetIndex);
                    lastPreset = (PresetDefinition)presetIndex;
                }

                if (lastPreset != activePreset)
                {
                    DataExchanger.SendPresetChange(activePreset, Program._mainForm);
                }
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.HandleGoBackEvent();
        }

        /// <summary>
        /// The help index comes from the control currently shown; nothing happens before a control
        /// has been shown.
        /// </summary>
        private void btnVideoTutorial_Click(object sender, EventArgs e)
        {
            if (this._currentControl != CustomUserControls.Undefined)
            {
                Program.ShowVideoOrPdfTutorial((int)this._usercontrols[(int)this._currentControl].GetVideoHelpIndex());
            }
        }

        private void btnPdfTutorial_Click(object sender, EventArgs e)
        {
            if (this._currentControl != CustomUserControls.Undefined)
            {
                Program.ShowVideoOrPdfTutorial((int)this._usercontrols[(int)this._currentControl].GetPdfHelpIndex());
            }
        }

        /// <summary>
        /// Records in the per-user key, per product version, that the news were shown and shows
        /// them the first time each version starts. If the key itself does not exist yet it is only
        /// created, so the news appear from the next start on.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            var regKeyPath = Resources.ResourceManager.GetString("RegistryCurrentUserPath", new System.Globalization.CultureInfo("en"));
            RegistryKey cuKey = Registry.CurrentUser.OpenSubKey(regKeyPath);

            if (cuKey == null)
            {// Key does not exist => Create it
                cuKey = Registry.CurrentUser.CreateSubKey(regKeyPath);
                cuKey.Close();
            }
            else
            {
                string newsKeyVersion = string.Format(@"VersionNews_{0}", System.Windows.Forms.Application.ProductVersion);
                if (cuKey.GetValue(newsKeyVersion) == null)
                {// Has not been set => This is the first time we have opened the program. Show News and set value in registry!
                    Registry.SetValue(string.Format(@"HKEY_CURRENT_USER\{0}", regKeyPath), newsKeyVersion, @"News shown to the user");
                    this.ShowNews();
                }
                cuKey.Close();
            }

            CheckPreReleaseFeatureAvailability();
        }

        private void btnDeviceInformation_Click(object sender, EventArgs e)
        {
            this.InitShowDeviceInformationDialog();
        }

        /// <summary>
        /// Works like the chart, except that the new thread is set to STA before it starts, because
        /// the apartment can only be set on a thread that has not started; the dialog itself is
        /// created fresh on each open.
        /// </summary>
        private void InitShowDeviceInformationDialog()
        {
            Cursor.Current = Cursors.WaitCursor;
            if ((_deviceInformationDialogThread == null) || (_deviceInformationDialogThread.ThreadState == ThreadState.Stopped) || (_deviceInformationDialogThread.ThreadState == ThreadState.Aborted))
            {
                _deviceInformationDialogThread = new Thread(this.ShowDeviceInformationDialog);
                _deviceInformationDialogThread.SetApartmentState(ApartmentState.STA);
            }

            if (_deviceInformationDialogThread.ThreadState != ThreadState.Background)
            {
                _deviceInformationDialogThread.IsBackground = true;
                _deviceInformationDialogThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                _deviceInformationDialogThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                _deviceInformationDialogThread.Start();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Waits 200 ms, shows the device information modally on this thread, then disposes it and
        /// clears the field so the next open creates a new one.
        /// </summary>
        private void ShowDeviceInformationDialog()
        {
            try
            {
                System.Threading.Thread.Sleep(200);
                _deviceInformationDialog = new frmDeviceInformation();
                _deviceInformationDialog.ShowDialog();
                _deviceInformationDialog.Dispose();
                _deviceInformationDialog = null;
            }
            catch (Exception ex)
            {
                Program.Log.FatalFormat("Device information dialog thread crashed with exception {0}", ex.Message);
            }
        }

        /// <summary>
        /// The side buttons open a view with the previously shown control as sender, so its preset
        /// is handed to the new view; with no previous control the sender is null and no preset is
        /// passed.
        /// </summary>
        private void btnInputAdjusting_Click(object sender, EventArgs e)
        {
            CallChildWindowDelegate(_lastControl == CustomUserControls.Undefined ? null : _usercontrols[(int)_lastControl],
                CustomUserControls.Mixer);
        }

        private void btnGraphicEQ_Click(object sender, EventArgs e)
        {
            CallChildWindowDelegate(_lastControl == CustomUserControls.Undefined ? null : _usercontrols[(int)_lastControl],
                CustomUserControls.MainControl);
        }

        private void btnOut_Click(object sender, EventArgs e)
        {
            CallChildWindowDelegate(_lastControl == CustomUserControls.Undefined ? null : _usercontrols[(int)_lastControl],
                CustomUserControls.OutControl);
        }

        private void btnInformation_Click(object sender, EventArgs e)
        {
            ShowNews();
        }

        private enum FileDlgType
        {
            Open = 0,
            Save = 1,
        }

        public delegate void GetHandle(Form frm);
    }
}
