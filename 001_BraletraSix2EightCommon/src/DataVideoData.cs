/*
 * Holds video file names keyed by integer index, plus a subdirectory, as XML under a "VideoData"
 * root; a new instance starts with ten empty mappings.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Braletra.Six2Eight.Common
{
  public class DataVideoMapping
  {
    [XmlElement(ElementName="Index")]
    public int Index;
    [XmlElement(ElementName="FileName")]
    public string FileName = "";
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to build instances.
    /// </summary>
    public DataVideoMapping()
    {

    }
    public DataVideoMapping(int index, string filename)
    {
      this.Index = index;
      this.FileName = filename;
    }
  }
  
  [XmlRoot("VideoData")]
  public class DataVideoData
  {
    public const string version = "1.00";
    [XmlElement(ElementName="VideoMapping")]
    public DataVideoMapping[] VideoMapping;

    [XmlElement(ElementName="SubDirectory")]
    public string SubDirectory = "";

    public DataVideoData()
    {
      // Each of the ten slots gets an object with Index 0 and an empty FileName, so no entry is
      // null.
      VideoMapping = new DataVideoMapping[10];
      for(int i = 0; i < VideoMapping.Length; i++)
      {
        VideoMapping[i] = new DataVideoMapping();
      }
    }
  }
}
