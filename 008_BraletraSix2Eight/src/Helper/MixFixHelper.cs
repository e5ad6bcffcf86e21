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
                        // Each line is "key;value". Only a missing file is caught, so a malformed
                        // line throws and leaves the table partly filled.
                        int key = int.Parse(columns[0]);

                        //Do not add key again
                        if (!_data.ContainsKey(key))
                            _data.Add(key, int.Parse(columns[1]));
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
