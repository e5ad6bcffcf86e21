using System.Xml.Serialization;

namespace Braletra.Core.DataStructs.Base
{
    /// <summary>
    /// Result data container for eq filter from DSP Peak  EQ Window.
    /// </summary>
    public class DataSingleEQ : DataSingleBiQuad
    {
        /// <summary>
        /// Default result data container constructor.
        /// </summary>
        public DataSingleEQ()
        {
            // These defaults make a fresh EQ band usable at once: enabled, filter type EQ, and
            // variable Q with Q = 4.
            _componentType = ComponentType.BiQuad;
            enabled = true;
            filterType = FilterType.EQ;
            dQ = DataSingleEQ.GetDefaultQ();
            qSelection = QSelection.VariableQ;
        }

        /// <summary>
        /// Get the default Q from EQ filter 4.
        /// </summary>
        /// <returns></returns>
        public static double GetDefaultQ()
        {
            // The Q value 4 only takes effect together with QSelection.VariableQ, which the
            // constructor and ConvertData always set.
            return 4;
        }

        /// <summary>
        /// Copy a given object into this one and convert it.
        /// </summary>
        /// <param name="data"></param>
        public void ConvertData(DataSingleBiQuad data)
        {
            // Only Q, frequency and gain are taken from the source. Type, enabled, filter type and
            // Q mode are forced, so a disabled low-pass source becomes an enabled EQ band, and its
            // slew rate is left unchanged.
            _componentType = ComponentType.BiQuad;
            enabled = true;
            filterType = FilterType.EQ;
            qSelection = QSelection.VariableQ;

            dQ = data.dQ;
            iFrequence = data.iFrequence;
            fGain = data.fGain;
        }
    }
}
