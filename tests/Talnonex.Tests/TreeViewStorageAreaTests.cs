/*
 * Exercises TreeViewStorageArea against a HostInstallation. Each test seeds disk areas, state
 * files and stored values, creates the control, calls InitFolderTreeView, then sets SelectedNode
 * and checks node texts, SelectedPath and StorageAreaChanged reports; the host is disposed when
 * its using block ends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Talnonex.Tree;
using Xunit;

namespace Talnonex.Tests
{
    public class TreeViewStorageAreaTests
    {
        [Fact]
        public void ListsDevicesPreselectsTheRegistryAreaAndReportsAChosenArea()
        {
            using (var host = new HostInstallation())
            {
                host.AddDiskArea("c:", "data");
                host.WriteStateFile("dsnmap.txt", "PRODUCTION,0:3,SERVER\n");
                host.WriteStateFile("3.lst", "PRODA\n");
                host.SetValue("StorageDevice", "c:");
                host.SetValue("StorageArea", "data");

                var tree = new TreeViewStorageArea();
                tree.CreateControl();
                var reports = new List<string>();
                // Each report joins device, area and the enabled flag, e.g. "c:data True"; the
                // first one arrives during InitFolderTreeView, from preselecting the stored area.
                tree.StorageAreaChanged += (sender, sd, sa, enabled) => reports.Add(sd + sa + " " + enabled);
                tree.InitFolderTreeView();

                Assert.Equal(new[] { "c:", "0:3" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("PRODA", tree.Nodes[1].Nodes[0].Text);
                Assert.Same(tree.Nodes[0].Nodes[0], tree.SelectedNode);

                tree.SelectedNode = tree.Nodes[1].Nodes[0];
                // The path's device part is "0:", not the parent node's text "0:3".
                Assert.Equal("0:PRODA", tree.SelectedPath);
                Assert.Equal(new[] { "c:data True", "0:PRODA True" }, reports);

                tree.SelectedNode = tree.Nodes[0];
                // Selecting a device node reports empty device and area with enabled False.
                Assert.Equal(" False", reports.Last());
            }
        }

        [Fact]
        public void TakesAnyDriveLetterAsADevice()
        {
            using (var host = new HostInstallation())
            {
                host.AddDiskArea("g:", "cuts");
                var tree = new TreeViewStorageArea();
                tree.CreateControl();
                tree.InitFolderTreeView();

                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Assert.Equal("g:cuts", tree.SelectedPath);
                tree.SelectedNode = tree.Nodes[0];
                // A device node alone gives an empty path.
                Assert.Equal(string.Empty, tree.SelectedPath);
            }
        }
    }
}
