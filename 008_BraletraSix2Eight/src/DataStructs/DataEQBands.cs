using System.CodeDom.Compiler;
using System.Xml.Serialization;

using Braletra.Core.DataStructs.Base;

namespace Braletra.Six2Eight.DataStructs
{
    /// <summary>
    /// 30 EQ bands per channel. The constructor loop bound 30 must match the array size.
    /// </summary>
    public class DataEQBands
    {
        [XmlArray("EQBandSettings")]
        public DataSingleEQ[] EQList = new DataSingleEQ[30];

        public DataEQBands()
        {
            // preparing set if input preset is invalid, and to be used with default values
            for (int i = 0; i < 30; i++)
            {
                EQList[i] = new DataSingleEQ();
            }
        }
    }
}
