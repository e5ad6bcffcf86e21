/*
 * Holds a two-part operating system version, major and minor, that is read from XML as
 * MajorVersion and MinorVersion elements, built from two numbers or a dotted string, and compared
 * field by field with another instance.
 */
namespace Braletra.Core.SelfUpdater
{
    using System;
    using System.Xml.Serialization;

    public class OSVersion
    {
        [XmlElement(ElementName = "MajorVersion")]
        public Int32 MajorVersion;
        [XmlElement(ElementName = "MinorVersion")]
        public Int32 MinorVersion;

        public OSVersion()
        {
        }

        /// <summary>
        /// Parsing goes through FromString, so the same format rules and exceptions apply here.
        /// </summary>
        public OSVersion(string version)
        {
            this.FromString(version);
        }

        public OSVersion(int major, int minor)
        {
            this.MajorVersion = major;
            this.MinorVersion = minor;
        }

        /// <summary>
        /// Parses a version string and fills this OSVersion
        /// </summary>
        /// <param name="version">the version as string</param>
        public void FromString(string version)
        {
            // Only the first two dot-separated parts are read, so "6.1.7601" gives major 6 and
            // minor 1 and drops the rest. A string with no dot makes strVersions[1] throw
            // IndexOutOfRangeException, and a non-numeric part throws FormatException from
            // Convert.ToInt32.
            var strVersions = version.Split(new[] { '.' });
            this.MajorVersion = Convert.ToInt32(strVersions[0]);
            this.MinorVersion = Convert.ToInt32(strVersions[1]);
        }

        /// <summary>
        /// Checks if this version is equal to the given
        /// </summary>
        /// <param name="objToTest">the OSVersion to test</param>
        /// <returns></returns>
        public bool IsEqual(OSVersion objToTest)
        {
            if (this.MajorVersion == objToTest.MajorVersion &&
               this.MinorVersion == objToTest.MinorVersion)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if the given version is equal to or greater than this one
        /// </summary>
        /// <param name="objToTest">the OSVersion to test</param>
        /// <returns></returns>
        public bool IsEqualOrGreater(OSVersion objToTest)
        {
            // The test is made from the given version's side. With this at 6.1, a given 6.2 or 7.0
            // returns true, 6.1 returns true, and 6.0 returns false, so callers read it as
            // "objToTest is at least this".
            if (this.MajorVersion < objToTest.MajorVersion ||
               (this.MajorVersion == objToTest.MajorVersion && this.MinorVersion <= objToTest.MinorVersion))
            {
                return true;
            }
            return false;
        }
    }
}
