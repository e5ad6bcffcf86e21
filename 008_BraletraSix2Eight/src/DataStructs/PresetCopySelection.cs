/*
 * Bindable option set for copying preset data: a template name, flags for which parts to copy, a
 * ShowButtons flag, and OK and Cancel commands. Every setter stores the value and then calls
 * NotifyPropertyChanged.
 */
using Braletra.Core.SharedComponents;
using Telerik.Windows.Controls;

namespace Braletra.Six2Eight.DataStructs
{
    public class PresetCopySelection : BaseDataNotifier
    {
        private string _template;
        private bool _globalMixerIndependantSettings;
        private bool _mixerSettings;
        private bool _inputEQ;
        private bool _inputDelay;
        private bool _mainEQ;
        private bool _out;
        private bool _showButtons;
        /// <summary>
        /// Both commands are null until assigned from outside; nothing in this class creates them.
        /// </summary>
        private DelegateCommand _OKClick;
        private DelegateCommand _cancelClick;

        public string Template
        {
            get { return _template; }
            set { _template = value; NotifyPropertyChanged(); }
        }

        public bool GlobalMixerIndependantSettings
        {
            get { return _globalMixerIndependantSettings; }
            set { _globalMixerIndependantSettings = value; NotifyPropertyChanged(); }
        }

        public bool MixerSettings
        {
            get { return _mixerSettings; }
            set { _mixerSettings = value; NotifyPropertyChanged(); }
        }

        public bool InputEQ
        {
            get { return _inputEQ; }
            set { _inputEQ = value; NotifyPropertyChanged(); }
        }

        public bool InputDelay
        {
            get { return _inputDelay; }
            set { _inputDelay = value; NotifyPropertyChanged(); }
        }

        public bool MainEQ
        {
            get { return _mainEQ; }
            set { _mainEQ = value; NotifyPropertyChanged(); }
        }

        public bool Out
        {
            get { return _out; }
            set { _out = value; NotifyPropertyChanged(); }
        }

        public bool ShowButtons
        {
            get { return _showButtons; }
            set 
            { 
                _showButtons = value; 
                NotifyPropertyChanged(); 
            }
        }

        public DelegateCommand OKClick
        {
            get { return _OKClick; }
            set { _OKClick = value; NotifyPropertyChanged(); }
        }

        public DelegateCommand CancelClick
        {
            get { return _cancelClick; }
            set { _cancelClick = value; NotifyPropertyChanged(); }
        }

        /// <summary>
        /// New instances start with Out, MainEQ, InputDelay, InputEQ and MixerSettings set, while
        /// GlobalMixerIndependantSettings and ShowButtons stay false and Template stays null. Each
        /// assignment here already calls NotifyPropertyChanged, before any listener could have
        /// subscribed.
        /// </summary>
        public PresetCopySelection()
        {
            Out = true;
            MainEQ = true;
            InputDelay = true;
            InputEQ = true;
            MixerSettings = true;
        }
        
    }
}
