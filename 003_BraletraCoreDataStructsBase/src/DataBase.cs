using System.Xml.Serialization;

namespace Braletra.Core.DataStructs.Base
{
    /// <summary>
    /// Base struct for all lib data structs.
    /// </summary>
    public class DataBase
    {
		/// <summary>
		/// Defines the type of the component which are used within the LaPlace interface.
		/// Used for loading and assigning the corresponding parameters to the component
		/// and deciding which individual window should be opened.
		/// </summary>
		public enum ComponentType
		{
			/// <summary>
			/// No valid ComponentType
			/// </summary>
			None = -1,
			/// <summary>
			/// Delay component
			/// </summary>
			Delay = 0,
			/// <summary>
			/// Gain component
			/// </summary>
			Gain = 1,
			/// <summary>
			/// Biquad filter component
			/// </summary>
			BiQuad = 2,
			/// <summary>
			/// Phaseshift filter component
			/// </summary>
			PhaseShift = 3,
		}

        /// <summary>
        /// Remember positions for channels using the LaPlace.Output component.
        /// Do not change this, since the enum index is written to the embedded result files.
        /// </summary>
        public enum FrontRear
        {
            /// <summary>
            /// No valid setting
            /// </summary>
            None = -1,
            /// <summary>
            /// Front setting
            /// </summary>
            Front = 0,
            /// <summary>
            /// Rear setting
            /// </summary>
            Rear = 1,
        }

		/// <summary>
		/// Remember mappings for inputs.
		/// Do not change this, since the enum index is written to the embedded result files.
		/// </summary>
		public enum ChannelSelection
		{
			/// <summary>
			/// No channel mapping
			/// </summary>
			None = -1,
			/// <summary>
			/// Mapping for channel 1 to 2, related to LaPlace.TransmissionGateway
			/// </summary>
			Ch1_2 = 0,
			/// <summary>
			/// Mapping for channel 1, related to LaPlace.Input input name.
			/// </summary>
			Ch1 = 0,
			/// <summary>
			/// Mapping for channel 3 to 4, related to LaPlace.TransmissionGateway
			/// </summary>
			Ch3_4 = 1,
			/// <summary>
			/// Mapping for channel 2, related to LaPlace.Input input name.
			/// </summary>
			Ch2 = 1,
			/// <summary>
			/// Mapping for channel 5 to 6, related to LaPlace.TransmissionGateway
			/// </summary>
			Ch5_6 = 2,
			/// <summary>
			/// Mapping for channel 3, related to LaPlace.Input input name.
			/// </summary>
			Ch3 = 2,
			/// <summary>
			/// Mapping for channel 7 to 8, related to LaPlace.TransmissionGateway
			/// </summary>
			Ch7_8 = 3,
			/// <summary>
			/// Mapping for channel 4, related to LaPlace.Input input name.
			/// </summary>
			Ch4 = 3,
			/// <summary>
			/// Mapping for channel 1 to 2, 3 to 4 I/O for the DSP-EQ, related to LaPlace.TransmissionGateway
			/// </summary>
			ChEQIn12 = 3,
			/// <summary>
			/// Mapping for channel 5, related to LaPlace.Input input name.
			/// </summary>
			Ch5 = 4,
			/// <summary>
			/// Mapping for channel 5 to 6, 7 to 8 I/O for the DSP-EQ, related to LaPlace.TransmissionGateway
			/// </summary>
			ChEQIn34 = 4,
			/// <summary>
			/// Mapping for channel 6, related to LaPlace.Input input name.
			/// </summary>
			Ch6 = 5,
			/// <summary>
			/// Mapping for channel 5 to 6, 10 to 11 I/O for the DSP-EQ, related to LaPlace.TransmissionGateway
			/// </summary>
			ChEQIn56 = 5,
			/// <summary>
			/// Mapping for channel 7, related to LaPlace.Input input name.
			/// </summary>
			Ch7 = 6,
			/// <summary>
			/// Mapping for channel 8, related to LaPlace.Input input name.
			/// </summary>
			Ch8 = 7,
			/// <summary>
			/// Mapping for channel 9, related to LaPlace.Input input name.
			/// </summary>
			Ch9 = 8,
			/// <summary>
			/// Mapping for channel 10, related to LaPlace.Input input name.
			/// </summary>
			Ch10 = 9,
			/// <summary>
			/// Mapping for channel 11, related to LaPlace.Input input name.
			/// </summary>
			Ch11 = 10,
			/// <summary>
			/// Mapping for channel 12, related to LaPlace.Input input name.
			/// </summary>
			Ch12 = 11,
			/// <summary>
			/// Mapping for all channels.
			/// </summary>
			All = 12,
		}
		/// <summary>
		/// The component index used for storing it within XML formats.
		/// </summary>
		[XmlAttribute(
            AttributeName = "ComponentIndex")]
        public int _componentIndex;
        /// <summary>
        /// The component type Gain, Delay, BiQuad or PhaseShift.
        /// </summary>
        [XmlAttribute(
        AttributeName = "ComponentType")]
        public ComponentType _componentType = ComponentType.None;
    }
}
