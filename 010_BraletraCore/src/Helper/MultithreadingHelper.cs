using System;
using System.Windows.Forms;

namespace Braletra.Core.Helper
{
    /// <summary>
    /// helpers for accessing forms from other threads
    /// </summary>
    public static class MultithreadingHelper
    {
        /// <summary>
        /// returns the window handle of the form, read on the form's own thread;
        /// IntPtr.Zero if there is no form or it has no handle yet
        /// </summary>
        public static IntPtr GetThreadSafeWindowHandle(Form form)
        {
            if (form == null || form.IsDisposed || !form.IsHandleCreated)
                return IntPtr.Zero;

            if (form.InvokeRequired)
                return (IntPtr)form.Invoke(new Func<IntPtr>(() => form.Handle));

            return form.Handle;
        }
    }
}
