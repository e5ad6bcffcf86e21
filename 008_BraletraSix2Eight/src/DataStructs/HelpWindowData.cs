/*
 * Command holder for a help window whose close command expects the window as its parameter; null
 * is ignored, and any argument that is not a Window throws InvalidCastException.
 */
using Telerik.Windows.Controls;

namespace Braletra.Six2Eight.DataStructs
{
    public class HelpWindowData
    {
        public DelegateCommand CloseWindowRequest { get; private set; }

        public HelpWindowData()
        {
            CloseWindowRequest = new DelegateCommand(this.OnWindowCloseRequest);
        }

        private void OnWindowCloseRequest(object obj)
        {
            if (obj != null)
            {
                ((System.Windows.Window)obj).Close();
            }
        }
    }
}
