/*
 * Top-level filter section of six channel pairs, all created in the constructor, which gives 6 × 2
 * × 10 = 120 biquad slots.
 */
using System.Linq;
using System.Xml.Serialization;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataFilters
    {
        [XmlArray("FilterPairList")]
        public DataFilterChannelPairs[] ChannelPairSelection = new DataFilterChannelPairs[6];

        public DataFilters()
        {
            for (int i = 0; i < ChannelPairSelection.Count(); i++)
			{
                ChannelPairSelection[i] = new DataFilterChannelPairs();
			}
        }
    }
}
