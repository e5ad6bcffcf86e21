/*
 * Names three calculation kinds, with All as the zero value.
 */
namespace Braletra.Six2Eight.ChartCalculation
{
	public enum CALCTYPE
	{
		All = 0,
		SingleFilterChange,
		SingleGainChange
	}
}
