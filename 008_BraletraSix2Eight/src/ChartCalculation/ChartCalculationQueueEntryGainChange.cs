namespace Braletra.Six2Eight.ChartCalculation
{
	/// <summary>
	/// Recalculates the curve of one channel after its gain level changed. The channel is the
	/// 0-based row the caller passed to RefreshChannel4GainChange.
	/// </summary>
	public class ChartCalculationQueueEntryGainChange : ChartCalculationQueueEntryBase
	{
		private int _channelNumber;

		public ChartCalculationQueueEntryGainChange(ChartCalculator calculator, int channelNumber)
			: base(calculator, CALCTYPE.SingleGainChange)
		{
			_channelNumber = channelNumber;
		}

		public override void ExecuteCalculation()
		{
			_calculator.RefreshChannel4GainChangeExecution(_channelNumber);
		}
	}
}
