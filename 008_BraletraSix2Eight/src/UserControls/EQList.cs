using System.Windows.Forms;
using Braletra.Six2Eight;
using Braletra.Core.UserControls.Base;
using Braletra.Core.CustomControls;

using Braletra.Six2Eight.UserControls;

namespace Braletra.Six2Eight.UserControls
{
    // this class contains all single EQ controls contained in an EQ2Channel in familiar order
    class EQList
    {
        /// <summary>
        /// Each array holds 30 slots that start as null. Buttons is indexed by button number rather
        /// than by position in the EQ list.
        /// </summary>
        public SingleEQ[] Right = new SingleEQ[30];
        public SingleEQ[] Left  = new SingleEQ[30];
        public ControlAll[] Middle = new ControlAll[30];
        public Label[] QLabelL   = new Label[30];
        public Label[] QLabelR   = new Label[30];
        public CustomIndexedButton[] Buttons = new CustomIndexedButton[30]; // indexed by button number
    };
}
