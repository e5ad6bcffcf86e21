using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Delegates = Braletra.Core.Helper.Delegates;
using Braletra.Six2Eight.DataExchangeHelper;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.UserControls;
using Lannotor.Core;
using Lannotor.Core.Encoding;
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace Braletra.Six2Eight.Communication
{
    /// <summary>
    /// Serial communicator class; please use singleton! 
    /// </summary>
    public class SerialCom
    {
        /// <summary>
        /// Kept in _lastCall for the request whose reply is awaited: CheckifValid uses it to pick
        /// the expected echo byte and comPort_DataReceived uses it to pick the handler that decodes
        /// the reply. None makes CheckifValid reject every buffer, so stray bytes are only
        /// accumulated.
        /// </summary>
        public enum CallID
        {
            None = -1,
            IdentifyDSP = 0,
            Delay = 1,
            Filter = 2,
            EQ = 3,
            Level = 4,
            PhaseShift = 5,
            DataRequestGUID = 6,
            PresetChange = 7,
            Mixer = 8,
            FactoryDefaults = 9,
            MixerThreshold = 10,
            Firmware = 11,
            MixerVolumeAdaption = 12,
            DSPInfo = 13,
            DSPVUMeter = 14
        }

        /// <summary>
        /// Decoded in HandleReceivedData4Identification by casting the low seven bits of reply byte
        /// 9, so the declaration order is the wire value: 0 Undefined, 1 SF48, 2 SF96, 3 SF144 and
        /// 4 SF192. Reordering the members would change how replies are read.
        /// </summary>
        public enum SampleFrequence
        {
            Undefined,
            SF48,
            SF96,
            SF144,
            SF192
        }


        /// <summary>
        /// Sends the 'A' frame with component byte 1, the given Status and one data byte, 1 when
        /// enabled and 0 otherwise. Returns true only if HandleReceivedData4VolumeAdaption sets
        /// _volumeAdaptionWaitHandle within the default 500 ms, which it does only when the reply's
        /// error byte is 0. Throws ExceptionDeviceNotFound when the static connection flag is
        /// false.
        /// </summary>
        public bool SendVolumeAdaption(bool enabled, byte Status)
        {
            Program.LogComm.Info("Trying to send volume adaption for the mixer...");

            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            // Serializes the framed senders so only one request is in flight and the shared
            // _expectedNumberOfReceivedBytes, _requestedRead, _lastCommandSent and _lastCall
            // fields describe that request while the receive thread reads them.
            lock (_senderCriticalSection)
            {
                // Sleeps until at least _waitForNextCall milliseconds have passed since the last
                // send or receive, so requests are never written back to back.
                WaitForNextCall();

                byte[] bytes2Send = new byte[7];

                // Must be set before SendData because the reply is validated on the receive thread
                // while SendData is waiting. Seven bytes is a plain acknowledgement: four header
                // bytes, an error byte, 13 and the check byte.
                _expectedNumberOfReceivedBytes = 7;

                bytes2Send[0] = 7;
                bytes2Send[1] = (byte)'A';
                bytes2Send[2] = 0x01;
                bytes2Send[3] = Status;
                bytes2Send[4] = enabled ? (byte)1 : (byte)0;
                // For this 7-byte frame index 5 gets the terminator 13 and index 6 the SimpleCheck
                // result computed with a count of 6, the same scheme CheckifValid applies to
                // replies.
                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send volume adaption for the mixer...");
                success = SendData(CallID.MixerVolumeAdaption, bytes2Send, _volumeAdaptionWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the volume adaption for the mixer {0}.", success.ToString());

                // Reset once the exchange is over; at 0 CheckifValid accepts a reply of any
                // length.
                _expectedNumberOfReceivedBytes = 0;
            }
            return success;
        }

        /// <summary>
        /// Runs on the receive thread after CheckifValid matched echo 0xC1, which is 'A' (0x41)
        /// with bit 7 set. The status byte at index 3 supplies _AmpPreset and byte 4 is the
        /// amplifier's error code; only 0 releases the waiting sender, so a nonzero code makes
        /// SendVolumeAdaption time out and return false. Listeners are told the reported preset in
        /// both cases, and any exception is logged and swallowed, which also leaves the sender to
        /// time out.
        /// </summary>
        private void HandleReceivedData4VolumeAdaption()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                // A reply shorter than four bytes has no status byte, so the default
                // StatusByteCalculation is kept and the length check below rejects the reply.
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                _AmpPreset = statusByte.GetFlagPreset();

                // Read while the sender is normally still waiting; if the reply arrives after the
                // sender's timeout the field is already 0 again, the length check throws and the
                // reply is only logged.
                int expectedBytes = _expectedNumberOfReceivedBytes;

                if (_revBytes.Length != expectedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes, _revBytes.Length));
                }

                // Byte 4 of every 7-byte acknowledgement is the error code; 0 means the amplifier
                // accepted the request.
                int errorState = _revBytes[4];

                if (errorState != 0)
                {
                    Program.LogComm.ErrorFormat("Amplifier reported an error while sending the volume adaption. Error={0}, preset={1}", errorState.ToString(), statusByte.GetFlagPreset().ToString());
                }
                else
                {
                    Program.LogComm.DebugFormat("Amplifier commited last call and sent component preset number={0}", statusByte.GetFlagPreset().ToString());
                    _volumeAdaptionWaitHandle.Set();
                }

                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Requests VU meter data with command 0x76 and a status byte built from preset with the
        /// read flag set. The 22 payload bytes reach data through _infoData, which
        /// HandleReceivedData4DSPVUMeter fills before setting _vumeterWaitHandle; the return value
        /// says whether that happened within 500 ms. Throws ExceptionDeviceNotFound when no
        /// connection is initialized.
        /// </summary>
        public bool SendDSPVUMeter(DeviceInformationData data, PresetDefinition preset)
        {
            byte cmd = 0x76;     // command byte
            Program.LogComm.InfoFormat("Trying to send DSP VU Meter with command 0x{0:x}...", cmd);
            // Stored before the lock for the receive handler, which writes into whichever object
            // this field holds when the reply is decoded.
            _infoData = data;
            StatusByteCalculation statusbyte = new StatusByteCalculation(preset);

            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();



                // A read request carries no data: four header bytes, then 13 and the check byte,
                // six bytes in all.
                byte[] bytes2Send = new byte[6];

                // Marks the outstanding request as a read so the reply is treated as data.
                _requestedRead = true;

                // Twenty-eight bytes: four header bytes, 22 data bytes at indexes 4 to 25, then 13
                // at index 26 and the check byte at 27.
                _expectedNumberOfReceivedBytes = 7 + 21;
                statusbyte.SetFlagReadData();

                bytes2Send[0] = 7;
                bytes2Send[1] = cmd;  // command byte
                bytes2Send[2] = 0x01;
                bytes2Send[3] = statusbyte.GetStatusByte();


                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                // CheckifValid and the handler compare the reply's byte 1 with this command ORed
                // with 0x80, which for 0x76 is 0xF6.
                _lastCommandSent = cmd; // command byte
                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the DSP VU Meter request...");
                success = SendData(CallID.DSPVUMeter, bytes2Send, _vumeterWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the DSP VU Meter request returned {0}.", success.ToString());

                _expectedNumberOfReceivedBytes = 0;
                // Cleared together with the count so the next request does not inherit read mode.
                _requestedRead = false;

                return success;

            }
        }

        /// <summary>
        /// Accepts only a 28-byte reply whose first two bytes are 0x07 and the sent command with
        /// bit 7 set, copies the 22 payload bytes to _infoData.SetRawVUMeterData and sets
        /// _vumeterWaitHandle. Unlike the setting handlers it reads no error byte and sends no
        /// preset update.
        /// </summary>
        private void HandleReceivedData4DSPVUMeter()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                int expectedBytes = _expectedNumberOfReceivedBytes;

                if (_revBytes.Length != expectedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes.ToString(), _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != (0x80 | _lastCommandSent)))
                {
                    throw new Exception(string.Format("Received wrong command or first byte. Expected 0x07 and {2} and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2"), _lastCommandSent.ToString("X2")));
                }

                _requestedRead = false;

                // Indexes 4 through 25: the 22 bytes between the header and the terminator at
                // index 26 of a 28-byte reply.
                byte[] vuMeter4 =
                {
                    _revBytes[4 + 0]
                  , _revBytes[4 + 1]
                  , _revBytes[4 + 2]
                  , _revBytes[4 + 3]
                  , _revBytes[4 + 4]
                  , _revBytes[4 + 5]
                  , _revBytes[4 + 6]
                  , _revBytes[4 + 7]
                  , _revBytes[4 + 8]
                  , _revBytes[4 + 9]
                  , _revBytes[4 + 10]
                  , _revBytes[4 + 11]
                  , _revBytes[4 + 12]
                  , _revBytes[4 + 13]
                  , _revBytes[4 + 14]
                  , _revBytes[4 + 15]
                  , _revBytes[4 + 16]
                  , _revBytes[4 + 17]
                  , _revBytes[4 + 18]
                  , _revBytes[4 + 19]
                  , _revBytes[4 + 20]
                  , _revBytes[4 + 21]
                };

                _infoData.SetRawVUMeterData(vuMeter4);



                _vumeterWaitHandle.Set();
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Works like SendDSPVUMeter with command 0x69, whose reply echo is 0xE9, a 26-byte reply
        /// and _infoWaitHandle. The 20 payload bytes go to data through _infoData before the handle
        /// is set, and the result is true only if that happens within 500 ms.
        /// </summary>
        public bool SendDSPInformation(DeviceInformationData data, PresetDefinition preset)
        {
            byte cmd = 0x69;     // command byte
            Program.LogComm.InfoFormat("Trying to send DSP information with command 0x{0:x}...", cmd);
            _infoData = data;
            StatusByteCalculation statusbyte = new StatusByteCalculation(preset);

            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();



                byte[] bytes2Send = new byte[6];

                _requestedRead = true;

                // Twenty-six bytes: four header bytes, 20 data bytes at indexes 4 to 23, 13 at
                // index 24 and the check byte at 25.
                _expectedNumberOfReceivedBytes = 7 + 19;
                statusbyte.SetFlagReadData();

                bytes2Send[0] = 7;
                bytes2Send[1] = cmd;  // command byte
                bytes2Send[2] = 0x01;
                bytes2Send[3] = statusbyte.GetStatusByte();


                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                _lastCommandSent = cmd; // command byte
                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the DSP info request...");
                success = SendData(CallID.DSPInfo, bytes2Send, _infoWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the DSP info request returned {0}.", success.ToString());

                _expectedNumberOfReceivedBytes = 0;
                _requestedRead = false;

                return success;

            }
        }

        /// <summary>
        /// Validates the 26-byte reply and its echo of the sent command, passes the 20 info bytes
        /// to _infoData.SetRawInfoData and releases the sender; like the VU meter handler it does
        /// not update the preset.
        /// </summary>
        private void HandleReceivedData4DSPInfo()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                int expectedBytes = _expectedNumberOfReceivedBytes;

                if (_revBytes.Length != expectedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes.ToString(), _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != (0x80 | _lastCommandSent)))
                {
                    throw new Exception(string.Format("Received wrong command or first byte. Expected 0x07 and {2} and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2"), _lastCommandSent.ToString("X2")));
                }

                _requestedRead = false;

                // Exactly the span from index 4 up to the terminator of a 26-byte reply.
                byte[] rawInfoData = new byte[20];
                Array.Copy(_revBytes, 4, rawInfoData, 0, rawInfoData.Length);

                _infoData.SetRawInfoData(rawInfoData);

                _infoWaitHandle.Set();

            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }


        /// <summary>
        /// Writes value one byte per char with no header, terminator or check added here, so any
        /// framing has to be part of value already. The amplifier's answer is a 7-byte
        /// acknowledgement with echo 0xB0 that HandleReceivedData4Firmware checks before releasing
        /// the call within 500 ms.
        /// </summary>
        public bool SendFirmware(char[] value)
        {
            Program.LogComm.Info("Trying to send firmware...");

            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                // Every firmware line is answered by the same 7-byte acknowledgement.
                _expectedNumberOfReceivedBytes = 7;
                byte[] bytes2Send = new byte[value.Length];

                for (int i = 0; i < value.Length; i++)
                {
                    // The explicit cast keeps only the low 8 bits of each char in the default
                    // unchecked context.
                    bytes2Send[i] = (byte)value[i];
                }

                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the line of firmware...");
                success = SendData(CallID.Firmware, bytes2Send, _firmwareWaitHandle, true);
                Program.LogComm.DebugFormat("Sending firmware returned {0}.", success.ToString());

                _expectedNumberOfReceivedBytes = 0;
            }
            return success;
        }

        /// <summary>
        /// Needs a 7-byte reply starting with 0x07 and 0xB0 whatever the sent bytes were; byte 4 is
        /// the error code and only 0 sets _firmwareWaitHandle. No status byte is decoded and no
        /// preset update is sent.
        /// </summary>
        private void HandleReceivedData4Firmware()
        {
            try
            {
                int expectedBytes = _expectedNumberOfReceivedBytes;

                if (_revBytes.Length != expectedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes.ToString(), _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != 0xB0))
                {
                    throw new Exception(string.Format("Received wrong command or first byte. Expected 0x07 and 0xB0 and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2")));
                }

                int errorState = _revBytes[4];

                if (errorState != 0)
                {
                    Program.LogComm.ErrorFormat("Amplifier reported an error while sending the firmware. Error={0}", errorState.ToString());
                }
                else
                {
                    Program.LogComm.DebugFormat("Amplifier commited last call");
                    _firmwareWaitHandle.Set();
                }
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Sends the 'O' frame with component byte 0. When Status has the read flag or value is
        /// null it sends a 6-byte read request and expects a 12-byte reply, whose bytes the handler
        /// stores as thresholds of the current preset; otherwise it writes value from index 4 and
        /// expects a 7-byte acknowledgement. Reply echo is 0xCF, 'O' (0x4F) with bit 7 set.
        /// </summary>
        public bool SendMixerThreshold(byte[] value, byte Status)
        {
            Program.LogComm.Info("Trying to send mixer threshold settings...");
            Program.LogComm.DebugFormat("Mixer threshold details:\r\n\t\t\t\t\t\tStatus Byte: {0}\r\n\t\t\t\t\t\tData: {1}", DumpStatusByte2String(Status), DumpBytes2String(value));

            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] bytes2Send = null;
                // A null value turns the call into a read even when Status lacks the read flag.
                if (StatusByteCalculation.IsFlagReadData(Status) || value == null)
                {
                    bytes2Send = new byte[6];
                    _requestedRead = true;
                    // Twelve bytes: four header bytes, six data bytes at indexes 4 to 9, then 13
                    // and the check byte.
                    _expectedNumberOfReceivedBytes = 12;
                }
                else
                {
                    // Write frame: header, value bytes from index 4, then 13 and the check byte;
                    // six values give a 12-byte frame.
                    bytes2Send = new byte[value.Length + 6];

                    for (int i = 0; i < value.Length; i++)
                    {
                        bytes2Send[4 + i] = value[i];   // migth work accourding to 16bit reg witdh
                    }

                    _requestedRead = false;
                    _expectedNumberOfReceivedBytes = 7;
                }

                bytes2Send[0] = 0x07;
                bytes2Send[1] = (byte)'O';
                bytes2Send[2] = 0;
                bytes2Send[3] = Status;

                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the mixer threshold...");
                success = SendData(CallID.MixerThreshold, bytes2Send, _mixerThresholdWaitHandle, true);
                Program.LogComm.DebugFormat("Sending mixer threshold settings returned {0}.", success.ToString());

                _expectedNumberOfReceivedBytes = 0;
                _requestedRead = false;
            }
            return success;
        }

        /// <summary>
        /// Treats the reply as data when its status byte has the read flag or a read was requested,
        /// and then stores one threshold per mixer matrix entry of the preset numbered in the
        /// status byte; otherwise it reads byte 4 as an error code. Either way listeners get the
        /// preset from the reply, and the sender is released only on stored data or error code 0.
        /// </summary>
        private void HandleReceivedData4MixerThreshold()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                _AmpPreset = statusByte.GetFlagPreset();

                int expectedBytes = _expectedNumberOfReceivedBytes;

                //the component number is within the first buffer position but only valid if Readdata was set
                int componentID = _revBytes[2];

                // Either signal is enough: the status byte's read flag or _requestedRead set by
                // SendMixerThreshold.
                if (statusByte.IsFlagReadData() || _requestedRead)
                {
                    Program.LogComm.DebugFormat("Read flag has been set for component {0}", componentID.ToString());
                }

                if (_revBytes.Length != expectedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes.ToString(), _revBytes.Length));
                }

                if (statusByte.IsFlagReadData() || _requestedRead)
                {
                    // The copy length comes from the preset's MixerMatrix, not from the reply, so
                    // it needs 4 + Length to be at most 12 or Array.Copy throws and the catch logs
                    // it; a six-entry matrix takes exactly the data bytes at indexes 4 to 9.
                    int mixerMatrixSize = Program._dataSettingsOverview[statusByte.GetPresetNumber()].mixer.MixerMatrix.Length;
                    byte[] receivedData = new byte[mixerMatrixSize];
                    Array.Copy(_revBytes, 4, receivedData, 0, mixerMatrixSize);

                    Program.LogComm.DebugFormat("Received data after read request! Details below\r\n\t\t\t\t\t\tComponent Number: {0}\r\n\t\t\t\t\t\tStatus Byte: {1}\r\n\t\t\t\t\t\tData: {2}", componentID.ToString(), statusByte.GetStatusByte().ToString(), DumpBytes2String(receivedData));
                    for (int i = 0; i < mixerMatrixSize; i++)
                    {
                        int value = receivedData[i];
                        Program.LogComm.DebugFormat("Received data for Mixer {0} threshold settings, value {1}", i.ToString(), value.ToString("X2"));
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].mixer.MixerMatrix[i].Threshold = value;
                        if (i == 0) // the first value also holds the delay
                        {
                            // Entry 0 is always enabled, and its value also becomes the mixer
                            // Delay.
                            Program._dataSettingsOverview[statusByte.GetPresetNumber()].mixer.MixerMatrix[i].Enabled = true;
                            Program.LogComm.DebugFormat("Storing delay value {0} to our data structs", value.ToString());
                            Program._dataSettingsOverview[statusByte.GetPresetNumber()].mixer.Delay = value;
                        }
                        else
                        {
                            // 0xFF marks a disabled entry; 0x20 stores threshold 32 and enables
                            // the entry, while 0xFF still stores 255 as the threshold but disables
                            // it.
                            Program._dataSettingsOverview[statusByte.GetPresetNumber()].mixer.MixerMatrix[i].Enabled = (value == 0xff) ? false : true;
                        }
                    }

                    _requestedRead = false;
                    _expectedNumberOfReceivedBytes = 0;

                    _mixerThresholdWaitHandle.Set();
                }
                else
                {
                    int errorState = _revBytes[4];
                    if (errorState != 0)
                    {
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the mixer threshold. Error={0}, component ID={1}, preset={2}", errorState.ToString(), componentID.ToString(), statusByte.GetFlagPreset().ToString());
                    }
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent component  number={0}, preset number={1}", componentID.ToString(), statusByte.GetFlagPreset().ToString());
                        _mixerThresholdWaitHandle.Set();
                    }
                }
                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Sends the 'D' frame with component 1, the given Status and data byte 0xFF, and expects a
        /// 7-byte acknowledgement with echo 0xC4. It waits 2500 ms instead of the default 500 ms,
        /// and returns true only if the amplifier reports error code 0 in that time.
        /// </summary>
        public bool SendFactoryDefaults(byte Status)
        {
            Program.LogComm.Info("Trying to send factory defaults...");

            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] dataBytes = new byte[7];
                _expectedNumberOfReceivedBytes = 7;

                dataBytes[0] = 0x07;
                dataBytes[1] = (byte)'D';
                dataBytes[2] = 0x01;
                dataBytes[3] = Status;
                dataBytes[4] = 0xff;

                dataBytes[dataBytes.Length - 2] = 13;
                dataBytes[dataBytes.Length - 1] = ByteEncoder.SimpleCheck(dataBytes, dataBytes.Length - 1);

                DumpBytes2Log(dataBytes);

                Program.LogComm.Debug("Trying to send the factory default...");
                // The only caller that passes a longer timeout to SendData.
                success = SendData(CallID.FactoryDefaults, dataBytes, _FactoryDefaultsWaitHandle, true, 2500);
                Program.LogComm.DebugFormat("Sending factory default load request returned {0}.", success.ToString());
                _expectedNumberOfReceivedBytes = 0;
            }
            return success;
        }

        /// <summary>
        /// Same acknowledgement scheme as the other setting handlers: status byte gives _AmpPreset,
        /// byte 4 is the error code, only 0 releases the sender, and listeners get the preset
        /// either way.
        /// </summary>
        private void HandleReceivedData4FactoryDefaults()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                _AmpPreset = statusByte.GetFlagPreset();

                int expectedBytes = _expectedNumberOfReceivedBytes;

                if (_revBytes.Length != expectedBytes)
                {
                    Program.LogComm.DebugFormat("HandleReceivedData4FactoryDefaults: Received number of bytes do not fit; expected {0}, but got {1}...", expectedBytes, _revBytes.Length);
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes, _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != 0xC4))
                {
                    throw new Exception(string.Format("Received wrong command. Expected 0x07 and 0xC4 and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2")));
                }

                Program.LogComm.Debug("HandleReceivedData4FactoryDefaults: Last command commit answer...");

                int errorState = _revBytes[4];
                if (errorState != 0)
                {
                    Program.LogComm.ErrorFormat("Amplifier reported an error while sending the factory defaults request. Error={0}, preset={1}", errorState.ToString(), statusByte.GetFlagPreset().ToString());
                }
                else
                {
                    Program.LogComm.DebugFormat("Amplifier commited last call preset number={0}", statusByte.GetFlagPreset().ToString());
                    _FactoryDefaultsWaitHandle.Set();
                }
                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Sends the 'm' frame with PortNumber as component byte. A read, chosen by the status read
        /// flag or a null value, asks for a 96-byte reply whose payload the handler stores as mixer
        /// settings for components 1 to 4 or evaluates as the device password for component 5; a
        /// write sends value from index 4 and expects a 7-byte acknowledgement. Reply echo is 0xED,
        /// 'm' (0x6D) with bit 7 set.
        /// </summary>
        public bool SendMixer(byte[] value, byte PortNumber, byte Status)
        {
            Program.LogComm.Info("Trying to send mixer settings...");
            Program.LogComm.DebugFormat("Mixer details:\r\n\t\t\t\t\t\tComponent Number: {0}\r\n\t\t\t\t\t\tStatus Byte: {1}\r\n\t\t\t\t\t\tData: {2}", PortNumber.ToString(), DumpStatusByte2String(Status), DumpBytes2String(value));

            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] bytes2Send = null;
                if (StatusByteCalculation.IsFlagReadData(Status) || value == null)
                {
                    bytes2Send = new byte[6];
                    _requestedRead = true;
                    // Ninety-six bytes: four header bytes, 90 data bytes at indexes 4 to 93, then
                    // 13 and the check byte.
                    _expectedNumberOfReceivedBytes = 96;
                }
                else
                {
                    bytes2Send = new byte[value.Length + 6];

                    for (int i = 0; i < value.Length; i++)
                    {
                        bytes2Send[4 + i] = value[i];   // migth work accourding to 16bit reg witdh
                    }

                    _requestedRead = false;
                    _expectedNumberOfReceivedBytes = 7;
                }

                bytes2Send[0] = 0x07;
                bytes2Send[1] = (byte)'m';  // command byte
                bytes2Send[2] = PortNumber;
                bytes2Send[3] = Status;

                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the mixer...");
                success = SendData(CallID.Mixer, bytes2Send, _mixerWaitHandle, true);
                Program.LogComm.DebugFormat("Sending mixer settigns returned {0}.", success.ToString());

                _expectedNumberOfReceivedBytes = 0;
                _requestedRead = false;
            }
            return success;
        }

        /// <summary>
        /// Decodes the reply to SendMixer on the receive thread. Read replies are routed by the
        /// component number at byte 2 to the preset's mixer matrix or to the password check;
        /// acknowledgements are judged by the error byte. Listeners get the reported preset in both
        /// cases, and exceptions are logged with more detail than in the other handlers.
        /// </summary>
        private void HandleReceivedData4Mixer()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                _AmpPreset = statusByte.GetFlagPreset();

                int expectedBytes = _expectedNumberOfReceivedBytes;

                //the component number is within the first buffer position but only valid if Readdata was set
                int componentID = _revBytes[2];

                if (statusByte.IsFlagReadData() || _requestedRead)
                {
                    Program.LogComm.DebugFormat("Read flag has been set for component {0}", componentID.ToString());
                }

                if (_revBytes.Length != expectedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes.ToString(), _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != 0xED))
                {
                    throw new Exception(string.Format("Received wrong command. Expected 0x07 and 0xE7 and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2")));
                }

                if (statusByte.IsFlagReadData() || _requestedRead)
                {
                    // Takes the expected count minus 6 bytes from index 4, which is 90 for a read:
                    // everything between the header and the terminator.
                    byte[] receivedData = new byte[_expectedNumberOfReceivedBytes - 6];
                    Array.Copy(Enumerable.ToArray(_revBytes), 4, receivedData, 0, this._expectedNumberOfReceivedBytes - 6);

                    Program.LogComm.DebugFormat("Received data after read request! Details below\r\n\t\t\t\t\t\tComponent Number: {0}\r\n\t\t\t\t\t\tStatus Byte: {1}\r\n\t\t\t\t\t\tData: {2}", componentID.ToString(), statusByte.GetStatusByte().ToString(), DumpBytes2String(receivedData));
                    //here we only handle mixer data
                    if (componentID >= 0x01 && componentID <= 0x04)
                    {
                        Program.LogComm.DebugFormat("Received data for component {0} => Mixer settings", componentID.ToString());
                        // Components 1 to 4 map to MixerMatrix[0] to [3], and each entry decodes
                        // the whole 90-byte payload through SetDataFromByteArray.
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].mixer.MixerMatrix[componentID - 1].SetDataFromByteArray(receivedData);
                        if (componentID == 1)
                        {
                            // The first matrix entry is always marked enabled after a read.
                            Program._dataSettingsOverview[statusByte.GetPresetNumber()].mixer.MixerMatrix[componentID - 1].Enabled = true;
                        }
                    }

                    if (componentID == 5)   // This is the interpretation device-password
                    {
                        Program.LogComm.Debug("We received the password of the device");
                        byte[] dataBytes = new byte[4];
                        dataBytes[0] = receivedData[0];
                        dataBytes[1] = receivedData[1];
                        dataBytes[2] = receivedData[2];
                        dataBytes[3] = receivedData[3];
                        // The first four payload bytes are checked with a CRC8 built for HEX_D5
                        // against payload byte 4; a mismatch is read as no password set and stores
                        // an empty password.
                        CRC8Calc crcCalc = new CRC8Calc(CRC8_POLY.HEX_D5);
                        byte checksum = crcCalc.Checksum(dataBytes);
                        Program.LogComm.DebugFormat("Expected CRC checksum {0} for the password and we got {1}", checksum.ToString("X2"), receivedData[4].ToString("X2"));
                        if (receivedData[4] != checksum)
                        {
                            Program.SetDevicePWD(string.Empty);
                            Program.Log.Info("Connected device has no password set...");
                        }
                        else
                        {
                            // The password string is the four bytes in decimal, concatenated
                            // without separators: 1, 2, 3, 4 gives "1234" and 12, 3, 0, 7 gives
                            // "12307".
                            Program.SetDevicePWD(string.Format("{0}{1}{2}{3}", receivedData[0], receivedData[1], receivedData[2], receivedData[3]));
                        }
                    }

                    // Set for every read reply that got this far, including component numbers
                    // outside 1 to 5, which store nothing.
                    _requestedRead = false;
                    _mixerWaitHandle.Set();
                }
                else
                {
                    int errorState = _revBytes[4];
                    if (errorState != 0)
                    {
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the mixer settings. Error={0}, component ID={1}, preset={2}", errorState.ToString(), componentID.ToString(), statusByte.GetFlagPreset().ToString());
                    }
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent component  number={0}, preset number={1}", componentID.ToString(), statusByte.GetFlagPreset().ToString());
                        _mixerWaitHandle.Set();
                    }
                }
                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                // Unlike the other handlers this also logs the inner exception's message and the
                // stack trace.
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1} => {2}, {3}", _comPortName, exc.Message, exc.InnerException == null ? string.Empty : exc.InnerException.Message, exc.StackTrace);
            }
        }

        /// <summary>
        /// One auto-reset handle per command family. SendData resets it before writing, the
        /// matching receive handler sets it when it accepts the reply, and WaitOne consumes the
        /// signal, so each Set releases one wait.
        /// </summary>
        private EventWaitHandle _volumeAdaptionWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _vumeterWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _infoWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _firmwareWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _mixerThresholdWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _FactoryDefaultsWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _mixerWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Target object for DSP info and VU meter payloads, supplied by the last call to
        /// SendDSPInformation or SendDSPVUMeter.
        /// </summary>
        private DeviceInformationData _infoData;
        /// <summary>
        /// Name of the port last configured; the shown code uses it for log messages.
        /// </summary>
        private string _comPortName = "";
        /// <summary>
        /// Default baud rate, replaced in Init from the Transmissionrate setting.
        /// </summary>
        private int _baudRate = 38400;
        /// <summary>
        /// Static, so shared by every instance. Set by SetComPort, the identification handler and
        /// IdentifyOurPort; cleared by send failures that cause a status change,
        /// RequestDisableComPortSearch and UnconnectDevice. Every framed sender throws
        /// ExceptionDeviceNotFound while it is false.
        /// </summary>
        private static volatile bool _isInitialized;
        /// <summary>
        /// Static invocation lists for connection and preset changes, called from the receive
        /// thread and from the send path.
        /// </summary>
        private static volatile Delegates.SetConnectionState _OnConnectionStatusChanged;
        private static volatile ChangePreset _OnPresetChanged;
        /// <summary>
        /// The request whose reply is awaited: set under the _comPort lock before the write and
        /// reset to None after a valid reply has been handled. It is volatile because the receive
        /// thread reads it.
        /// </summary>
        private volatile CallID _lastCall = CallID.None;
        private SerialPortEx _comPort;
        /// <summary>
        /// Receive accumulation buffer: comPort_DataReceived appends each chunk to it, the send
        /// path sets it to null before writing, and it is set to null again after a valid reply is
        /// handled.
        /// </summary>
        private byte[] _revBytes;
        /// <summary>
        /// Time of the last send or receive; WaitForNextCall paces requests from it and
        /// IdentifyOurPort checks the link when it is more than 35 seconds old.
        /// </summary>
        private DateTime _lastCallTime = DateTime.Now;
        /// <summary>
        /// Held by the framed Send methods around the whole exchange; the _comPort object is a
        /// second, shorter lock around port I/O and reply handling.
        /// </summary>
        private object _senderCriticalSection = new object();
        private Guid _AmpGuid;
        private PresetDefinition _AmpPreset = PresetDefinition.Undefined;
        private float _AmpFirmwareVersion = 0;
        private bool _Is8VVersion = false;
        private SampleFrequence _SampleFrequence = SampleFrequence.SF192;
        /// <summary>
        /// Static; while true, comPort_DataReceived refreshes _lastCallTime on every chunk, so
        /// IdentifyOurPort's 35-second check stays off while data keeps arriving.
        /// </summary>
        private static bool _disableDSPsearch = false;
        /// <summary>
        /// True while a read request is outstanding, so the mixer, threshold and EQ/filter handlers
        /// treat the reply as data even if its status byte lacks the flag they test.
        /// </summary>
        private bool _requestedRead;
        /// <summary>
        /// Reply length expected for the current request; 0 makes CheckifValid accept any length.
        /// </summary>
        private int _expectedNumberOfReceivedBytes;
        private bool _debugActive;
        /// <summary>
        /// Minimum gap in milliseconds between exchanges, replaced in Init from the
        /// WaitTimeBetweenSending setting.
        /// </summary>
        private int _waitForNextCall = 20;
        private ReceivedMessageFromDevice _rawMessageHandler;
        /// <summary>
        /// Set by the EQ/filter handler when a read returned only 0xFF bytes and cleared by any
        /// other EQ/filter reply; reported by IsDataCorrupted.
        /// </summary>
        private bool _fatalDataError;
        /// <summary>
        /// Command byte of the last EQ/filter, DSP info or VU meter request; replies to them must
        /// echo it ORed with 0x80.
        /// </summary>
        private byte _lastCommandSent;
        private EventWaitHandle _presetChangeWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _phaseShiftWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _filterWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _gainlevelWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _TimeDelayWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _identificationWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private EventWaitHandle _requestGuidDataWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// Constructors only read configuration; no port is opened until IdentifyOurPort or
        /// SetComPort supplies one.
        /// </summary>
        public SerialCom()
        {
            Init();
        }

        /// <summary>
        /// The given name is used in log messages until InitializePort replaces it.
        /// </summary>
        public SerialCom(string comPort)
        {
            _comPortName = comPort;
            Init();
        }

        private void Init()
        {
            // Int32.TryParse sets the out value to 0 when it fails, including for a missing
            // setting, so the default has to be assigned again.
            if (!Int32.TryParse(ConfigurationManager.AppSettings.Get("WaitTimeBetweenSending"), out _waitForNextCall))
            {
                _waitForNextCall = 20;  // milliseconds
            }

            // Same pattern; without it a missing or malformed Transmissionrate would leave a baud
            // rate of 0.
            if (!Int32.TryParse(ConfigurationManager.AppSettings.Get("Transmissionrate"), out _baudRate))
            {
                _baudRate = 38400;
            }
        }

        /// <summary>
        /// Adds both delegates to static invocation lists shared by every instance; adding the same
        /// delegate twice makes it run twice per notification.
        /// </summary>
        public static void SetStatusAndPresetChangeHandler(Delegates.SetConnectionState myDelegate, ChangePreset presetChangeHandler)
        {
            if (_OnConnectionStatusChanged == null)
            {
                _OnConnectionStatusChanged = myDelegate;
            }
            else
            {
                _OnConnectionStatusChanged += myDelegate;
            }

            if (_OnPresetChanged == null)
            {
                _OnPresetChanged = presetChangeHandler;
            }
            else
            {
                _OnPresetChanged += presetChangeHandler;
            }
        }

        /// <summary>
        /// Subtracting a delegate removes its last occurrence from the invocation list; one that
        /// was never added leaves the list unchanged.
        /// </summary>
        public static void removeStatusChangeHandler(Delegates.SetConnectionState myDelegate, ChangePreset presetChangeHandler)
        {
            if (_OnConnectionStatusChanged != null && myDelegate != null)
            {
                _OnConnectionStatusChanged -= myDelegate;
            }

            if (_OnPresetChanged != null && presetChangeHandler != null)
            {
                _OnPresetChanged -= presetChangeHandler;
            }
        }

        /// <summary>
        /// Preset decoded from the status byte of the most recent reply that sets it, or Undefined
        /// before the first one.
        /// </summary>
        public PresetDefinition GetPreset()
        {
            return this._AmpPreset;
        }

        /// <summary>
        /// In debug mode comPort_DataReceived reads up to 256 bytes per event and passes them as
        /// ASCII text to handler instead of validating and dispatching frames; the search flag is
        /// set as well so received data keeps _lastCallTime fresh.
        /// </summary>
        public void EnableDebugging(ReceivedMessageFromDevice handler)
        {
            _rawMessageHandler = handler;
            _debugActive = true;
            _disableDSPsearch = true;
        }

        /// <summary>
        /// Sets only the static _disableDSPsearch flag; see that field for its effect on received
        /// data.
        /// </summary>
        public void EnableVUMeterRequests()
        {
            _disableDSPsearch = true;
        }

        public void DisableVUMeterRequests()
        {
            _disableDSPsearch = false;
        }

        /// <summary>
        /// Restores normal frame handling and clears the search flag, also when
        /// EnableVUMeterRequests had set it.
        /// </summary>
        public void DisableDebugging()
        {
            _rawMessageHandler = null;
            _debugActive = false;
            _disableDSPsearch = false;
        }

        /// <summary>
        /// Writes the string as it is, without framing, pacing or locking, when the port is open;
        /// exceptions from the write are discarded.
        /// </summary>
        public void SendRawData(string s)
        {
            if (_comPort != null && _comPort.IsOpen)
            {
                try
                {
                    _comPort.Write(s);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Returns an empty string when there is no port or it is closed, so it can also serve as a
        /// cheap open check.
        /// </summary>
        public string GetComPortName()
        {
            if (_comPort != null && _comPort.IsOpen)
            {
                return _comPort.PortName;
            }

            return "";
        }

        /// <summary>
        /// Adopts an externally created port and marks the connection initialized without opening
        /// it or subscribing comPort_DataReceived; InitializePort is the method here that attaches
        /// the receive handler.
        /// </summary>
        public void SetComPort(SerialPortEx port)
        {
            _comPort = port;
            _isInitialized = true;
        }

        /// <summary>
        /// With SetLastCommand and SetExpectedByteCount, outside code can prime the reply state
        /// directly, for example before SendRawData, so the next reply is validated and dispatched
        /// like a framed one.
        /// </summary>
        public void SetLastCall(CallID id)
        {
            _lastCall = id;
        }

        public void SetLastCommand(byte cmd)
        {
            _lastCommandSent = cmd;
        }

        /// <summary>
        /// A count of 0 makes CheckifValid accept any length.
        /// </summary>
        public void SetExpectedByteCount(int count)
        {
            _expectedNumberOfReceivedBytes = count;
        }

        /// <summary>
        /// Returns the static flag, which is true after EnableDebugging, EnableVUMeterRequests or
        /// RequestDisableComPortSearch.
        /// </summary>
        public bool DisableComPortSearch()
        {
            return _disableDSPsearch;
        }

        /// <summary>
        /// Also clears _isInitialized, so framed senders throw ExceptionDeviceNotFound and the next
        /// IdentifyOurPort call probes the ports again.
        /// </summary>
        public static void RequestDisableComPortSearch()
        {
            _disableDSPsearch = true;
            _isInitialized = false;
        }

        /// <summary>
        /// On success fills comports and returns true; on any exception it logs the exception,
        /// leaves comports as passed in and returns false.
        /// </summary>
        public static bool GetComPorts(ref string[] comports)
        {
            Program.LogComm.Info("Trying to get all com-ports...");
            try
            {
                comports = SerialPortEx.GetPortNames();
                return true;
            }
            catch (Win32Exception ex)
            {
                Program.LogComm.Fatal(ex);
            }
            catch (Exception ex)
            {
                Program.LogComm.Fatal(ex);
            }

            return false;
        }

        /// <summary>
        /// Reuses a single port object: closes it when open, applies 8 data bits, no parity and one
        /// stop bit at _baudRate with 200 ms read and write timeouts, rewires comPort_DataReceived
        /// and opens it. Returns true only if Open succeeds; a failed close is logged and
        /// configuration goes on.
        /// </summary>
        private bool InitializePort(string portName)
        {
            Program.LogComm.InfoFormat("Initializing com port {0}", portName);
            bool success = false;

            if (_comPort == null)
            {
                _comPort = new SerialPortEx();
            }

            // Same lock as the receive handler and SendData, so no port I/O runs while the port is
            // being reconfigured.
            lock (_comPort)
            {
                try
                {
                    Program.LogComm.Debug("Check if port is still open...");
                    if (_comPort.IsOpen)
                    {
                        Program.LogComm.Debug("Trying to close it...");
                        try
                        {
                            System.GC.ReRegisterForFinalize(_comPort.BaseStream);   // fixes problems with windows 7
                            _comPort.Close();
                        }
                        catch (Exception exception)
                        {
                            Program.LogComm.Error("Unknown exception occurred while closing the port!");
                            Program.LogComm.Error(exception);
                        }
                        Program.LogComm.Debug("Closed!");
                    }
                }
                catch (Exception exc)
                {
                    Program.LogComm.ErrorFormat("Failed to close port {0}", portName);
                    Program.LogComm.Fatal(exc);
                }


                _comPortName = portName;
                _comPort.PortName = portName;
                _comPort.BaudRate = _baudRate;
                _comPort.Parity = Parity.None;
                _comPort.StopBits = StopBits.One;
                _comPort.WriteTimeout = 200;
                _comPort.ReadTimeout = 200;
                _comPort.DataBits = 8;
                // The port object is reused, so the handler of an earlier call is removed first.
                _comPort.DataReceived -= new SerialDataReceivedEventHandler(comPort_DataReceived);
                _comPort.DataReceived += new SerialDataReceivedEventHandler(comPort_DataReceived);

                Program.LogComm.InfoFormat("Port config: Name={0}, Baudrate={1}, Parity={2}, StopBits={3}", _comPort.PortName, _comPort.BaudRate.ToString(), _comPort.Parity.ToString(), _comPort.StopBits.ToString());

                try
                {
                    Program.LogComm.Debug("Trying to open it...");
                    _comPort.Open();
                    System.GC.SuppressFinalize(_comPort.BaseStream);    // fixes problems with windows 7
                    Program.LogComm.Debug("Opened!");
                    success = true;
                }
                catch (Exception exc)
                {
                    Program.LogComm.ErrorFormat("Failed to open port {0}", portName);
                    Program.LogComm.Fatal(exc);
                }
            }

            return success;
        }

        /// <summary>
        /// Runs on the port's event thread. Each event appends the available bytes to _revBytes,
        /// and only when the whole buffer forms a valid reply to _lastCall is it dispatched to the
        /// matching handler; a partial reply stays buffered until a later event completes it.
        /// Exceptions are logged and do not reach the port.
        /// </summary>
        public void comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int offset = 0;
            try
            {
                // Shares the lock with SendData and SendIdentification, so a reply is not
                // processed until the writer has set _lastCall and released the port.
                lock (_comPort)
                {
                    // In debug mode 256 is requested whatever is buffered; Read returns the count
                    // actually read.
                    int readBytes = (_debugActive) ? 256 : _comPort.BytesToRead;
                    // Returning here skips the _lastCallTime update at the end of the method.
                    if (readBytes == 0)
                    {
                        return;     // hack
                    }

                    Program.LogComm.InfoFormat("Data received event got fired on port {0}, we received {1} bytes", _comPort.PortName, readBytes);

                    // A 28-byte reply arriving as 16 and then 12 bytes: the first event creates a
                    // 16-byte buffer, the second copies those 16 into a 28-byte buffer and reads
                    // the rest at offset 16. Debug mode always starts a new buffer.
                    if (_revBytes == null || _debugActive)
                    {
                        _revBytes = new byte[readBytes];
                    }
                    else
                    {
                        offset = _revBytes.Length;
                        byte[] buffer = (byte[])_revBytes.Clone();
                        _revBytes = new byte[offset + readBytes];

                        for (int bytecounter2 = 0; bytecounter2 < offset; bytecounter2++)
                        {
                            _revBytes[bytecounter2] = buffer[bytecounter2];
                        }
                    }

                    if (_comPort.IsOpen)
                    {
                        // Read can return fewer bytes than readBytes; the buffer keeps its full
                        // size, so bytes not read stay 0.
                        int readBytesNow = _comPort.Read(_revBytes, offset, readBytes);
                        Program.LogComm.DebugFormat("Received {0} from the port", readBytesNow.ToString());
                        DumpBytes2Log(_revBytes);

                        if (_disableDSPsearch)
                        {
                            _lastCallTime = DateTime.Now;     // this causes search to be retriggered after 35s (if we don't receive anything)
                        }

                        if (_debugActive)
                        {
                            string s = System.Text.Encoding.ASCII.GetString(_revBytes, 0, readBytesNow);
                            // In debug mode nothing is buffered or checked, and only the bytes
                            // actually read are converted.
                            _revBytes = null;
                            _rawMessageHandler?.Invoke(s);
                            return;
                        }
                    }
                    else
                    {
                        Program.LogComm.ErrorFormat("Our com port {0} looks closed somehow. This should not happen!!", _comPort.PortName);
                        return;
                    }

                    // When the check fails the bytes stay in _revBytes for the next event to
                    // append to, until the next send clears the buffer.
                    if (CheckifValid())
                    {
                        Program.LogComm.InfoFormat("Received answer on port {0} seems to be a valid one: {1}", _comPort.PortName, DumpBytes2String(_revBytes));
                        // Handlers read _revBytes and the request fields set by the waiting
                        // sender, and their result reaches the sender only through the wait handle
                        // they set.
                        switch (_lastCall)
                        {
                            case CallID.IdentifyDSP:
                                HandleReceivedData4Identification();
                                break;
                            case CallID.Delay:
                                HandleReceivedData4TimeDelay();
                                break;
                            case CallID.Level:
                                HandleReceivedData4GainLevel();
                                break;
                            case CallID.Filter:
                            case CallID.EQ:
                                HandleReceivedData4EQorFilter();
                                break;
                            case CallID.PhaseShift:
                                HandleReceivedData4PhaseShift();
                                break;
                            case CallID.DataRequestGUID:
                                HandleReceivedGUID();
                                break;
                            case CallID.PresetChange:
                                HandleReceivedData4PresetChange();
                                break;
                            case CallID.Mixer:
                                HandleReceivedData4Mixer();
                                break;
                            case CallID.FactoryDefaults:
                                HandleReceivedData4FactoryDefaults();
                                break;
                            case CallID.MixerThreshold:
                                HandleReceivedData4MixerThreshold();
                                break;
                            case CallID.Firmware:
                                HandleReceivedData4Firmware();
                                break;
                            case CallID.MixerVolumeAdaption:
                                HandleReceivedData4VolumeAdaption();
                                break;
                            case CallID.DSPInfo:
                                HandleReceivedData4DSPInfo();
                                break;
                            case CallID.DSPVUMeter:
                                HandleReceivedData4DSPVUMeter();
                                break;
                        }
                        // Cleared only after a valid reply, so the next chunk starts a new buffer
                        // and further data is rejected until a new request sets _lastCall.
                        _revBytes = null;
                        _lastCall = CallID.None;
                    }
                }
            }
            catch (Exception exc)
            {
                Program.LogComm.ErrorFormat("Error while receiving data from port {0}", _comPortName);
                Program.LogComm.Error(exc);
            }
            // Runs for every event that did not return early, whether the data was valid or not,
            // and also after an exception.
            _lastCallTime = DateTime.Now;
        }

        public float GetFirmwareVersion()
        {
            return this._AmpFirmwareVersion;
        }


        public SampleFrequence GetSampleFrequence()
        {
            return _SampleFrequence;
        }

        /// <summary>
        /// Uses the default reply timeout of 500 ms.
        /// </summary>
        private bool SendData(CallID lastCall, byte[] sendBuffer, EventWaitHandle handleToWaitFor, bool causesStatusChange)
        {
            return SendData(lastCall, sendBuffer, handleToWaitFor, causesStatusChange, 500);
        }

        /// <summary>
        /// Writes the frame under the _comPort lock and waits outside it. Returns true when
        /// handleToWaitFor was set within time2Wait milliseconds, or after a 100 ms sleep when no
        /// handle is given. A write timeout returns false; any other exception also returns false
        /// and, when causesStatusChange is true, marks the connection uninitialized and reports
        /// Unconnected.
        /// </summary>
        private bool SendData(CallID lastCall, byte[] sendBuffer, EventWaitHandle handleToWaitFor, bool causesStatusChange, int time2Wait)
        {
            bool success = false;
            bool lockReleased = false;

            try
            {
                // Monitor.Enter is used instead of a lock block because the lock is released in
                // the middle of the method, before the wait.
                Monitor.Enter(_comPort);
                // Set inside the lock before writing, so the receive thread cannot dispatch the
                // new reply against the previous request's CallID.
                _lastCall = lastCall;

                // Dropping stale bytes in the driver and in _revBytes makes the reply to this
                // request start in a fresh buffer.
                _comPort.DiscardOutBuffer();
                _comPort.DiscardInBuffer();

                _revBytes = null;
                // A reply that came after an earlier call's timeout may have set the handle; it
                // must not count as this call's reply.
                if (handleToWaitFor != null)
                {
                    handleToWaitFor.Reset();
                }
                _comPort.Write(sendBuffer, 0, sendBuffer.Length);

                //we do the following by ourselves according to the docu
                //http://msdn.microsoft.com/en-us/library/system.io.ports.serialport.write.aspx
                //and use the comPortDataReceived event for handling the answer
                Monitor.Exit(_comPort);
                // The lock must be released before waiting, because the receive handler needs it
                // to dispatch the reply; holding it would make every wait run into the timeout.
                // The flag keeps finally from releasing it a second time.
                lockReleased = true;

                Program.LogComm.Debug("Request sent, now wait for the response...");

                if (handleToWaitFor == null)
                {
                    // With no handle there is no reply to wait for; success then only means the
                    // write went through, and the sleep spaces this request from the next one.
                    Thread.Sleep(100);
                    success = true;
                }
                else
                {
                    if (handleToWaitFor.WaitOne(time2Wait))
                    {
                        success = true;
                    }
                }
            }
            catch (TimeoutException)
            {
                // A TimeoutException comes from the write; it leaves the connection state
                // unchanged and only returns false.
                Program.LogComm.DebugFormat("Timeout occured while sending on port {0}", _comPort.PortName);
            }
            catch (Exception exc)
            {
                // Only exchanges that may change the connection state mark the port uninitialized;
                // the GUID requests pass false.
                if (causesStatusChange)
                {
                    _isInitialized = false;
                    SendConnectionStatusUpdate(Delegates.ConnectionStatus.Unconnected);
                    Program.LogComm.Error("Exception occured while sending data. Port gets back to uninitialzed!");
                }
                Program.LogComm.Info(exc);
            }
            finally
            {
                if (!lockReleased)
                {
                    Monitor.Exit(_comPort);
                }
            }

            // Updated whether or not the exchange succeeded, so WaitForNextCall measures from this
            // point.
            _lastCallTime = DateTime.Now;
            return success;
        }

        /// <summary>
        /// With the default 20 ms and an exchange that ended 5 ms ago it sleeps 15 ms; if more than
        /// 20 ms have passed it returns at once.
        /// </summary>
        private void WaitForNextCall()
        {
            //this will wait for the required ms befor the next send
            TimeSpan TimeToWait = _lastCallTime.AddMilliseconds(_waitForNextCall).Subtract(DateTime.Now);
            if (TimeToWait.TotalMilliseconds > 0)
            {
                Thread.Sleep((int)TimeToWait.TotalMilliseconds);
            }
        }

        /// <summary>
        /// Accepts _revBytes as one complete reply to _lastCall. Byte 0 must be 0x07 and byte 1 the
        /// command echo. The length must equal _expectedNumberOfReceivedBytes unless that is 0 (EQ
        /// and filter replies may also be three bytes longer). The second-to-last byte must be 13,
        /// and the last must be SimpleCheck over all bytes before it.
        /// </summary>
        private bool CheckifValid()
        {
            bool isValid = false;
            byte cmdEcho = 0;

            // Picks the echo byte the reply must carry at index 1 for the request in _lastCall;
            // None and unknown values reject the buffer.
            switch (_lastCall)
            {
                case CallID.None:
                    return false;
                case CallID.IdentifyDSP:
                    // The identification reply carries 0x81, which
                    // HandleReceivedData4Identification also checks as 129.
                    cmdEcho = 0x81;
                    break;
                case CallID.Delay:
                    // Fixed echoes are the sender's ASCII command letter with bit 7 set: 'd'
                    // (0x64) gives 0xE4 and 'g' (0x67) gives 0xE7, and 'p', 'P', 'm', 'D', 'O' and
                    // 'A' follow the same rule.
                    cmdEcho = 0xE4;
                    break;
                case CallID.Level:
                    cmdEcho = 0xE7;
                    break;
                case CallID.Filter:
                case CallID.EQ:
                    // EQ and filter commands come from the caller, so the echo is derived from the
                    // byte SendEQorFilter recorded.
                    cmdEcho = (byte)(_lastCommandSent | 0x80);
                    break;
                case CallID.PhaseShift:
                    cmdEcho = 0xF0;
                    break;
                case CallID.DataRequestGUID:
                    // The GUID reply carries the request's byte 1 (16), see HandleReceivedGUID.
                    cmdEcho = 16;
                    break;
                case CallID.PresetChange:
                    cmdEcho = 0xD0;
                    break;
                case CallID.Mixer:
                    cmdEcho = 0xED;
                    break;
                case CallID.FactoryDefaults:
                    cmdEcho = 0xC4;
                    break;
                case CallID.MixerThreshold:
                    cmdEcho = 0xCF;
                    break;
                case CallID.Firmware:
                    // Firmware frames are built by the caller, so this echo is fixed instead of
                    // derived from a recorded command byte.
                    cmdEcho = 0xB0;
                    break;
                case CallID.MixerVolumeAdaption:
                    cmdEcho = 0xC1;
                    break;
                case CallID.DSPInfo:
                case CallID.DSPVUMeter:
                    // DSP info and VU meter requests record their command byte too, giving 0xE9
                    // and 0xF6.
                    cmdEcho = (byte)(_lastCommandSent | 0x80);
                    break;
                default:
                    return false;
            }

            // An expected count of 0 accepts any length. SendTimeDelay relies on this because it
            // does not set the count; its handler derives 42 or 7 from the reply's read flag.
            // EQ and filter replies may also come in the form three bytes longer, which
            // HandleReceivedData4EQorFilter reads.
            if ((_revBytes.Length >= 3) && (_revBytes[0] == 0x07) && (_revBytes[1] == cmdEcho) && ((_expectedNumberOfReceivedBytes == 0) || (_expectedNumberOfReceivedBytes == _revBytes.Length) ||
                (_lastCall == CallID.Filter && _expectedNumberOfReceivedBytes + 3 == _revBytes.Length)))
            {
                // Only index Length - 2 can satisfy the length condition, so a 13 inside the
                // payload is never taken for the terminator; in a 7-byte reply only i = 5
                // qualifies and the check byte is at index 6.
                for (int i = 2; i < _revBytes.Length; i++)
                {
                    if (_revBytes[i] == 13 && _revBytes.Length == i + 2)
                    {
                        Program.LogComm.Debug("Received data looks ok, finally check the crc...");
                        // SimpleCheck is called with count i + 1, the same count the senders use
                        // for their own frames.
                        byte calculatedChecksum = ByteEncoder.SimpleCheck(_revBytes, i + 1);
                        if (_revBytes[i + 1] == calculatedChecksum)
                        {
                            Program.LogComm.Debug("Check is ok, we received a valid answer ;-)");
                            isValid = true;
                            break;
                        }
                        else
                        {
                            Program.LogComm.InfoFormat("Check sum is invalid! We expected {0}, but received {1}", calculatedChecksum, _revBytes[i + 1]);
                        }
                    }
                }
            }

            // A false result leaves _revBytes in place for more bytes to be appended.
            return isValid;
        }

        /// <summary>
        /// Static, so it reports the connection flag shared by every instance.
        /// </summary>
        public static bool IsInitialized()
        {
            return _isInitialized;
        }

        /// <summary>
        /// Logs each byte as two uppercase hex digits with no separator, so {0x07, 0xC1} is logged
        /// as "07C1".
        /// </summary>
        private void DumpBytes2Log(byte[] content2log)
        {
            StringBuilder strbuilder2log = new StringBuilder();
            Array.ForEach(content2log, b => strbuilder2log.Append(b.ToString("X2")));
            Program.LogComm.DebugFormat("Dumped bytes: {0}", strbuilder2log);
        }

        /// <summary>
        /// Same hex format as DumpBytes2Log, returned as a string; null gives an empty string.
        /// </summary>
        public static string DumpBytes2String(byte[] content2log)
        {
            StringBuilder strbuilder2log = new StringBuilder();
            if (content2log == null)
            {
                return "";
            }

            Array.ForEach(content2log, b => strbuilder2log.Append(b.ToString("X2")));
            return strbuilder2log.ToString();
        }

        /// <summary>
        /// Formats the preset and the raw-data and read-data flags of a status byte as "Preset=...;
        /// RawDataFlag=...; ReadDataFlag=..." for log messages.
        /// </summary>
        public static string DumpStatusByte2String(byte statusByte)
        {
            StringBuilder preparedString = new StringBuilder();
            StatusByteCalculation statusByteValues = new StatusByteCalculation(statusByte);

            preparedString.Append("Preset=");
            preparedString.Append(statusByteValues.GetFlagPreset().ToString());
            preparedString.Append("; RawDataFlag=");
            preparedString.Append(statusByteValues.IsFlagRawData().ToString());
            preparedString.Append("; ReadDataFlag=");
            preparedString.Append(statusByteValues.IsFlagReadData().ToString());
            return preparedString.ToString();
        }

        private void SendConnectionStatusUpdate(Delegates.ConnectionStatus status)
        {
            //there is no need for interlocking here, because the comm object was already locked and this should be the only place which calls the update
            if (_OnConnectionStatusChanged != null)
            {
                _OnConnectionStatusChanged(status);
            }
        }

        /// <summary>
        /// Called by most receive handlers with the preset from the reply's status byte, even when
        /// the reply carried an error code, and by UnconnectDevice with Undefined.
        /// </summary>
        private void SendPresetChangeUpdate(PresetDefinition currentPreset)
        {
            if (_OnPresetChanged != null)
            {
                _OnPresetChanged(currentPreset);
            }
        }

        /// <summary>
        /// Sends the 'P' frame with component byte 0, the given Status and one data byte built from
        /// the preset number and the mute choice. Expects a 7-byte acknowledgement with echo 0xD0
        /// and returns true only if its error byte is 0 within 500 ms.
        /// </summary>
        public bool SendPresetChange(byte Status, bool enableMute)
        {
            Program.LogComm.Info("Trying to send preset change...");
            bool success = false;
            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();
                StatusByteCalculation statusByteValues = new StatusByteCalculation(Status);

                // Seven bytes: four header bytes, the preset data byte, 13 and the check byte.
                byte[] bytes2Send = new byte[7];
                bytes2Send[0] = 0x07;
                bytes2Send[1] = (byte)'P';      // command byte
                bytes2Send[2] = 0x00;
                bytes2Send[3] = Status;
                // The data byte comes from ByteCalculationHelper.SetFlag applied to the preset
                // number carried in Status, with bit index 7 and enableMute.
                bytes2Send[4] = ByteCalculationHelper.SetFlag(statusByteValues.GetPresetNumber(), 7, enableMute);

                bytes2Send[bytes2Send.Length - 2] = 13;             // 0x0d kennzeichnet das dummen Serienteil-ende
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);
                _expectedNumberOfReceivedBytes = 7;

                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the preset change...");
                success = SendData(CallID.PresetChange, bytes2Send, _presetChangeWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the preset change request returned {0}.", success.ToString());
                _expectedNumberOfReceivedBytes = 0;
            }
            return success;
        }

        /// <summary>
        /// Here the length check runs before byte 3 is read, so a reply arriving after the sender
        /// has reset the count to 0 is rejected before any status decoding. Error code 0 releases
        /// the sender, and listeners get the reported preset either way.
        /// </summary>
        private void HandleReceivedData4PresetChange()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();

                if (_revBytes.Length != _expectedNumberOfReceivedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", _expectedNumberOfReceivedBytes, _revBytes.Length));
                }

                statusByte.SetStatusByte(_revBytes[3]);
                _AmpPreset = statusByte.GetFlagPreset();
                if ((_revBytes[0] != 7) || (_revBytes[1] != 0xD0))
                {
                    throw new Exception(string.Format("Received wrong command. Expected 0x07 and 0xD0 and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2")));
                }

                int errorState = _revBytes[4];

                if (errorState != 0)
                {
                    Program.LogComm.ErrorFormat("Amplifier reported an error while sending the phase shift. Error={0}, preset={1}", errorState.ToString(), statusByte.GetFlagPreset().ToString());
                }
                else
                {
                    Program.LogComm.DebugFormat("Amplifier commited last call and sent component preset number={0}", statusByte.GetFlagPreset().ToString());
                    _presetChangeWaitHandle.Set();
                }

                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Sends the 'p' frame with component byte 1. A read request is 7 bytes with data byte 0
        /// and expects an 8-byte reply holding a 16-bit channel mask; a write is 8 bytes carrying
        /// value[0] and value[1], so value needs at least two bytes, and expects a 7-byte
        /// acknowledgement. Reply echo is 0xF0.
        /// </summary>
        public bool SendPhaseShift(byte[] value, byte Status)
        {
            Program.LogComm.Info("Trying to send phase shift...");
            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] bytes2Send = null;

                if (StatusByteCalculation.IsFlagReadData(Status))
                {
                    _expectedNumberOfReceivedBytes = 8;
                    // The read frame still carries one data byte, left at 0.
                    bytes2Send = new byte[7];
                }
                else
                {
                    _expectedNumberOfReceivedBytes = 7;
                    // Eight bytes: four header bytes, the two mask bytes, 13 and the check byte.
                    bytes2Send = new byte[8];
                    bytes2Send[4] = value[0];
                    bytes2Send[5] = value[1];
                }

                bytes2Send[0] = 0x07;
                bytes2Send[1] = (byte)'p';      // command byte
                bytes2Send[2] = 0x01;
                bytes2Send[3] = Status;

                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the phase shift...");
                success = SendData(CallID.PhaseShift, bytes2Send, _phaseShiftWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the phase shift returned {0}.", success.ToString());
                _expectedNumberOfReceivedBytes = 0;
            }
            return success;
        }

        /// <summary>
        /// The read branch keys only on the reply's read flag, since SendPhaseShift does not set
        /// _requestedRead. A read reply stores one 0 or 1 per channel for twelve channels of the
        /// reported preset; an acknowledgement is judged by its error byte.
        /// </summary>
        public void HandleReceivedData4PhaseShift()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                _AmpPreset = statusByte.GetFlagPreset();

                int expectedBytes = _expectedNumberOfReceivedBytes;

                if (statusByte.IsFlagReadData())
                {
                    Program.LogComm.DebugFormat("Read flag has been set for component {0}", _revBytes[1]);
                }

                if (_revBytes.Length != expectedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes, _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != 0xF0))
                {
                    throw new Exception(string.Format("Received wrong command. Expected 0x07 and 0xF0 and got {0}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2")));
                }

                if (statusByte.IsFlagReadData())
                {
                    int value = _revBytes[4];
                    // Byte 4 is the low and byte 5 the high byte: 0x05 and 0x08 give 0x0805, so
                    // channels 0, 2 and 11 get 1 and the others 0; bits above 11 are ignored.
                    value += (_revBytes[5] << 8) & 0xff00;
                    Program.LogComm.InfoFormat("Received phase shift value {0}", value.ToString());
                    for (int i = 0; i < 12; i++)
                    {
                        // Masking with 2 to the power i and shifting right by i yields bit i as 0
                        // or 1.
                        Program._dataSettingsOverview[statusByte.GetPresetNumber()].phaseShift.channels[i] = ((value & (int)Math.Pow(2, i)) >> i);
                    }

                    _phaseShiftWaitHandle.Set();
                }
                else
                {
                    int errorState = _revBytes[4];
                    if (errorState != 0)
                    {
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the phase shift. Error={0}, preset={1}", errorState.ToString(), statusByte.GetFlagPreset().ToString());
                    }
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent component preset number={0}", statusByte.GetFlagPreset().ToString());
                        _phaseShiftWaitHandle.Set();
                    }
                }

                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }


        /// <summary>
        /// Sends a caller-chosen command for one component. A read is a 6-byte request expecting an
        /// 18-byte reply, and CheckifValid also accepts 21 bytes because this method always uses
        /// CallID.Filter, for EQ commands too. A write sends value followed by rawValue from index
        /// 4 and expects a 7-byte acknowledgement; the handler decodes read data into biquad
        /// settings of the reported preset.
        /// </summary>
        public bool SendEQorFilter(byte[] value, byte[] rawValue, byte PortNumber, byte Status, byte command)
        {
            Program.LogComm.InfoFormat("Trying to send eq or filter with command {0:X}...", command);
            Program.LogComm.DebugFormat("Filter details:\r\n\t\t\t\t\t\tComponent Number: {0}\r\n\t\t\t\t\t\tStatus Byte: {1}\r\n\t\t\t\t\t\tData: {2}", PortNumber.ToString(), DumpStatusByte2String(Status), value == null ? "" : DumpBytes2String(value));

            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] bytes2Send = null;
                if (StatusByteCalculation.IsFlagReadData(Status))
                {
                    bytes2Send = new byte[6];
                    _requestedRead = true;
                    // Eighteen bytes: four header bytes, twelve data bytes at indexes 4 to 15, 13
                    // and the check byte; the 21-byte form has three more data bytes.
                    _expectedNumberOfReceivedBytes = 18;
                }
                else
                {
                    // Both arrays must be non-null for a write; 3 value bytes and 9 raw bytes give
                    // a 12-byte payload and an 18-byte frame.
                    int dataLength = value.Length + rawValue.Length;
                    bytes2Send = new byte[dataLength + 6];

                    for (int i = 0; i < dataLength; i++)
                    {
                        if (i < value.Length)
                            bytes2Send[4 + i] = value[i];
                        else
                            bytes2Send[4 + i] = rawValue[i - value.Length];
                        // migth work accourding to 16bit reg witdh
                    }
                    _expectedNumberOfReceivedBytes = 7;
                }


                bytes2Send[0] = 0x07;
                bytes2Send[1] = command;  // command byte
                bytes2Send[2] = PortNumber;
                bytes2Send[3] = Status;

                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                // Recorded before SendData so CheckifValid derives the echo as command ORed with
                // 0x80 and the handler can tell EQ from filter.
                _lastCommandSent = command; // command byte
                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the filter...");
                success = SendData(CallID.Filter, bytes2Send, _filterWaitHandle, true);
                Program.LogComm.DebugFormat("Sending filter returned {0}.", success.ToString());

                _expectedNumberOfReceivedBytes = 0;
                _requestedRead = false;
            }
            return success;
        }

        /// <summary>
        /// The data branch keys on the raw-data flag of the reply's status byte or on
        /// _requestedRead, not on the read flag. Read data is checked for the all-0xFF pattern,
        /// converted to biquad values with the current sample frequency and stored through
        /// FilterHelper; acknowledgements are judged by their error byte.
        /// </summary>
        private void HandleReceivedData4EQorFilter()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                _AmpPreset = statusByte.GetFlagPreset();

                int expectedBytes = _expectedNumberOfReceivedBytes;

                //the component number is within the first buffer position but only valid if rawdata was set
                int componentID = _revBytes[2];

                if (statusByte.IsFlagRawData() || _requestedRead)
                {
                    Program.LogComm.DebugFormat("Raw flag has been set for component {0}", componentID.ToString());
                }

                // Allows 18 or 21 bytes after a read and 7 or 10 after a write, matching what
                // CheckifValid let through for filter requests.
                if (_revBytes.Length != expectedBytes && _revBytes.Length != expectedBytes + 3)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes.ToString(), _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != (0x80 | _lastCommandSent)))
                {
                    throw new Exception(string.Format("Received wrong command or first byte. Expected 0x07 and {2} and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2"), _lastCommandSent.ToString("X2")));
                }

                if (statusByte.IsFlagRawData() || _requestedRead)
                {
                    _requestedRead = false;

                    // A 21-byte reply yields 12 payload bytes and an 18-byte reply 9, both taken
                    // from index 4.
                    byte[] receivedData = new byte[_revBytes.Length > expectedBytes ? 12 : 9];
                    Array.Copy(Enumerable.ToArray(_revBytes), 4, receivedData, 0, receivedData.Length);

                    DataSingleBiQuad biquads = new DataSingleBiQuad();

                    Program.LogComm.DebugFormat("Received data after read request! Details below\r\n\t\t\t\t\t\tComponent Number: {0}\r\n\t\t\t\t\t\tStatus Byte: {1}\r\n\t\t\t\t\t\tData: {2}", componentID.ToString(), DumpStatusByte2String(_revBytes[2]), DumpBytes2String(receivedData));

                    // A payload of only 0xFF bytes counts as uninitialized device data:
                    // IsDataCorrupted then returns true and the handle is not set, so the sender
                    // times out and returns false.
                    if (!IsFilterDataValid(receivedData, receivedData.Length))
                    {
                        Program.Log.ErrorFormat("Received data from component {0} seems to be uninitialized or corrupted! Such a DSP device ***MUST*** be initialzed by the GUI before being used!!!", componentID.ToString());
                        _fatalDataError = true;
                    }
                    else
                    {
                        _fatalDataError = false;

                        // Component numbers above 207 are logged, and the default
                        // DataSingleBiQuad, without a component index, is still stored below.
                        if (componentID > 207)
                        {
                            Program.Log.WarnFormat("Unsupported component number {0} received!", componentID.ToString());
                        }
                        else
                        {
                            Program.LogComm.InfoFormat("Converting received raw data for component {0} to our data struct", componentID.ToString());
                            biquads = new BiQuadCalculator(Program.LogBiQ, DataExchanger.GetSampleFrequence()).CalculateBiquadsFromRealValues(receivedData);
                            biquads._componentIndex = componentID;
                        }

                        if (biquads.filterType == DataSingleBiQuad.FilterType.BandStop)
                        {
                            // Band-stop Q values are multiplied by 1000 before they are stored.
                            biquads.dQ = biquads.dQ * 1000;
                        }

                        FILTERTYPE filterType;
                        // EQ or filter is chosen by comparing the recorded command byte with
                        // CommandIDs.CMDEQ.
                        if (_lastCommandSent == (byte)CommandIDs.CMDEQ)
                        {
                            filterType = FILTERTYPE.EQ;
                        }
                        else
                        {
                            filterType = FILTERTYPE.Filter;
                        }
                        FilterHelper filterHelper = new FilterHelper(statusByte.GetFlagPreset(), componentID, filterType);
                        filterHelper.SetData(biquads);
                        _filterWaitHandle.Set();
                    }
                }
                else
                {
                    _fatalDataError = false;
                    int errorState = _revBytes[4];
                    if (errorState != 0)
                    {
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the filter. Error={0}, component ID={1}, preset={2}", errorState.ToString(), _revBytes[2].ToString(), statusByte.GetFlagPreset().ToString());
                    }
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent component  number={0}, preset number={1}", _revBytes[2].ToString(), statusByte.GetFlagPreset().ToString());
                        _filterWaitHandle.Set();
                    }
                }
                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Returns false only when each of the first dataCount bytes is 0xFF; a dataCount of 0 also
        /// gives false. {0xFF, 0xFF, 0x10} gives true.
        /// </summary>
        private bool IsFilterDataValid(byte[] data, int dataCount)
        {
            bool isInvalid = true;

            for (int counter = 0; counter < dataCount; counter++)
            {
                isInvalid &= (data[counter] == 0xFF);
            }

            return !isInvalid;
        }

        /// <summary>
        /// Reflects the most recent EQ/filter reply only.
        /// </summary>
        public bool IsDataCorrupted()
        {
            return _fatalDataError;
        }

        /// <summary>
        /// Sends the 'g' frame with component byte 1. A read expects a 30-byte reply holding a
        /// level and a raw value for each of twelve channels; a write sends value from index 4 and
        /// expects a 7-byte acknowledgement. Reply echo is 0xE7.
        /// </summary>
        public bool SendGainLevel(byte[] value, byte Status)
        {
            Program.LogComm.Info("Trying to send gain level change...");
            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] bytes2Send = null;
                if (StatusByteCalculation.IsFlagReadData(Status))
                {
                    bytes2Send = new byte[6];
                    // Thirty bytes: four header bytes, twelve levels at indexes 4 to 15, twelve
                    // raw values at 16 to 27, then 13 and the check byte.
                    _expectedNumberOfReceivedBytes = 30;
                }
                else
                {
                    bytes2Send = new byte[value.Length + 6];
                    _expectedNumberOfReceivedBytes = 7;
                    for (int i = 0; i < value.Length; i++)
                    {
                        bytes2Send[i + 4] = value[i];
                    }
                }

                bytes2Send[0] = 0x07;
                bytes2Send[1] = (byte)'g';  // command byte
                bytes2Send[2] = 0x01;
                bytes2Send[3] = Status;

                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the gain level...");
                success = SendData(CallID.Level, bytes2Send, _gainlevelWaitHandle, true);
                Program.LogComm.DebugFormat("Sending gain level returned {0}.", success.ToString());
                _expectedNumberOfReceivedBytes = 0;
            }
            return success;
        }

        /// <summary>
        /// A read reply, recognized by the status read flag alone, stores twelve gain levels into
        /// the reported preset and marks muted channels; an acknowledgement is judged by its error
        /// byte. Listeners get the preset in both cases.
        /// </summary>
        private void HandleReceivedData4GainLevel()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                _AmpPreset = statusByte.GetFlagPreset();

                var expectedBytes = _expectedNumberOfReceivedBytes;

                if (_revBytes.Length != expectedBytes)
                {
                    Program.LogComm.DebugFormat("HandleReceivedData4GainLevel: Received number of bytes do not fit; expected {0}, but got {1}...", expectedBytes, _revBytes.Length);
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes, _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != 0xE7))
                {
                    throw new Exception(string.Format("Received wrong command. Expected 0x07 and 0xE4 and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2")));
                }

                if (statusByte.IsFlagReadData())
                {
                    Program.LogComm.Debug("HandleReceivedData4GainLevel: Received data read request...");
                    int value = 0;
                    int raw = 0;
                    for (int counter = 0; counter < 12; counter++)
                    {
                        // A level of 255 with a different raw value marks a muted channel: 255
                        // with raw 40 stores 40 and mutes the channel, 255 with raw 255 stores 255
                        // without calling Mute, and 60 with raw 40 stores 60.
                        value = _revBytes[4 + counter];
                        raw = _revBytes[16 + counter];
                        if (value == 255 && value != raw) // was muted 
                        {
                            Program.LogComm.DebugFormat("Channel {0} will be muted, but we will remember the raw value {1} anyway...", (counter + 1).ToString(), raw.ToString());
                            Program._dataSettingsOverview[statusByte.GetPresetNumber()].gainLevel.SetValue(raw, counter);
                            Program._dataSettingsOverview[statusByte.GetPresetNumber()].gainLevel.Mute(counter);
                        }
                        else
                        {
                            Program._dataSettingsOverview[statusByte.GetPresetNumber()].gainLevel.SetValue(value, counter);
                        }
                        Program.LogComm.InfoFormat("Received gain level value {0} and raw level {2} for channel {1}", value.ToString(), (counter + 1).ToString(), raw.ToString());
                    }
                    _gainlevelWaitHandle.Set();
                }
                else
                {
                    Program.LogComm.Debug("HandleReceivedData4GainLevel: Last command commit answer...");
                    int errorState = _revBytes[4];
                    if (errorState != 0)
                    {
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the gain level. Error={0}, preset={1}", errorState.ToString(), statusByte.GetFlagPreset().ToString());
                    }
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call preset number={0}", statusByte.GetFlagPreset().ToString());
                        _gainlevelWaitHandle.Set();
                    }
                }
                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Sends the 'd' frame with component byte 1: a 6-byte read request, or value copied from
        /// index 4 for a write. It leaves _expectedNumberOfReceivedBytes untouched, so
        /// HandleReceivedData4TimeDelay derives the length from the reply's read flag.
        /// </summary>
        public bool SendTimeDelay(byte[] value, byte Status)
        {
            Program.LogComm.Info("Trying to send time delay...");
            bool success = false;

            if (!_isInitialized)
            {
                throw new ExceptionDeviceNotFound();
            }

            lock (_senderCriticalSection)
            {
                WaitForNextCall();

                byte[] bytes2Send = null;
                // A read request carries no data bytes.
                if (StatusByteCalculation.IsFlagReadData(Status))
                {
                    bytes2Send = new byte[6];
                }
                else
                {
                    bytes2Send = new byte[value.Length + 6];

                    for (int i = 0; i < value.Length; i++)
                    {
                        bytes2Send[4 + i] = value[i];
                    }
                }
                bytes2Send[0] = 0x07;
                bytes2Send[1] = (byte)'d';      // command byte
                bytes2Send[2] = 0x01;
                bytes2Send[3] = Status;

                bytes2Send[bytes2Send.Length - 2] = 13;
                bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

                DumpBytes2Log(bytes2Send);

                Program.LogComm.Debug("Trying to send the time delay...");
                success = SendData(CallID.Delay, bytes2Send, _TimeDelayWaitHandle, true);
                Program.LogComm.DebugFormat("Sending the time delay returned {0}.", success.ToString());
            }

            return success;
        }

        /// <summary>
        /// Expects 42 bytes when the reply's read flag is set, holding eighteen 16-bit delays at
        /// indexes 4 to 39, and 7 bytes otherwise. Read values are scaled, capped and stored for
        /// the reported preset; acknowledgements are judged by their error byte.
        /// </summary>
        public void HandleReceivedData4TimeDelay()
        {
            try
            {
                StatusByteCalculation statusByte = new StatusByteCalculation();
                if (_revBytes.Length > 3)
                {
                    statusByte.SetStatusByte(_revBytes[3]);
                }

                _AmpPreset = statusByte.GetFlagPreset();

                // Derived from the reply itself because the sender does not record an expected
                // count.
                var expectedBytes = 0;
                if (statusByte.IsFlagReadData())
                {
                    Program.LogComm.DebugFormat("Read flag has been set for component {0}", (int)_revBytes[2]);
                    expectedBytes = 42;
                }
                else
                {
                    expectedBytes = 7;
                }

                if (_revBytes.Length != expectedBytes)
                {
                    throw new Exception(string.Format("Expected {0} bytes from the com port, but did receive {1} bytes", expectedBytes, _revBytes.Length));
                }

                if ((_revBytes[0] != 7) || (_revBytes[1] != 0xE4))
                {
                    throw new Exception(string.Format("Received wrong command. Expected 0x07 and 0xE4 and got {0} and {1}", _revBytes[0].ToString("X2"), _revBytes[1].ToString("X2")));
                }

                if (statusByte.IsFlagReadData())
                {
                    for (int i = 0; i < 18; i++)
                    {
                        // Each delay is sent high byte first: 0x01 and 0x40 give 320, which the
                        // division below turns into 80.
                        int value = _revBytes[4 + (i * 2)] << 8;
                        value += _revBytes[4 + (i * 2) + 1];
                        // With an Undefined sample frequency no delay is stored, but the handle is
                        // still set and the call still succeeds.
                        if (GetSampleFrequence() != SampleFrequence.Undefined)
                        {
                            int maxTimeDelay = 0;
                            value /= 4;     //this is a hack becaus the amp returns always a 48Hz setup regardable of it's current sample frequency

                            // The cap is 12 times the value F returned by
                            // DataExchanger.GetSampleFrequence divided by 1000, truncated; an F of
                            // 48000 would give a cap of 576.
                            maxTimeDelay = (int)(12.0 / (1000.0 / DataExchanger.GetSampleFrequence()));

                            if (value > maxTimeDelay)
                            {
                                Program.LogComm.ErrorFormat("Received value {0} for channel {1} which is too high (maybe from an old configuration) => fixing it to {2}!", value.ToString(), (i + 1).ToString(), maxTimeDelay.ToString());
                                value = maxTimeDelay;
                            }
                            Program.LogComm.InfoFormat("Received value {0} for channel {1}", value.ToString(), (i + 1).ToString());
                            Program._dataSettingsOverview[statusByte.GetPresetNumber()].timeDelay.SetValue(value, i);
                        }
                    }
                    _TimeDelayWaitHandle.Set();
                }
                else
                {
                    int errorState = _revBytes[4];
                    if (errorState != 0)
                    {
                        Program.LogComm.ErrorFormat("Amplifier reported an error while sending the time delay. Error={0}, preset={1}", errorState.ToString(), statusByte.GetFlagPreset().ToString());
                    }
                    else
                    {
                        Program.LogComm.DebugFormat("Amplifier commited last call and sent preset number={0}", statusByte.GetFlagPreset().ToString());
                        _TimeDelayWaitHandle.Set();
                    }
                }

                SendPresetChangeUpdate(statusByte.GetFlagPreset());
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Works in two modes. While connected it sends an identification probe after more than 35
        /// seconds without any exchange, calls UnconnectDevice when the probe fails, and returns
        /// true. Otherwise it opens each port in turn and sends the identification frame until one
        /// answers, then reports Connected and requests a data exchange.
        /// </summary>
        public bool IdentifyOurPort()
        {
            string[] comports = null;

            if (_isInitialized)
            {
                // _lastCallTime is refreshed by every send and receive, so the probe runs only
                // after more than 35 seconds of silence.
                if ((DateTime.Now - _lastCallTime).TotalSeconds > 35)
                {
                    if (!SendIdentification())
                    {
                        UnconnectDevice();
                    }
                }
                // True even when the probe just failed and UnconnectDevice ran; the next call then
                // searches the ports.
                return true;
            }

            Program.LogComm.Info("Port is not yet or not anymore initialized, try to find the amp...");

            // With no readable port list the search is skipped and the result is false.
            if (GetComPorts(ref comports) && comports != null)
            {
                foreach (string portName in comports)
                {
                    Program.LogComm.DebugFormat("Found port {0}, configuring it...", portName);
                    // Each candidate port is reconfigured and opened on the same port object,
                    // replacing the previous candidate.
                    if (InitializePort(portName))
                    {
                        // Connected is reported and a data exchange requested only for the port that
                        // answered. _isInitialized is already set by
                        // HandleReceivedData4Identification.
                        if (SendIdentification())
                        {
                            SendConnectionStatusUpdate(Delegates.ConnectionStatus.Connected);
                            _isInitialized = true;
                            Program.RequestDataExchange();
                        }
                        // If the identification handler set the flag but its reply came after
                        // SendIdentification's 1000 ms wait, the loop stops here without the
                        // Connected update.
                        if (_isInitialized)
                        {
                            break;
                        }
                    }
                }
            }
            // False when no port answered or no port names could be read.
            return _isInitialized;
        }


        /// <summary>
        /// Close errors are ignored so listeners always receive the Undefined preset and the
        /// Unconnected status.
        /// </summary>
        public void UnconnectDevice()
        {
            Program.Log.Info("Seems that we've lost the connection to our amplifier...");
            _isInitialized = false;
            try
            {
                _comPort.Close();
            }
            catch (Exception)
            { }
            SendPresetChangeUpdate(PresetDefinition.Undefined);
            SendConnectionStatusUpdate(Delegates.ConnectionStatus.Unconnected);
        }

        /// <summary>
        /// The GUID request uses its own layout: 'e' at byte 0, 16 at byte 1, the status byte with
        /// read flag at byte 2, then 0xC0 and 2. It waits up to 500 ms for HandleReceivedGUID, and
        /// because causesStatusChange is false a failure leaves the connection state alone.
        /// </summary>
        private bool RequestGUID()
        {
            bool success = false;
            StatusByteCalculation statusbyte = new StatusByteCalculation(_AmpPreset);
            statusbyte.SetFlagReadData();

            // Seven bytes: five request bytes, 13 and the check byte.
            byte[] bytes2Send = new byte[7];
            bytes2Send[0] = (byte)'e';    // command byte
            bytes2Send[1] = 16;
            bytes2Send[2] = statusbyte.GetStatusByte(); //flag is set in creation
            bytes2Send[3] = 0xC0;
            bytes2Send[4] = 2;
            bytes2Send[bytes2Send.Length - 2] = 13;
            bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

            DumpBytes2Log(bytes2Send);

            Program.LogComm.Debug("Trying to send the request for the GUID...");
            success = SendData(CallID.DataRequestGUID, bytes2Send, _requestGuidDataWaitHandle, false);
            Program.LogComm.DebugFormat("Requesting the GUID returned {0}.", success.ToString());

            return success;
        }

        /// <summary>
        /// Accepts only a 21-byte reply with 16 at byte 1 and reads the 16 GUID bytes at indexes 3
        /// to 18. Known or unknown, the reply releases the sender once these checks pass.
        /// </summary>
        private void HandleReceivedGUID()
        {
            try
            {
                if (_revBytes.Length != 21)
                {
                    throw new Exception(string.Format("Expected 21 bytes from the com port, but did receive {0} bytes", _revBytes.Length));
                }

                if (_revBytes[1] != 16)
                {
                    throw new Exception("Received correct number of bytes, but the content does not fit!");
                }

                byte[] guidByte = new byte[16];
                // Indexes 3 to 18 leave 13 at index 19 and the check byte at 20.
                System.Array.Copy(_revBytes, 3, guidByte, 0, 16);

                if (new Guid(guidByte).Equals(_AmpGuid))
                {
                    Program.Log.InfoFormat("Connected amplifier has GUID {0} and is already known", guidByte.ToString());
                }
                else
                {
                    Program.Log.DebugFormat("Connected amplifier reported GUID {0} which is unknown...", guidByte.ToString());
                    // The GUID is logged unless all 16 bytes are equal and that byte is 0x00 or
                    // 0xFF.
                    if (!(guidByte[0] == guidByte[1] &&
                        guidByte[0] == guidByte[2] &&
                        guidByte[0] == guidByte[3] &&
                        guidByte[0] == guidByte[4] &&
                        guidByte[0] == guidByte[5] &&
                        guidByte[0] == guidByte[6] &&
                        guidByte[0] == guidByte[7] &&
                        guidByte[0] == guidByte[8] &&
                        guidByte[0] == guidByte[9] &&
                        guidByte[0] == guidByte[10] &&
                        guidByte[0] == guidByte[11] &&
                        guidByte[0] == guidByte[12] &&
                        guidByte[0] == guidByte[13] &&
                        guidByte[0] == guidByte[14] &&
                        guidByte[0] == guidByte[15] &&
                        (guidByte[0] == 0x00 || guidByte[0] == 0xFF)))
                    {
                        Guid receivedGuid = new Guid(guidByte);
                        Program.Log.InfoFormat("Amplifier has GUID {0}", receivedGuid.ToString());
                    }
                }

                _requestGuidDataWaitHandle.Set();
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Builds a 23-byte frame with the same header as RequestGUID, the read flag removed and a
        /// newly generated GUID, and sends it without a wait handle. It returns true after the
        /// write and a 100 ms sleep whether or not the device answers, and the generated GUID is
        /// only logged.
        /// </summary>
        private bool SetGUID()
        {
            bool success = false;
            Guid setGUID = Guid.NewGuid();

            StatusByteCalculation statusbyte = new StatusByteCalculation(_AmpPreset);
            statusbyte.RemoveFlagReadData();

            byte[] bytes2Send = new byte[7 + 16];
            bytes2Send[0] = (byte)'e';    // command byte
            bytes2Send[1] = 16;
            bytes2Send[2] = statusbyte.GetStatusByte(); //flag is removed in creation
            bytes2Send[3] = 0xC0;
            bytes2Send[4] = 2;

            // Guid.ToByteArray gives 16 bytes, placed at indexes 5 to 20 ahead of 13 at index 21
            // and the check byte at 22.
            Array.Copy(setGUID.ToByteArray(), 0, bytes2Send, 5, 16);

            bytes2Send[bytes2Send.Length - 2] = 13;
            bytes2Send[bytes2Send.Length - 1] = ByteEncoder.SimpleCheck(bytes2Send, bytes2Send.Length - 1);

            DumpBytes2Log(bytes2Send);

            Program.LogComm.DebugFormat("Trying to send the request for GUID {0}...", setGUID.ToString());
            // No handle is passed, so SendData sleeps 100 ms instead of waiting for a reply.
            success = SendData(CallID.DataRequestGUID, bytes2Send, null, false);
            Program.LogComm.DebugFormat("Requesting the GUID returned {0}.", success.ToString());

            return success;
        }

        /// <summary>
        /// Bypasses _senderCriticalSection: it takes the _comPort lock itself, paces, clears the
        /// buffers, writes the identification frame and releases the lock before waiting up to 1000
        /// ms. Returns true only if HandleReceivedData4Identification accepted the reply in time;
        /// failures never change the connection flag here.
        /// </summary>
        public bool SendIdentification()
        {
            bool paramSent = false;
            bool success = false;

            // Called outside the try block, so a NotImplementedException for an unsupported
            // running mode reaches the caller.
            byte[] ident = GetIdentificationBytes();
            if (ident == null)
            {
                Program.Log.Error("Expected an identification string, but did not get one!!!");
                return false;
            }

            // With four identification bytes the frame is 9 bytes: four header bytes, the
            // identification at indexes 4 to 7 and the final byte at index 8.
            byte[] identBytes = new byte[ident.Length + 5];

            identBytes[0] = 0x07;
            identBytes[1] = 0x80;
            identBytes[2] = 0;
            identBytes[3] = 0;

            for (int counter = 0; counter < ident.Length; counter++)
            {
                identBytes[4 + counter] = ident[counter];
            }

            identBytes[identBytes.Length - 1] = 13;             // 0x0d kennzeichnet das dumme Serienteil-ende
            // The final byte is the SimpleCheck result computed with a count of 8 for the 9-byte
            // frame.
            identBytes[identBytes.Length - 1] = ByteEncoder.SimpleCheck(identBytes, identBytes.Length - 1);

            DumpBytes2Log(identBytes);

            Program.LogComm.Debug("Trying to send our identification...");
            try
            {
                // Same lock as the receive handler, so the reply cannot be dispatched before
                // _lastCall is set.
                Monitor.Enter(_comPort);
                // Pacing happens inside the port lock, which also holds off the receive handler
                // during the sleep.
                WaitForNextCall();

                _comPort.DiscardOutBuffer();
                _comPort.DiscardInBuffer();

                _lastCall = CallID.IdentifyDSP;
                _revBytes = null;
                _comPort.Write(identBytes, 0, identBytes.Length);

                //we do the following by ourselves according to the docu
                //http://msdn.microsoft.com/en-us/library/system.io.ports.serialport.write.aspx
                //and use the comPortDataReceived event for handling the answer
                Monitor.Exit(_comPort);

                paramSent = true;
                Program.LogComm.Debug("Request sent, now wait for the response...");

                // Waits longer than SendData's default because this is the probe that decides
                // whether a port holds the amplifier.
                if (_identificationWaitHandle.WaitOne(1000))
                {
                    success = true;
                }
            }
            catch (TimeoutException)
            {
                Program.LogComm.DebugFormat("Timeout occured while sending on port {0}", _comPort.PortName);
            }
            catch (Exception exc)
            {
                Program.LogComm.Info(exc);
            }
            finally
            {
                if (!paramSent)
                {
                    Monitor.Exit(_comPort);
                }
            }

            // Updated after every attempt, which also restarts the 35-second idle window of
            // IdentifyOurPort.
            _lastCallTime = DateTime.Now;
            return success;
        }

        /// <summary>
        /// Accepts a 12-byte reply whose header and identification bytes match the running mode,
        /// then decodes preset, firmware version, sample frequency and the 8V flag. Only this
        /// handler marks the connection initialized from a reply, before releasing
        /// SendIdentification and notifying listeners of the preset.
        /// </summary>
        private void HandleReceivedData4Identification()
        {
            try
            {
                if (_revBytes.Length != 12)
                {
                    throw new Exception(string.Format("Expected 12 bytes from the com port, but did receive {0} bytes", _revBytes.Length));
                }

                byte[] ident = GetIdentificationBytes(true);
                if (ident == null)
                {
                    throw new Exception("Invalid identification string!!!");
                }

                // Requires 0x07, echo 129 and component byte 0, plus bytes 4 to 7 equal to the
                // identification for the current running mode.
                if ((_revBytes[0] != 7) || (_revBytes[1] != 129) || (_revBytes[2] != 0) || (_revBytes[4] != ident[0]) || (_revBytes[5] != ident[1])
                    || (_revBytes[6] != ident[2]) || (_revBytes[7] != ident[3]))
                {
                    throw new Exception("Received correct number of bytes, but the content does not fit!");
                }

                // The status byte at index 3 supplies the preset and the mixer volume flag.
                StatusByteCalculation statusByte = new StatusByteCalculation(_revBytes[3]);
                _AmpPreset = statusByte.GetFlagPreset();
                // Byte 8 holds the version as two nibbles: 0x23 gives 2 + 3 / 10 = 2.3.
                this._AmpFirmwareVersion = (((_revBytes[8] & 0xf0) >> 4) + ((_revBytes[8] & 0x0f) / 10.0f));
                // The low seven bits index SampleFrequence and bit 7 is the 8V flag: 0x82 gives
                // SF96 with _Is8VVersion true.
                _SampleFrequence = (SampleFrequence)(_revBytes[9] & 0x7f);
                _Is8VVersion = ((_revBytes[9] & 0x80) == 0x80);

                // The mixer volume flag reported in the status byte is applied to every preset.
                Program.SetMixerVolumeAdaption4AllPresets(statusByte.GetFlagMixerVolume());

                Program.Log.InfoFormat("Amplifier on port {0} reported firmware version {1}, preset number {2}, sample frequence {3}", _comPort.PortName, this._AmpFirmwareVersion.ToString("0.0"), ((int)_AmpPreset + 1).ToString(), _SampleFrequence.ToString());
                // IdentifyOurPort stops its port search when it sees this flag set.
                _isInitialized = true;
                _identificationWaitHandle.Set();
                SendPresetChangeUpdate(_AmpPreset);
            }
            catch (Exception exc)
            {
                Program.LogComm.DebugFormat("Com port {0} was not the right one: {1}", _comPortName, exc.Message);
            }
        }

        /// <summary>
        /// Returns four identification bytes for the running mode, used both to build the request
        /// and to check the reply; the result is the same whether received is true or false.
        /// Unsupported modes throw NotImplementedException, which SendIdentification lets propagate
        /// and the identification handler logs.
        /// </summary>
        private byte[] GetIdentificationBytes(bool received = false)
        {
            switch (Program.GetRunningMode())
            {
                case RunningMode.Mode8to12AS:
                    return new byte[] { 0x38, 0x74, 0x43, 0x61 };
                case RunningMode.Mode6to8AS:
                    return new byte[] { 0x36, 0x74, 0x41, 0x53 };
                case RunningMode.Mode8to12Pro:
                    return new byte[] { 0x38, 0x74, 0x50, 0x72 };
                case RunningMode.ModePIC8:
                    return new byte[] { 0x50, 0x49, 0x43, 0x38 };
                default:
                    throw new NotImplementedException("Unsupported device type!");
            }
        }
    }
}
