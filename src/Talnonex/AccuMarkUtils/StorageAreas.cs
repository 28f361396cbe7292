using System;
using System.Collections.Specialized;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.IO;

namespace Talnonex.AccuMarkUtils
{
    /// <summary>
    /// Lists storage devices and their storage areas, splits and joins "SD:SA" strings, and maps
    /// them to DOS paths. Devices come from the registry, from files under the installation drive,
    /// or from DataInterface.
    /// </summary>
    public class StorageAreas
    {
        private const string APPLICATION_SUBKEY = @"Software\Talnonex\Silhouette 2000";
        private const string PathToConfigDisk = "userroot\\system\\state\\";

        private const string PathToConfigReg = @"Software\Talnonex\DataScan";

        /// <summary>
        /// Static, yet the constructor below resets it, so creating an instance throws away any
        /// cached device list and the next read of AllDevices builds it again.
        /// </summary>
        private static System.Collections.Specialized.StringCollection m_allDevices;
        public StorageAreas()
        {
            m_allDevices = null;
        }
        
        public static System.Collections.Specialized.StringCollection AllDevices
        {
            get
            {
                // The list is built once, on first read. Later registry or file changes are not
                // seen until the field is reset to null.
                if (m_allDevices == null)
                {
                    m_allDevices = new System.Collections.Specialized.StringCollection();
                    GetDiskDevices();
                    // DataInterface is consulted only when the registry yields no disk devices.
                    // When disk devices exist, the SQL devices from dsnmap.txt are appended to
                    // them.
                    if (m_allDevices.Count == 0)
                    {
                        m_allDevices.AddRange(DataInterface.GetSD());
                    }
                    else
                    {
                        GetSQLDevices();
                    }
                }
                return m_allDevices;
            }
        }

        /// <summary>
        /// Adds each match to m_allDevices as well as to the returned list. m_allDevices must
        /// already exist, so call this through AllDevices or after GetDiskDevices. Returns null
        /// when dsnmap.txt is absent.
        /// </summary>
        public static System.Collections.Specialized.StringCollection GetSQLDevices()
        {
            System.Collections.Specialized.StringCollection devicesSD = new System.Collections.Specialized.StringCollection();
            string pathToMap = Talnonex.RegistryKit.AMRegistryKit.GetInstallationDrive() + PathToConfigDisk + "dsnmap.txt";
            string contents = string.Empty;

            if (!File.Exists(pathToMap))
                return null;

            using (StreamReader reader = new StreamReader(pathToMap))
            {
                contents = reader.ReadToEnd();
                reader.Close();
            }

            // Captures a digit, a colon and everything up to the next comma. In "a,0:3|SQL:|O:\,b"
            // it captures "0:3|SQL:|O:\".
            Regex reg = new Regex(@"(\d:[^,]+)");
            MatchCollection match = reg.Matches(contents);

            foreach (Match device in match)
            {
                Group g = device.Groups[1];
                devicesSD.Add(g.Value);
                m_allDevices.Add(g.Value);
            }

            return devicesSD;
        }

        /// <summary>
        /// Returns null when the .lst file is missing, and an empty list for an empty file. Each
        /// line becomes one area, unchanged.
        /// </summary>
        public static System.Collections.Specialized.StringCollection GetSQLAreasForDevice(string deviceServer)
        {

            System.Collections.Specialized.StringCollection storageAreasSA = new System.Collections.Specialized.StringCollection();

            //deal with simple, "~0:3|SQL:|O:\"
            //stuff is pulled from "~0:3|SQL:|O:\userroot\system\state\3.lst"
            //deviceServer get's passed in as "0:3|SQL:|O:\"
            //we just need the "~0:3|SQL:|O:\userroot\system\state\3.lst"

                string[] split = deviceServer.Split(":|".ToCharArray(), 3);
                // The number between the first colon and the first "|", so for "0:3|SQL:|O:\" and
                // for "0:3" this is "3". An input with no colon throws IndexOutOfRangeException here.
                string deviceServerNumber = split[1];
                string configFile = Talnonex.RegistryKit.AMRegistryKit.GetInstallationDrive() + PathToConfigDisk + deviceServerNumber + ".lst";

                //make sure the file exists
                if (!File.Exists(configFile))
                    return null;


                //empty the StringCollection
                storageAreasSA.Clear();

                //read the file line by line
                using (StreamReader reader = new StreamReader(configFile))
                {
                    while (!reader.EndOfStream)
                    {
                        //add each line to the tmp StringCollection
                        storageAreasSA.Add(reader.ReadLine());
                    }
                    reader.Close();
                }

            return storageAreasSA;
        }

        /// <summary>
        /// Collects every "letter-colon" match found in the subkey names under
        /// HKCU\Software\Talnonex\DataScan. Matches are added to the returned list and to
        /// m_allDevices, so calling this twice adds them to m_allDevices twice.
        /// </summary>
        public static StringCollection GetDiskDevices()
        {
            StringCollection devices = new StringCollection();
            if (m_allDevices == null)
            {
                m_allDevices = new System.Collections.Specialized.StringCollection();
            }


            // \D matches any non-digit, not only letters, so "-:" or ":" preceded by a space also
            // match. Digit-led names are left to the SQL path.
            Regex reg = new Regex(@"\D:");      //i know that all devices should be a letter followed by a colon...

            MatchCollection matches;

            RegistryKey baseKey = Registry.CurrentUser.OpenSubKey(PathToConfigReg);
            
            if (baseKey != null)
            { 
                //get all the device sub-Keys
                string[] deviceKeys = baseKey.GetSubKeyNames();

                //check if each name is a device (a letter followed by colon)
                foreach (string str in deviceKeys)
                {
                    matches = reg.Matches(str);
                    foreach (Match deviceMatch in matches)
                    {
                        devices.Add(deviceMatch.Groups[0].Value);
                        m_allDevices.Add(deviceMatch.Groups[0].Value);
                    }
                }
                baseKey.Close();
            }
            return devices;
        }

        /// <summary>
        /// Each subkey name under the device key is one area name. A null or empty device gives an
        /// empty list, not null.
        /// </summary>
        public static StringCollection GetDiskAreasForDevice(string deviceServer)
        {
            StringCollection storageAreasSA = new StringCollection();

            if (string.IsNullOrEmpty(deviceServer))
                return storageAreasSA;

            RegistryKey baseKey = Registry.CurrentUser.OpenSubKey(PathToConfigReg + "\\" + deviceServer);

            if (baseKey != null)
            {
                //get all the sub-Keys
                string[] areaKeys = baseKey.GetSubKeyNames();

                foreach (string str in areaKeys)
                {
                    //since it's just a String Collection get all SA names and add them to the Collection
                    //the Appropriate Dialogs will add the layers to the String if needed
                    storageAreasSA.Add(str);
                }
                baseKey.Close();
            }
            return storageAreasSA;
        }

        /// <summary>
        /// A leading digit selects the SQL lookup, any other first character the registry lookup. A
        /// null or empty device throws at Substring.
        /// </summary>
        public static StringCollection GetAreasForDevice(string device)
        {
            StringCollection storageAreas;

             if (Talnonex.Utils.OtherUtils.IsNumeric(device.Substring(0, 1)))
            {
                storageAreas = GetSQLAreasForDevice(device);
            }
             else
            {
                storageAreas = GetDiskAreasForDevice(device);
            }

             // GetSQLAreasForDevice returns null when its .lst file is missing, so this makes the
             // later count check safe.
             if (storageAreas == null)
             {
                 storageAreas = new System.Collections.Specialized.StringCollection();
             }

             if (storageAreas.Count == 0)
             {
                 storageAreas.AddRange(DataInterface.GetSA(device));
             }
            //since the SQL Store is returning these as lower
            //I need them to be upper to be consistant
            for (int i = 0; i < storageAreas.Count; i++)
            {
                storageAreas[i] = storageAreas[i].ToUpper();

            }
            return storageAreas;
        }

        private static void RefreshSQLDrives()
        {
            DataInterface.gendb_RefreshSQLDrives();
            //need to go through the layers as well
            for (char i = '0'; i <= '9'; ++i)
            {
                DataInterface.gendb_RefreshNameCache(i);
            }

        }
        public static ConversionUtility.DataTypes.StorageArea SplitDosPath(string path)
        {
            ConversionUtility.DataTypes.StorageArea sa = StorageAreas.SplitStorageArea(path);
            // A path with no area part, such as "C:", gets the root "\\" so a directory can still
            // be built from it.
            if (sa.SA == string.Empty)
            {
                sa.SA = "\\";
            }
            
            return sa;
        }
        /// <summary>
        /// Splits a (string of) SD and SA into a struct SD, SA
        /// </summary>
        /// <param name="sa"></param>
        /// <returns></returns>
        public static ConversionUtility.DataTypes.StorageArea SplitStorageArea(string sa)
        {
            ConversionUtility.DataTypes.StorageArea storageArea = new ConversionUtility.DataTypes.StorageArea();

            // Splits at the first colon only. "0:pro_data" gives SD "0:" and SA "pro_data";
            // "pro_data" gives an empty SD. The colon stays on SD so that merging restores the
            // input.
            string[] split = sa.Split(":".ToCharArray(), 2);
            if (split != null)
            {
                if (split.Length == 1)
                {
                    storageArea.SD = string.Empty;
                    storageArea.SA = split[0];
                }
                else
                {
                    storageArea.SD = split[0] + ":";
                    storageArea.SA = split[1];
                }
            }
            return storageArea;            
        }

        /// <summary>
        /// Merge the SD and SA in a StorageArea to create a fully qualified SD, SA (e.g., 0:pro_data)
        /// </summary>
        /// <param name="sa"></param>
        /// <returns></returns>
        public static string MergeStorageArea(ConversionUtility.DataTypes.StorageArea sa)
        {
            // Plain concatenation. It relies on SD still carrying its colon, as SplitStorageArea
            // leaves it.
            return sa.SD + sa.SA;
        }

        /// <summary>
        /// Merge the SD and SA to create a fully qualified SD, SA (e.g., 0:pro_data)
        /// </summary>
        /// <param name="sd"></param>
        /// <param name="sa"></param>
        /// <returns></returns>
        public static string MergeStorageArea(string sd, string sa)
        {
            return sd + sa;
        }

        /// <summary>
        /// Get the DOS path corresponding to the given SD and SA.
        /// </summary>
        /// <param name="sd"></param>
        /// <param name="sa"></param>
        /// <returns></returns>
        public static string GetWorkingStorageArea(string sd, string sa)
        {
            string result = sd + "\\userroot\\storage\\" + sa;
            return result.ToLower();
        }

        /// <summary>
        /// Get the DOS path corresponding to the given area (SD and SA).
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        public static string GetWorkingStorageArea(string area)
        {
            ConversionUtility.DataTypes.StorageArea storageArea = SplitStorageArea(area);
            return GetWorkingStorageArea(storageArea.SD, storageArea.SA);
        }
    }
}
