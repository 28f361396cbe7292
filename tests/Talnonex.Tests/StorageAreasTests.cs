/*
 * Checks StorageAreas: splitting and merging device-and-area strings, and building the device and
 * area lists from the DataScan registry keys and the installation's state files.
 */
using System.Linq;
using Talnonex.AccuMarkUtils;
using Talnonex.ConversionUtility.DataTypes;
using Xunit;

namespace Talnonex.Tests
{
    public class StorageAreasTests
    {
        [Fact]
        public void StorageStrings()
        {
            // The device is the part up to and including the colon, and case is kept, so
            // "0:pro_data" splits into "0:" and "pro_data".
            StorageArea area = StorageAreas.SplitStorageArea("0:pro_data");
            Assert.Equal("0:", area.SD);
            Assert.Equal("pro_data", area.SA);
            Assert.Equal("0:pro_data", StorageAreas.MergeStorageArea(area));
            // With no colon the device is empty.
            Assert.Equal(string.Empty, StorageAreas.SplitStorageArea("pro_data").SD);
            // A device alone gives "\" as its area.
            Assert.Equal("\\", StorageAreas.SplitDosPath("C:").SA);
            Assert.Equal("c:\\userroot\\storage\\shirts", StorageAreas.GetWorkingStorageArea("C:Shirts"));
        }

        [Fact]
        public void DevicesAndAreasFromRegistryAndInstallationFolder()
        {
            using (var host = new HostInstallation())
            {
                host.AddDiskArea("c:", "data");
                host.AddDiskArea("c:", "shirts");
                // dsnmap.txt lists device 0:3, and 3.lst holds its areas one per line, which come
                // back upper-cased.
                host.WriteStateFile("dsnmap.txt", "PRODUCTION,0:3,SERVER\n");
                host.WriteStateFile("3.lst", "proda\nprodb\n");

                Assert.Equal(new[] { "c:", "0:3" }, StorageAreas.AllDevices.Cast<string>());
                // Creating an instance leaves the device list already built unchanged.
                new StorageAreas();
                Assert.Equal(new[] { "c:", "0:3" }, StorageAreas.AllDevices.Cast<string>());
                // Disk areas come from registry keys in no fixed order, so they are sorted before
                // comparing, and they come back upper-cased.
                Assert.Equal(new[] { "DATA", "SHIRTS" }, StorageAreas.GetAreasForDevice("c:").Cast<string>().OrderBy(a => a));
                Assert.Equal(new[] { "PRODA", "PRODB" }, StorageAreas.GetAreasForDevice("0:3").Cast<string>());
                // The full SQL form of the device finds the same areas as its short form.
                Assert.Equal(new[] { "PRODA", "PRODB" }, StorageAreas.GetAreasForDevice(@"0:3|SQL:|O:\").Cast<string>());
            }
        }
    }
}
