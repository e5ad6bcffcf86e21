/*
 * Pairs a fixed frequency point with its absorption value, which is set later.
 */
namespace Braletra.Six2Eight.ChartCalculation
{
	public class Frequence2Absorption
	{
		public int Frequence;
		public double Absorption;

		public Frequence2Absorption(int frequence)
		{
			Frequence = frequence;
		}
	}
}
