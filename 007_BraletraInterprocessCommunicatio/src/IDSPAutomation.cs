/*
 * WCF service contract for the DSPAutomation endpoint, where each operation sets one channel, EQ
 * or filter parameter, or queries the connection, and answers with a bool.
 */
using Braletra.Core.DataStructs.Base;
using System.ServiceModel;

namespace Braletra.InterprocessCommunication.Interface
{
	[ServiceContract]
	public interface IDSPAutomation
	{
		[OperationContract]
		bool SetTimeDelay(float timedelay, int channelNumber, bool isOut);

		[OperationContract]
		bool SetGainLevel(float level, int channelNumber);

		[OperationContract]
		bool SetPhaseShift(bool inverted, int channelNumber);

		[OperationContract]
		bool IsDSPConnected();

		[OperationContract]
		bool SetEQ(int channelPairIndex, int pairIndex,
			int index, float qFactor, float gainLevel, int frequence);

		/// <summary>
		/// Takes the same channel, pair and index addressing as SetEQ, plus an enabled flag and the
		/// filter type, slew rate and Q selection enums nested in DataSingleBiQuad.
		/// </summary>
		[OperationContract]
		bool SetFilter(int channelPairIndex, int pairIndex, int index,
			bool enabled,
			DataSingleBiQuad.FilterType filterType,
			DataSingleBiQuad.SlewRate slewRate,
			DataSingleBiQuad.QSelection qSelection,
			float qFactor, float gainLevel, int frequence);
		
		[OperationContract]
		bool MuteChannel(int channelNumber, bool isMuted);
	}
}
