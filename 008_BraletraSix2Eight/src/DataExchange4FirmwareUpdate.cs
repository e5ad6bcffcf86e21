/*
 * Streams a firmware file line by line to the device through DataExchanger and reports progress
 * and the result. SendSpecificData overrides DataExchangeBase. It sets the progress maximum to the
 * file length in bytes and sends each line with up to three attempts. It stops at the first line
 * that fails them all. At the end it reports the final progress state and calls _signalEnd with 0
 * on success, or with 1 on any failure, including an unreadable file or no connected device.
 */
using System;
using System.IO;
using System.Threading;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight
{
    class DataExchange4FirmwareUpdate : DataExchangeBase
    {
        private String _firmwareFile = "";

        public DataExchange4FirmwareUpdate(String firmware)
        {
            _firmwareFile = firmware;
        }

        protected override void SendSpecificData()
        {
            Thread.Sleep(500);

            bool success = true;
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(_firmwareFile);

                Program.Log.InfoFormat("Sucuessfully load firmware from file {0}", _firmwareFile);

                if (DataExchanger.IsInitialized())
                {
                    String line = "";

                    if (_sendMaxProgressValueUpdater != null) 
                        _sendMaxProgressValueUpdater((int)reader.BaseStream.Length);

                    UpdateStatusText(Resources.FirmwareSending);
                    Program.Log.Info("********** sending the firmware to the DSP aynchron START **********");
                    // The loop ends after the last line, when ReadLine returns null, or after a
                    // line fails all its attempts; that failure leaves the later lines unsent.
                    while (line != null & success)
                    {
                        line = reader.ReadLine();

                        if (line != null)
                        {
                            bool sentSuccessful = false;
                            // DataExchanger.SendFirmware makes up to three attempts on every call,
                            // so one line can get up to nine send attempts.
                            for (int i = 0; i < 3 && !sentSuccessful; i++)
                            {
                                sentSuccessful = DataExchanger.SendFirmware(line);
                                if (!sentSuccessful) Thread.Sleep(50);
                            }

                            success &= sentSuccessful;

                            // Position is the byte offset of the underlying stream, which moves in
                            // buffer-sized steps as StreamReader fills its buffer, so progress
                            // jumps rather than advancing per line.
                            UpdateStatusProgress((int)reader.BaseStream.Position);
                        }
                    }
                }
                else
                {
                    // Without a device no line can be sent.
                    success = false;
                }
            }
            catch (Exception e)
            {
                Program.Log.Fatal("Error while sending the firmware!");
                Program.Log.Fatal(e.Message);
                success = false;
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            UpdateStatusProgress(success);

            if (success)
                Program.Log.Info("Firmware data has been finished sucuessfully!");

            Program.Log.Info("********** sending firmware data END **********");
            
            if (!success)
            {
                Program.Log.Error("Failed to execute EQ datasync!");
                _signalEnd(1);
            }
            else
            {
                _signalEnd(0);
            }
        }
    }
}
