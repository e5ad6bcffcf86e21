/*
 * Top-level EQ section: six channel pairs are created up front, so 6 × 2 × 30 = 360 band entries
 * exist before any XML is read.
 */
using System.Linq;
using System.Xml.Serialization;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataEQs
    {
        [XmlArray("ChannelsByPair")]
        public DataEQChannelPair[] ChannelPairSelection = new DataEQChannelPair[6];

        public DataEQs()
        {
            for (int i = 0; i < ChannelPairSelection.Count(); i++)
            {
                ChannelPairSelection[i] = new DataEQChannelPair();
            }
        }
    }
}
