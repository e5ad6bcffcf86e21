/*
 * Turns an indexed button into a tutorial link. RegisterVideo or RegisterPdf sets the localized
 * label and stores the help index, with Program.ShowVideoOrPdfTutorial as the click handler. Both
 * also make the text bold and blue. The parameterless constructor sets none of this, so one of the
 * two must be called after creation.
 */
using Braletra.Core.Helper;
using System.Drawing;
using Braletra.Core.CustomControls;

namespace Braletra.Six2Eight.UserControls
{
    public class TutorialButton : CustomIndexedButton
    {
        public TutorialButton()
        {

        }
        
        public void RegisterVideo(HelpIndex index)
        {
            this.Text = Braletra.Six2Eight.Localization.Resources.btnVideoTutorial;
            RegisterCommonStuff(index);
        }
        
        public void RegisterPdf(HelpIndex index)
        {
            this.Text = Braletra.Six2Eight.Localization.Resources.btnPdfTutorial;
            RegisterCommonStuff(index);
        }

        private void RegisterCommonStuff(HelpIndex index)
        {
            SetIndexAndClickHandler((int)index, Program.ShowVideoOrPdfTutorial);
            this.Font = new Font(this.Font, FontStyle.Bold);
            // Fully opaque color with red and green at zero and blue at 0xC0.
            this.ForeColor = Color.FromArgb(0xFF, 0x00, 0x00, 0xC0);
        }
    }
}
