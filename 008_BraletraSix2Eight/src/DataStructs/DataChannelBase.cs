/*
 * Per-channel integer store shared by the gain, delay and phase shift data: an 18-slot array
 * serialized as "Channels", read and written either by ChannelSelection or by raw index, where any
 * index outside 0 to 17 throws IndexOutOfRangeException.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataChannelBase : Core.DataStructs.Base.DataBase
    {
        [XmlElement(ElementName = "Channels")]
        public int[] channels = new int[18];

        public DataChannelBase()
        {
        }

        public void SetValue(int value, ChannelSelection selection)
        {
            channels[(int)selection] = value;
        }

        public void SetValue(int value, int selection)
        {
            channels[selection] = value;
        }

        public int GetValue(ChannelSelection selection)
        {
            return channels[(int)selection];
        }

        public int GetValue(int channelNumber)
        {
            return channels[channelNumber];
        }
    }
}
