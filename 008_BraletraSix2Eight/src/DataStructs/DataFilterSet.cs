/*
 * Ten biquad filter slots for one channel, with defaults applied in the constructor.
 */
using System;
using System.Xml.Serialization;

using Braletra.Core.DataStructs.Base;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataFilterSet
    {
        [XmlArray("SingleChannelFilterList")]
        public DataSingleBiQuad[] filterList = new DataSingleBiQuad[10];

        [NonSerialized]
        private static int[] _defaultFC = new int[] { 100, 200, 400, 800, 1600, 3200, 6400, 12800 }; 

        public DataFilterSet()
        {
            // preparing set if input preset is invalid, and to be used with default values
            for (int i = 0; i < filterList.Length; i++)
            {
                filterList[i] = new DataSingleBiQuad();

                // Slots 0 and 1 keep DataSingleBiQuad defaults; from slot 2 on each becomes an
                // enabled low pass with Q 4, e.g. slot 2 at 100 and slot 9 at 12800.
                if (i >= 2)
                {
                    filterList[i].filterType = DataSingleBiQuad.FilterType.LowPass;
                    filterList[i].enabled = true;
                    filterList[i].iFrequence = _defaultFC[i - 2];
                    filterList[i].dQ = 4;
                }
            }
        }
    }
}
