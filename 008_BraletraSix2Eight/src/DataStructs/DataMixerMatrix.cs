/*
 * One mixer matrix of 10 rows by 8 values plus threshold, preset overrides, routing and trigger
 * settings, and its conversion to and from a 90-byte device block. GetByteArray writes the 80
 * matrix values column by column as signed 7-bit magnitudes and appends ten setting bytes.
 * SetDataFromByteArray reads that layout back, or, for any other length, a square block of
 * unsigned values scaled by 1.28.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.Communication;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataMixerMatrix
    {
        [XmlElement(ElementName = "DataMatrix")]
        public DataMixerMatrixData[] DataMatrix;

        [XmlElement(ElementName="Enabled")]
        public bool Enabled;
        [XmlElement(ElementName="Threshold")]
        public int Threshold;
        [XmlElement(ElementName="PresetSettings")]
        public MixerPresetSettings PresetSettings;
        [XmlElement(ElementName = "RoutingInformation")]
        public int RoutingInformation;
        [XmlElement(ElementName = "InputSignalTrigger")]
        public int InputSignalTrigger;
        [XmlElement(ElementName = "BackfadeDelay")]
        public int BackfadeDelay = 5;

        public DataMixerMatrix()
        {
            PresetSettings = new MixerPresetSettings();
            DataMatrix = new DataMixerMatrixData[10];
            for (int i = 0; i < DataMatrix.Length; i++)
			{
                DataMatrix[i] = new DataMixerMatrixData();
			}
        }

        public byte[] GetByteArray(PresetDefinition preset)
        {
            // Offsets 80 to 89 below are fixed, so the layout only holds together with 10 rows of
            // 8 values, giving 90 bytes.
            int numVariables = DataMatrix[0].Data.Length; //Should be 8 in general
            byte[] retval = new byte[(DataMatrix.Length * numVariables) + 10];

            // Transpose matrix upon generation
            int byteArrayPosition = 0;
            // Column i, row j lands at byte i × 10 + j, so row 3 of column 1 is byte 13.
            for (int i = 0; i < DataMatrix[0].Data.Length; i++)
            {
                for (int j = 0; j < DataMatrix.Length; j++)
                {
                    int value = DataMatrix[j].Data[i];
                    // The magnitude is scaled by 0.635 and rounded, and bit 7 marks the sign: 40
                    // gives 25 and -40 gives 153, and magnitudes up to 200 fit in seven bits.
                    retval[byteArrayPosition] = (byte)Math.Round((Math.Abs(value) * 0.635f));
					if (value < 0) // negative values, set bit
					{
						retval[byteArrayPosition] |= 128;
					}
                    byteArrayPosition++;
                }
            }

            // Prepare additional settings
            retval[80] = (byte)Program._dataSettingsOverview[(int)preset].mixer.MixerMatrix[0].RoutingInformation; // Routing from mixer matrix 0; used as global setting
            // Undefined overrides are written as the preset number itself, so these bytes always
            // name a concrete preset.
            retval[81] = (byte)(PresetSettings.EQ == PresetDefinition.Undefined ? preset : PresetSettings.EQ);
            retval[82] = (byte)(PresetSettings.Filter == PresetDefinition.Undefined ? preset : PresetSettings.Filter);
            retval[83] = (byte)(PresetSettings.Delay == PresetDefinition.Undefined ? preset : PresetSettings.Delay);
            retval[84] = (byte)InputSignalTrigger;
            retval[85] = (byte)BackfadeDelay;
            retval[86] = (Enabled ? (byte)Threshold : (byte)255);
            retval[87] = 0;
            retval[88] = 0;
            retval[89] = 0;

            return retval;
        }

        public void SetDataFromByteArray(byte[] byteArray)
        {
            int lenght = byteArray.Length;
            // 90 bytes is the length GetByteArray produces; any other length takes the
            // square-matrix path below.
            if (lenght == 90)
            {
                int byteArrayPos = 0;
                int result = 0;
                for (int i = 0; i < DataMatrix[0].Data.Length; i++)
                {
                    for (int j = 0; j < DataMatrix.Length; j++)
                    {
                        bool negativeValues = (byteArray[byteArrayPos] & 128) == 128;
                        // Decoding divides the low seven bits by 0.635, so 25 becomes 39 before
                        // the MixFixHelper lookup, which substitutes a mapped value when one
                        // exists.
                        int value = (int)Math.Round((byteArray[byteArrayPos] & 127) / (float)0.635);

                        if (MixFixHelper.Data.TryGetValue(value, out result))
                        {
                            value = result;
                        }
                       
                        if (negativeValues)
                        {
                            value *= -1;
                        }
                        DataMatrix[j].Data[i] = value;
                        byteArrayPos += 1;
                    }
                }

				RoutingInformation = byteArray[80];
				PresetSettings.EQ = byteArray[81] != 255 ? (PresetDefinition)byteArray[81] : PresetDefinition.Undefined;
				PresetSettings.Filter = byteArray[82] != 255 ? (PresetDefinition)byteArray[82] : PresetDefinition.Undefined;
				PresetSettings.Delay = byteArray[83] != 255 ? (PresetDefinition)byteArray[83] : PresetDefinition.Undefined;
				// 255 in byte 86 marks the threshold as disabled.
				Threshold = byteArray[86];
				Enabled = Threshold != 255;
				// Trigger and backfade bytes are only taken from firmware 1.6 on; with earlier
				// firmware both fields keep their current values.
				if (DataExchanger.GetFirmwareVersion() >= 1.6f)
				{
					InputSignalTrigger = byteArray[84];
					BackfadeDelay = byteArray[85];
				}
			}
			else //Older firmware version
            {
                // Reads floor(sqrt(length)) squared bytes in the same column-major order without
                // sign bits, e.g. 64 bytes give 8 × 8 and a raw 128 becomes 100; size must stay at
                // most 8 because Data has eight entries, and an empty array changes nothing.
                int size = (int)Math.Sqrt(byteArray.Length);
                int byteArrayPosition = 0;
                int data = 0;
                for (int i = 0; i < size; ++i)
                {
                    for (int j = 0; j < size; ++j)
                    {
                        data = byteArray[byteArrayPosition];
                        DataMatrix[j].Data[i] = (int)Math.Round(data / 1.28f);
                        byteArrayPosition += 1;
                    }
                }
            }
        }
    }
}
