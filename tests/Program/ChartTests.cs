/*
 * Runs the program's ChartCalculator on its worker thread and checks one curve change against an
 * independent formula. After setting the program up in Mode8to12AS, the test registers a handler
 * that pushes each reported channel into a blocking queue. It loads Preset1, waits for channel 11
 * and records the curves. It then turns the first filter of pair 0, left side into a 1 kHz
 * Butterworth high-pass and refreshes only that filter. The change in the curve must match the RBJ
 * high-pass magnitude at every chart frequency, while a second channel stays unchanged.
 */
using System;
using System.Collections.Concurrent;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.Six2Eight;
using Braletra.Six2Eight.ChartCalculation;
using Braletra.Six2Eight.DataExchangeHelper;
using Xunit;
using Prog = Braletra.Six2Eight.Program;

namespace Braletra.Tests
{
    /// <summary>
    /// The chart (J22): ChartCalculator as the program runs it, on its worker thread through the
    /// queue entries, with filters taken from the program's preset data.
    /// </summary>
    [Collection("Program")]
    public class ChartTests
    {
        private const double SampleFrequence = 48000; // DataExchanger.GetSampleFrequence() with no device

        /// <summary>
        /// |H| in dB of the RBJ high-pass biquad (fc, q) at frequence f.
        /// </summary>
        private static double HighPassDb(double f, double fc, double q)
        {
            // These are the RBJ high-pass coefficients. a0 stays in the denominator, so no
            // division by it is needed.
            double w0 = 2 * Math.PI * fc / SampleFrequence;
            double cos = Math.Cos(w0);
            double alpha = Math.Sin(w0) / (2 * q);
            double b0 = (1 + cos) / 2, b1 = -(1 + cos), b2 = (1 + cos) / 2;
            double a0 = 1 + alpha, a1 = -2 * cos, a2 = 1 - alpha;
            double w = 2 * Math.PI * f / SampleFrequence;
            double numR = b0 + b1 * Math.Cos(w) + b2 * Math.Cos(2 * w), numI = -(b1 * Math.Sin(w) + b2 * Math.Sin(2 * w));
            double denR = a0 + a1 * Math.Cos(w) + a2 * Math.Cos(2 * w), denI = -(a1 * Math.Sin(w) + a2 * Math.Sin(2 * w));
            // Ten times log10 of the squared-magnitude ratio equals 20·log10|H|, the gain in dB.
            return 10 * Math.Log10((numR * numR + numI * numI) / (denR * denR + denI * denI));
        }

        private static void WaitForChannel(BlockingCollection<int> changed, int channelNumber)
        {
            int reported;
            do
            {
                // Reports for other channels are consumed and skipped. Each take waits at most 60
                // s, so a calculator that never reports fails the test instead of hanging it.
                Assert.True(changed.TryTake(out reported, 60000), "the calculator did not report channel " + channelNumber);
            }
            while (reported != channelNumber);
        }

        private static double[] Curve(ChartCalculator calculator, int channelNumber)
        {
            // There is one value per chart frequency index, and the test treats Absorption as dB
            // because it subtracts curves and compares them with HighPassDb.
            double[] curve = new double[ChartCalculator.GetFrequenceCount()];
            for (int i = 0; i < curve.Length; i++)
                curve[i] = calculator.GetFilterAbsorption(channelNumber, i).Absorption;
            return curve;
        }

        [Fact]
        public void HighPassAt1kHzCutsItsChannelBelowTheCutOffAsTheBiquadSays()
        {
            Prog.InitLogging();
            Prog.SetRunningMode(RunningMode.Mode8to12AS);
            Prog.InitDataStructs();
            ChartCalculator calculator = Prog._charCalculator;
            var changed = new BlockingCollection<int>();
            ChartCalculator.ChannelHasChanged handler = changed.Add;
            // The second argument is false here and true in the finally block, which undoes this
            // registration.
            calculator.RegisterDataChangedHandler(handler, false);
            try
            {
                // first out filter of pair 0, left: as ParaEQ numbers it
                int number = FilterHelper.GetComponentNumber4Filter(0, 0, 0);
                // Channel numbers from FilterHelper are one-based, as DeviceTests shows with
                // cp*2+p+1, so 1 is subtracted to get the calculator's index.
                int channel = FilterHelper.GetChannelNumberbyComponentNumber(number, FILTERTYPE.Filter, PresetDefinition.Preset1)[0] - 1;
                // The other channel is a control whose curve must stay exactly the same.
                int otherChannel = channel == 0 ? 1 : 0;

                calculator.SetPreset(PresetDefinition.Preset1, true);
                WaitForChannel(changed, 11);
                double[] before = Curve(calculator, channel);
                double[] otherBefore = Curve(calculator, otherChannel);

                double q = BiQuadCalculator.GetQFactor(DataSingleBiQuad.QSelection.Butterworth);
                // Index 0 of the settings array is Preset1. The filter object is changed in place
                // and is recalculated only through RefreshSingleFilter below.
                DataSingleBiQuad filter = Prog._dataSettingsOverview[0].Filters.ChannelPairSelection[0].PairChannels[0].filterList[0];
                filter.enabled = true;
                filter.filterType = DataSingleBiQuad.FilterType.HighPass;
                filter.slewRate = DataSingleBiQuad.SlewRate.SR12DB;
                filter.qSelection = DataSingleBiQuad.QSelection.Butterworth;
                filter.dQ = q;
                filter.iFrequence = 1000;
                calculator.RefreshSingleFilter(number, FILTERTYPE.Filter);
                WaitForChannel(changed, channel);

                double[] after = Curve(calculator, channel);
                for (int i = 0; i < after.Length; i++)
                {
                    int f = calculator.GetFilterAbsorption(channel, i).Frequence;
                    // The difference must equal the high-pass alone to six places, so the curve
                    // adds this filter's response in dB to what was there.
                    Assert.Equal(HighPassDb(f, 1000, q), after[i] - before[i], 6);
                }
                Assert.Equal(otherBefore, Curve(calculator, otherChannel));
                // 100 Hz is a decade below the cut-off (-40 dB), 10 kHz a decade above (about 0 dB)
                Assert.InRange(after[18] - before[18], -41, -39);
                Assert.InRange(after[90] - before[90], -0.1, 0.1);
            }
            finally
            {
                calculator.RegisterDataChangedHandler(handler, true);
                // The worker thread is stopped so it does not keep running into later tests.
                calculator.StopCalculation();
            }
        }
    }
}
