using System.Linq;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.Six2Eight.DataStructs;

namespace Braletra.Six2Eight.DataExchangeHelper
{
    /// <summary>
    /// Maps the EQ bands and crossover filters of a preset to the component numbers the device
    /// and the chart use, and back. EQ numbers run 1..207: pairs 0-2 have 30 bands on both halves
    /// (1..180), the input pairs 3-5 have 9 bands on half 0 (181..207). Filter numbers run
    /// 1..120: 6 pairs, 2 halves, 10 filters. Numbering goes pair, then half, then band.
    /// </summary>
    public class FilterHelper
    {
        #region Members
        private const int _eqBandsPerHalf = 30;
        private const int _eqOutputPairs = 3;
        private const int _eqInputBands = 9;
        private const int _eqOutputCount = _eqOutputPairs * 2 * _eqBandsPerHalf;
        private const int _eqCount = _eqOutputCount + 3 * _eqInputBands;
        private const int _filtersPerHalf = 10;
        private const int _filterCount = 6 * 2 * _filtersPerHalf;

        private PresetDefinition _preset;
        private int _componentNumber;
        private FILTERTYPE _type;
        #endregion

        #region Constructor
        /// <summary>
        /// Selects one EQ band (1..207) or filter (1..120) of the given preset.
        /// </summary>
        public FilterHelper(PresetDefinition preset, int componentNumber, FILTERTYPE type)
        {
            _preset = preset;
            _componentNumber = componentNumber;
            _type = type;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the live settings object of the selected band or filter, or null when the
        /// component number is out of range.
        /// </summary>
        public DataSingleBiQuad GetData()
        {
            int channelPair, pairIndex, index;
            if (!GetPosition(_componentNumber, _type, out channelPair, out pairIndex, out index))
            {
                Program.Log.ErrorFormat("Component number {0} is not a valid {1} number", _componentNumber.ToString(), _type.ToString());
                return null;
            }

            DataSettingsOverview settings = Program._dataSettingsOverview[(int)_preset];
            if (_type == FILTERTYPE.EQ)
            {
                return settings.EQs.ChannelPairSelection[channelPair].PairChannels[pairIndex].EQList[index];
            }
            return settings.Filters.ChannelPairSelection[channelPair].PairChannels[pairIndex].filterList[index];
        }

        /// <summary>
        /// Copies received values into the selected band or filter; the slot keeps its own
        /// component index. EQ slots stay EQ bands and keep the received on/off state.
        /// </summary>
        public void SetData(DataSingleBiQuad data)
        {
            DataSingleBiQuad target = GetData();
            if (target == null)
            {
                return;
            }

            if (_type == FILTERTYPE.EQ)
            {
                ((DataSingleEQ)target).ConvertData(data);
                target.enabled = data.enabled;
            }
            else
            {
                target.Copy(data);
            }
        }

        /// <summary>
        /// Number of a crossover filter, 1..120; 0 when the position does not exist.
        /// </summary>
        public static int GetComponentNumber4Filter(int channelPair, int pairSelection, int filterIndex)
        {
            if (channelPair < 0 || channelPair >= 6 || pairSelection < 0 || pairSelection > 1 ||
                filterIndex < 0 || filterIndex >= _filtersPerHalf)
            {
                return 0;
            }
            return channelPair * 2 * _filtersPerHalf + pairSelection * _filtersPerHalf + filterIndex + 1;
        }

        /// <summary>
        /// Number of an EQ band, 1..207; 0 when the position does not exist (input pairs 3-5 have
        /// only half 0 with 9 bands).
        /// </summary>
        public static int GetComponentNumber4EQ(int channelPairIndex, int pairIndex, int bandIndex)
        {
            if (channelPairIndex >= 0 && channelPairIndex < _eqOutputPairs)
            {
                if (pairIndex < 0 || pairIndex > 1 || bandIndex < 0 || bandIndex >= _eqBandsPerHalf)
                {
                    return 0;
                }
                return channelPairIndex * 2 * _eqBandsPerHalf + pairIndex * _eqBandsPerHalf + bandIndex + 1;
            }

            if (channelPairIndex >= _eqOutputPairs && channelPairIndex < 6 && pairIndex == 0 &&
                bandIndex >= 0 && bandIndex < _eqInputBands)
            {
                return _eqOutputCount + (channelPairIndex - _eqOutputPairs) * _eqInputBands + bandIndex + 1;
            }
            return 0;
        }

        /// <summary>
        /// The device's filter type for a band or filter setting. EQ bands are peaking filters
        /// (Notch); a plain notch is Parametric; unknown combinations stay LowPass24.
        /// </summary>
        public static BiQuadCalculator.FilterType ConvertFilterTypes(DataSingleBiQuad.FilterType filterType, DataSingleBiQuad.SlewRate slewRate)
        {
            DataSingleBiQuad data = new DataSingleBiQuad();
            data.filterType = filterType;
            data.slewRate = slewRate;
            return DataExchanger.Convert2FilterType(data);
        }

        /// <summary>
        /// True for the bands of the input EQs (pairs 3-5, numbers 181..207), which feed every
        /// output channel.
        /// </summary>
        public static bool IsEQInput(int eqNumber)
        {
            return eqNumber > _eqOutputCount && eqNumber <= _eqCount;
        }

        /// <summary>
        /// The 1-based output channels a band or filter acts on. Filters belong to one channel
        /// (pair p, half h: channel 2p + h + 1). Input EQ bands act on all 12 channels. The output
        /// EQ pairs follow bit 0 of the preset's routing word like the EQ tabs: separate (0) pair 0
        /// covers channels 1-8, pair 1 channels 9-10; mono (1) pair 0 covers 1-6, pair 1 7-10; pair
        /// 2 covers 11-12. Half 0 takes the odd, half 1 the even channels of its group.
        /// </summary>
        public static int[] GetChannelNumberbyComponentNumber(int number, FILTERTYPE type, PresetDefinition preset)
        {
            int channelPair, pairIndex, index;
            if (!GetPosition(number, type, out channelPair, out pairIndex, out index))
            {
                return new int[0];
            }

            if (type == FILTERTYPE.Filter)
            {
                return new int[] { channelPair * 2 + pairIndex + 1 };
            }

            if (IsEQInput(number))
            {
                return Enumerable.Range(1, 12).ToArray();
            }

            bool mono = false;
            if (preset != PresetDefinition.Undefined)
            {
                mono = (Program._dataSettingsOverview[(int)preset].mixer.MixerMatrix[0].RoutingInformation & 0x01) == 0x01;
            }

            int first, last;
            switch (channelPair)
            {
                case 0:
                    first = 1;
                    last = mono ? 6 : 8;
                    break;
                case 1:
                    first = mono ? 7 : 9;
                    last = 10;
                    break;
                default:
                    first = 11;
                    last = 12;
                    break;
            }

            return Enumerable.Range(first, last - first + 1).Where(ch => (ch - 1) % 2 == pairIndex).ToArray();
        }

        /// <summary>
        /// slot is the chart's 1-based coefficient slot: 1..207 EQ bands, 208..327 filters 1..120.
        /// channelNumber is 1-based.
        /// </summary>
        public static bool IsComponentNumberInChannel(int slot, int channelNumber, PresetDefinition preset)
        {
            if (slot > _eqCount)
            {
                return GetChannelNumberbyComponentNumber(slot - _eqCount, FILTERTYPE.Filter, preset).Contains(channelNumber);
            }
            return GetChannelNumberbyComponentNumber(slot, FILTERTYPE.EQ, preset).Contains(channelNumber);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Inverse of GetComponentNumber4EQ / GetComponentNumber4Filter; false for numbers out of
        /// range.
        /// </summary>
        private static bool GetPosition(int number, FILTERTYPE type, out int channelPair, out int pairIndex, out int index)
        {
            channelPair = pairIndex = index = 0;
            int n = number - 1;

            if (type == FILTERTYPE.Filter)
            {
                if (number < 1 || number > _filterCount)
                    return false;
                channelPair = n / (2 * _filtersPerHalf);
                pairIndex = (n % (2 * _filtersPerHalf)) / _filtersPerHalf;
                index = n % _filtersPerHalf;
                return true;
            }

            if (number < 1 || number > _eqCount)
                return false;

            if (number <= _eqOutputCount)
            {
                channelPair = n / (2 * _eqBandsPerHalf);
                pairIndex = (n % (2 * _eqBandsPerHalf)) / _eqBandsPerHalf;
                index = n % _eqBandsPerHalf;
            }
            else
            {
                n -= _eqOutputCount;
                channelPair = _eqOutputPairs + n / _eqInputBands;
                index = n % _eqInputBands;
            }
            return true;
        }
        #endregion
    }
}
