namespace Braletra.Core.Helper
{
    /// <summary>
    /// bit operations on the bytes sent to the device
    /// </summary>
    public static class ByteCalculationHelper
    {
        /// <summary>
        /// returns value with the bit at bitIndex set or cleared
        /// </summary>
        public static byte SetFlag(int value, int bitIndex, bool set)
        {
            if (set)
                return (byte)(value | (1 << bitIndex));

            return (byte)(value & ~(1 << bitIndex));
        }
    }
}
