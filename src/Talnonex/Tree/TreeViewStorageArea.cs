using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Talnonex.AccuMarkUtils;
using Talnonex.RegistryKit;

namespace Talnonex.Tree
{
    /// <summary>
    /// A tree with one top-level node per disk device, followed by one per SQL device, each with
    /// its storage areas as child nodes. Selecting an area reports the chosen device and area
    /// through StorageAreaChanged.
    /// </summary>
    public class TreeViewStorageArea : TreeView
    {
        public delegate void StorageAreaChangedDelegate(object sender, string SD, string SA, bool fEnabled);
        private event StorageAreaChangedDelegate StorageAreaChangedHandler;
        /// <summary>
        /// The add and remove accessors combine handlers onto the private delegate field, with no
        /// locking, so subscriptions are expected to come from the UI thread.
        /// </summary>
        public event StorageAreaChangedDelegate StorageAreaChanged
        {
            add
            {
                StorageAreaChangedHandler = (StorageAreaChangedDelegate)System.Delegate.Combine(StorageAreaChangedHandler, value);
            }
            remove
            {
                StorageAreaChangedHandler = (StorageAreaChangedDelegate)System.Delegate.Remove(StorageAreaChangedHandler, value);
            }
        }

        public delegate void StorageAreaDblClickDelegate(object sender, EventArgs e);
        private event StorageAreaDblClickDelegate StorageAreaDblClickHandler;
        public event StorageAreaDblClickDelegate StorageAreaDblClick
        {
            add
            {
                StorageAreaDblClickHandler = (StorageAreaDblClickDelegate)System.Delegate.Combine(StorageAreaDblClickHandler, value);
            }
            remove
            {
                StorageAreaDblClickHandler = (StorageAreaDblClickDelegate)System.Delegate.Remove(StorageAreaDblClickHandler, value);
            }
        }

        #region Private Data Members

        private string m_path;  // To be used in the AVS to provide a complete 
                                // path for MOLI to import/export instead of 
                                // a location in the app.config.
        string m_storageArea;
        string m_storageDevice;
        ImageList imageListSA;
        private System.ComponentModel.IContainer components;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the full path for MOLI.
        /// </summary>
        public string SelectedPath
        {
            get { return m_path; }
            set { m_path = value; }
        }
        public string StorageArea
        {
            get { return m_storageArea; }
            set { m_storageArea = value; }
        }

        public string StorageDevice
        {
            get { return m_storageDevice; }
            set { m_storageDevice = value; }
        }
        #endregion
        #region Constructors and Destructors
        public TreeViewStorageArea()
        {
            InitializeComponent();
            // The image list must be set before any nodes are added. Index 1 is the closed folder
            // and index 2 is the open folder used for selected areas.
            ImageList = imageListSA;

            AfterSelect += new TreeViewEventHandler(TreeViewStorageArea_AfterSelect);
            DoubleClick += new EventHandler(TreeViewStorageArea_DoubleClick);
            
            // The starting selection comes from the registry values. fillFolderBrowserTree uses
            // them to find the node to preselect.
            StorageArea = AMRegistryItems.StorageArea;
            StorageDevice = AMRegistryItems.StorageDevice;
        }

        /// <summary>
        /// Nodes are added without clearing first, so calling this twice lists every device twice.
        /// </summary>
        public void InitFolderTreeView()
        {
            fillFolderBrowserTree();
        }

        #endregion
        #region Event Handlers
        private void TreeViewStorageArea_DoubleClick(object sender, EventArgs e)
        {
            if (StorageAreaDblClickHandler != null)
            {
                StorageAreaDblClickHandler(sender, e);
            }
        }

        /// <summary>
        /// This method fills the folder tree view box with all of the 
        /// available disk and SQL storage devices and their storage areas,
        /// and selects the current storage area if it is found.
        /// </summary>
        private void fillFolderBrowserTree()
        {
            TreeNode tnDisk;
            TreeNode tnArea;
            StringCollection diskCollection;
            StringCollection areaCollection;

            int diskSelectIndex = -1;
            int areaSelectIndex = -1;
            // diskItem keeps counting through both the disk loop and the SQL loop, so it always
            // matches the index of the node in Nodes. After an exception it is set to the count
            // of Nodes, whether or not the device's node was added.
            int diskItem = 0;
            int areaItem = 0;
            bool selectDisk = false;

            diskCollection = StorageAreas.GetDiskDevices();

            if (diskCollection != null)
            {
                foreach (string item in diskCollection)
                {
                    try
                    {
                        // Check to see if the items are selected storage devices.
                        if (item == StorageDevice)
                        {
                            diskSelectIndex = diskItem;
                            selectDisk = true;
                        }
                        tnDisk = new TreeNode(item);
                        Nodes.Add(tnDisk);
                        // Get all of the storage areas.
                        areaCollection = StorageAreas.GetDiskAreasForDevice(tnDisk.Text);

                        // Check to see if the items are selected storage areas.
                        areaItem = 0;
                        foreach (string areaName in areaCollection)
                        {
                            if (selectDisk && diskSelectIndex == diskItem && areaName == StorageArea)
                            {
                                areaSelectIndex = areaItem;
                            }
                            tnArea = new TreeNode(areaName);
                            tnArea.ImageIndex = 1;
                            tnDisk.Nodes.Add(tnArea);
                            areaItem++;
                        }
                        diskItem++;
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc.Message);
                        diskItem = Nodes.Count;
                    }
                }
            }

            // Now get SQL drives
            diskCollection = StorageAreas.GetSQLDevices();

            if (diskCollection != null)
            {
                foreach (string item in diskCollection)
                {
                    try
                    {
                        // If no disk device is selected, search
                        // for the device in the server name.
                        if (!selectDisk && item.Contains(StorageDevice))
                        {
                            diskSelectIndex = diskItem;
                            areaItem = 0;
                            selectDisk = true;
                        }

                        tnDisk = new TreeNode(item);
                        Nodes.Add(tnDisk);
                        areaCollection = StorageAreas.GetSQLAreasForDevice(tnDisk.Text);
                        areaItem = 0;
                        foreach (string areaName in areaCollection)
                        {
                            if (selectDisk && diskSelectIndex == diskItem && areaName == StorageArea)
                            {
                                areaSelectIndex = areaItem;
                            }
                            tnArea = new TreeNode(areaName);
                            tnArea.ImageIndex = 1;
                            tnDisk.Nodes.Add(tnArea);
                            areaItem++;
                        }
                        diskItem++;
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc.Message);
                        diskItem = Nodes.Count;
                    }
                }
            }

            // If the storage device or storage areas were found, select it
            // in the tree view, thereby causing the AfterSelect to fire.
            if (diskSelectIndex != -1 && areaSelectIndex != -1)
            {
                // Setting SelectedNode raises AfterSelect, which overwrites SelectedPath,
                // StorageDevice and StorageArea and fires StorageAreaChanged during filling.
                SelectedNode = Nodes[diskSelectIndex].Nodes[areaSelectIndex];
            }
        }

        /// <summary>
        /// This code provides the proper folder image when a node in the
        /// tree view is selected.  In addition, it also tells the SU form
        /// that an entry was selected and will either enable or disable the
        /// OK and Apply buttons depending on whether or not the entry selected
        /// is a root folder of the storage device/area.
        /// </summary>
        /// <param name="sender">Control sending the event.</param>
        /// <param name="e">Parameters containing the event.</param>
        private void TreeViewStorageArea_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Any letter or digit followed by a colon counts as a device node. This means an area
            // name such as "a:" would also be treated as a device.
            Regex regExp = new Regex("[0-9a-zA-Z]:");
            MatchCollection mc = regExp.Matches(e.Node.Text);

            // Check to make sure that the tree node does not
            // contain the colon.  If the text does contain the
            //colon, it is a disk node and can't be selected.
            if (mc.Count == 0)
            {
                e.Node.SelectedImageIndex = 2;
                string[] split = { ":" };
                // The device is taken as the parent's text up to its first colon. For example,
                // parent "C:\Data" and area "Shirts" give StorageDevice "C:" and SelectedPath
                // "C:Shirts".
                string[] strLocation = e.Node.Parent.Text.Split(split, 2, StringSplitOptions.None);
                SelectedPath = strLocation[0] + ":" + e.Node.Text;
                StorageDevice = strLocation[0] + ":";
                StorageArea = e.Node.Text;
                if (StorageAreaChangedHandler != null)
                {
                    StorageAreaChangedHandler(this, StorageDevice, StorageArea, true);
                }
            }
            else
            {
                // Choosing a device node clears the selection and reports false, so the listener
                // can disable its OK and Apply buttons.
                SelectedPath = String.Empty;
                StorageDevice = String.Empty;
                StorageArea = String.Empty;
                if (StorageAreaChangedHandler != null)
                {
                    StorageAreaChangedHandler(this, StorageDevice, StorageArea, false);
                }
            }
        }
        #endregion
        #region Windows Form Designer generated code

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Talnonex.Tree.TreeViewStorageArea));
            this.imageListSA = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageListSA
            // 
            this.imageListSA.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSA.ImageStream")));
            this.imageListSA.Images.SetKeyName(0, "Disk.ico");
            this.imageListSA.Images.SetKeyName(1, "Folder.ico");
            this.imageListSA.Images.SetKeyName(2, "FolderOpen.ico");
            this.imageListSA.TransparentColor = System.Drawing.Color.Transparent;
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
