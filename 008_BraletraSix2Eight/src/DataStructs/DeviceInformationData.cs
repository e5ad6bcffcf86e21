/*
 * View model for a device info window that turns two raw device frames into bindable values.
 * SetRawInfoData decodes a 13-byte status frame into mode flags, preset numbers, sample rate,
 * noise gate, volume and CAN bus values, writing the CAN part into the nested DeviceInformation
 * object. SetRawVUMeterData converts a meter frame into 10 input and 12 output levels.
 * UpdateTrigger pulls trigger inputs from the current preset's mixer settings, and switching the
 * meter off through UVMeterRunning or VUMeterActivation puts all levels back to -80. The two level
 * collections and the two nested objects are created lazily in their getters, so reading them
 * never returns null.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using Braletra.InterprocessCommunication.Interface;

using Braletra.Six2Eight.Communication;
using Braletra.Core.SharedComponents;
using Braletra.Six2Eight.Helper;

namespace Braletra.Six2Eight.DataStructs
{
    public class DeviceInformationData : BaseDataNotifier
    {
        /// <summary>
        /// Level lists whose length the constructor sets to 10 and 12; every reset and update loop
        /// walks the current Count.
        /// </summary>
        private ObservableCollection<int> _inChannels;
        private ObservableCollection<int> _outChannels;

        private bool _uvMeterRunning;
        private bool _fadeLockActive;

        private ActiveComponents _activeComponents;

        private DeviceInformation _deviceInformation;

        private ConnectionType _connectionType;
        private float _speed;
        private bool _isNoiseGateOn;
        private float _noiseGateLevel;
        private int _canbusVolume;
        private float _levelVolume;
        private int _levelBalance;
        private int _levelFader;
        private int _subLevel;

        private string _template;

        //Trigger
        private bool _mixerMainEnabled;
        /// <summary>
        /// The four trigger flags are written together by HandleMixerAndFadelock, which keeps
        /// exactly one of them true.
        /// </summary>
        private bool _triggerCh5Enabled;
        private bool _triggerCh6Enabled;
        private bool _triggerDigitalEnabled;
        private int _triggerCh5;
        private int _triggerCh6;
        private int _triggerChDigital;

        //Presets
        private int _mainEQPreset;
        private int _filterPreset;
        private int _delayPreset;
        private bool _delayPresetActive;

        private bool _vuMeterActivation;

        /// <summary>
        /// If the collection is replaced, the new one decides how many levels later updates write;
        /// assigning null makes the next read create an empty list.
        /// </summary>
        public ObservableCollection<int> InChannels
        {
            get
            {
                if (_inChannels == null)
                {
                    _inChannels = new ObservableCollection<int>();
                }
                return _inChannels;
            }
            set
            {
                _inChannels = value;
                NotifyPropertyChanged();
            }
        }
        public ObservableCollection<int> OutChannels
        {
            get
            {
                if (_outChannels == null)
                {
                    _outChannels = new ObservableCollection<int>();
                }
                return _outChannels;
            }
            set
            {
                _outChannels = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Just for use on the device info page
        /// Decativates the update of the uv meter values in the
        /// dropdown info window
        /// </summary>
        public bool UVMeterRunning
        {
            get { return _uvMeterRunning; }
            set 
            {
                // Resets only on a change from true to false, and before the new value is stored,
                // so setting false twice resets once.
                if (!value && _uvMeterRunning != value)
                {
                    ResetUVValues();
                }
                _uvMeterRunning = value;
                NotifyPropertyChanged();
            }
        }

        internal void UpdateTrigger()
        {
            // Nothing changes when no preset is current; otherwise matrices 1, 2 and 3 supply the
            // channel 5, channel 6 and digital trigger values.
            PresetDefinition preset = Program.GetCurrentPreset();
            if (preset != PresetDefinition.Undefined)
            {
                TriggerCh5 = Program._dataSettingsOverview[(int)preset].mixer.MixerMatrix[1].InputSignalTrigger;
                TriggerCh6 = Program._dataSettingsOverview[(int)preset].mixer.MixerMatrix[2].InputSignalTrigger;
                TriggerChDigital = Program._dataSettingsOverview[(int)preset].mixer.MixerMatrix[3].InputSignalTrigger;
            }
        }

        public bool FadeLockActive
        {
            get { return _fadeLockActive; }
            set { _fadeLockActive = value; NotifyPropertyChanged(); }
        }
        public ActiveComponents ActiveComponents
        {
            // Created on first read if absent, so assigning null is undone by the next get.
            get
            {
                if (_activeComponents == null)
                {
                    _activeComponents = new ActiveComponents();
                }
                return _activeComponents;
            }
            set { _activeComponents = value; NotifyPropertyChanged(); }
        }
        public DeviceInformation DeviceInformation
        {
            // Lazily created in the same way; SetRawInfoData writes the CAN bus values through
            // this getter.
            get
            {
                if (_deviceInformation == null)
                {
                    _deviceInformation = new DeviceInformation();
                }
                return _deviceInformation;
            }
            set { _deviceInformation = value; NotifyPropertyChanged(); }
        }

        public ConnectionType ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; NotifyPropertyChanged(); }
        }
        public float Speed
        {
            get { return _speed; }
            set { _speed = value; NotifyPropertyChanged(); }
        }
        public bool IsNoiseGateOn
        {
            get { return _isNoiseGateOn; }
            set { _isNoiseGateOn = value; NotifyPropertyChanged(); }
        }
        public float NoiseGateLevel
        {
            get { return _noiseGateLevel; }
            set { _noiseGateLevel = value; NotifyPropertyChanged(); }
        }
        public int CanBusVolume
        {
            get { return _canbusVolume; }
            set { _canbusVolume = value; NotifyPropertyChanged(); }
        }
        public float LevelVolume
        {
            get { return _levelVolume; }
            set { _levelVolume = value; NotifyPropertyChanged(); }
        }
        public int LevelBalance
        {
            get { return _levelBalance; }
            set { _levelBalance = value; NotifyPropertyChanged(); }
        }
        public int LevelFader
        {
            get { return _levelFader; }
            set { _levelFader = value; NotifyPropertyChanged(); }
        }
        public int SubLevel
        {
            get { return _subLevel; }
            set { _subLevel = value; NotifyPropertyChanged(); }
        }
        public string Template
        {
            get { return _template; }
            set { _template = value; NotifyPropertyChanged(); }
        }
        public bool MainMixerEnabled
        {
            get { return _mixerMainEnabled; }
            set { _mixerMainEnabled = value; NotifyPropertyChanged(); }
        }
        public bool TriggerCh5Enabled
        {
            get { return _triggerCh5Enabled; }
            set { _triggerCh5Enabled = value; NotifyPropertyChanged(); }
        }
        public bool TriggerCh6Enabled
        {
            get { return _triggerCh6Enabled; }
            set { _triggerCh6Enabled = value; NotifyPropertyChanged(); }
        }
        public bool TriggerDigitalEnabled
        {
            get { return _triggerDigitalEnabled; }
            set { _triggerDigitalEnabled = value; NotifyPropertyChanged(); }
        }
        public int TriggerCh5
        {
            get { return _triggerCh5; }
            set { _triggerCh5 = value; NotifyPropertyChanged(); }
        }
        public int TriggerCh6
        {
            get { return _triggerCh6; }
            set { _triggerCh6 = value; NotifyPropertyChanged(); }
        }
        public int TriggerChDigital
        {
            get { return _triggerChDigital; }
            set { _triggerChDigital = value; NotifyPropertyChanged(); }
        }
        public int MainEQPreset
        {
            get { return _mainEQPreset; }
            set { _mainEQPreset = value; NotifyPropertyChanged(); }
        }
        public int FilterPreset
        {
            get { return _filterPreset; }
            set { _filterPreset = value; NotifyPropertyChanged(); }
        }
        public int DelayPreset
        {
            get { return _delayPreset; }
            set { _delayPreset = value; NotifyPropertyChanged(); }
        }
        public bool DelayPresetActive
        {
            get { return _delayPresetActive; }
            set { _delayPresetActive = value; NotifyPropertyChanged(); }
        }
        public bool VUMeterActivation
        {
            get { return _vuMeterActivation; }
            set 
            { 
                // Unlike UVMeterRunning, this notifies first and resets on every assignment of
                // false, even when it was already false.
                _vuMeterActivation = value; 
                NotifyPropertyChanged(); 
                //if the value is being changed to deactivated, reset to -80dB
                if (!_vuMeterActivation)
                {
                    ResetUVValues();
                }
            }
        }

        private void ResetUVValues()
        {
            // Sets each entry to -80 by index, which replaces items in place rather than
            // rebuilding the lists.
            for (int i = 0; i < InChannels.Count; i++)
            {
                InChannels[i] = -80;
            }
            for (int i = 0; i < OutChannels.Count; i++)
            {
                OutChannels[i] = -80;
            }
        }

        /// <summary>
        /// With 10 input and 12 output entries, a full meter frame is 22 bytes.
        /// </summary>
        public DeviceInformationData()
        {
            // prepare lists and fill with default values
            for (int index = 0; index < 10; index++)
            {
                InChannels.Add(-80);
            }

            for (int index = 0; index < 12; index++)
            {
                OutChannels.Add(-80);
            }
        }

        public void SetRawInfoData(byte[] data)
        {
            Program.LogInfo.DebugFormat("Received following data for the info windows: {0}",  SerialCom.DumpBytes2String(data));

            // data needs at least 13 bytes, because indexes 0 to 12 are read without a length
            // check.
            byte singleData = data[0];

            //flags
            this.HandleMixerAndFadelock(singleData);

            //main eq preset
            //+1 because viewlist starts with default as first value, but device does not provide default eq values
            this.MainEQPreset = data[1] + 1;
            // The filter preset gets the same +1 shift as the EQ preset.
            this.FilterPreset = data[2] + 1;

            //delay
            singleData = data[3];
            // For 0x83 this gives delay preset 4 with DelayPresetActive true.
            this.DelayPreset = (singleData & 0x7f) + 1; //everything but the most significant bit shows the value of the delay preset
            this.DelayPresetActive = this.IsBitSet(singleData, 7);


            // Byte 4 is cast straight to ConnectionType with no range check.
            this.ConnectionType = (ConnectionType)data[4];
            // Integer arithmetic: the low seven bits plus one scale GetSampleFrequence, and the
            // product is divided by 32000; with 48000 and low bits 29 the result is 30 × 48000 /
            // 32000 = 45, shown as 44.1.
            int sampleFrequency = (((data[5] & 0x7f) + 1) * (int)DataExchanger.GetSampleFrequence()) / 32000;
            //overwride sample frequences for digital inputs with 44.1k
            if (sampleFrequency == 45)
            {
                this.Speed = (44.1f);
            }
            else if (sampleFrequency < 32)
            {
                // Results below 32 are shown as 0; all other values pass through unchanged.
                this.Speed = (0);
            }
            else
            {
                this.Speed = (sampleFrequency);
            }


            singleData = data[6];
            // The low seven bits are halved and negated, with bit 7 as the on flag; 0x94 gives
            // level -10 with the gate on.
            this.NoiseGateLevel = (singleData & 0x7f) / -2.0f;
            this.IsNoiseGateOn = this.IsBitSet(singleData, 7);
            this.LevelVolume = this.CalculateRemoteVolume(data[7]);
            // Balance, fader and sub level are taken from bytes 8 to 10 unchanged.
            this.LevelBalance = data[8];
            this.LevelFader = data[9];
            this.SubLevel = data[10];

            singleData = data[11];
            // Bits 3 to 5 of byte 11 are not read.
            this.DeviceInformation.CanBusActive = this.IsBitSet(singleData, 0);
            this.DeviceInformation.CanBusFse = this.IsBitSet(singleData, 1);
            this.DeviceInformation.CanBusPdc = this.IsBitSet(singleData, 2);
            this.DeviceInformation.CanBusAux = this.IsBitSet(singleData, 6);
            // The CAN volume goes to DeviceInformation.CanBusVolume; this class's own CanBusVolume
            // is not touched here.
            this.DeviceInformation.CanBusVolume = (data[12] / -2.0f);

        }

        private int CalculateRemoteVolume(int value)
        {
            //PWL (piecewise linear interpolation)
            if (value <= 20)
            {
                // Integer division throughout: 0 gives 35, 7 gives 32 and 20 gives 25.
                return 35 - value / 2;
            }
            else if (value > 20 && value <= 100)
            {
                // 21 gives 24 because (21 - 24) / 4 truncates to 0, and 100 gives 5.
                return 24 - (value - 24) / 4;
            }
            else
            {
                // Above 100 only the exact values 110, 120, 140 and 156 map to 4, 3, 2 and 1; any
                // other value, such as 101 or 200, gives 0.
                switch (value)
                {
                    case 110: return 4;
                    case 120: return 3;
                    case 140: return 2;
                    case 156: return 1;
                    default: return 0;
                }
            }
        }

        public void SetRawVUMeterData(byte[] data)
        {
            // data must hold at least InChannels.Count + OutChannels.Count bytes; inputs are read
            // first, and outputs continue at the next index.
            int dataIndex = 0;
            for (int i = 0; i < this.InChannels.Count; i++)
            {
                int uvValue = data[dataIndex];
                // A raw 167 maps to 0, 87 to -80 and 0 to -167.
                this.InChannels[i] = -(167 - uvValue);
                dataIndex++;
            }

            for (int i = 0; i < this.OutChannels.Count; i++)
            {
                int uvValue = data[dataIndex];
                this.OutChannels[i] = -(167 - uvValue);
                dataIndex++;
            }
        }

        private void HandleMixerAndFadelock(byte singleData)
        {
            // Bits 2 to 6 are ignored; bits 0 and 1 pick exactly one of the four mode flags, and
            // bit 7 alone sets fadelock.
            bool trigger5 = this.IsBitSet(singleData, 0);
            bool trigger6 = this.IsBitSet(singleData, 1);

            this.FadeLockActive = this.IsBitSet(singleData, 7);


            /*
             * if trigger5 and trigger 6 are not enabled, main mixer is active
             * if trigger5 is enabled and trigger 6 not, trigger5 is active
             * is trigger5 is not enabled, and trigger6 is, trigger6 is active
             * if trigger5 and trigger 6 are enabled -> digital trigger
             */
            //main mixer setting of the device
            if (!trigger5 && !trigger6)
            {
                this.MainMixerEnabled = true;
            }
            else
            {
                this.MainMixerEnabled = false;
            }

            if (trigger5 && !trigger6)
            {
                this.TriggerCh5Enabled = true;
            }
            else
            {
                this.TriggerCh5Enabled = false;
            }

            if (!trigger5 && trigger6)
            {
                this.TriggerCh6Enabled = true;
            }
            else
            {
                this.TriggerCh6Enabled = false;
            }

            if (trigger5 && trigger6)
            {
                this.TriggerDigitalEnabled = true;
            }
            else
            {
                this.TriggerDigitalEnabled = false;
            }
        }

        private bool IsBitSet(byte b, int pos)
        {
            // Position 0 is the least significant bit; for 0x82, positions 1 and 7 are set.
            return (b & (1 << pos)) != 0;
        }
    }
}
