/*
 * Bindable device status values: S/PDIF input text, speed, noise gate, volume, balance, fader, sub
 * level, and the CAN bus flags and volume. Each setter stores the value and then calls
 * NotifyPropertyChanged, even when the value is unchanged.
 */
using System.Windows;

using Braletra.Six2Eight.Communication;

using Braletra.Core.SharedComponents;

namespace Braletra.Six2Eight.DataStructs
{
    public class DeviceInformation : BaseDataNotifier
    {
        private string _spDifIn;
        private int _speed;
        private bool _noiseGate;
        private int _noisegateLevel;
        private int _volume;
        private int _balance;
        private int _fader;
        private int _sublevel;

        private bool _canBusActive;
        private bool _canBusAux;
        private bool _canBusFse;
        private bool _canBusPdc;
        private float _canBusVolume;

        public string SPDifIn
        {
            get { return _spDifIn; }
            set { _spDifIn = value; NotifyPropertyChanged(); }
        }
        /// <summary>
        /// Speed here is an int, while DeviceInformationData keeps its own float Speed that
        /// SetRawInfoData fills.
        /// </summary>
        public int Speed
        {
            get { return _speed; }
            set { _speed = value; NotifyPropertyChanged(); }
        }
        /// <summary>
        /// NoiseGate is private, so only this class can read or set it; outside code sees only
        /// NoisegateLevel.
        /// </summary>
        private bool NoiseGate
        {
            get { return _noiseGate; }
            set { _noiseGate = value; NotifyPropertyChanged(); }
        }
        public int NoisegateLevel
        {
            get { return _noisegateLevel; }
            set { _noisegateLevel = value; NotifyPropertyChanged(); }
        }
        public int Volume
        {
            get { return _volume; }
            set { _volume = value; NotifyPropertyChanged(); }
        }
        public int Balance
        {
            get { return _balance; }
            set { _balance = value; NotifyPropertyChanged(); }
        }
        public int Fader
        {
            get { return _fader; }
            set { _fader = value; NotifyPropertyChanged(); }
        }
        public int Sublevel
        {
            get { return _sublevel; }
            set { _sublevel = value; NotifyPropertyChanged(); }
        }
        /// <summary>
        /// DeviceInformationData.SetRawInfoData fills the four CAN bus flags from bits 0, 1, 2 and
        /// 6 of info byte 11.
        /// </summary>
        public bool CanBusActive
        {
            get { return _canBusActive; }
            set { _canBusActive = value; NotifyPropertyChanged(); }
        }
        public bool CanBusAux
        {
            get { return _canBusAux; }
            set { _canBusAux = value; NotifyPropertyChanged(); }
        }
        public bool CanBusFse
        {
            get { return _canBusFse; }
            set { _canBusFse = value; NotifyPropertyChanged(); }
        }
        public bool CanBusPdc
        {
            get { return _canBusPdc; }
            set { _canBusPdc = value; NotifyPropertyChanged(); }
        }
        /// <summary>
        /// Filled from info byte 12 divided by -2, so a raw 20 becomes -10.
        /// </summary>
        public float CanBusVolume
        {
            get { return _canBusVolume; }
            set { _canBusVolume = value; NotifyPropertyChanged(); }
        }
    }
}
