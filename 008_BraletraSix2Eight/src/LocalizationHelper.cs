/*
 * Replaces the visible texts of a form's controls with localized strings from Resources, keyed by
 * each control's Name. LocalizeControls walks the direct children of a control and recurses into
 * GroupBox and CustomGroupBox. Labels and group boxes get their Text through
 * ReplaceChildContentText. ComboBoxes get their items from a resource named after the box with a
 * "_values" suffix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight
{
    public class LocalizationHelper
    {
        /// <summary>
        /// Combo box names whose missing "_values" resource is not logged as an error.
        /// </summary>
        public static List<String> IgnoreCmbObjectNames = new List<string>()
        {
            "cmbBackFade", 
            "cmbTiggerChannel", 
            "cmbPresetDelay", 
            "cmbPresetFilter",
            "cmbPresetEQ"
        };

        public static void LocalizeControls(Control baseControl)
        {
            foreach (Control item in baseControl.Controls)
            {
                // The type checks are exact, so subclasses of these controls and other containers
                // such as panels are neither relabelled nor searched.
                if ((item.GetType() == typeof(GroupBox)) || (item.GetType() == typeof(CustomGroupBox)))
                {
                    ReplaceChildContentText(item);
                    LocalizeControls(item);
                }

                if (item.GetType() == typeof(Label))
                {
                    ReplaceChildContentText(item);
                }

                if (item.GetType() == typeof(ComboBox))
                {
                    string text = Resources.ResourceManager.GetString(string.Format("{0}_values", item.Name));
                    // Falls back to the English resource when the current culture has no entry.
                    if (string.IsNullOrEmpty(text))
                        text = Resources.ResourceManager.GetString(string.Format("{0}_values", item.Name), new CultureInfo("en"));

                    if (!string.IsNullOrEmpty(text))
                    {
                        string[] items = text.Split(';');
                        // With a matching count each entry is overwritten in place, for example
                        // "Off;On" on a box with two items; otherwise the list is cleared and
                        // refilled from the split string.
                        if (((ComboBox)item).Items.Count == items.Length)
                        {
                            for (int i = 0; i < items.Length; i++)
                            {
                                ((ComboBox)item).Items[i] = items[i];
                            }
                        }
                        else
                        {
                            ((ComboBox)item).Items.Clear();
                            ((ComboBox)item).Items.AddRange(items);
                        }
                    }
                    else
                    {
                        if (!IgnoreCmbObjectNames.Contains(item.Name))
                        {
                            Program.Log.ErrorFormat("!!! Failed to get content for combo box {0} !!! This might cause an app crash", item.Name);
                        }
                    }
                }
            }
        }

        private static void ReplaceChildContentText(Control child)
        {
            string text = Resources.ResourceManager.GetString(child.Name);
            // A missing or empty resource leaves the control's existing text unchanged.
            if (!string.IsNullOrEmpty(text))
            {
                child.Text = text;
            }
        }
    }
}
