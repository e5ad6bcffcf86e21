using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Braletra.Core.SharedComponents
{
    /// <summary>
    /// base class of the data objects that are bound to the UI
    /// </summary>
    public class BaseDataNotifier : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged
    }
}
