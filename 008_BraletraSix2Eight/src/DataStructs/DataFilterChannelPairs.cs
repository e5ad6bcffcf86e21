/*
 * Holds the filter sets of two channels; both are built in the constructor, so each pair starts
 * with 2 × 10 = 20 biquad entries.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataFilterChannelPairs
    {
        [XmlArray("ChannelFilterPair")]
        public DataFilterSet[] PairChannels = new DataFilterSet[2];
        
        public DataFilterChannelPairs()
        {
            for (int i = 0; i < PairChannels.Length; i++)
            {
                PairChannels[i] = new DataFilterSet();
            }
        }
    }
}
