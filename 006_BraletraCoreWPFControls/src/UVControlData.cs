/*
 * Holds one integer reading and raises a "UVValue" change notification on every set, even when the
 * value is unchanged.
 */
using Braletra.Core.SharedComponents;

namespace Braletra.Core.WPFControls
{
    public class UVControlData : BaseDataNotifier
    {
        private int _uvValue;
        public int UVValue
        {
            get { return _uvValue; }
            set
            {
                _uvValue = value;
                NotifyPropertyChanged("UVValue");
            }
        }
    }
}
