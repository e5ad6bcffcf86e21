using System.Text;
using System.Windows.Forms;
// for the timers
using System.Threading;
using System.Timers;
using System.Diagnostics;
// Locals
using Braletra.Six2Eight.UserControls;
using Braletra.Six2Eight.DataStructs;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;

using Braletra.Core.Helper.Delegates;

namespace Braletra.Six2Eight
{
    /// <summary>
    /// Pushes the presets to the device on a worker thread and reports progress; GetAllData reads
    /// the same presets back. Both end through _signalEnd with 0 on success and 1 on failure, and
    /// GetAllData also reports 2 when the received data is flagged as corrupt.
    /// </summary>
    class InitialDataExchange : DataExchangeBase
    {
        /// <summary>
        /// protected method which will be implemented by our thread
        /// </summary>
        protected override void SendSpecificData()
        {
            // Give the device some time to give us always the correct return value
            Thread.Sleep(500);

            bool b_Success = true;

            // i_bound is the number of presets to push and i_max the progress maximum; 860 is four
            // times the 215 steps of one preset.
            int i_bound = 0, i_max = 0;
            if (_sendOnlyCurrent)
            {
                i_bound = 1;

                // for single preset update:
                // 1x set preset, 1x settings preset, 1x Gain, 5x Mixer, 1x Mixer Denoise, 1x Mixer Threshhold,
                // 52x EQ, 6x Filter, 2x Delay/Phase 1x Gain
                // in common 215
                i_max = 215;
            }
            else
            {
                // 4 Presets: 1x set preset, 1x settings preset, 1x Gain, 5x Mixer, 1x Denoise, 1x Mixer Threshhold,
                // 52x EQ, 6x Filter, 2x Delay/Phase, 1x Gain
                // in common 860
                i_bound = 4;
                i_max = 860;
            }

            // The max progress callback is optional, but _signalEnd is called without a null
            // check, so it must be set before the thread runs.
            if (_sendMaxProgressValueUpdater != null)
            {
                _sendMaxProgressValueUpdater(i_max);
            }


            // stored_preset is the preset selected before the sync. It is reselected and unmuted
            // at the end, but only on success.
            PresetDefinition stored_preset = DataExchanger.GetPreset();

            // Reset PresetDefinition
            PresetDefinition next_preset = PresetDefinition.Undefined;

            Program.Log.Info("********** sending all data START **********");

            // for each preset...
            for (int iPreset = 0; b_Success && iPreset < i_bound; ++iPreset)
            {
                // Save preetset to use
                next_preset = (PresetDefinition)iPreset;
                // In single mode the loop runs once, for the stored preset instead of preset 0.
                if (_sendOnlyCurrent)
                {
                    next_preset = stored_preset;
                }


                ////INIT profiles variables
                DataExchanger.DSPMuted = true;
                // Each preset is selected with DSPMuted set before its values are sent, so every
                // value lands in that preset. DSPMuted stays true until the whole run has
                // succeeded.
                DataExchanger.SendPresetChange(next_preset, Program._mainForm, true);
                // Sleep added for the purpose of transmission stopped working during initial data sync
                if (Program.GetRunningMode() == RunningMode.ModePIC8)
                {
                    // Only ModePIC8 gets this extra wait after the preset change.
                    Program.Log.Info("Waiting additional 500ms after the preset change before moving on with sending...");
                    Thread.Sleep(500);
                }

                UpdateStatusText(GetStatusMessage(next_preset));


                // Clone before muting: the muted gain is sent first so the device stays silent
                // while the other values are pushed. The clone then restores the real gain, which
                // is resent at the end of the preset. Because (int)next_preset indexes
                // _dataSettingsOverview, only presets 0 to 3 are valid here.
                DataLevel temp_gainLevel = Program._dataSettingsOverview[(int)next_preset].gainLevel.Clone();
                Program._dataSettingsOverview[(int)next_preset].gainLevel.Mute();

                if (b_Success && !DataExchanger.SendChanges4DelayOrGain(next_preset, SingleTimeDelay.DisplayMode.Level))
                {
                    Program.Log.WarnFormat("Sending the gain level settings of {0} failed!", next_preset.ToString());
                    b_Success = false;
                }
                UpdateStatusProgress(b_Success);


                ///
                // Mixer
                ///
                // Send the mixer volume levels...
                for (int mixerID = 0; b_Success && mixerID < 4; mixerID++)
                {
                    // Once b_Success is false the following sends are skipped, but the failed step
                    // still reports its progress with the result.
                    b_Success = DataExchanger.SendMixerSettings(next_preset, mixerID);
                    UpdateStatusProgress(b_Success);
                }
                // ... thereafter the NC one
                if (b_Success)
                {
                    b_Success = DataExchanger.SendMixerSettings(next_preset, 4, false);
                }

                // Send denoise thresholds
                if (b_Success)
                {
                    b_Success = DataExchanger.SendMixerThresholdSettings(next_preset);
                    UpdateStatusProgress(b_Success);
                }


                //
                // EQ
                //
                // for "mic" and "extern", we use the same formulas to get later
                // gain2Display and freq2Display
                // for mixer we use our old fashoined and copy paste C++ style formula
                if (b_Success)
                {
                    b_Success = DataExchanger.SendVolumeAdaption(next_preset);
                    UpdateStatusProgress(b_Success);
                }

                // first part: mic/extern - the both two channel functions for each filter...
                for (int channel = 0; b_Success && channel < 3; channel++)
                {
                    // eqCount comes from EQ2Channel for each channel. Channels 0 to 2 send every
                    // band for both pair indices, so each costs 2 × eqCount progress steps.
                    int eqCount = EQ2Channel.GetEQCount((DataBase.ChannelSelection)channel);
                    int pairCount = 2;
                    for (int pairIx = 0; b_Success && pairIx < pairCount; pairIx++)
                    {
                        for (int eqID = 0; b_Success && eqID < eqCount; ++eqID)
                        {
                            if (b_Success && !DataExchanger.SendEQ(next_preset, channel, pairIx, eqID))
                            {
                                b_Success = false;
                            }
                            UpdateStatusProgress(b_Success);
                        }
                    }
                }
                // ... mixer
                for (int channel = 3; b_Success && channel <= 5; channel++)
                {
                    // because the data structure is the same for mixers it does not make any difference,
                    // so we could set the child channel to static 0
                    int eqCount = EQ2Channel.GetEQCount((DataBase.ChannelSelection)channel);
                    for (int eqID = 0; b_Success && eqID < eqCount; ++eqID)
                    {
                        // Mixer channels 3 to 5 have one pair, so pair index 0 is always used.
                        if (b_Success && !DataExchanger.SendEQ(next_preset, channel, 0, eqID))
                        {
                            b_Success = false;
                        }
                        UpdateStatusProgress(b_Success);
                    }
                }

                // Filters
                if (b_Success)
                {
                    b_Success = DataExchanger.SendFilters(next_preset);
                    UpdateStatusProgress(b_Success);
                }

                // delay time
                if (b_Success && !DataExchanger.SendChanges4DelayOrGain(next_preset, SingleTimeDelay.DisplayMode.Delay))
                {
                    Program.Log.WarnFormat("Sending the gain level settings of {0}  failed!", next_preset.ToString());
                    b_Success = false;
                }
                // phase shift
                if (b_Success && !DataExchanger.SendPhaseShift(next_preset))
                {
                    Program.Log.WarnFormat("Sending the phase shift settings of {0} failed!", next_preset.ToString());
                    b_Success = false;
                }
                UpdateStatusProgress(b_Success);



                // The unmuted gain is restored from the clone even when an earlier send failed,
                // but it is resent only on success.
                Program._dataSettingsOverview[(int)next_preset].gainLevel = temp_gainLevel.Clone();

                if (b_Success && !DataExchanger.SendChanges4DelayOrGain(next_preset, SingleTimeDelay.DisplayMode.Level))
                {
                    Program.Log.WarnFormat("Sending the gain level settings of {0} failed!", next_preset.ToString());
                    b_Success = false;
                }
                UpdateStatusProgress(b_Success);
            }

            if (b_Success)
            {
                DataExchanger.DSPMuted = false;
                // Reselect the stored preset with DSPMuted cleared, so the device ends up unmuted
                // on the user's preset.
                DataExchanger.SendPresetChange(stored_preset, Program._mainForm, true);
            }

            // finalize initial data exchange and wait for the revived user preset
            if (b_Success)
            {
                Program.Log.Info("Data sent successfull, now sending our identification again to get the selected preset...");
                // Device is a bit slow...
                Thread.Sleep(4000);
                // The success of the whole run now depends on the identification reply.
                b_Success = DataExchanger.SendIdentification();
            }

            // Reset after every run, successful or not, so the next call sends all four presets
            // unless the flag is set again.
            _sendOnlyCurrent = false;

            Program.Log.Info("********** sending all data END **********");

            if (!b_Success)
            {
                Program.Log.Error("Failed to execute initial datasync!");
                _signalEnd(1);
                return;
            }

            Program.Log.Info("Initial data sync has been finished sucuessfully!");
            _signalEnd(0);
        }

        /// <summary>
        /// Starts GetAllData on a new thread and returns at once, so _signalEnd is invoked on that
        /// thread. signalEnd must not be null.
        /// </summary>
        public void GetDataAsynchron(SendStatusMessage statusMessage,
            SendProgress sendProgress,
            SendMaxProgressValue maxValueDefinition,
            SignalEnd signalEnd)
        {
            // set the recieved pointers
            _statusMessageUpdater = statusMessage;
            _sendProgressStatusUpdater = sendProgress;
            _sendMaxProgressValueUpdater = maxValueDefinition;
            _signalEnd = signalEnd;

            // init the thread
            _sendingThread = new Thread(GetAllData);
            // and start it
            _sendingThread.Start();
        }

        /// <summary>
        /// Reads all four presets back by passing true as the read flag to the same send calls.
        /// Unlike the push, it neither mutes the gain nor sends the volume adaption, and it
        /// reselects the stored preset only on success.
        /// </summary>
        private void GetAllData()
        {
            // Give the device some time to give us always the correct return value
            Thread.Sleep(500);

            bool b_Success = true;

            if (_sendMaxProgressValueUpdater != null)
            {
                // Fixed at the four-preset total of the push path.
                _sendMaxProgressValueUpdater(860);
            }

            PresetDefinition stored_preset = DataExchanger.GetPreset();
            PresetDefinition next_preset = PresetDefinition.Undefined;

            Program.Log.Info("********** getting all data START **********");

            // for each preset...
            for (int iPreset = 0; b_Success && iPreset < 4; ++iPreset)
            {
                // Save preetset to use

                next_preset = (PresetDefinition)iPreset;


                ////INIT profiles variables
                DataExchanger.DSPMuted = true;
                DataExchanger.SendPresetChange(next_preset, Program._mainForm, true);
                UpdateStatusText(GetStatusMessage(next_preset));



                ///
                // Mixer
                ///
                // Send the mixer volume levels...
                for (int mixerID = 0; b_Success && mixerID < 4; mixerID++)
                {
                    b_Success = DataExchanger.SendMixerSettings(next_preset, mixerID, true);
                    UpdateStatusProgress(b_Success);
                }
                // ... thereafter the NC one
                if (b_Success)
                {
                    b_Success = DataExchanger.SendMixerSettings(next_preset, 4, false);
                }

                // Send denoise thresholds
                if (b_Success)
                {
                    b_Success = DataExchanger.SendMixerThresholdSettings(next_preset, true);
                    UpdateStatusProgress(b_Success);
                }


                //
                // EQ
                //
                // for "mic" and "extern", we use the same formulas to get later
                // gain2Display and freq2Display
                // for mixer we use our old fashoined and copy paste C++ style formula

                // first part: mic/extern - the both two channel functions for each filter...
                for (int channel = 0; b_Success && channel < 3; channel++)
                {
                    // Here the band count for channels 0 to 2 is fixed at 30 instead of taken from
                    // EQ2Channel as in the push path.
                    int eqCount = 30;
                    int pairCount = 2;

                    for (int pairIx = 0; b_Success && pairIx < pairCount; pairIx++)
                    {
                        for (int eqID = 0; b_Success && eqID < eqCount; ++eqID)
                        {
                            Program.LogComm.DebugFormat("Requesting EQ Data for preset {0}, channel pair {1}, pair index {2} and band index {3}", next_preset.ToString(), channel.ToString(), pairIx.ToString(), eqID.ToString());
                            if (b_Success && !DataExchanger.SendEQ(next_preset, channel, pairIx, eqID, true))
                            {
                                b_Success = false;
                            }
                            UpdateStatusProgress(b_Success);
                        }
                    }
                }
                // ... mixer
                for (int channel = 3; b_Success && channel <= 5; channel++)
                {
                    // because the data structure is the same for mixers it does not make any difference,
                    // so we could set the child channel to static 0
                    int eqCount = EQ2Channel.GetEQCount((DataBase.ChannelSelection)channel);
                    for (int eqID = 0; b_Success && eqID < eqCount; ++eqID)
                    {
                        if (b_Success && !DataExchanger.SendEQ(next_preset, channel, 0, eqID, true))
                        {
                            b_Success = false;
                        }
                        UpdateStatusProgress(b_Success);
                    }
                }

                // Filters
                if (b_Success)
                {
                    b_Success = DataExchanger.SendFilters(next_preset, null, true);
                    UpdateStatusProgress(b_Success);
                }

                // delay time
                if (b_Success && !DataExchanger.SendChanges4DelayOrGain(next_preset, SingleTimeDelay.DisplayMode.Delay, true))
                {
                    Program.Log.WarnFormat("Sending the gain level settings of {0}  failed!", next_preset.ToString());
                    b_Success = false;
                }
                // phase shift
                if (b_Success && !DataExchanger.SendPhaseShift(next_preset, true))
                {
                    Program.Log.WarnFormat("Sending the phase shift settings of {0} failed!", next_preset.ToString());
                    b_Success = false;
                }
                UpdateStatusProgress(b_Success);
                if (b_Success && !DataExchanger.SendChanges4DelayOrGain(next_preset, SingleTimeDelay.DisplayMode.Level, true))
                {
                    Program.Log.WarnFormat("Sending the gain level settings of {0} failed!", next_preset.ToString());
                    b_Success = false;
                }
                UpdateStatusProgress(b_Success);
            }

            if (b_Success)
            {
                DataExchanger.DSPMuted = false;
                DataExchanger.SendPresetChange(stored_preset, Program._mainForm, true);
            }

            // finalize initial data exchange and wait for the revived user preset
            if (b_Success)
            {
                Program.Log.Info("Initial data sync has been finished sucuessfully!");
                b_Success = DataExchanger.SendIdentification();
            }


            Program.Log.Info("********** getting all data END **********");

            if (!b_Success)
            {
                // A failure is reported as 2 when IsDataCorrupted says the received data is
                // corrupt, otherwise as 1.
                Program.Log.Error("Failed to execute initial datasync!");

                // check if it is rly because of corrupted data...
                if (DataExchanger.IsDataCorrupted())
                {
                    Program.Log.Debug("Received data have been identified as corrupt => signal it to our caller!");
                    _signalEnd(2);
                }
                else
                {
                    _signalEnd(1);
                }

                return;
            }

            _signalEnd(0);
        }

        /// <summary>
        /// Returns an empty string for any preset other than Preset1 to Preset4.
        /// </summary>
        private string GetStatusMessage(PresetDefinition selectedPreset)
        {
            string statusMessage = "";
            switch(selectedPreset)
            {
                case PresetDefinition.Preset1:
                    statusMessage = Localization.Resources.ResourceManager.GetString("StatusUpdateSendingPreset1");
                    break;
                case PresetDefinition.Preset2:
                    statusMessage = Localization.Resources.ResourceManager.GetString("StatusUpdateSendingPreset2");
                    break;
                case PresetDefinition.Preset3:
                    statusMessage = Localization.Resources.ResourceManager.GetString("StatusUpdateSendingPreset3");
                    break;
                case PresetDefinition.Preset4:
                    statusMessage = Localization.Resources.ResourceManager.GetString("StatusUpdateSendingPreset4");
                    break;
            }
            return statusMessage;
        }
    }

    /// <summary>
    /// Wraps the device status byte: bits 0 and 1 hold the preset, 0x08 is mixer volume, 0x10 read
    /// data, 0x20 raw data and 0x40 write EEPROM.
    /// </summary>
    class StatusByteCalculation
    {
        byte _statusByte;

        public StatusByteCalculation()
        {
            _statusByte = 0x00;
        }
        public StatusByteCalculation(byte statusByte)
        {
            _statusByte = statusByte;
        }
        public StatusByteCalculation(PresetDefinition preset)
        {
            // Only the two preset bits are kept, so every flag starts cleared.
            _statusByte = (byte)((int)preset & 0x03);
        }
        /// <summary>
        /// set the right preset in current status byte
        /// </summary>
        /// <param name="preset">given preset will be maskted by 0x03</param>
        public void SetFlagPreset(PresetDefinition preset)
        {
            // This ORs into the preset bits without clearing them, so call it only while they are
            // zero; 0x02 followed by preset 1 gives 0x03.
            _statusByte |= (byte)((int)preset & 0x03);
        }
        /// <summary>
        /// returns the preset flag of the status byte
        /// </summary>
        /// <returns>
        /// one of PresetDefinition
        /// </returns>
        public PresetDefinition GetFlagPreset()
        {
            // Gives values 0 to 3 only; the other bits of the byte are ignored.
            return (PresetDefinition)(_statusByte & 0x03);
        }
        /// <summary>
        /// returns a number between 0 and 3 => addressing the Presets[0] to Presets[3]
        /// </summary>
        public int GetPresetNumber()
        {
            return _statusByte & 0x03;
        }

        /// <summary>
        /// increase the presetNumber by one...
        /// </summary>
        /// <returns>Number between 1 and 4</returns>
        public int GetPresetNumber2Display()
        {
            // 0 to 3 becomes 1 to 4 for display.
            return (GetPresetNumber() + 1);
        }

        public void SetFlagRawData()
        {
            _statusByte |= 0x20;
        }
        public void RemoveFlagRawData()
        {
            byte mask = 0x20;
            // The cast is needed because ~ on a byte yields an int; ~0x20 as a byte is 0xDF, which
            // clears bit 5 and keeps the rest.
            mask = (byte)~mask;
            _statusByte &= mask;
        }
        /// <summary>
        /// checks the raw data flag
        /// </summary>
        /// <returns>
        /// true: raw data flag is set
        /// false: raw data flag is not set
        /// </returns>
        public bool IsFlagRawData()
        {
            if ((_statusByte & 0x20) != 0x20)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// This static overload checks a raw byte without building an instance.
        /// </summary>
        public static bool IsFlagRawData(byte allData)
        {
            if ((allData & 0x20) != 0x20)
            {
                return false;
            }
            return true;
        }
        public void SetFlagReadData()
        {
            _statusByte |= 0x10;
        }
        public void RemoveFlagReadData()
        {
            byte mask = 0x10;
            mask = (byte)~mask;
            _statusByte &= mask;
        }
        public bool IsFlagReadData()
        {
            if ((_statusByte & 0x10) != 0x10)
            {
                return false;
            }
            return true;
        }
        public static bool IsFlagReadData(byte allData)
        {
            if ((allData & 0x10) != 0x10)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Replaces the whole byte, preset bits included.
        /// </summary>
        public void SetStatusByte(byte statusByte)
        {
            _statusByte = statusByte;
        }
        public byte GetStatusByte()
        {
            return _statusByte;
        }
        public void SetFlagWriteEeprom()
        {
            _statusByte |= 0x40;
        }
        public void RemoveFlagWriteEeprom()
        {
            byte mask = 0x40;
            mask = (byte)~mask;
            _statusByte &= mask;
        }
        public bool IsFlagWriteEeprom()
        {
            if ((_statusByte & 0x40) != 0x40)
            {
                return false;
            }
            return true;
        }
        public bool GetFlagMixerVolume()
        {
            // This flag is only read here; the class has no setter for 0x08.
            if ((_statusByte & 0x08) == 0x08)
            {
                return true;
            }
            return false;
        }
    }
};
