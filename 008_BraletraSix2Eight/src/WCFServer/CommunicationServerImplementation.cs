/*
 * Exposes DSP controls to remote automation callers: delay, gain, phase, EQ, filter and mute.
 * Every method follows the same path. It stops with false if DataExchanger reports the DSP is not
 * initialized. Otherwise it writes the new value into the current preset's entry of
 * Program._dataSettingsOverview and then asks DataExchanger to send that section, returning the
 * send result. The send calls receive only the preset and indexes, never the value, so the write
 * must come before the send. Any exception is logged at Fatal level and turned into false.
 */
using Braletra.Core.DataStructs.Base;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.UserControls;
using System;

namespace Braletra.Six2Eight.WCFServer
{
    class CommunicationServerImplementation : Braletra.InterprocessCommunication.Interface.IDSPAutomation
    {
        /// <summary>
        /// Channel numbers are 1-based, and timedelay is converted to a whole number of samples
        /// before it is stored.
        /// </summary>
        public bool SetTimeDelay(float timedelay, int channelNumber, bool isOut)
        {
            try
            {
                // This guard returns before anything is written, so an uninitialized DSP leaves
                // the stored preset unchanged.
                if (!DataExchanger.IsInitialized())
                {
                    Program.LogAutomation.Error("Time delay cannot be set, because of uninitialzed DSP");
                    return false;
                }
                Program.LogAutomation.DebugFormat("Setting time delay to {0}, channel {1}; isOut channel {2}", timedelay, channelNumber, isOut);
                // The sample period is 1000 divided by the sample frequency, and the float cast
                // keeps that period fractional. At 48000 the period is about 0.0208, so a
                // timedelay of 1.0 becomes 48 samples and 0.5 becomes 24.
                int delay = (int)Math.Round(timedelay / (1000 / (float)DataExchanger.GetSampleFrequence()), 0);
                // Outputs occupy slots from 0 and inputs are offset by 12. Channel 3 as an output
                // goes to index 2, and as an input it goes to index 14.
                Program._dataSettingsOverview[(int)Program.GetCurrentPreset()].timeDelay.channels[(channelNumber - 1) + (isOut ? 0 : 12)] = delay;
                // The display mode selects which delay block is sent: Delay for outputs, InDelay
                // for inputs.
                return DataExchanger.SendChanges4DelayOrGain(Program.GetCurrentPreset(), (isOut ? SingleTimeDelay.DisplayMode.Delay : SingleTimeDelay.DisplayMode.InDelay));
            }
            catch (Exception e)
            {
                // Callers only see the bool, so the exception details exist only in this log.
                Program.LogAutomation.Fatal("Failed execute SetTimeDelay");
                Program.LogAutomation.Fatal(e);
                return false;
            }
        }

        public bool IsDSPConnected()
        {
            try
            {
                return DataExchanger.IsInitialized();
            }
            catch (Exception e)
            {
                Program.LogAutomation.Fatal("Failed execute IsDSPConnected");
                Program.LogAutomation.Fatal(e);
                return false;
            }
        }

        public bool SetGainLevel(float level, int channelNumber)
        {
            try
            {
                if (!DataExchanger.IsInitialized())
                {
                    Program.LogAutomation.Error("Gain level cannot be set, because of uninitialzed DSP");
                    return false;
                }
                Program.LogAutomation.DebugFormat("Setting gain level to {0} for channel {1}", level, channelNumber);
                // The sign is dropped and the value doubled, then the cast truncates. Both -6.3
                // and 6.3 store 12 (from 12.6), while -6.5 stores 13.
                Program._dataSettingsOverview[(int)Program.GetCurrentPreset()].gainLevel.channels[channelNumber - 1] = (int)((Math.Abs(level)) * 2);
                return DataExchanger.SendChanges4DelayOrGain(Program.GetCurrentPreset(), SingleTimeDelay.DisplayMode.Level);
            }
            catch (Exception e)
            {
                Program.LogAutomation.Fatal("Failed execute SetGainLevel");
                Program.LogAutomation.Fatal(e);
                return false;
            }
        }

        public bool SetPhaseShift(bool inverted, int channelNumber)
        {
            try
            {
                if (!DataExchanger.IsInitialized())
                {
                    Program.LogAutomation.Error("Phase shift cannot be set, because of uninitialzed DSP");
                    return false;
                }
                Program.LogAutomation.DebugFormat("Setting phase shift to {0} for channel {1}", inverted, channelNumber);
                // Phase is stored as 1 for inverted and 0 for normal.
                Program._dataSettingsOverview[(int)Program.GetCurrentPreset()].phaseShift.channels[channelNumber - 1] = (inverted ? 1 : 0);
                return DataExchanger.SendPhaseShift(Program.GetCurrentPreset());
            }
            catch (Exception e)
            {
                Program.LogAutomation.Fatal("Failed execute SetPhaseShift");
                Program.LogAutomation.Fatal(e);
                return false;
            }
        }

        public bool SetEQ(int channelPairIndex, int pairIndex, int index, float qFactor, float gainLevel, int frequence)
        {
            try
            {
                if (!DataExchanger.IsInitialized())
                {
                    Program.LogAutomation.Error("EQ cannot be set, because of uninitialzed DSP");
                    return false;
                }
                Program.LogAutomation.DebugFormat("EQ will be set for channelPair {0}, pairIndex {1}, and index {2} with q={3}, gain={4} and frequence={5}", channelPairIndex, pairIndex, index, qFactor, gainLevel, frequence);
                // The three indexes pick one EQ band within a channel pair. The same indexes are
                // passed to SendEQ, so they must match this lookup. An out-of-range index throws
                // and ends in the catch, which returns false.
                DataSingleBiQuad eq = Program._dataSettingsOverview[(int)Program.GetCurrentPreset()].EQs.ChannelPairSelection[channelPairIndex].PairChannels[pairIndex].EQList[index];
                eq.dQ = qFactor;
                eq.iFrequence = frequence;
                eq.fGain = gainLevel;
                return DataExchanger.SendEQ(Program.GetCurrentPreset(), channelPairIndex, pairIndex, index);
            }
            catch (Exception e)
            {
                Program.LogAutomation.Fatal("Failed execute SetEQ");
                Program.LogAutomation.Fatal(e);
                return false;
            }
        }
        public bool SetFilter(int channelPairIndex, int pairIndex, int index, bool enabled, DataSingleBiQuad.FilterType filterType, DataSingleBiQuad.SlewRate slewRate, DataSingleBiQuad.QSelection qSelection, float qFactor, float gainLevel, int frequence)
        {
            try
            {
                if (!DataExchanger.IsInitialized())
                {
                    Program.LogAutomation.Error("Filter cannot be set, because of uninitialzed DSP");
                    return false;
                }
                Program.LogAutomation.DebugFormat("Filter will be set for channelPair {0}, pairIndex {1}, and index {2}", channelPairIndex, pairIndex, index);
                DataSingleBiQuad filter = Program._dataSettingsOverview[(int)Program.GetCurrentPreset()].Filters.ChannelPairSelection[channelPairIndex].PairChannels[pairIndex].filterList[index];
                filter.enabled = enabled;
                filter.filterType = filterType;
                filter.slewRate = slewRate;
                // The filter type, slew rate and Q selection are all written before the send, so
                // one call replaces the whole band definition.
                filter.qSelection = qSelection;
                // Only the VariableQ selection keeps the caller's Q. Any other selection
                // stores 0.
                if (qSelection == DataSingleBiQuad.QSelection.VariableQ)
                {
                    filter.dQ = qFactor;
                }
                else
                {
                    filter.dQ = 0.0f;
                }
                filter.fGain = gainLevel;
                filter.iFrequence = frequence;

                // Only the single band addressed by the three indexes is sent, not the whole
                // filter set.
                return DataExchanger.SendSingleFilter(Program.GetCurrentPreset(), channelPairIndex, pairIndex, index);
            }
            catch (Exception e)
            {
                Program.LogAutomation.Fatal("Failed execute SetFilter");
                Program.LogAutomation.Fatal(e);
                return false;
            }
        }

        public bool MuteChannel(int channelNumber, bool isMuted)
        {
            try
            {
                if (!DataExchanger.IsInitialized())
                {
                    Program.LogAutomation.Error("Mute cannot be set, because of uninitialzed DSP");
                    return false;
                }
                Program.LogAutomation.DebugFormat("Setting mute to {0} for channel {1}", isMuted, channelNumber);
                // Muting goes through the gain level data with a zero-based index, and it is sent
                // as the same Level block that SetGainLevel uses.
                DataLevel level = Program._dataSettingsOverview[(int)Program.GetCurrentPreset()].gainLevel;
                if (isMuted)
                {                    
                    level.Mute(channelNumber - 1);
                }
                else
                {
                    level.UnMute(channelNumber - 1);
                }
                return DataExchanger.SendChanges4DelayOrGain(Program.GetCurrentPreset(), SingleTimeDelay.DisplayMode.Level);
            }
            catch (Exception e)
            {
                Program.LogAutomation.Fatal("Failed execute MuteChannel");
                Program.LogAutomation.Fatal(e);
                return false;
            }
        }
    }
}
