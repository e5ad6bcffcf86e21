/*
 * Gives a user control an optional one-pixel border in a chosen colour: SetBorderColor stores the
 * colour and turns the feature on, and each Paint draws the border through a device context
 * fetched for the window.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Braletra.Core.Win32APIWrapper;

namespace Braletra.Core.UserControls.Base
{
    public class CustomBaseControl : UserControl
    {
        private Color _borderColor;
        private bool _useSpecificBorderColor;

        public CustomBaseControl()
        {
            Paint += CustomUserControl_OnPaint;
        }

        public void SetBorderColor(Color borderColor)
        {
            _useSpecificBorderColor = true;
            _borderColor = borderColor;
        }

        #region private

        private void CustomUserControl_OnPaint(object sender, PaintEventArgs e)
        {
            // Draws only when a colour was set and BorderStyle is FixedSingle; nothing here turns
            // the flag back off.
            if (!(_useSpecificBorderColor && BorderStyle == BorderStyle.FixedSingle)) return;

            var hWnd = Handle;
            var dc = Win32APICalls.GetDCEx(hWnd, IntPtr.Zero, (DCExFlag.DCX_WINDOW | DCExFlag.DCX_CACHE | DCExFlag.DCX_CLIPSIBLINGS));
            using (var g = Graphics.FromHdc(dc))
            {
                // Subtracting one keeps the right and bottom edges inside the window, e.g. Width
                // 100 draws x from 0 to 99.
                var r = new Rectangle(0, 0, (Width - 1), (Height - 1));
                using (var p = new Pen(_borderColor, 1))
                {
                    g.DrawRectangle(p, r);
                }
            }
            Win32APICalls.ReleaseDC(hWnd, dc);
        }

        #endregion
    }
}
