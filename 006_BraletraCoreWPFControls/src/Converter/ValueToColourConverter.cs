/*
 * Turns an integer reading into a brush for one segment of a banded level meter, with the binding
 * parameter "band_segment" choosing the band and a segment 0 to 2 inside it. Convert parses the
 * parameter, gets the band's bounds from GetHighLowValueBasedOnIndex and splits the band into
 * three equal steps. When the reading reaches that segment it returns the band's colour from
 * GetColorBasedOnOIndex, otherwise light gray.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;


namespace Braletra.Core.WPFControls.Converter
{
    public class ValueToColourConverter : IValueConverter
    {

        // Convert the 'value' to a colour object
        public object Convert(object value, Type targetType,
                                object parameter, CultureInfo culture)
        {

            if (value != null && parameter != null)
            {
                // Unboxing requires the bound value to be a boxed int; any other type throws
                // InvalidCastException.
                int uvVaue = (int) value;
                // The parameter must hold two integers joined by '_'; a missing part or
                // non-numeric text makes the indexing or Int32.Parse throw.
                string[] indexAndColourIndex = ((string)parameter).Split('_');

                int indexOfuvVale = Int32.Parse(indexAndColourIndex[0]);
                int colourIndex = Int32.Parse(indexAndColourIndex[1]);

                // Indexes outside 0 to 8 match no case, so both bounds stay 0.
                int minUVValue = 0, maxUVValue = 0;
                GetHighLowValueBasedOnIndex(indexOfuvVale, ref minUVValue, ref maxUVValue);
                
                if (uvVaue >= minUVValue && uvVaue <= maxUVValue)
                {
                    // Integer division: band 0 (-45..-36) gives steps of 3, and bands 7 and 8
                    // (0..3) give steps of 1.
                    var rawResult = Math.Abs(maxUVValue - minUVValue)/ 3 ;
                    // Example: band 2 (-30..-24), segment 1 starts at -28.
                    var minRangeValue = minUVValue + colourIndex * rawResult;

                    // A segment lights once the reading reaches its start, so the segments below it
                    // stay lit and a reading equal to the band maximum lights the whole band.
                    if (uvVaue >= minRangeValue)
                    {
                        return GetColorBasedOnOIndex(indexOfuvVale);
                    }

                    return new SolidColorBrush(Colors.LightGray);
                }
                else
                {
                    // A reading above the band lights every segment of it; a reading below falls
                    // through to light gray.
                    if (uvVaue > maxUVValue)
                    {
                        return GetColorBasedOnOIndex(indexOfuvVale);
                    }
                }
            }

            return new SolidColorBrush(Colors.LightGray);

        }

        /// <summary>
        /// Bands 5 and 6 are yellow, 7 and 8 red, and every other index green.
        /// </summary>
        private Brush GetColorBasedOnOIndex(int index)
        {
            switch (index)
            {
                case 5:
                case 6:
                    return new SolidColorBrush(Colors.Yellow);
                case 7:
                case 8:
                    return new SolidColorBrush(Colors.Red);
            }

            return new SolidColorBrush(Colors.Green);
        }

        /// <summary>
        /// Bounds are inclusive and neighbouring bands share an edge, so -24 counts as the top of
        /// band 2 and the bottom of band 3.
        /// </summary>
        private void GetHighLowValueBasedOnIndex(int index, ref int lowValue, ref int highValue)
        {
            switch (index)
            {
                case 7:
                case 8:
                    highValue = 3;
                    lowValue = 0;
                    break;
                case 6:
                    highValue = 0;
                    lowValue = -6;
                    break;
                case 5:
                    highValue = -6;
                    lowValue = -12;
                    break;
                case 4:
                    highValue = -12;
                    lowValue = -18;
                    break;
                case 3:
                    highValue = -18;
                    lowValue = -24;
                    break;
                case 2:
                    highValue = -24;
                    lowValue = -30;
                    break;
                case 1:
                    highValue = -30;
                    lowValue = -36;
                    break;
                case 0:
                    highValue = -36;
                    lowValue = -45;
                    break;
            }
        }

        // No need to implement converting back on a one-way binding
        public object ConvertBack(object value, Type targetType,
                                    object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
