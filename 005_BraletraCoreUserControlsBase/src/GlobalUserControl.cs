/*
 * Holds one shared background colour, LightSteelBlue by default, read and replaced through static
 * methods; constructing any instance resets it to LightSteelBlue, discarding an earlier
 * SetBackgroundColor.
 */
using System.Drawing;

namespace Braletra.Core.UserControls.Base
{
    public class GlobalUserControl
    {
        private static Color _backgroundColor = Color.LightSteelBlue;

        public GlobalUserControl()
        {
            _backgroundColor = Color.LightSteelBlue;
        }

        public static void SetBackgroundColor(Color newColor)
        {
            _backgroundColor = newColor;
        }

        public static Color GetBackgroundColor()
        {
            return _backgroundColor;
        }
    }
}
