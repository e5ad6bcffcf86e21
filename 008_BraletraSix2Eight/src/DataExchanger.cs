/*
 * Static gateway between the settings model and the amplifier's DSP over a serial link held in the
 * shared field _myCom. GetComConfig creates the SerialCom and keeps asking it to identify its
 * port, while the send methods read a preset's values from Program._dataSettingsOverview. They
 * pack those values into byte arrays and pass them to SerialCom together with a status byte from
 * StatusByteCalculation. Most senders make up to three attempts with a 100 ms pause, log every
 * failure and turn ExceptionDeviceNotFound into a false result. In the filter, EQ and mixer
 * senders a set readData leaves the payload null and adds a read flag to the status byte.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.Six2Eight.Communication;
using Braletra.Six2Eight.DataExchangeHelper;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.UserControls;

namespace Braletra.Six2Eight
{
    public class DataExchanger
    {
        #region Members

        /// <summary>
        /// Null until GetComConfig or SetSerialComObject assigns it; several methods use it without
        /// a null check, so those need it assigned first.
        /// </summary>
        private static SerialCom _myCom;
        /// <summary>
        /// Set by EnableDebugSession and cleared by DisableDebugSession; SendRawData sends only
        /// while it is true.
        /// </summary>
        private static bool _debuggingActive = false;
        /// <summary>
        /// Passed with every preset change made by SendPresetChange.
        /// </summary>
        public static bool DSPMuted = false;
        /// <summary>
        /// Number of mixer inputs, one per row of the mixer matrix.
        /// </summary>
        public const int NoOfInputs = 10;
        #endregion

        #region ComConfigStuff
        /// <summary>
        /// Loops until Program._stopThread is set. It waits 5 s first, then about every 5 s asks
        /// SerialCom to identify its port unless port search is disabled. The wait is split into 1
        /// s sleeps that each check the stop flag, so the loop ends within about a second of a stop
        /// request. It replaces any SerialCom set earlier through SetSerialComObject.
        /// </summary>
        public static void GetComConfig()
        {
            Program.Log.Info("Starting thread to find right com port...");

            Thread.Sleep(5000);

            _myCom = new SerialCom();
            while (!Program._stopThread)
            {
                if (!_myCom.DisableComPortSearch())
                    _myCom.IdentifyOurPort();

                for (int i = 0; i < 5 && !Program._stopThread; i++)
                {
                    Thread.Sleep(1000);
                }
            }

            Program.Log.Info("End thread to find right com port...");
        }

        public static PresetDefinition GetPreset()
        {
            // Without a serial object the preset is reported as Undefined.
            if (_myCom == null)
                return PresetDefinition.Undefined;

            return _myCom.GetPreset();
        }

        public static bool IsPresetTheSame(PresetDefinition preset)
        {
            // With no serial object every preset counts as the same, so SendPresetChange skips the
            // send unless forced.
            if (_myCom == null)
                return true;

            return _myCom.GetPreset() == preset;
        }

        /// <summary>
        /// These three calls use _myCom without a null check, so a serial object must already
        /// exist.
        /// </summary>
        public static bool IsDataCorrupted()
        {
            return _myCom.IsDataCorrupted();
        }

        public static bool SendIdentification()
        {
            return _myCom.SendIdentification();
        }

        public static void UnconnectDevice()
        {
            _myCom.UnconnectDevice();
        }

        /// <summary>
        /// Returns 0 when no device is connected.
        /// </summary>
        public static float GetFirmwareVersion()
        {
            if (IsInitialized())
                return _myCom.GetFirmwareVersion();

            return 0;
        }

        /// <summary>
        /// Converts the device's reported rate to Hz, and any unlisted value counts as 48 kHz.
        /// Offline, the rate comes from the running mode instead, for example 96000 for SLB1 and
        /// 192000 for SLBMode. BiQuadCalculator uses this value for every filter and EQ calculation
        /// in this class.
        /// </summary>
        public static double GetSampleFrequence()
        {
            if (IsInitialized())
            {
                switch (_myCom.GetSampleFrequence())
                {
                    case SerialCom.SampleFrequence.SF96:
                        return 96000d;

                    case SerialCom.SampleFrequence.SF144:
                        return 144000d;

                    case SerialCom.SampleFrequence.SF192:
                        return 192000d;

                    default:
                        return 48000d;
                }
            }
            else
            {
                switch (Program.GetRunningMode())
                {
                    case RunningMode.SLBMode:
                        return 192000d;

                    case RunningMode.SLB1:
                    case RunningMode.SLB1_Level:
                    case RunningMode.SLB2:
                        return 96000d;

                    case RunningMode.SLB3:
                    case RunningMode.SLB3_Level:
                    default:
                        return 48000d;
                }
            }
         }

        public static bool IsInitialized()
        {
            // Needs both a serial object and the class-wide SerialCom initialized state.
            return ((_myCom != null) && SerialCom.IsInitialized());
        }

        public static void SetSerialComObject(SerialCom com)
        {
            _myCom = com;
        }

        /// <summary>
        /// Returns an empty string when offline.
        /// </summary>
        public static string GetComPort()
        {
            if (IsInitialized())
                return _myCom.GetComPortName();

            return "";
        }

        /// <summary>
        /// The debug flag is set even when handler is null; only the handler registration is
        /// skipped.
        /// </summary>
        public static bool EnableDebugSession(ReceivedMessageFromDevice handler)
        {
            if (IsInitialized())
            {
                if (handler != null) 
                    _myCom.EnableDebugging(handler);
                _debuggingActive = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both VU meter calls do nothing when offline.
        /// </summary>
        public static void EnableVUMeterSession()
        {
            if (IsInitialized())
                _myCom.EnableVUMeterRequests();
        }

        public static void DisableVUMeterSession()
        {
            if (IsInitialized())
                _myCom.DisableVUMeterRequests();
        }

        public static void DisableDebugSession()
        {
            _myCom.DisableDebugging();
            _debuggingActive = false;
        }

        public static void SendRawData(string s)
        {
            if (_debuggingActive && IsInitialized())
                _myCom.SendRawData(s);
        }
        #endregion

        #region send to dsp methods

        public static bool SendDSPInfo(PresetDefinition preset, DeviceInformationData data)
        {
            // Returns false offline; only ExceptionDeviceNotFound is caught here, other exceptions
            // reach the caller.
            if (!IsInitialized()) return false;

            bool success = false;
            try
            {
                success = _myCom.SendDSPInformation(data, preset);
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
            }

            return success;
        }

        /// <summary>
        /// Same handling as SendDSPInfo, for the VU meter request.
        /// </summary>
        public static bool SendDSPVUMeter(PresetDefinition preset, DeviceInformationData data)
        {
            if (!IsInitialized()) return false;

            bool success = false;
            try
            {
                success = _myCom.SendDSPVUMeter(data, preset);
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
            }

            return success;
        }
        
        public static void SendPresetChange(PresetDefinition preset, Form sender)
        {
            SendPresetChange(preset, sender, false);
        }

        /// <summary>
        /// Returns early when the preset is already current, or when no serial object exists,
        /// unless forceChange is set. It also returns when the link is not initialized. Otherwise
        /// it shows a StatusProgressDialog, tries the change up to three times, then waits on
        /// endEvent before showing an error box on failure.
        /// </summary>
        public static void SendPresetChange(PresetDefinition preset, Form sender, bool forceChange)
        {
            Program.Log.DebugFormat("Request to change the preset to {0}, currently we have {1}", preset.ToString(), GetPreset().ToString());

            if (!forceChange && IsPresetTheSame(preset))
                return;

            if (!IsInitialized())
            {
                Program.LogComm.Info("Serial communication has not been initialed, so we will not send a preset change");
                return;
            }

            bool success = true;
            StatusByteCalculation byteCalc = new StatusByteCalculation(preset);
            EventWaitHandle endEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            string statusText = Resources.ResourceManager.GetString("StatusPresetChanging");
            new StatusProgressDialog(1, statusText, ref endEvent, sender, Resources.ResourceManager.GetString("Done")).Show();

            try
            {
                for (int i = 0; i < 3; i++)
                {
                    // The status byte is derived from the target preset; the DSPMuted flag goes
                    // out with it.
                    success = _myCom.SendPresetChange(byteCalc.GetStatusByte(), DSPMuted);
                    if (success)
                        break;
                    else if (i < 2)
                    {
                        Program.Log.Error("Changing the preset could not be sent, trying again...");
                        Thread.Sleep(100);
                    }
                    else
                        Program.Log.Error("Changing the preset could not be sent!");
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            // Blocks the calling thread until endEvent, which was handed to the dialog by ref, is
            // signalled; the error box appears only after that.
            endEvent.WaitOne();
            if (!success)
            {
                string text = Resources.ResourceManager.GetString("PresetChangeFailed");
                string caption = Resources.ResourceManager.GetString("Error");
                MessageBox.Show(null, text, caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Offline this overload reports success without sending, while the three-argument overload
        /// returns false when no serial object exists.
        /// </summary>
        public static bool SendChanges4DelayOrGain(PresetDefinition pos, SingleTimeDelay.DisplayMode displayMode)
        {
            if (!IsInitialized()) return true;

            return SendChanges4DelayOrGain(pos, displayMode, false);
        }

        /// <summary>
        /// Sends either a preset's time delays (Delay or InDelay) or its gain levels (Level). Any
        /// other mode leaves data as an empty DataChannelBase, sends nothing and returns true. The
        /// delay is sent once, the gain up to three times.
        /// </summary>
        public static bool SendChanges4DelayOrGain(PresetDefinition pos, SingleTimeDelay.DisplayMode displayMode,
            bool readData)
        {
            var success = true;
            DataChannelBase data = new DataChannelBase();

            switch (displayMode)
            {
                case SingleTimeDelay.DisplayMode.Delay:
                case SingleTimeDelay.DisplayMode.InDelay:
                    data = Program._dataSettingsOverview[(int)pos].timeDelay;
                    break;

                case SingleTimeDelay.DisplayMode.Level:
                    data = Program._dataSettingsOverview[(int)pos].gainLevel;
                    break;
            }

            if (_myCom == null)
            {
                Program.Log.Error("Serial connection has not yet been initialized, therefor we cannot send the change to the dsp!");
                return false;
            }

            try
            {
                StatusByteCalculation byteCalc = new StatusByteCalculation(pos);
                if (readData)
                    byteCalc.SetFlagReadData();

                if (displayMode == SingleTimeDelay.DisplayMode.Delay || displayMode == SingleTimeDelay.DisplayMode.InDelay)
                {
                    Program.Log.Info("Trying to send the time delay...");
                    // 18 channels, each as a 16-bit big-endian value. For example a stored 300
                    // becomes 1200 = 0x04B0, giving bytes 0x04 and 0xB0; only the low 16 bits
                    // survive the byte casts.
                    byte[] timeData = new byte[36];
                    for (int i = 0; i < 18; i++)
                    {
                        int val = data.GetValue(i);
                        val *= 4;  // SUPER AAAAARGH Time delay must be multiplied by 4 => Sample Frequence / 48kHz
                       
                        timeData[i * 2] = (byte)(val >> 8);
                        timeData[i * 2 + 1] = (byte)(val >> 0);
                    }

                    success = _myCom.SendTimeDelay(timeData, byteCalc.GetStatusByte());
                }

                if (displayMode == SingleTimeDelay.DisplayMode.Level)
                {
                    Program.Log.Info("Trying to send the gain level...");
                    // Bytes 0-11 hold one gain byte per channel and bytes 12-23 a second byte for
                    // the same channel. A muted channel sends 255 first and keeps its stored value
                    // in the second byte. An unmuted one sends its value first and 40 second.
                    byte[] gainData = new byte[24];
                    // Level data must be a DataLevel; otherwise the cast throws
                    // InvalidCastException, which the catch below does not handle.
                    DataLevel gainLevel = (DataLevel)data;
                    for (int i = 0; i < 12; i++)
                    {
                        if (gainLevel.IsMuted(i))
                        {
                            gainData[i] = (byte)(255);
                            gainData[i + 12] = (byte)gainLevel.GetValue(i);
                        }
                        else
                        {
                            gainData[i] = (byte)gainLevel.GetValue(i);
                            gainData[i + 12] = (byte)(40);
                        }
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        success = _myCom.SendGainLevel(gainData, byteCalc.GetStatusByte());
                        if (success)
                            break;
                        else if (i < 2)
                        {
                            Program.Log.Error("Gain level setting could not be sent, trying again...");
                            Thread.Sleep(100);
                        }
                        else
                            Program.Log.Error("Gain level setting could not be sent!");
                    }
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            return success;
        }

        public static bool SendFilters(PresetDefinition pos)
        {
            return SendFilters(pos, null, false);
        }

        /// <summary>
        /// Sends every filter of every channel pair in order and stores the computed component
        /// index back on each filter. progressUpdater is called once per filter sent successfully.
        /// A failed send stops the run and leaves the remaining filters unsent.
        /// </summary>
        public static bool SendFilters(PresetDefinition preset, UpdateStatusProgress progressUpdater, bool readData)
        {
            bool success = true;
            // Both outer loops test success, so once one filter fails the remaining selections and
            // pairs are skipped; the inner break ends the current filter list.
            for (int i = 0; success && i < Program._dataSettingsOverview[(int)preset].Filters.ChannelPairSelection.Length; i++)
            {
                DataFilterChannelPairs channelPairs = Program._dataSettingsOverview[(int)preset].Filters.ChannelPairSelection[i];
                for (int j = 0; success && j < channelPairs.PairChannels.Length; j++)
                {
                    DataFilterSet pair = channelPairs.PairChannels[j];
                    for (int k = 0; k < pair.filterList.Length; k++)
                    {
                        var filterData = pair.filterList[k];
                        // The index is written into the shared filter object before sending, so it
                        // stays set even when the send fails.
                        filterData._componentIndex = FilterHelper.GetComponentNumber4Filter(i, j, k);
                        
                        success = SendSingleFilter(preset, filterData, readData);
                        if(!success)
                            break;

                        if (progressUpdater != null)
                            progressUpdater.Invoke(success);
                    }
                }
            }

            return success;
        }

        public static bool SendSingleFilter(PresetDefinition preset, int channelPair, int pairSelection, int filterIndex)
        {
            var filterData = Program._dataSettingsOverview[(int) preset].Filters.ChannelPairSelection[channelPair]
                .PairChannels[pairSelection]
                .filterList[filterIndex];

            // 0 counts as not yet computed; a filter that already carries an index, for example
            // from SendFilters, keeps it.
            if (filterData._componentIndex == 0)
            {
                filterData._componentIndex = FilterHelper.GetComponentNumber4Filter(channelPair, pairSelection, filterIndex);
            }

            Program.LogComm.DebugFormat("Sending single filter for preset {0}, channelPair {1}, pairSelection {2} and filterIndex {3} => calculated component number is {4}",
                preset.ToString(), 
                channelPair.ToString(), 
                pairSelection.ToString(), 
                filterIndex.ToString(),
                filterData._componentIndex.ToString());

            // Always a write; this overload never requests a read.
            return SendSingleFilter(preset, filterData, false);
        }

        /// <summary>
        /// Computes the biquad bytes for one filter unless reading, then sends them with the
        /// filter's component index cast to a byte. With readData both payloads stay null and only
        /// the status byte with the read flag goes out.
        /// </summary>
        static bool SendSingleFilter(PresetDefinition preset, DataSingleBiQuad data, bool readData)
        {
            bool success = false;
            BiQuadCalculator calculator = new BiQuadCalculator(Program.LogBiQ, GetSampleFrequence());
            BiQuadCalculator.FilterType filterType = BiQuadCalculator.FilterType.LowPass24; // LowPass24 == None :-S
            // The LowPass24 initial value is replaced at once by the FilterHelper result.
            filterType = FilterHelper.ConvertFilterTypes(data.filterType, data.slewRate);

            byte[] filterValue = null;
            byte[] filterValues = null;

            if (!readData)
            {
                // filterValue holds the coefficient bytes from type, gain, frequency, Q and
                // enabled flag; filterValues holds the real values derived from the whole filter
                // object.
                filterValue = calculator.CalculateBiQuads(filterType, data.fGain,
                    data.iFrequence, data.dQ, data.enabled);

                // For band-stop filters dQ is divided by 1000 only for the real-value calculation
                // and multiplied back afterwards. For example a dQ of 5000 is used as 5 there and
                // then set back to 5000.
                if (data.filterType == DataSingleBiQuad.FilterType.BandStop)
                {
                    data.dQ = data.dQ/1000;
                }

                filterValues = calculator.CalculateRealValuesOfBiquads(data);


                if (data.filterType == DataSingleBiQuad.FilterType.BandStop)
                {
                    data.dQ = data.dQ*1000;
                }
            }

            StatusByteCalculation byteCalc = new StatusByteCalculation(preset);

            try
            {
                if (readData)
                    byteCalc.SetFlagReadData();

                for (int i = 0; i < 3; i++)
                {
                    success = _myCom.SendEQorFilter(filterValue, filterValues, (byte) data._componentIndex,
                        byteCalc.GetStatusByte(), (byte) CommandIDs.CMDFilter);
                    if (success)
                        break;
                    else if (i < 2)
                    {
                        Program.Log.Error("Filter setting could not be sent, trying again...");
                        Thread.Sleep(100);
                    }
                    else
                        Program.Log.Error("Filter setting could not be sent!");
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            return success;
        }

        public static bool SendEQ(PresetDefinition preset, int channelPairIndex, int pairIndex, int index)
        {
            return SendEQ(preset, channelPairIndex, pairIndex, index, false);
        }

        /// <summary>
        /// Looks up one EQ band and sends it as CMDEQ with up to three attempts. Each band is
        /// calculated as a Notch biquad from its gain, frequency, Q and enabled flag. With readData
        /// the payloads stay null and the status byte carries the read flag.
        /// </summary>
        public static bool SendEQ(PresetDefinition preset, int channelPairIndex, int pairIndex, int index, bool readData)
        {
            Program.LogComm.InfoFormat("Sending data for EQ at preset {0}, channel pair {1}, pair index {2} with index {3}",
                preset.ToString(),
                channelPairIndex.ToString(),
                pairIndex.ToString(),
                index.ToString());

            bool success = true;
            StatusByteCalculation byteCalc = new StatusByteCalculation(preset);

            try
            {
                 // The component number is derived from the three indices and sent as a single
                 // byte.
                 var componentNumber = FilterHelper.GetComponentNumber4EQ(channelPairIndex, pairIndex, index);
                 Program.LogComm.DebugFormat("Calculated EQ channel number is {0}", componentNumber.ToString());

                byte[] eqSettings = null;
                byte[] eqValues = null;

                if (readData)
                {
                    byteCalc.SetFlagReadData();
                }
                else
                {
                    BiQuadCalculator calculator = new BiQuadCalculator(Program.LogBiQ, GetSampleFrequence());
                    DataSingleEQ singleEQ =
                        Program._dataSettingsOverview[(int)preset].EQs.ChannelPairSelection[channelPairIndex]
                            .PairChannels[pairIndex].EQList[index];
                    eqSettings = calculator.CalculateBiQuads(BiQuadCalculator.FilterType.Notch, singleEQ.fGain, singleEQ.iFrequence, singleEQ.dQ,
                        singleEQ.enabled);
                    eqValues = calculator.CalculateRealValuesOfBiquads(singleEQ);
                }

                for (int i = 0; i < 3; i++)
                {
                    success = _myCom.SendEQorFilter(eqSettings, eqValues, (byte) componentNumber, byteCalc.GetStatusByte(),
                        (byte) CommandIDs.CMDEQ);
                    if (success)
                        break;
                    else if (i < 2)
                    {
                        Program.Log.Error("EQ setting could not be sent, trying again...");
                        Thread.Sleep(100);
                    }
                    else
                        Program.Log.Error("EQ setting could not be sent!");
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            return success;
        }

        public static bool SendPhaseShift(PresetDefinition preset)
        {
            return SendPhaseShift(preset, false);
        }

        /// <summary>
        /// Packs the 12 per-channel phase entries into one integer, channel i at bit i, and sends
        /// it as two little-endian bytes. For example, channels 0 and 3 at 1 and all others at 0
        /// give 9, so the bytes are 0x09 and 0x00. readData only adds the read flag; the payload is
        /// still built.
        /// </summary>
        public static bool SendPhaseShift(PresetDefinition preset, bool readData)
        {
            DataPhaseShift data = Program._dataSettingsOverview[(int)preset].phaseShift;
            StatusByteCalculation byteCalc = new StatusByteCalculation(preset);
            bool success = false;
            
            if (readData)
                byteCalc.SetFlagReadData();

            try
            {
                int values = 0;
                for (int i = 0; i < 12; i++)
                {
                    values += data.channels[i] << i;
                }

                byte[] b = new byte[2];
                b[0] = (byte)(values & 0xFF);
                b[1] = (byte)((values >> 8) & 0xFF);

                for (int i = 0; i < 3; i++)
                {
                    success = _myCom.SendPhaseShift(b, byteCalc.GetStatusByte());
                    if (success)
                        break;
                    else if (i < 2)
                    {
                        Program.Log.Error("Phase shift could not be sent, trying again...");
                        Thread.Sleep(100);
                    }
                    else
                        Program.Log.Error("Phase shift could not be sent!");
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            return success;
        }

        public static bool SendMixerSettings(PresetDefinition preset, int index)
        {
            return SendMixerSettings(preset, index, false);
        }

        /// <summary>
        /// The device numbers mixer blocks from 1, so index 0 is sent as mixer 1. Indices 0 to 3
        /// send that row of the mixer matrix, and any higher index sends a 16-byte password block
        /// instead.
        /// </summary>
        public static bool SendMixerSettings(PresetDefinition preset, int index, bool readData)
        {
            bool success = true;
            int indexMixer = 1 + index;
            StatusByteCalculation byteCalc = new StatusByteCalculation(preset);

            try
            {
                byte[] mixerValues = null;

                if (!readData)
                {
                    if (indexMixer <= 4)
                    {
                        mixerValues = Program._dataSettingsOverview[(int)preset].mixer.MixerMatrix[index].GetByteArray(preset);
                    }
                    else
                    {
                        // Bytes 0-3 hold the four password digits and byte 4 a CRC-8 over them;
                        // the remaining bytes stay 0. For example "1234" gives 1, 2, 3, 4 followed
                        // by the checksum of those four bytes.
                        mixerValues = new byte[16];

                        string pwd = Program.GetDevicePWD();
                        // An empty or wrong-length password fills bytes 0-3 with 0xFF and adds no
                        // checksum, which the log message calls disabling protection.
                        if (pwd == "" || pwd.Length != 4)
                        {
                            Program.Log.Error("Password does not have the expected length of 4 (or is empty) => setting password protection to DISABLED!!");
                            for (int i = 0; i < 4; i++)
                            {
                                mixerValues[i] = 0xFF;
                            }
                        }
                        else
                        {
                            int zahl = 0;
                            byte[] org = new byte[4];
                            for (int i = 0; i < 4; i++)
                            {
                                // A non-digit character is logged and leaves 0 at that position,
                                // both in the block and in the checksum input.
                                if (int.TryParse(pwd.Substring(i, 1), out zahl))
                                {
                                    mixerValues[i] = (byte)zahl;
                                    org[i] = mixerValues[i];
                                }
                                else
                                    Program.Log.ErrorFormat("Unable to parse the given device secret at position {0}", i.ToString());
                            }

                            CRC8Calc crcCalculator = new CRC8Calc(CRC8_POLY.HEX_D5);
                            mixerValues[4] = crcCalculator.Checksum(org);
                        }
                    }
                }
                else
                {
                    byteCalc.SetFlagReadData();
                }

                for (int i = 0; i < 3; i++)
                {
                    success = _myCom.SendMixer(mixerValues, (byte) indexMixer, byteCalc.GetStatusByte());
                    if (success)
                        break;
                    else if (i < 2)
                    {
                        Program.Log.Error("Mixer settings not be sent, trying again...");
                        Thread.Sleep(100);
                    }
                    else
                        Program.Log.Error("Mixer settings could not be sent!");
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            return success;
        }

        public static bool SendMixerThresholdSettings(PresetDefinition preset)
        {
            return SendMixerThresholdSettings(preset, false);
        }

        /// <summary>
        /// Sends one byte per mixer row: its Threshold when enabled, 255 when disabled. Byte 0 is
        /// then overwritten with the mixer Delay, so row 0's threshold is never sent. With readData
        /// the array stays null.
        /// </summary>
        public static bool SendMixerThresholdSettings(PresetDefinition preset, bool readData)
        {
            bool success = true;
            StatusByteCalculation byteCalc = new StatusByteCalculation(preset);
            byte[] mixerThreshold = null;

            try
            {
                if (!readData)
                {
                    int lenght = Program._dataSettingsOverview[(int)preset].mixer.MixerMatrix.Length;
                    mixerThreshold = new byte[lenght];
                    for (int i = 0; i < lenght; i++)
                    {
                        mixerThreshold[i] = Program._dataSettingsOverview[(int) preset].mixer.MixerMatrix[i].Enabled
                            ? (byte) Program._dataSettingsOverview[(int) preset].mixer.MixerMatrix[i].Threshold
                            : Byte.MaxValue;
                    }

                    mixerThreshold[0] = (byte)Program._dataSettingsOverview[(int)preset].mixer.Delay;
                }
                else
                {
                    byteCalc.SetFlagReadData();
                }

                for (int i = 0; i < 3; i++)
                {
                    success = _myCom.SendMixerThreshold(mixerThreshold, byteCalc.GetStatusByte());
                    if (success)
                        break;
                    else if (i < 2)
                    {
                        Program.Log.Error("Mixer threshold settings not be sent, trying again...");
                        Thread.Sleep(100);
                    }
                    else
                        Program.Log.Error("Mixer threshold settings could not be sent!");
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            return success;
        }

       /// <summary>
       /// There is no IsInitialized check here, so _myCom must already be set.
       /// </summary>
       public static bool SendFactoryDefaults(PresetDefinition preset)
        {
            StatusByteCalculation byteCalc = new StatusByteCalculation(preset);
            bool success = false;

            try
            {
                for (int i = 0; i < 3; i++)
                {
                    success = _myCom.SendFactoryDefaults(byteCalc.GetStatusByte());
                    if (success)
                        break;
                    else if (i < 2)
                    {
                        Program.Log.Error("Factory defaults could not be sent, trying again...");
                        Thread.Sleep(100);
                    }
                    else
                        Program.Log.Error("Factory defaults could not be sent!");
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Sends one firmware text line as characters with up to three attempts. There is no
        /// connection check or exception handling here; DataExchange4FirmwareUpdate checks the
        /// connection first and catches errors.
        /// </summary>
        public static bool SendFirmware(String firmwareLine)
        {
            bool success = false;
            for (int i = 0; i < 3; i++)
            {
                success = _myCom.SendFirmware(firmwareLine.ToCharArray());
                if (success)
                    break;
                else if (i < 2)
                {
                    Program.Log.Error("Sending the firmware could not be sent, trying again...");
                    Thread.Sleep(100);
                }
                else
                    Program.Log.Error("Sending the firmware could not be sent!");
            }

            return success;
        }

        /// <summary>
        /// Sends the preset's VolumeAdaption flag with up to three attempts.
        /// </summary>
        public static bool SendVolumeAdaption(PresetDefinition preset)
        {
            bool success = true;
            StatusByteCalculation byteCalc = new StatusByteCalculation(preset);
            bool volumeAdaption = Program._dataSettingsOverview[(int)preset].mixer.VolumeAdaption;

            try
            {
                for (int i = 0; i < 3; i++)
                {
                    success = _myCom.SendVolumeAdaption(volumeAdaption, byteCalc.GetStatusByte());
                    if (success)
                        break;
                    else if (i < 2)
                    {
                        Program.Log.Error("Mixer volume adaption setting could not be sent, trying again...");
                        Thread.Sleep(100);
                    }
                    else
                        Program.Log.Error("Mixer volume adaption setting could not be sent!");
                }
            }
            catch (ExceptionDeviceNotFound)
            {
                Program.Log.Error("The amplifier could not yet be found on any com port!");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Maps the model's filter type and slope to a calculator type. Low-pass at 24 dB maps to
        /// LowPass48 and at 12 dB to LowPass12; high-pass at 24 dB maps to HighPass48 and at 12 dB
        /// to HighPass24. Notch becomes Parametric, and None or EQ become Notch. Any other slope or
        /// unlisted type keeps the LowPass24 default.
        /// </summary>
        internal static BiQuadCalculator.FilterType Convert2FilterType(DataSingleBiQuad biQuadDefinition)
        {
            BiQuadCalculator.FilterType filterType = BiQuadCalculator.FilterType.LowPass24; // LowPass24 == None :-S
            switch (biQuadDefinition.filterType)
            {
                case DataSingleBiQuad.FilterType.LowPass:
                    if (biQuadDefinition.slewRate == DataSingleBiQuad.SlewRate.SR24DB)
                        filterType = BiQuadCalculator.FilterType.LowPass48;
                    if (biQuadDefinition.slewRate == DataSingleBiQuad.SlewRate.SR12DB)
                        filterType = BiQuadCalculator.FilterType.LowPass12;
                    break;

                case DataSingleBiQuad.FilterType.HighPass:
                    if (biQuadDefinition.slewRate == DataSingleBiQuad.SlewRate.SR24DB)
                        filterType = BiQuadCalculator.FilterType.HighPass48;
                    if (biQuadDefinition.slewRate == DataSingleBiQuad.SlewRate.SR12DB)
                        filterType = BiQuadCalculator.FilterType.HighPass24;
                    break;

                case DataSingleBiQuad.FilterType.Notch:
                    filterType = BiQuadCalculator.FilterType.Parametric;
                    break;

                case DataSingleBiQuad.FilterType.LowShelf:
                    filterType = BiQuadCalculator.FilterType.LowShelf;
                    break;

                case DataSingleBiQuad.FilterType.BandStop:
                    filterType = BiQuadCalculator.FilterType.BandStop;
                    break;

                case DataSingleBiQuad.FilterType.None:
                case DataSingleBiQuad.FilterType.EQ:
                    filterType = BiQuadCalculator.FilterType.Notch;
                    break;

                default:
                    break;
            }

            return filterType;
        }

        /// <summary>
        /// With no device connected every version check passes, so firmware requirements do not
        /// block offline use.
        /// </summary>
        public static bool IsFirmwareVersionHighEnough(double neededVersion)
        {
            if (!SerialCom.IsInitialized())
            {
                Program.LogComm.Info("No amp has been connected to far, assuming that the GUI runs in offline mode and will return true at the check with the firmware");
                return true;
            }

            // Compares the float reported by the device against the requested double.
            return (_myCom.GetFirmwareVersion() >= neededVersion);
        }
        #endregion
    }
}
