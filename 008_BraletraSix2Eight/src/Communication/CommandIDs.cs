namespace Braletra.Six2Eight.Communication
{
    /// <summary>
    /// Command bytes (byte 1 of a request frame) that are chosen at run time by the sender. The
    /// device echoes the command with bit 7 set, so 'b' (0x62) comes back as 0xE2.
    /// </summary>
    public enum CommandIDs : byte
    {
        /// <summary>
        /// EQ band, component 1..207. SerialCom's receive path stores replies to 'b' as EQ data.
        /// </summary>
        CMDEQ = (byte)'b',
        /// <summary>
        /// Crossover filter, component 1..120. 'f' (echo 0xE6) is used by no other command.
        /// </summary>
        CMDFilter = (byte)'f'
    }
}
