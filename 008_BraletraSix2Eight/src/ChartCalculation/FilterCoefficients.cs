/*
 * Holds one biquad section's coefficients, which are either zeroed when disabled or loaded from a
 * five-element array.
 */
using System;

namespace Braletra.Six2Eight.ChartCalculation
{
	class FilterCoefficients
	{
		public double B0, B1, B2, A1, A2;

		public FilterCoefficients()
		{
		}

		public void SetDisabledValues()
		{
			B0 = 0;
			B1 = 0;
			B2 = 0;
			A1 = 0;
			A2 = 0;
		}

		/// <summary>
		/// The array order is B0, B1, B2, A1, A2; any other length throws and leaves the values
		/// unchanged.
		/// </summary>
		public void SetValuesFromArray(double[] data)
		{
			if (data.Length == 5)
			{
				B0 = data[0];
				B1 = data[1];
				B2 = data[2];
				A1 = data[3];
				A2 = data[4];
			}
			else
				throw new InvalidOperationException("SetValuesFromArray(double[] data) => data array has a wrong length which cannot be handled!");
		}
	}
}
