using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Braletra.Core.Win32APIWrapper
{
    /// <summary>
    /// flags of GetDCEx
    /// </summary>
    [Flags]
    public enum DCExFlag : uint
    {
        DCX_WINDOW = 0x1,
        DCX_CACHE = 0x2,
        DCX_CLIPSIBLINGS = 0x10
    }

    /// <summary>
    /// wrapper of the windows API calls the application uses
    /// </summary>
    public static class Win32APICalls
    {
        [DllImport("user32", SetLastError = true)]
        public static extern bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        [DllImport("user32")]
        public static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, DCExFlag flags);

        [DllImport("user32")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("shell32", CharSet = CharSet.Ansi)]
        private static extern IntPtr FindExecutable(string lpFile, string lpDirectory, StringBuilder lpResult);

        /// <summary>
        /// returns the program that opens the given file, string.Empty if there is none
        /// </summary>
        public static string FindExecutable(string file)
        {
            var result = new StringBuilder(1024);

            // values up to 32 are errors (e.g. no association)
            if (FindExecutable(file, null, result).ToInt64() > 32)
            {
                return result.ToString();
            }

            return string.Empty;
        }
    }
}
