/*
 * Checks DataNode's tree over a DataTable whose rows hold the parent links, and how expanding,
 * collapsing and visibility write back to the Expanded and visible columns. loadRoots fills the
 * node, Level, nodeOrder and LastItem columns and returns the top nodes. Its second argument
 * decides whether empty rows are shown. The constructor builds the same five rows for each test.
 */
using System;
using System.Data;
using System.Linq;
using Talnonex.AccuMarkUtils;
using Talnonex.ConversionUtility.DataTypes;
using Xunit;

namespace Talnonex.Tests
{
    public class DataNodeTests
    {
        const int MODEL = (int)ItemTypes.MODEL, PIECE = (int)ItemTypes.PIECE, EMPTY = (int)Constants.DATA_EMPTY;
        readonly DataTable table = new DataTable();

        /// <summary>
        /// 1 (model) with 2 (piece, whose only child 3 is an empty row) and 4 (empty row); 5 (model).
        /// </summary>
        public DataNodeTests()
        {
            // These are the columns loadRoots reads and writes. Every row starts collapsed and
            // hidden, with no node and zero in the derived columns.
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("ParentID", typeof(int));
            table.Columns.Add("Expanded", typeof(bool));
            table.Columns.Add("visible", typeof(bool));
            table.Columns.Add("node", typeof(object));
            table.Columns.Add("nodeOrder", typeof(int));
            table.Columns.Add("itemType", typeof(int));
            table.Columns.Add("LastItem", typeof(bool));
            table.Columns.Add("Level", typeof(int));
            AddRow(1, null, MODEL);
            AddRow(2, 1, PIECE);
            AddRow(3, 2, EMPTY);
            AddRow(4, 1, EMPTY);
            AddRow(5, null, MODEL);
        }

        void AddRow(int id, int? parent, int itemType)
        {
            // A top-level row has DBNull as its ParentID.
            table.Rows.Add(id, parent.HasValue ? (object)parent.Value : DBNull.Value, false, false, null, 0, itemType, false, 0);
        }

        DataNode Node(int id)
        {
            // IDs start at 1 and rows are added in ID order, so row id-1 holds node id.
            return (DataNode)table.Rows[id - 1]["node"];
        }

        bool[] VisibleRows()
        {
            return table.Rows.Cast<DataRow>().Select(r => (bool)r["visible"]).ToArray();
        }

        [Fact]
        public void LoadsTheTreeModel()
        {
            DataNode[] roots = DataNode.loadRoots(table, false);

            Assert.Equal(new[] { Node(1), Node(5) }, roots);
            // A root has level 1. nodeOrder numbers the rows in tree order, which here matches the
            // order they were added.
            Assert.Equal(new[] { 1, 2, 3, 2, 1 }, table.Rows.Cast<DataRow>().Select(r => (int)r["Level"]));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, table.Rows.Cast<DataRow>().Select(r => (int)r["nodeOrder"]));
            // Node 1 has children and shows a plus. Node 2's only child is an empty row, hidden
            // while messages are off, so node 2 shows none.
            Assert.True(Node(1).ShowPlus);
            Assert.False(Node(2).ShowPlus);
            // LastItem marks the last among siblings, counting empty rows. Row 2 is not last
            // because row 4 follows it under node 1, and row 1 is not last because root 5 follows.
            Assert.Equal(new[] { false, true, true, true, true }, table.Rows.Cast<DataRow>().Select(r => (bool)r["LastItem"]));

            Node(1).Expand();
            Node(2).Expand();
            // Expanding 1 shows only 2, since 4 is an empty row, and expanding 2 shows nothing
            // more because 3 is empty. The roots' own visible column stays false.
            Assert.Equal(new[] { false, true, false, false, false }, VisibleRows());
            Node(1).Collapse();
            // Collapsing 1 hides its descendants as well.
            Assert.Equal(new[] { false, false, false, false, false }, VisibleRows());
            Node(1).Toggle();
            Assert.True(Node(1).Expanded);
            Assert.Equal(new[] { false, true, false, false, false }, VisibleRows());

            // Node 2 was left expanded, so its empty row shows too once messages are shown.
            DataNode.loadRoots(table, true);
            Node(1).Expand();
            // Rows 3 and 4 now show under the expanded nodes 1 and 2, while node 5 stays hidden.
            Assert.Equal(new[] { false, true, true, true, false }, VisibleRows());
        }

        [Fact]
        public void ExpandedAndVisibleSetters()
        {
            DataNode.loadRoots(table, false);

            Node(1).Expanded = true;
            Assert.True(Node(1).Expanded);
            // The setter writes the row's Expanded column and makes the children visible.
            Assert.True((bool)table.Rows[0]["Expanded"]);
            Assert.True(Node(2).Visible);

            Node(1).Expanded = false;
            Assert.False(Node(1).Expanded);
            Assert.False(Node(2).Visible);

            Node(1).Expanded = true;
            // Hiding an expanded node hides its children too. Showing it again sets the node's own
            // row visible along with its visible children.
            Node(1).Visible = false;
            Assert.Equal(new[] { false, false, false, false, false }, VisibleRows());
            Node(1).Visible = true;
            Assert.Equal(new[] { true, true, false, false, false }, VisibleRows());
        }
    }
}
