namespace Braletra.Six2Eight.ChartCalculation
{
	/// <summary>
	/// Recalculates one filter (1-based EQ or crossover number) and the curves of the channels it
	/// belongs to.
	/// </summary>
	public class ChartCalculationQueueEntryFilterChange : ChartCalculationQueueEntryBase
	{
		private int _filterNumber;
		private FILTERTYPE _filterType;

		public ChartCalculationQueueEntryFilterChange(ChartCalculator calculator, int filterNumber, FILTERTYPE filterType)
			: base(calculator, CALCTYPE.SingleFilterChange)
		{
			_filterNumber = filterNumber;
			_filterType = filterType;
		}

		public override void ExecuteCalculation()
		{
			_calculator.RefreshSingleFilterExecution(_filterNumber, _filterType);
		}
	}
}
