/*
 * Complete preset, serialized under a PresetSettings root: delay, gain, filters, EQs, phase shift
 * and mixer sections, each built with its defaults in the constructor. Program keeps one of these
 * per preset, indexed by the preset number, and that is how DataMixerMatrix and
 * DeviceInformationData read it.
 */
using System.Xml.Serialization;

namespace Braletra.Six2Eight.DataStructs
{
    [XmlRoot("PresetSettings")]
    public class DataSettingsOverview
    {
        public const string version = "1.00";
        [XmlElement(ElementName = "Section-TimeDelay")]
        public DataTimeDelay timeDelay;
        [XmlElement(ElementName = "Section-GainLevel")]
        public DataLevel gainLevel;
        [XmlElement(ElementName = "Section-Filters")]
        public DataFilters Filters;
        [XmlElement(ElementName = "Section-EQ")]
        public DataEQs EQs;
        [XmlElement(ElementName = "Section-Phaseshift")]
        public DataPhaseShift phaseShift;
        [XmlElement(ElementName = "Mixer-Settings")]
        public DataMixer mixer;

        public DataSettingsOverview()
        {
            timeDelay = new DataTimeDelay();
            gainLevel = new DataLevel();
            Filters = new DataFilters();
            EQs = new DataEQs();
            phaseShift = new DataPhaseShift();
            mixer = new DataMixer();
        }
    }
}
