/*
 * Checks AMUtils' lookups: item-type codes to names, type and status pairs to image-list indexes,
 * a filter string to the position of a file pattern, and a folder to a destination string.
 */
using System.IO;
using Talnonex.AccuMarkUtils;
using Xunit;

namespace Talnonex.Tests
{
    public class AMUtilsTests
    {
        [Fact]
        public void ItemTypeNamesAndImageIndexes()
        {
            Assert.Equal("MODEL", AMUtils.GetItemTypeName(4));
            // A code with no name comes back as its number written as text.
            Assert.Equal("99", AMUtils.GetItemTypeName(99));
            Assert.Equal(12, AMUtils.GetImageIndex(ItemTypes.MODEL, Status.WARNING));
            Assert.Equal(43, AMUtils.GetImageIndex(ItemTypes.DIGITIZE_DATA, Status.FATAL));
            Assert.Equal(26, AMUtils.GetImageIndex(ItemTypes.ROOT, Status.INFO));
        }

        [Fact]
        public void FilterIndexAndDestinationFolder()
        {
            // The result is a 1-based position over the filter's description|pattern pairs. It
            // matches on the pattern or, regardless of case, on the description, and 0 means no
            // pair matched.
            Assert.Equal(2, AMUtils.GetLastFileTypeIndex("*.*", "Text|*.txt|All|*.*"));
            Assert.Equal(1, AMUtils.GetLastFileTypeIndex("TEXT", "Text|*.txt|All|*.*"));
            Assert.Equal(0, AMUtils.GetLastFileTypeIndex("*.dxf", "Text|*.txt|All|*.*"));

            string folder = Path.Combine(Path.GetTempPath(), "orders");
            Assert.Equal(folder, AMUtils.FormatDestination(folder));
            // A null folder gives an empty string, and a path comes back unchanged.
            Assert.Equal(string.Empty, AMUtils.FormatDestination(null));
        }
    }
}
