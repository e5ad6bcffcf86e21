/*
 * Holds which mixing paths are active (main mixer, two channel triggers, a digital trigger,
 * fadelock), the channel numbers tied to the two triggers, and three preset numbers, all as
 * bindable properties. Each setter first stores the value in its backing field and then calls
 * NotifyPropertyChanged from BaseDataNotifier, so a listener reads the new value when notified.
 * Setters do not compare against the old value, so assigning the same value still notifies.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

using Braletra.Core.SharedComponents;

namespace Braletra.Six2Eight.DataStructs
{
    public class ActiveComponents : BaseDataNotifier
    {
        private bool _mainMixerActive;
        private bool _trigger1Active;
        /// <summary>
        /// Trigger channel numbers are plain ints with no range check; whatever is assigned is
        /// stored and reported.
        /// </summary>
        private int _trigger1Channel;
        private bool _trigger2Active;
        private int _trigger2Channel;
        private bool _triggerDigitalActive;
        private bool _fadelockActive;

        /// <summary>
        /// The three preset numbers are kept as ints rather than PresetDefinition values, so no
        /// mapping or validation happens here.
        /// </summary>
        private int _mainEQPresetNumber;
        private int _FilterPresetNumber;
        private int _DelayPresetNumber;
        public bool MainMixerActive
        {
            get { return _mainMixerActive; }
            set { _mainMixerActive = value; NotifyPropertyChanged(); }
        }
        public bool Trigger1Active
        {
            get { return _trigger1Active; }
            set { _trigger1Active = value; NotifyPropertyChanged(); }
        }
        public int Trigger1Channel
        {
            get { return _trigger1Channel; }
            set { _trigger1Channel = value; NotifyPropertyChanged(); }
        }

        public bool Trigger2Active
        {
            get { return _trigger2Active; }
            set { _trigger2Active = value; NotifyPropertyChanged(); }
        }
        public int Trigger2Channel
        {
            get { return _trigger2Channel; }
            set { _trigger2Channel = value; NotifyPropertyChanged(); }
        }
        public bool TriggerDigitalActive
        {
            get { return _triggerDigitalActive; }
            set { _triggerDigitalActive = value; NotifyPropertyChanged(); }
        }
        public bool FadelockActive
        {
            get { return _fadelockActive; }
            set { _fadelockActive = value; NotifyPropertyChanged(); }
        }

        public int MainEQPresetNumber
        {
            get { return _mainEQPresetNumber; }
            set { _mainEQPresetNumber = value; NotifyPropertyChanged(); }
        }

        public int FilterPresetNumber
        {
            get { return _FilterPresetNumber; }
            set { _FilterPresetNumber = value; NotifyPropertyChanged(); }
        }
        public int DelayPresetNumber
        {
            get { return _DelayPresetNumber; }
            set { _DelayPresetNumber = value; NotifyPropertyChanged(); }
        }
    }
}
