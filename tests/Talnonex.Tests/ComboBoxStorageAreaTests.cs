/*
 * Draws one combo row onto a bitmap and checks where ink lands, to show that an area row is
 * indented by its level. DrawnCombo only exposes the protected OnDrawItem so the test can call it
 * with its own Graphics.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talnonex.Combo;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.Tree;
using Xunit;

namespace Talnonex.Tests
{
    public class ComboBoxStorageAreaTests
    {
        class DrawnCombo : ComboBoxStorageArea
        {
            public DrawnCombo(ArrayList rows) : base(rows) { }

            public void Draw(DrawItemEventArgs e)
            {
                OnDrawItem(e);
            }
        }

        [Fact]
        public void DrawsAnAreaRowIndentedByItsLevel()
        {
            var rows = new ArrayList { new StorageAreaInfo("C:", "", 0, 0, "Disk.ico"), new StorageAreaInfo("C:", "DATA", 1, 1, "Folder.ico") };
            // The icons come from a tree's image list, as in the example form.
            var combo = new DrawnCombo(rows) { ImageListCombo = new TreeViewStorageArea().ImageList };
            combo.Items.AddRange(rows.ToArray());

            using (var canvas = new Bitmap(200, 16))
            using (Graphics graphics = Graphics.FromImage(canvas))
            {
                graphics.Clear(Color.White);
                // Index 1 picks the DATA row at level 1. It is drawn black on white with no
                // selection state, so every non-white pixel comes from the icon or the text.
                combo.Draw(new DrawItemEventArgs(graphics, combo.Font, new Rectangle(0, 0, 200, 16), 1, DrawItemState.None, Color.Black, Color.White));

                // Level 1: nothing before the icon at x = 26, the text from x = 48.
                int[] inked = Enumerable.Range(0, 200).Where(x => Enumerable.Range(0, 16).Any(y => canvas.GetPixel(x, y).ToArgb() != Color.White.ToArgb())).ToArray();
                // The leftmost inked column must be exactly 26, so nothing at all is drawn in the
                // indent, and some ink at or past 48 shows the text.
                Assert.Equal(26, inked.Min());
                Assert.Contains(inked, x => x >= 48);
            }
        }
    }
}
