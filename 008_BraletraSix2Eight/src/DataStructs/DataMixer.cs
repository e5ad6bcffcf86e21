/*
 * Mixer section of a preset: four matrices plus a volume adaption flag and a switching-off delay,
 * with the constructor setting per-matrix defaults.
 */
using System.Linq;
using System.Xml.Serialization;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataMixer
    {
        [XmlElement(ElementName = "MixerMatrix")]
        public DataMixerMatrix[] MixerMatrix;

        [XmlElement(ElementName = "TriggerVolume")]
        public bool VolumeAdaption;

        [XmlElement(ElementName = "SwitchingOffDelay")]
        public int Delay = 6;

        public DataMixer()
        {
            MixerMatrix = new DataMixerMatrix[4];
            for (int i = 0; i < MixerMatrix.Count(); i++)
            {
                MixerMatrix[i] = new DataMixerMatrix();

                switch (i)
                {
                    case 0:
                        // In this running mode matrix 0 gets bit 0 of its routing set; the
                        // expression always yields 1, so any other routing bits are dropped.
                        if (Program.GetRunningMode() == RunningMode.Mode6to8AS)
                        {
                            MixerMatrix[i].RoutingInformation = ((MixerMatrix[i].RoutingInformation & 0x01) | 0x01);
                        }
                        break;
                    case 1:
                        // Matrices 1 to 3 get the default trigger inputs 5, 6 and 154;
                        // DeviceInformationData.UpdateTrigger later copies these three values into
                        // its trigger properties.
                        MixerMatrix[i].InputSignalTrigger = 5;
                        break;
                    case 2:
                        MixerMatrix[i].InputSignalTrigger = 6;
                        break;
                    case 3:
                        MixerMatrix[i].InputSignalTrigger = 154;
                        break;
                }
            }
        }
    }
}
