using Braletra.Core.DataStructs.Base;
using Braletra.Six2Eight.UserControls;

namespace Braletra.Six2Eight
{
    /// <summary>
    /// Sends the EQ bands of one channel pair after MainControl or Mixer switched them on or off.
    /// Pairs 0-2 send both halves, the input pairs 3-5 half 0 only. It ends with _signalEnd(0) on
    /// success and _signalEnd(1) at the first band that could not be sent.
    /// </summary>
    class DataExchange4EQonAndoff : DataExchangeBase
    {
        private PresetDefinition _preset;
        private DataBase.ChannelSelection _channel;

        public DataExchange4EQonAndoff(PresetDefinition preset, DataBase.ChannelSelection channel)
        {
            _preset = preset;
            _channel = channel;
        }

        protected override void SendSpecificData()
        {
            int channel = (int)_channel;
            int pairCount = (channel < 3) ? 2 : 1;
            int eqCount = EQ2Channel.GetEQCount(_channel);
            bool success = true;

            if (_sendMaxProgressValueUpdater != null)
                _sendMaxProgressValueUpdater(pairCount * eqCount);

            Program.Log.InfoFormat("********** sending EQ on/off of {0}, {1} START **********", _preset.ToString(), _channel.ToString());
            for (int pairIx = 0; success && pairIx < pairCount; pairIx++)
            {
                for (int eqID = 0; success && eqID < eqCount; ++eqID)
                {
                    success = DataExchanger.SendEQ(_preset, channel, pairIx, eqID);
                    UpdateStatusProgress(success);
                }
            }
            Program.Log.Info("********** sending EQ on/off END **********");

            if (!success)
            {
                Program.Log.Error("Failed to send the EQ bands!");
                _signalEnd(1);
                return;
            }
            _signalEnd(0);
        }
    }
}
