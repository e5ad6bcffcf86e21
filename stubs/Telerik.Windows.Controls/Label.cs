// Stand-in for Telerik's Label (commercial, not served): the WPF label.
namespace Telerik.Windows.Controls
{
    public class Label : System.Windows.Controls.Label
    {
    }
}
