using System;
using System.Collections.Generic;
using System.IO;

namespace Braletra.Six2Eight.Helper
{
    /// <summary>
    /// Gets the index number depending on the dspValue
    /// </summary>
    public class MixFixHelper
    {
        static Dictionary<int, int> _data;

        /// <summary>
        /// The table is loaded on first access. _data is set before the file is opened, so a
        /// missing file leaves an empty table that is never reloaded.
        /// </summary>
        public static Dictionary<int, int> Data
        {
            get
            {
                if (_data == null)
                    InitData();

                return _data;
            }
        }

        private static void InitData()
        {
            try
            {
                _data = new Dictionary<int, int>();
                // The relative path is resolved against the current working directory.
                using (StreamReader reader = new StreamReader("MixerFix.csv"))
                {
                    while (!reader.EndOfStream)
                    {
                        string[] columns = reader.ReadLine().Split(';');
                        // Each line is "key;value". A line that is not, e.g. a blank line or a
                        // header, is skipped.
                        int key, value;
                        if (columns.Length < 2 || !int.TryParse(columns[0], out key) || !int.TryParse(columns[1], out value))
                            continue;

                        //Do not add key again
                        if (!_data.ContainsKey(key))
                            _data.Add(key, value);
                    }
                }
            }
            catch (FileNotFoundException notExist)
            {
                Program.Log.Error("Unable to open the fix table for the mixer!");
                Program.Log.Error(notExist);
                return;
            }
        }

    }
}
