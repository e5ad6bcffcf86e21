/*
 * Describes one published build: a four-part version number, a description, the download and news
 * URLs, and the minimum OS it needs, with the XML element names fixed by attributes. The same type
 * also holds the running application's version, parsed from a dotted string, and IsVersionGreater
 * compares the four parts in order.
 */
namespace Braletra.Core.SelfUpdater
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Describes a version available on the download site
    /// </summary>
    public class VersionsInfo
    {
        [XmlElement(ElementName = "MajorVersion")]
        public Int32 MajorVersion;
        [XmlElement(ElementName = "MinorVersion")]
        public Int32 MinorVersion;
        [XmlElement(ElementName = "ServicePackVersion")]
        public Int32 ServicePackVersion;
        [XmlElement(ElementName = "BuildNumber")]
        public Int32 BuildNumber;
        [XmlElement(ElementName = "Description")]
        public string Description;
        [XmlElement(ElementName = "DownloadURL")]
        public string URL;
        [XmlElement(ElementName = "MinimumOSVersion")]
        public OSVersion minOSVersion;
        [XmlElement(ElementName = "NewsFileURL")]
        public string NewsURL;

        public VersionsInfo()
        {
            // minOSVersion is created up front so a default instance compares as minimum OS 0.0
            // instead of null. Versions relies on this for its starting candidate, and entries
            // deserialized without a MinimumOSVersion element also keep 0.0.
            this.minOSVersion = new OSVersion();
        }

        public VersionsInfo(string version)
        {
            this.minOSVersion = new OSVersion();
            GetVersionFromString(version);
        }

        /// <summary>
        /// Parses the version string and fills our version structure
        /// </summary>
        /// <param name="version">the version to get</param>
        public void GetVersionFromString(string version)
        {
            var strVersions = version.Split(new[] { '.' });
            this.MajorVersion = Convert.ToInt32(strVersions[0]);
            this.MinorVersion = Convert.ToInt32(strVersions[1]);
            this.ServicePackVersion = Convert.ToInt32(strVersions[2]);
            this.BuildNumber = Convert.ToInt32(strVersions[3]);
        }

        /// <summary>
        /// Checks if the instance version is greater than the given one
        /// </summary>
        /// <param name="version">version to check against the instance version</param>
        /// <returns>true= instance version is greater than version to test</returns>
        public bool IsVersionGreater(VersionsInfo version)
        {
            if (this.MajorVersion > version.MajorVersion ||
                (this.MajorVersion == version.MajorVersion && this.MinorVersion > version.MinorVersion) ||
                (this.MajorVersion == version.MajorVersion && this.MinorVersion == version.MinorVersion &&
                 this.ServicePackVersion > version.ServicePackVersion) ||
                (this.MajorVersion == version.MajorVersion && this.MinorVersion == version.MinorVersion &&
                 this.ServicePackVersion == version.ServicePackVersion && this.BuildNumber > version.BuildNumber))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the four version numbers and both URLs but leaves Description and minOSVersion
        /// unchanged.
        /// </summary>
        private void Copy(VersionsInfo version)
        {
            this.MajorVersion = version.MajorVersion;
            this.MinorVersion = version.MinorVersion;
            this.ServicePackVersion = version.ServicePackVersion;
            this.BuildNumber = version.BuildNumber;
            this.URL = version.URL;
            this.NewsURL = version.NewsURL;
        }
    }
}
