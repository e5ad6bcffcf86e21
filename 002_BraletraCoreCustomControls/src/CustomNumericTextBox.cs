/*
 * A CustomFloatTextBox that sets allowNumericOnly, so the decimal separator is refused.
 */
using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    public class CustomNumericTextBox : CustomFloatTextBox
    {
        public CustomNumericTextBox()
        {
            allowNumericOnly = true;
        }
    }
}
