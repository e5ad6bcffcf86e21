using System;
using Braletra.Core.DataStructs.Base;
using Lannotor.Core;

namespace Braletra.Core.Helper
{
    /// <summary>
    /// Calculates the biquad coefficients of a filter and the bytes sent to the DSP.
    /// The coefficients are those of H(z) = (B0 + B1 z^-1 + B2 z^-2) / (1 - A1 z^-1 - A2 z^-2),
    /// the second order sections of the audio EQ cookbook.
    /// </summary>
    public class BiQuadCalculator
    {
        #region Enums

        /// <summary>
        /// filter types the DSP calculates; every type is one biquad (second order section)
        /// </summary>
        public enum FilterType
        {
            /// <summary>
            /// low pass; also the default when nothing else applies
            /// </summary>
            LowPass24 = 0,
            /// <summary>
            /// low pass with 12 dB slope
            /// </summary>
            LowPass12,
            /// <summary>
            /// low pass with 24 dB slope
            /// </summary>
            LowPass48,
            /// <summary>
            /// high pass with 12 dB slope
            /// </summary>
            HighPass24,
            /// <summary>
            /// high pass with 24 dB slope
            /// </summary>
            HighPass48,
            /// <summary>
            /// peaking EQ with gain
            /// </summary>
            Notch,
            /// <summary>
            /// notch (band reject) with Q = frequency / bandwidth
            /// </summary>
            Parametric,
            /// <summary>
            /// low shelf with gain
            /// </summary>
            LowShelf,
            /// <summary>
            /// band stop; its Q is stored multiplied by 1000
            /// </summary>
            BandStop
        }

        #endregion Enums

        #region Constants

        /// <summary>
        /// number of bytes of the real values of a biquad (the block the device sends back on a read)
        /// </summary>
        public const int RealValuesLength = 9;

        /// <summary>
        /// fractional bits of the fixed point coefficients sent to the DSP (8.24)
        /// </summary>
        private const int CoefficientFractionBits = 24;

        #endregion Constants

        private readonly Logger _log;
        private readonly double _sampleFrequency;

        public BiQuadCalculator(Logger log, double sampleFrequency)
        {
            _log = log;
            _sampleFrequency = sampleFrequency;
        }

        #region Q factors

        /// <summary>
        /// returns the Q of a predefined filter characteristic; the Butterworth Q for a variable
        /// or undefined selection
        /// </summary>
        public static double GetQFactor(DataSingleBiQuad.QSelection selection)
        {
            switch (selection)
            {
                case DataSingleBiQuad.QSelection.Linkwitz:
                    return 0.5;
                case DataSingleBiQuad.QSelection.Bessel:
                    return 0.577;
                case DataSingleBiQuad.QSelection.Tschebyscheff:
                    // 1 dB ripple
                    return 0.957;
                default:
                    return 0.707;
            }
        }

        #endregion Q factors

        #region Coefficients

        /// <summary>
        /// returns {B0, B1, B2, A1, A2} of the filter; a Q of 0 (not given) means the Butterworth Q
        /// </summary>
        public double[] CalculateCoefficients(FilterType type, float gain, double frequency, double q)
        {
            if (type == FilterType.BandStop)
                q = q / 1000;
            if (q <= 0)
                q = GetQFactor(DataSingleBiQuad.QSelection.Butterworth);

            double w0 = 2 * Math.PI * frequency / _sampleFrequency;
            double cosW0 = Math.Cos(w0);
            double alpha = Math.Sin(w0) / (2 * q);
            double a = Math.Pow(10, gain / 40.0);

            double b0, b1, b2, a0, a1, a2;
            switch (type)
            {
                case FilterType.HighPass24:
                case FilterType.HighPass48:
                    b0 = (1 + cosW0) / 2;
                    b1 = -(1 + cosW0);
                    b2 = (1 + cosW0) / 2;
                    a0 = 1 + alpha;
                    a1 = -2 * cosW0;
                    a2 = 1 - alpha;
                    break;

                case FilterType.Notch:
                    b0 = 1 + alpha * a;
                    b1 = -2 * cosW0;
                    b2 = 1 - alpha * a;
                    a0 = 1 + alpha / a;
                    a1 = -2 * cosW0;
                    a2 = 1 - alpha / a;
                    break;

                case FilterType.Parametric:
                case FilterType.BandStop:
                    b0 = 1;
                    b1 = -2 * cosW0;
                    b2 = 1;
                    a0 = 1 + alpha;
                    a1 = -2 * cosW0;
                    a2 = 1 - alpha;
                    break;

                case FilterType.LowShelf:
                    double sqrtA2Alpha = 2 * Math.Sqrt(a) * alpha;
                    b0 = a * ((a + 1) - (a - 1) * cosW0 + sqrtA2Alpha);
                    b1 = 2 * a * ((a - 1) - (a + 1) * cosW0);
                    b2 = a * ((a + 1) - (a - 1) * cosW0 - sqrtA2Alpha);
                    a0 = (a + 1) + (a - 1) * cosW0 + sqrtA2Alpha;
                    a1 = -2 * ((a - 1) + (a + 1) * cosW0);
                    a2 = (a + 1) + (a - 1) * cosW0 - sqrtA2Alpha;
                    break;

                default:
                    // all low passes
                    b0 = (1 - cosW0) / 2;
                    b1 = 1 - cosW0;
                    b2 = (1 - cosW0) / 2;
                    a0 = 1 + alpha;
                    a1 = -2 * cosW0;
                    a2 = 1 - alpha;
                    break;
            }

            double[] coefficients = new double[] { b0 / a0, b1 / a0, b2 / a0, -a1 / a0, -a2 / a0 };

            if (_log != null)
                _log.DebugFormat("Coefficients of {0} (gain {1}, frequency {2}, q {3}): B0={4}, B1={5}, B2={6}, A1={7}, A2={8}",
                    type, gain, frequency, q, coefficients[0], coefficients[1], coefficients[2], coefficients[3], coefficients[4]);

            return coefficients;
        }

        /// <summary>
        /// returns the bytes of the biquad for the DSP: B0, B1, B2, A1, A2 as signed 8.24 fixed point,
        /// 4 bytes each, big endian (20 bytes). A disabled filter passes the signal unchanged (B0 = 1).
        /// </summary>
        public byte[] CalculateBiQuads(FilterType type, float gain, int frequency, double q, bool enabled)
        {
            double[] coefficients = enabled
                ? CalculateCoefficients(type, gain, frequency, q)
                : new double[] { 1, 0, 0, 0, 0 };

            byte[] result = new byte[coefficients.Length * 4];
            for (int i = 0; i < coefficients.Length; i++)
            {
                int value = (int)Math.Round(coefficients[i] * (1 << CoefficientFractionBits));
                result[i * 4] = (byte)(value >> 24);
                result[i * 4 + 1] = (byte)(value >> 16);
                result[i * 4 + 2] = (byte)(value >> 8);
                result[i * 4 + 3] = (byte)value;
            }

            return result;
        }

        #endregion Coefficients

        #region Real values

        /// <summary>
        /// returns the settings of the filter as the device stores them and sends them back on a read
        /// (9 bytes): [0] bit 7 enabled, bits 0-6 filter type + 1; [1] slew rate + 1;
        /// [2] Q selection + 1; [3-4] frequency in Hz; [5-6] gain in 1/100 dB (signed);
        /// [7-8] Q * 1000; all numbers big endian
        /// </summary>
        public byte[] CalculateRealValuesOfBiquads(DataSingleBiQuad data)
        {
            byte[] result = new byte[RealValuesLength];
            int gain = (int)Math.Round(data.fGain * 100.0);
            int q = (int)Math.Round(data.dQ * 1000);

            result[0] = (byte)(((int)data.filterType + 1) | (data.enabled ? 0x80 : 0));
            result[1] = (byte)((int)data.slewRate + 1);
            result[2] = (byte)((int)data.qSelection + 1);
            result[3] = (byte)(data.iFrequence >> 8);
            result[4] = (byte)data.iFrequence;
            result[5] = (byte)(gain >> 8);
            result[6] = (byte)gain;
            result[7] = (byte)(q >> 8);
            result[8] = (byte)q;

            return result;
        }

        /// <summary>
        /// the inverse of CalculateRealValuesOfBiquads: rebuilds the filter settings from the bytes
        /// the device sent back
        /// </summary>
        public DataSingleBiQuad CalculateBiquadsFromRealValues(byte[] realValues)
        {
            DataSingleBiQuad data = new DataSingleBiQuad();

            data.enabled = (realValues[0] & 0x80) != 0;
            data.filterType = (DataSingleBiQuad.FilterType)((realValues[0] & 0x7F) - 1);
            data.slewRate = (DataSingleBiQuad.SlewRate)(realValues[1] - 1);
            data.qSelection = (DataSingleBiQuad.QSelection)(realValues[2] - 1);
            data.iFrequence = (realValues[3] << 8) | realValues[4];
            data.fGain = (short)((realValues[5] << 8) | realValues[6]) / 100f;
            data.dQ = ((realValues[7] << 8) | realValues[8]) / 1000.0;

            if (_log != null)
                _log.DebugFormat("Real values: type {0}, enabled {1}, frequency {2}, gain {3}, q {4}, slew rate {5}, q selection {6}",
                    data.filterType, data.enabled, data.iFrequence, data.fGain, data.dQ, data.slewRate, data.qSelection);

            return data;
        }

        #endregion Real values
    }
}
