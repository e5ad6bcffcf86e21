/*
 * Holds the list of published versions deserialized from the downloaded versions XML and picks the
 * best update for the running OS. LoadFromFile appends the file's entries to availableVersions.
 * NewVersionAvailable then scans that list against the current app version and
 * Environment.OSVersion and returns the chosen entry's download and news URLs. SaveToFile writes
 * the same XML shape, so LoadFromFile can read its output back.
 */
namespace Braletra.Core.SelfUpdater
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class Versions
    {
        /// <summary>
        /// This field is public so XmlSerializer includes it, and each item is written with the
        /// element names set on VersionsInfo.
        /// </summary>
        public List<VersionsInfo> availableVersions;

        public Versions()
        {
            this.availableVersions = new List<VersionsInfo>();
        }

        /// <summary>
        /// This method is for test and demo only it shows how to create a serialized containing
        /// the available versions
        /// </summary>
        /// <param name="nameAndPath"></param>
        /// <returns></returns>
        public bool SaveToFile(string nameAndPath)
        {
            bool contentSaved = false;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Versions));
            try
            {
                // FileMode.Create replaces an existing file. Only IOException is caught, so
                // contentSaved stays false on I/O errors while other exceptions reach the caller.
                using (System.IO.FileStream fStream = new System.IO.FileStream(nameAndPath, System.IO.FileMode.Create))
                {
                    xmlSerializer.Serialize(fStream, this);
                    contentSaved = true;
                }
            }
            catch (System.IO.IOException)
            {
            }
            return contentSaved;
        }

        /// <summary>
        /// Deserializes the downloaded VersionsInformation file
        /// </summary>
        /// <param name="nameAndPath"></param>
        /// <returns></returns>
        public bool LoadFromFile(string nameAndPath)
        {
            bool versionsLoaded = false;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Versions));
            try
            {
                // Only a missing file is caught and turned into false. Invalid XML makes
                // Deserialize throw InvalidOperationException, which reaches the caller.
                using (System.IO.FileStream fStream = new System.IO.FileStream(nameAndPath, System.IO.FileMode.Open))
                {
                    // Entries are appended rather than replacing the list, so loading twice on one
                    // instance keeps both sets, duplicates included.
                    Versions tmpVersions = (Versions)xmlSerializer.Deserialize(fStream);
                    foreach (VersionsInfo version in tmpVersions.availableVersions)
                    {
                        availableVersions.Add(version);
                    }
                    versionsLoaded = true;
                }
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            return versionsLoaded;
        }

        /// <summary>
        /// Searches in the list of available versions if there is a version which fit to the currently
        /// running OS and which is newer than the current one and sends back a download URL
        /// </summary>
        /// <param name="appVersion">the version to test</param>
        /// <param name="downloadURL">if a new version is available the download url is availabe there</param>
        /// <returns>true= new version available false=this is the most actual version</returns>
        public bool NewVersionAvailable(VersionsInfo appVersion, out string downloadURL, out string newsURL)
        {
            var newVersionAvailable = false;
            downloadURL = string.Empty;
            newsURL = string.Empty;
            // Only the major and minor parts of the running OS are compared, so an OS reporting
            // 10.0.19045 is treated as 10.0.
            var OSVers = new OSVersion(System.Environment.OSVersion.Version.Major, System.Environment.OSVersion.Version.Minor);
            // get the newest 
            VersionsInfo newestVersion = new VersionsInfo();
            foreach (VersionsInfo vers in this.availableVersions)
            {
                // Skips entries whose minimum OS is above the running OS. With the OS at 6.1, an
                // entry needing 6.2 is skipped and an entry needing 6.0 is kept.
                if (vers.minOSVersion.IsEqualOrGreater(OSVers))
                {
                    // check the app version first
                    if (vers.IsVersionGreater(appVersion))
                    {
                        // now search the right version for the os, and the newest one of that os
                        if (newestVersion.minOSVersion.IsEqualOrGreater(vers.minOSVersion) &&
                            (!newestVersion.minOSVersion.IsEqual(vers.minOSVersion) || vers.IsVersionGreater(newestVersion)))
                        {
                            downloadURL = vers.URL;
                            newestVersion = vers;
                            newsURL = vers.NewsURL;
                            newVersionAvailable = true;
                        }
                    }
                }
            }
            return newVersionAvailable;
        }
    }
}
