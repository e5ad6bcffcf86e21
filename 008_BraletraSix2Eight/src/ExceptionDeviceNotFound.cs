/*
 * Exception type with no message or data, for when a device isn't found.
 */
using System;

namespace Braletra.Six2Eight
{
    internal class ExceptionDeviceNotFound : System.Exception
    {
        public ExceptionDeviceNotFound()
        {
        }
    }
}
