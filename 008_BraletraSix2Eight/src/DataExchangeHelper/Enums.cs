namespace Braletra.Six2Eight.DataExchangeHelper
{
    /// <summary>
    /// Enumerations shared by the data exchange helpers and the controls that address the two
    /// channels of a channel pair.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// The half of a channel pair; the value is the pair index of the settings arrays.
        /// </summary>
        public enum PresetPairChannel
        {
            Left = 0,
            Right = 1
        }
    }
}
