using Braletra.Six2Eight.Localization;
using System.Windows.Forms;

namespace Braletra.Six2Eight.Helper
{
    /// <summary>
    /// Method for loading and setting the correct header and text to the given control instance
    /// </summary>
    internal class HeaderLoader
    {
        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>string for caption</returns>
        public static string GetCaptionText(PresetDefinition type)
        {
            // The type is not used, so every preset gets the same caption.
            return Localization.Resources.ResourceManager.GetString("lblSettingsOverviewCaption");
        }

        /// <summary>
        /// Gets the present text.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>string for present</returns>
        public static string GetPresentText(PresetDefinition type)
        {
            // Resource names are 1-based: the preset with value 0 reads "Preset1". Returns null if
            // no such entry exists.
            return Localization.Resources.ResourceManager.GetString("Preset" + ((int)(type) + 1).ToString());
        }

        /// <summary>
        /// Sets the texts localized local controls.
        /// </summary>
        /// <param name="controls">The controls.</param>
        public static void LocalizeLocalControls(Control.ControlCollection controls)
        {
            // Children are localized before their parent. Only Label and Button texts change,
            // looked up by control Name. Lookups pass no culture, so the thread's CurrentUICulture
            // applies.
            foreach (Control ctr in controls)
            {
                if (ctr.HasChildren)
                {
                    LocalizeLocalControls(ctr.Controls);
                }
                // if this is a label...
                if (ctr is Label || ctr is Button)
                {
                    // ...try to find the corresponding entry in the resourcefile
                    string s = Localization.Resources.ResourceManager.GetString(ctr.Name);
                    // if the entry was found, ...
                    if (s != null)
                    {
                        // ...set the resourcestring as the text of the control
                        ctr.Text = s;
                    }
                }
            }
        }
    }
}
