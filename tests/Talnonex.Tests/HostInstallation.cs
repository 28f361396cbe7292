using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Talnonex.AccuMarkUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talnonex.Tests
{
    /// <summary>
    /// What the host's installation leaves for a test: the RegistryKit values, the DataScan device
    /// keys and an installation folder; it starts from no Talnonex registry key, and all of it
    /// is removed again on Dispose.
    /// </summary>
    public sealed class HostInstallation : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public HostInstallation()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Talnonex", false);
            Directory.CreateDirectory(Path.Combine(Folder, "userroot", "system", "state"));
            SetValue("InstallationDrive", Folder + Path.DirectorySeparatorChar);
            ForgetDevices();
        }

        public void SetValue(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Talnonex\RegistryKit"))
                key.SetValue(name, value);
        }

        /// <summary>Mono's registry keeps key names in lower case, so tests name them so.</summary>
        public void AddDiskArea(string device, string area)
        {
            Registry.CurrentUser.CreateSubKey(@"Software\Talnonex\DataScan\" + device + "\\" + area).Close();
        }

        public void WriteStateFile(string name, string text)
        {
            File.WriteAllText(Path.Combine(Folder, "userroot", "system", "state", name), text);
        }

        /// <summary>StorageAreas builds its device list once per process.</summary>
        public static void ForgetDevices()
        {
            typeof(StorageAreas).GetField("m_allDevices", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Talnonex", false);
            Directory.Delete(Folder, true);
            ForgetDevices();
        }
    }
}
