/*
 * Writes the host's registry settings for the store folder named by TALNONEX_HOST_STORE, then runs
 * one form that uses the library's storage-area controls and the host's open dialog.
 * InstallOnStore runs first, so the settings and DataScan keys exist before the form's constructor
 * asks StorageAreas for devices and areas and fills the tree. The installation drive points at the
 * store, and every device folder and area subfolder found there gets a matching registry key.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Talnonex.AccuMarkUtils;
using Talnonex.Combo;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.Tree;

namespace Talnonex.Example
{
    /// <summary>
    /// The library's example: one form with the storage-area tree, the storage-area drop-down, a
    /// checked rule-table box and the host's file dialog, on the store that TALNONEX_HOST_STORE
    /// names (see README).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            InstallOnStore(Environment.GetEnvironmentVariable("TALNONEX_HOST_STORE"));
            Application.Run(new ExampleForm());
        }

        /// <summary>
        /// The host installation's part: the RegistryKit values and the DataScan device keys.
        /// </summary>
        static void InstallOnStore(string store)
        {
            using (RegistryKey kit = Registry.CurrentUser.CreateSubKey(@"Software\Talnonex\RegistryKit"))
            {
                // AMRegistryKit.GetInstallationDrive returns this value as the installation
                // folder, and it is documented as ending with the separator, so one is appended
                // here.
                kit.SetValue("InstallationDrive", store + Path.DirectorySeparatorChar);
                // Mono's registry gives key names back in lower case.
                kit.SetValue("StorageDevice", "c:");
                // Device "c:" and area "data" name the default storage. DCUImportStorage names the
                // same storage in merged form, which StorageAreas.SplitStorageArea splits at the
                // colon into device and area.
                kit.SetValue("StorageArea", "data");
                kit.SetValue("DCUImportStorage", "C:DATA");
            }
            using (RegistryKey dataScan = Registry.CurrentUser.CreateSubKey(@"Software\Talnonex\DataScan"))
            {
                // Each first-level folder of the store counts as a device and each of its
                // subfolders as an area. For example, store/C:/DATA creates the nested keys C: and
                // DATA under DataScan. Each key is closed at once because nothing is written into
                // it.
                foreach (string device in Directory.GetDirectories(store))
                    foreach (string area in Directory.GetDirectories(device))
                        dataScan.CreateSubKey(Path.GetFileName(device) + "\\" + Path.GetFileName(area)).Close();
            }
        }
    }

    /// <summary>
    /// One window: the tree is docked on the left, and the drop-down, the rule-table box and an
    /// Open button sit at fixed positions to its right.
    /// </summary>
    class ExampleForm : Form
    {
        /// <summary>
        /// Kept as a field because the combo borrows its image list, the double-click handler reads
        /// SelectedPath, and OpenClick reads the current device and area.
        /// </summary>
        readonly TreeViewStorageArea tree = new TreeViewStorageArea();
        readonly TextBox ruleBox = new TextBox();
        /// <summary>
        /// The Validating handler passes this provider, which shows the validator's message beside
        /// ruleBox.
        /// </summary>
        readonly ErrorProvider errorProvider = new ErrorProvider();

        public ExampleForm()
        {
            Text = "Talnonex example";
            ClientSize = new System.Drawing.Size(440, 300);
            tree.Dock = DockStyle.Left;
            tree.Width = 200;
            // Both handlers only log to the console. StorageAreaChanged delivers the device, the
            // area and an enabled flag as separate arguments.
            tree.StorageAreaChanged += (sender, sd, sa, enabled) => Console.WriteLine("StorageAreaChanged: {0}{1} {2}", sd, sa, enabled);
            tree.StorageAreaDblClick += (sender, e) => Console.WriteLine("StorageAreaDblClick: {0}", tree.SelectedPath);

            // There is one level-0 row with the disk icon per device, followed by one level-1 row
            // with the folder icon for each of that device's areas, so the flat list reads in the
            // same order as the tree.
            ArrayList rows = new ArrayList();
            foreach (string device in StorageAreas.AllDevices)
            {
                rows.Add(new StorageAreaInfo(device, string.Empty, 0, 0, "Disk.ico"));
                foreach (string area in StorageAreas.GetAreasForDevice(device))
                    rows.Add(new StorageAreaInfo(device, area, 1, 1, "Folder.ico"));
            }
            // The same row list goes to the constructor and into Items. The icons come from the
            // tree's image list, so both controls show the same pictures.
            ComboBoxStorageArea combo = new ComboBoxStorageArea(rows);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.ImageListCombo = tree.ImageList;
            combo.Items.AddRange(rows.ToArray());
            combo.SetBounds(210, 10, 200, 24);

            ruleBox.SetBounds(210, 50, 200, 24);
            // With ConvertDirection.Import, the name is checked against the DCUImportStorage
            // storage, which InstallOnStore set to C:DATA. The tests show the same lookup on a SQL
            // storage.
            ruleBox.Validating += (sender, e) =>
                FormValidator.ValidateRuleTableInput(ruleBox, errorProvider, e, false, ConvertDirection.Import, true);

            Button open = new Button();
            open.Text = "Open...";
            open.SetBounds(210, 90, 100, 28);
            open.Click += OpenClick;

            Controls.AddRange(new Control[] { combo, ruleBox, open, tree });
            tree.InitFolderTreeView();
        }

        /// <summary>
        /// The store names its folders in upper case, Mono's registry gives them in lower case.
        /// </summary>
        void OpenClick(object sender, EventArgs e)
        {
            // MULTI_SELECT lets more than one item be picked. Handle passes this form's window
            // handle to the dialog.
            AccumarkDialogResult result = DataInterface.AMFileOpenDialog("Open", (uint)FileOpenDialogFlags.MULTI_SELECT,
                tree.StorageDevice.ToUpper(), tree.StorageArea.ToUpper(), string.Empty, string.Empty, true, false, Handle);
            // selectedObjects is a list, so ToArray gives Join its objects. An empty selection
            // prints nothing after the colon.
            Console.WriteLine("Selected: {0}", string.Join(", ", result.selectedObjects.ToArray()));
        }
    }
}
