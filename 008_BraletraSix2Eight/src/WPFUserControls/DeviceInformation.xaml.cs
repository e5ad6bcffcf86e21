/*
 * Polls the DSP for device information every 100 ms while the control is loaded. Nothing happens
 * while the current preset is Undefined. About every tenth tick it requests DSP info and refreshes
 * the bound static data. On every tick it either runs the VU meter session or disables it. The
 * meter runs only while outside code has called UserControl_GotFocus and the data's
 * VUMeterActivation is set. UserControl_LostFocus stops it.
 */
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.UserControls;
using Braletra.Six2Eight.WCFServer;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using IBase = Braletra.InterprocessCommunication.Interface.IDSPAutomation;
namespace Braletra.Six2Eight.WPFUserControls
{
    public partial class DeviceInformation : UserControl
    {
        /// <summary>
        /// The timer is created on the first Loaded event and reused afterwards. Unloaded only
        /// stops it, so a later Loaded restarts the same timer.
        /// </summary>
        private DispatcherTimer _timer;

        private DateTime _lastChange = System.DateTime.Now;
        private DeviceInformationData _data;
        private int _loopCount;
        private bool _updateDSPInfos;

        public DeviceInformation()
        {
            this.InitializeComponent();
            _data = (DeviceInformationData)this.DataContext;
        }

        void TimerCallback(object sender, EventArgs e)
        {
            PresetDefinition preset = Program.GetCurrentPreset();
            if (preset != PresetDefinition.Undefined)
            {
                // The counter is reset to 0 and then incremented, so the refresh runs once every
                // 10 ticks, about once a second. UserControl_GotFocus sets the counter to 10 so
                // that the next tick refreshes at once.
                if (_loopCount >= 10)
                {
                    DataExchanger.SendDSPInfo(preset, _data);
                    UpdateStaticData();
                    _loopCount = 0;
                }
                if (_updateDSPInfos && _data.VUMeterActivation)
                {
                    DataExchanger.EnableVUMeterSession();
                    DataExchanger.SendDSPVUMeter(preset, _data);
                }
                else
                {
                    // The disable call is repeated on every tick while the meter is inactive, not
                    // only on the change.
                    DataExchanger.DisableVUMeterSession();
                }
                _loopCount++;
            }
        }

        private void UpdateStaticData()
        {
            _data.UpdateTrigger();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }

        public void UserControl_GotFocus()
        {
            _updateDSPInfos = true;
            // The random value lies from -100 to 99, stored as text.
            _data.Template = new Random().Next(-100, 100).ToString();
            _loopCount = 10;
            // UVMeterRunning captures the activation state at focus time. A later change to
            // VUMeterActivation alters the polling but not this flag.
            _data.UVMeterRunning = _data.VUMeterActivation;
        }

        public void UserControl_LostFocus()
        {
            _updateDSPInfos = false;
            _data.UVMeterRunning = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_timer == null)
            {
                _timer = new DispatcherTimer();
                _timer.Tick += new EventHandler(TimerCallback);
                _timer.Interval = new System.TimeSpan(0, 0, 0, 0, 100);
            }
            _timer.Start();
        }
    }
}
