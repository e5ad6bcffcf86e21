namespace Braletra.Six2Eight.ChartCalculation
{
	/// <summary>
	/// One queued recalculation request of the ChartCalculator. The calculator's worker thread
	/// dequeues it and calls ExecuteCalculation, which runs the matching ...Execution method.
	/// </summary>
	public abstract class ChartCalculationQueueEntryBase
	{
		protected ChartCalculator _calculator;
		private CALCTYPE _calcType;

		protected ChartCalculationQueueEntryBase(ChartCalculator calculator, CALCTYPE calcType)
		{
			_calculator = calculator;
			_calcType = calcType;
		}

		/// <summary>
		/// The kind of recalculation this entry requests.
		/// </summary>
		public CALCTYPE CalcType
		{
			get { return _calcType; }
		}

		/// <summary>
		/// Runs on the calculator's worker thread.
		/// </summary>
		public abstract void ExecuteCalculation();
	}
}
