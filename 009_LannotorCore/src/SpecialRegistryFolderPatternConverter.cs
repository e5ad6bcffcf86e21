/*
 * Writes the path of the Environment.SpecialFolder named by the converter's Option into a log4net
 * pattern. The name is matched ignoring case, and Enum.Parse throws when no folder has that name.
 */
using System;
using log4net.Util;

namespace Lannotor.Core
{
    /// <summary>
    /// Pattern Writes the log folder
    /// </summary>
    public class SpecialRegistryFolderPatternConverter : PatternConverter
    {
        protected override void Convert(System.IO.TextWriter writer, object state)
        {
            Environment.SpecialFolder folder = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), this.Option, true);
            writer.Write(Environment.GetFolderPath(folder));
        }
    }
}
