using System;
using Microsoft.Win32;

namespace Talnonex.RegistryKit
{
    /// <summary>
    /// Reads the host's settings from HKEY_CURRENT_USER\Software\Talnonex\RegistryKit; each value is
    /// named as the member that reads it, and an absent value reads as an empty string.
    /// </summary>
    public class AMRegistryKit
    {
        private const string REGISTRY_KIT_SUBKEY = @"Software\Talnonex\RegistryKit";

        internal static string GetValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KIT_SUBKEY))
            {
                if (key == null)
                    return string.Empty;
                return Convert.ToString(key.GetValue(name, string.Empty));
            }
        }

        /// <summary>
        /// The installation folder, with its trailing separator.
        /// </summary>
        public static string GetInstallationDrive()
        {
            return GetValue("InstallationDrive");
        }
    }

    public class AMRegistryItems
    {
        public static string StorageDevice
        {
            get { return AMRegistryKit.GetValue("StorageDevice"); }
        }

        public static string StorageArea
        {
            get { return AMRegistryKit.GetValue("StorageArea"); }
        }
    }

    public class DCURegistryItems
    {
        public static string DCUImportStorage
        {
            get { return AMRegistryKit.GetValue("DCUImportStorage"); }
        }

        public static string DCUExportStorage
        {
            get { return AMRegistryKit.GetValue("DCUExportStorage"); }
        }
    }
}
