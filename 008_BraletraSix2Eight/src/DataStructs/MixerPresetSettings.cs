/*
 * Per-matrix preset overrides for EQ, filter and delay, where Undefined means
 * DataMixerMatrix.GetByteArray sends the matrix's own preset number instead. SetData routes a
 * PresetEnum to its field and ignores any other enum value.
 */
using System.Xml.Serialization;

using Braletra.Six2Eight.UserControls;

namespace Braletra.Six2Eight.DataStructs
{
    public class MixerPresetSettings
    {
        [XmlElement(ElementName = "EQ")]
        public PresetDefinition EQ = PresetDefinition.Undefined;
        [XmlElement(ElementName = "Filter")]
        public PresetDefinition Filter = PresetDefinition.Undefined;
        [XmlElement(ElementName = "Delay")]
        public PresetDefinition Delay = PresetDefinition.Undefined;

        public void SetData(PresetEnum type, PresetDefinition value)
        {
            switch (type)
            {
                case PresetEnum.EQ:
                    EQ = value;
                    break;
                case PresetEnum.Delay:
                    Delay = value;
                    break;
                case PresetEnum.Filter:
                    Filter = value;
                    break;
            }
        }
    }
}
