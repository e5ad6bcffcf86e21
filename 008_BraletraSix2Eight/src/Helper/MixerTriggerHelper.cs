/*
 * Translates a DSP value read for a mixer slot into the item index to select in the mixer page's
 * signal-type combo box. GetSignalTriggerIndex is the entry point. It falls back to the per-slot
 * defaults of GetDefaultsForTriggerIndex in three cases: when the firmware is older than 1.6, when
 * no preset is set, or when the value is -1 or 255 and the slot's mixer matrix entry is disabled.
 */
namespace Braletra.Six2Eight.Helper
{
    public class MixerTriggerHelper
    {
        /// <summary>
        /// Gets the index of the currently selected item in signaltype-combobox of the mixerpage
        /// </summary>
        /// <param name="currentPreset"></param>
        /// <param name="currentMixerIndex"></param>
        /// <param name="dspValue"></param>
        /// <returns></returns>
        public static int GetSignalTriggerIndex(PresetDefinition currentPreset, int currentMixerIndex, int dspValue)
        {
           
            // Undefined is rejected here, before the -1/255 branch casts currentPreset to an int
            // index into the settings overview.
            if (DataExchanger.GetFirmwareVersion() < 1.6f || currentPreset == PresetDefinition.Undefined)
            {
                return MixerTriggerHelper.GetDefaultsForTriggerIndex(currentMixerIndex);
            }
            int signalTriggerIndex = 0;
            switch (dspValue)
            {
                // Values 0 to 8 pass through unchanged as indexes 0 to 8.
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    signalTriggerIndex = dspValue;
                    break;
                // The five values listed next map to indexes 9 to 13 in that order.
                case 18:
                    signalTriggerIndex = 9;
                    break;
                case 52:
                    signalTriggerIndex = 10;
                    break;
                case 86:
                    signalTriggerIndex = 11;
                    break;
                case 120:
                    signalTriggerIndex = 12;
                    break;
                case 154:
                    signalTriggerIndex = 13;
                    break;
                // -1 and 255 are handled alike: an enabled matrix entry gives index 0, a disabled
                // one gives the slot's default, e.g. slot 2 gives 6.
                case -1:
                case 255:
                    if ((Program._dataSettingsOverview[(int)currentPreset]).mixer.MixerMatrix[currentMixerIndex].Enabled)
                    {
                        signalTriggerIndex = 0;
                    }
                    else
                    {
                        signalTriggerIndex = MixerTriggerHelper.GetDefaultsForTriggerIndex(currentMixerIndex);
                    }
                    break;
                // Any other value, e.g. 9 or 100, leaves the index at 0.
                default:
                    break;
            }
            return signalTriggerIndex;
        }

        /// <summary>
        /// Mixer index 1 gives 5, 2 gives 6 and 3 gives 13; index 0 and every other index give 0.
        /// </summary>
        private static int GetDefaultsForTriggerIndex(int currentMixerIndex)
        {
            int signalTriggerIndex = 0;
            switch (currentMixerIndex)
            {
                case 1:
                    signalTriggerIndex = 5;
                    break;
                case 2:
                    signalTriggerIndex = 6;
                    break;
                case 3:
                    signalTriggerIndex = 13;
                    break;
                default:
                    break;
            }
            return signalTriggerIndex;
        }
    }
}
