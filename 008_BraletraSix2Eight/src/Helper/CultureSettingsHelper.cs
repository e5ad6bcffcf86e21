using System.Linq;

namespace Braletra.Six2Eight.Helper
{
    /// <summary>
    /// Stores the chosen UI language under HKCU as an index string. GetCultureIndex and
    /// GetCultureCode must keep the same index order.
    /// </summary>
    internal class CultureSettingsHelper
    {
        #region Public Methods

        /// <summary>
        /// Gets the culture code of the current user from the registry.
        /// </summary>
        public static int GetCultureCodeFromRegistry()
        {
            // Returns -1 when the key or the CultureIndex value is absent. A non-string or
            // non-numeric stored value throws.
            int userCulture = -1;

            // The path is always read from the English resources, so the key does not move with
            // the UI language.
            System.Globalization.CultureInfo greatestSupportedCulture = new System.Globalization.CultureInfo("en");

            // open our registry subkey with the path relative to HKCU: HKEY_CURRENT_USER\RegistryCurrentUserPath
            Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Localization.Resources.ResourceManager.GetString("RegistryCurrentUserPath", greatestSupportedCulture));
            // if the subkey exists, ...
            if (softwareKey != null)
            {
                // ... receive the value "CultureIndex" if there exist any, otherwise receive null
                string currentUserCultureIdentifierString = (string)softwareKey.GetValue("CultureIndex");
                // if there exist a registry entry for this user and culture, ...
                if (currentUserCultureIdentifierString != null)
                {
                    // ... translate the string into a number
                    userCulture = int.Parse(currentUserCultureIdentifierString);
                }
                softwareKey.Close();
            }

            return userCulture;
        }

        /// <summary>
        /// Saves the culture code into the registry.
        /// </summary>
        /// <param name="currentCultureIndex">Index of the current culture.</param>
        public static void SetCultureCodeToRegistry(int currentCultureIndex)
        {
            // Same English lookup as GetCultureCodeFromRegistry, so both methods use the same key.
            System.Globalization.CultureInfo greatestSupportedCulture = new System.Globalization.CultureInfo("en");

            // the path to the registry key (realtive to HKCU: HKEY_CURRENT_USER\RegistryCurrentUserPath).
            string regkey = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString("RegistryCurrentUserPath", greatestSupportedCulture);

            // Select the subkey HKEY_CURRENT_USER\RegistryCurrentUserPath
            Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regkey);

            // If the subkey does not exist ...
            if (softwareKey == null)
            {
                // ... it will be created
                softwareKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regkey);
            }

            // Store the unter the key and the current path the value "CultureIndex" with the type string.
            Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\" + regkey, "CultureIndex", currentCultureIndex.ToString());

            // Close access to the registry
            softwareKey.Close();
        }

        /// <summary>
        /// Gets the index of the culture corresponding to the given string identifier.
        /// </summary>
        /// <param name="shortIdentifier">The short identifier.</param>
        /// <returns>The equivalent index for the culture.</returns>
        public static int GetCultureIndex(string shortIdentifier)
        {
            // Upper-casing makes "de" and "DE" equivalent. A null identifier throws.
            switch (shortIdentifier.ToUpper())
            {
                case "DE":
                    return 0;

                case "EN":
                    return 1;

                case "ES":
                    return 2;

                case "IT":
                    return 3;

                case "JA":
                    return 4;

                case "NL":
                    return 5;

                case "NO":
                    return 6;

                case "PT":
                    return 7;

                case "RU":
                    return 8;

                case "SV":
                    return 9;

                case "TR":
                    return 10;

                case "ZH":
                    return 11;

                // Unknown identifiers, including "ZH-CN", fall back to 0 (DE), unlike
                // GetCultureCode, which falls back to EN.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of GetCultureIndex. Any index outside 0 to 11, including the -1 for "nothing
        /// stored", yields "EN".
        /// </summary>
        public static string GetCultureCode(int index)
        {
            switch (index)
            {
                case 0:
                    return "DE";

                case 1:
                    return "EN";

                case 2:
                    return "ES";

                case 3:
                    return "IT";

                case 4:
                    return "JA";

                case 5:
                    return "NL";

                case 6:
                    return "NO";

                case 7:
                    return "PT";

                case 8:
                    return "RU";

                case 9:
                    return "SV";

                case 10:
                    return "TR";

                // Only index 11 returns a region-specific code. GetCultureIndex matches only the
                // bare "ZH", so "zh-CN" maps back to 0.
                case 11:
                    return "zh-CN";

                default:
                    return "EN";
            }
        }

        #endregion Public Methods
    }
}
