/*
 * Checks BiQuadCalculator at 48 kHz by evaluating the frequency response of the returned
 * coefficients, not by comparing coefficient values. The tests cover low-pass, high-pass and
 * peaking responses at DC, Nyquist and the corner. They also check that a Q of 0 acts as
 * Butterworth, that a filter's nine real-value bytes round-trip, and that a disabled filter is
 * sent as pass-through bytes.
 */
using System;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Xunit;

namespace Braletra.Tests
{
    public class BiQuadCalculatorTests
    {
        private const double Fs = 48000;
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own calculator.
        /// </summary>
        private readonly BiQuadCalculator _calc = new BiQuadCalculator(null, Fs);

        // |H(e^jw)| of H(z) = (B0 + B1 z^-1 + B2 z^-2) / (1 - A1 z^-1 - A2 z^-2)
        private static double Magnitude(double[] c, double frequency)
        {
            // At Fs/2, w is pi, so cos w is -1 and cos 2w is 1. At DC every cosine is 1 and every
            // sine is 0.
            double w = 2 * Math.PI * frequency / Fs;
            double nr = c[0] + c[1] * Math.Cos(w) + c[2] * Math.Cos(2 * w);
            // Real and imaginary parts come from e^-jw = cos w - j sin w. The denominator signs
            // follow the minus signs in front of A1 and A2 in H(z).
            double ni = -c[1] * Math.Sin(w) - c[2] * Math.Sin(2 * w);
            double dr = 1 - c[3] * Math.Cos(w) - c[4] * Math.Cos(2 * w);
            double di = c[3] * Math.Sin(w) + c[4] * Math.Sin(2 * w);
            // The ratio of the squared moduli under one square root gives |H|.
            return Math.Sqrt((nr * nr + ni * ni) / (dr * dr + di * di));
        }

        [Fact]
        public void LowPass_PassesDc_BlocksNyquist_HasGainQAtCorner()
        {
            // A low-pass ignores gain, so 0 is passed. The five values are B0, B1, B2, A1 and A2,
            // the order Magnitude reads them in.
            double[] c = _calc.CalculateCoefficients(BiQuadCalculator.FilterType.LowPass12, 0, 1000, 0.707);

            Assert.Equal(5, c.Length);
            Assert.Equal(1.0, Magnitude(c, 0), 6);
            Assert.Equal(0.0, Magnitude(c, Fs / 2), 6);
            // A second-order low-pass has |H| equal to Q at its corner, so 0.707 is expected
            // there.
            Assert.Equal(0.707, Magnitude(c, 1000), 6);
        }

        [Fact]
        public void HighPass_BlocksDc_PassesNyquist_HasGainQAtCorner()
        {
            // HighPass48 is checked here as one five-coefficient second-order section, so the gain
            // at 2000 Hz must equal its Q of 0.5.
            double[] c = _calc.CalculateCoefficients(BiQuadCalculator.FilterType.HighPass48, 0, 2000, 0.5);

            Assert.Equal(0.0, Magnitude(c, 0), 6);
            Assert.Equal(1.0, Magnitude(c, Fs / 2), 6);
            Assert.Equal(0.5, Magnitude(c, 2000), 6);
        }

        [Fact]
        public void PeakingEq_HasItsGainAtCenter_AndUnityFarAway()
        {
            // the EQ bands are sent as FilterType.Notch (the peaking EQ)
            double[] c = _calc.CalculateCoefficients(BiQuadCalculator.FilterType.Notch, 6f, 1000, 1.4);

            Assert.Equal(1.0, Magnitude(c, 0), 6);
            Assert.Equal(1.0, Magnitude(c, Fs / 2), 6);
            // 6 dB is 10^(6/20), about 1.995 in linear gain.
            Assert.Equal(Math.Pow(10, 6 / 20.0), Magnitude(c, 1000), 6);
        }

        [Fact]
        public void QOfZero_UsesTheButterworthQ()
        {
            // the WCF SetFilter stores Q 0 for predefined selections
            double[] withZero = _calc.CalculateCoefficients(BiQuadCalculator.FilterType.LowPass48, 0, 500, 0);
            // This call uses the same type and frequency with the Butterworth Q looked up
            // explicitly. Assert.Equal compares the two arrays element by element, so it shows
            // that Q 0 is replaced by exactly that value.
            double[] butterworth = _calc.CalculateCoefficients(BiQuadCalculator.FilterType.LowPass48, 0, 500,
                BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.Butterworth));

            Assert.Equal(butterworth, withZero);
        }

        [Fact]
        public void RealValues_RoundTrip_InTheNineBytesOfAReadReply()
        {
            var filter = new DataSingleBiQuad
            {
                enabled = true,
                filterType = DataSingleBiQuad.FilterType.HighPass,
                slewRate = DataSingleBiQuad.SlewRate.SR24DB,
                qSelection = DataSingleBiQuad.QSelection.Linkwitz,
                iFrequence = 12500,
                fGain = -3.25f,
                dQ = 0.707
            };

            // IsEqual must hold after packing and decoding, including the negative fractional gain
            // -3.25 and the frequency 12500.
            byte[] realValues = _calc.CalculateRealValuesOfBiquads(filter);
            DataSingleBiQuad back = _calc.CalculateBiquadsFromRealValues(realValues);

            Assert.Equal(9, realValues.Length);
            Assert.True(filter.IsEqual(back));
        }

        [Fact]
        public void DisabledFilter_IsSentAsPassThrough()
        {
            // With enabled false, the type, the 12 dB gain, the frequency and the Q must not
            // matter. B0 is stored most significant byte first, so 0x01 leads.
            byte[] bytes = _calc.CalculateBiQuads(BiQuadCalculator.FilterType.Notch, 12f, 1000, 2, false);

            // B0 = 1.0 in 8.24 fixed point, all other coefficients 0
            Assert.Equal(new byte[] { 0x01, 0, 0, 0 }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
            // Every byte after the four bytes of B0 must be zero.
            for (int i = 4; i < bytes.Length; i++)
                Assert.Equal(0, bytes[i]);
        }
    }
}
