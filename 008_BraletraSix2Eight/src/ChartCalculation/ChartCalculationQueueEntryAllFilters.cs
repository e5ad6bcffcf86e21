namespace Braletra.Six2Eight.ChartCalculation
{
	/// <summary>
	/// Recalculates the coefficients of all filters and the curves of all channels.
	/// </summary>
	public class ChartCalculationQueueEntryAllFilters : ChartCalculationQueueEntryBase
	{
		public ChartCalculationQueueEntryAllFilters(ChartCalculator calculator)
			: base(calculator, CALCTYPE.All)
		{
		}

		public override void ExecuteCalculation()
		{
			_calculator.RefreshAllFiltersExecution();
		}
	}
}
