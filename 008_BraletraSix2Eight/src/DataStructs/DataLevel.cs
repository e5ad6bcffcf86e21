/*
 * Gain values per channel, where bits 8 to 15 of a channel value act as a mute mask on top of the
 * low byte.
 */
using Braletra.Core.DataStructs.Base;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataLevel : DataChannelBase
    {
        public DataLevel()
        {
            _componentType = ComponentType.Gain;
        }

        public void Mute()
        {
            for (int i = 0; i < channels.Length; i++)
            {
                Mute(i);
            }
        }

        public void Mute(int channel)
        {
            // Sets all of bits 8 to 15 and keeps the low byte, so 0x30 becomes 0xFF30.
            channels[channel] |= (0xff << 8);
        }

        public void UnMute(int channel)
        {
            // Keeps only the low byte, so 0xFF30 returns to 0x30; any bits above bit 7 are dropped
            // as well.
            channels[channel] &= 0xff;
        }

        public bool IsMuted(int channel) 
        {
            // Reports muted only when all eight mask bits are set; 0x0130 counts as unmuted.
            if ((channels[channel] & (0xff << 8)) == (0xff << 8))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public DataLevel Clone()
        {
            DataLevel copy = new DataLevel();
            for (int i = 0; i < channels.Length; i++)
            {
                copy.channels[i] = channels[i];
            }
            return copy;
        }
    }
}
