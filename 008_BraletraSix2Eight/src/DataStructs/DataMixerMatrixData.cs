/*
 * One matrix row holding eight integer mix values, allocated in the constructor.
 */
using System.Xml.Serialization;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataMixerMatrixData
    {
        [XmlElement(ElementName = "MatrixData")]
        public int[] Data;

        public DataMixerMatrixData()
        {
            Data = new int[8];
        }
    }
}
