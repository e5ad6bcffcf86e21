/*
 * Groups the EQ bands of two channels; the constructor fills both slots, giving 2 × 30 = 60 band
 * entries per pair.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataEQChannelPair
    {
        [XmlArray("ChannelPair")]
        public DataEQBands[] PairChannels = new DataEQBands[2];

        public DataEQChannelPair()
        {
            for (int i = 0; i < PairChannels.Length; i++)
            {
                PairChannels[i] = new DataEQBands();
            }
        }
    }
}
