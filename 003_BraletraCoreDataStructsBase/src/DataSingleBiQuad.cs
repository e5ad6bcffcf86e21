using System.Xml.Serialization;

namespace Braletra.Core.DataStructs.Base
{
    /// <summary>
    /// BiQuad structure to store the parameters from the Biquad view model.
    /// </summary>
    public class DataSingleBiQuad
		: DataBase
	{
		/// <summary>
		/// Set the filter type.
		/// </summary>
		public enum QSelection
		{
			/// <summary>
			/// No filter setting.
			/// </summary>
			Undefined = -1,
			/// <summary>
			/// Linkwitz filters.
			/// </summary>
			Linkwitz = 0,
			/// <summary>
			/// Bessel filters.
			/// </summary>
			Bessel = 1,
			/// <summary>
			/// Butterworth filters.
			/// </summary>
			Butterworth = 2,
			/// <summary>
			/// Tschebicheff filters.
			/// </summary>
			Tschebyscheff = 3,
			/// <summary>
			/// Variable Q filters, with direct input for a Q parameter.
			/// </summary>
			VariableQ = 4
		}
		/// <summary>
		/// SlewRate setting for biquad filters.
		/// Lower pass and upper pass filters are limited in their direct access.
		/// There are known more helpfull slewrates for: 6dB, 12dB, 18dB, 24dB 
		/// </summary>
		public enum SlewRate
		{
			/// <summary>
			/// Undefined setting.
			/// </summary>
			SRUndefined = -1,
			/// <summary>
			/// 6 dB filterrate.
			/// </summary>
			SR6DB = 0,
			/// <summary>
			/// 12 dB filterrate.
			/// </summary>
			SR12DB = 1,
			/// <summary>
			/// 18 dB filterrate.
			/// </summary>
			SR18DB = 2,
			/// <summary>
			/// 24 dB filterrate.
			/// </summary>
			SR24DB = 3
		}
		/// <summary>
		/// Set the filter type.
		/// </summary>
		public enum FilterType
		{
			/// <summary>
			/// No filter type.
			/// </summary>
			None = -1,
			/// <summary>
			/// High pass filter.
			/// </summary>
			HighPass = 0,
			/// <summary>
			/// Lower pass filter.
			/// </summary>
			LowPass = 1,
			/// <summary>
			/// Band pass filter.
			/// </summary>
			BandPass = 2,
			/// <summary>
			/// Notch filter.
			/// </summary>
			Notch = 3,
			/// <summary>
			/// High shelf filter.
			/// </summary>
			HighShelf = 4,
			/// <summary>
			/// Lower shelf filter.
			/// </summary>
			LowShelf = 5,
			/// <summary>
			/// EQ filter.
			/// </summary>
			EQ = 6,
			/// <summary>
			/// All pass single filter.
			/// </summary>
			AllPassSingle = 7,
			/// <summary>
			/// All pass double filter.
			/// </summary>
			AllPassDouble = 8,
			/// <summary>
			/// Band stop filter.
			/// </summary>
			BandStop = 9
		}
		/// <summary>
		/// If the Biquad filter is enable.
		/// </summary>
		[XmlElement(
			ElementName = "Enabled")]
		public bool enabled = false;
		/// <summary>
		/// Frequency of the filter in Hz.
		/// </summary>
		[XmlElement(
			ElementName ="FilterFrequence")]
		public int iFrequence;
		/// <summary>
		/// Define the Q-Factor.
		/// Only if the QSelection is set to VariableQ.
		/// </summary>
		[XmlElement(
			ElementName ="Q-Factor")]
		public double dQ = 0;
		/// <summary>
		/// Gain of the filter.
		/// </summary>
		[XmlElement(
			ElementName ="Gain")]
		public float fGain = 0;

		/// <summary>
		/// The filter type.
		/// </summary>
		[XmlElement(
			ElementName ="FilterType")]
		public FilterType filterType = FilterType.None;
		/// <summary>
		/// Slew rate - Lower pass and upper pass filters only.
		/// </summary>
		[XmlElement(
			ElementName ="SlewRate")]
		public SlewRate slewRate = SlewRate.SRUndefined;

		/// <summary>
		/// Set filter type.
		/// </summary>
		[XmlElement(
			ElementName ="Predefined-Q")]
		public QSelection qSelection = QSelection.Undefined;
        /// <summary>
        /// Initialize the component and store the corresponding type.
        /// </summary>
        public DataSingleBiQuad()
        {
            // The base field defaults to None, so every BiQuad instance is tagged here; XML
            // readers and loaders use this type to pick the matching parameters and window.
            _componentType = DataBase.ComponentType.BiQuad;
        }

		/// <summary>
		/// Makes a 1:1 copy of the class including component type.
		/// </summary>
		/// <param name="data"></param>
		public void Copy(DataSingleBiQuad data)
		{
            // The component type is copied as well, so a DataSingleEQ copied from a plain BiQuad
            // keeps the source type. _componentIndex is not copied and keeps its current value. A
            // null argument throws NullReferenceException.
            _componentType = data._componentType;
			// Every serialized BiQuad field is assigned here. A new field added to the class must
			// be added both here and in IsEqual, or copies and comparisons will silently ignore
			// it.
			dQ = data.dQ;
			enabled = data.enabled;
			fGain = data.fGain;
			filterType = data.filterType;
			iFrequence = data.iFrequence;
			qSelection = data.qSelection;
			slewRate = data.slewRate;
        }

		/// <summary>
		/// Compares both classes
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool IsEqual(DataSingleBiQuad data)
        {
            // The check uses exact equality on the double Q and the float gain, so values that
            // differ only by rounding, for example after an XML round trip through text, compare
            // as unequal. _componentIndex is not compared, so the same filter at two indices
            // counts as equal. A null argument throws.
            return _componentType == data._componentType &&
                dQ == data.dQ && enabled == data.enabled &&
                fGain == data.fGain && filterType == data.filterType
                && iFrequence == data.iFrequence && qSelection == data.qSelection
                && slewRate == data.slewRate;
        }
	}
}
