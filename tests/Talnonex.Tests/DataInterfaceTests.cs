/*
 * Checks DataInterface and the validators against the sample store: devices and areas, item lists,
 * default-item lookups, name normalizing, drill-hole layers, host settings and the open dialog.
 * The constructor sets the store variable for each test. Tests that need registry values wrap them
 * in HostInstallation, which starts from no Talnonex key and removes it again. The expected names
 * and counts are the store's contents; for example, C:DATA holds nine items.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talnonex.AccuMarkUtils;
using Talnonex.ConversionUtility.DataTypes;
using Xunit;

namespace Talnonex.Tests
{
    public class DataInterfaceTests
    {
        public DataInterfaceTests()
        {
            SampleStore.Use();
        }

        [Fact]
        public void DevicesAndAreasFromTheHost()
        {
            // Devices and areas come back in this fixed order, with 0: before C:.
            Assert.Equal(new[] { "0:", "C:" }, DataInterface.GetSD());
            Assert.Equal(new[] { "DATA", "PATTERNS" }, DataInterface.GetSA("C:"));

            // With no DataScan key in the registry, StorageAreas asks the host.
            using (new HostInstallation())
            {
                // HostInstallation clears the device list built earlier in the process, so this
                // call builds it afresh with no DataScan keys present.
                Assert.Equal(new[] { "0:", "C:" }, StorageAreas.AllDevices.Cast<string>());
                Assert.Equal(new[] { "PRODA" }, StorageAreas.GetAreasForDevice("0:").Cast<string>());
                Assert.Equal(new[] { "DATA", "PATTERNS" }, StorageAreas.GetAreasForDevice("C:").Cast<string>());
            }
        }

        [Fact]
        public void NotchAndRuleTablesAndStoragePaths()
        {
            Assert.Equal(new[] { "P-NOTCH" }, DataInterface.GetNotches("C:", "DATA"));
            Assert.Equal(new[] { "A1-LADIES", "MENS" }, DataInterface.GetRules("C:", "DATA"));
            // An area with no rule tables gives an empty list, not null.
            Assert.Empty(DataInterface.GetRules("C:", "PATTERNS"));

            // With no argument the default storage is C:DATA. In both cases the result is the
            // folder under the store, device first, then area.
            Assert.Equal(Path.Combine(SampleStore.Folder, "C:", "DATA"), DataInterface.GetDefaultStorage());
            Assert.Equal(Path.Combine(SampleStore.Folder, "0:", "PRODA"), DataInterface.GetDefaultStorage("0:PRODA"));
        }

        [Fact]
        public void DefaultItems()
        {
            Assert.Equal("SHIRT", DataInterface.GetDefaultModel("C:DATA", "SHIRT"));
            Assert.Equal("SHIRT-MK", DataInterface.GetDefaultMarker("C:DATA", "SHIRT-MK"));
            Assert.Equal("FRONT", DataInterface.GetDefaultPiece("C:DATA", "FRONT"));
            Assert.Equal("MENS", DataInterface.GetDefaultRuleTable("C:DATA", "MENS"));
            // A storage in the marked SQL notation, with a leading '~', is accepted as well.
            Assert.Equal("SQL-NOTCH", DataInterface.GetDefaultNotchTable("~0:PRODA", "SQL-NOTCH"));

            // An absent item, or one of another type, gives the default.
            Assert.Equal(string.Empty, DataInterface.GetDefaultModel("C:DATA", "FRONT"));
            Assert.Equal(string.Empty, DataInterface.GetDefaultMarker("C:DATA", "SHIRT"));
            Assert.Equal(string.Empty, DataInterface.GetDefaultPiece("C:PATTERNS", "FRONT"));
            // For notch, rule, annotation and plot tables, the fallback is a table of the
            // requested type from the area rather than an empty string. NOTCH-X is absent, so
            // P-NOTCH comes back, and MENS is a rule table, so the annotation lookup gives ANNOT.
            Assert.Equal("P-NOTCH", DataInterface.GetDefaultNotchTable("C:DATA", "NOTCH-X"));
            Assert.Equal("A1-LADIES", DataInterface.GetDefaultRuleTable("C:DATA", "P-NOTCH"));
            Assert.Equal("ANNOT", DataInterface.GetDefaultAnnotation("C:DATA", "MENS"));
            // Marker and piece plot parameters are different types, so each name falls back to the
            // other kind's table.
            Assert.Equal("P-MARKER-PLOT", DataInterface.GetDefaultMarkerPlotParam("C:DATA", "P-PIECE-PLOT"));
            Assert.Equal("P-PIECE-PLOT", DataInterface.GetDefaultPiecePlotParam("C:DATA", "P-MARKER-PLOT"));
        }

        [Fact]
        public void NormalizedNamesAndDrillHoleLayers()
        {
            // Normalizing trims both ends and upper-cases the name, and the inner space stays.
            Assert.Equal("SHIRT FRONT", DataInterface.NormalizeAMItemName("  shirt front "));

            // The test calls SetDrillHolesValues before reading the static lists it fills.
            DataInterface.SetDrillHolesValues();
            Assert.Equal(new[] { "DRILL", "HOLES" }, DataInterface.DrillHolesLayers);
            Assert.Equal(new[] { "INTERNAL=Internal cut", "MARKING=Marking line" },
                DataInterface.InternalLayers.Select(l => l.layer + "=" + l.label));
        }

        [Fact]
        public void HostSettings()
        {
            // Each getter returns the host's setting for the sample store as a number, and the
            // test pins the values the store holds.
            Assert.Equal(1, DataInterface.GetUOM());
            Assert.Equal(170, DataInterface.GetMaxCircularAngle());
            Assert.Equal(10, DataInterface.GetMinCircularAngle());
            Assert.Equal(150, DataInterface.GetInsertNonSmoothAngle());
            Assert.Equal(0.05, DataInterface.GetBezierChordHeight());
        }

        [Fact]
        public void FileOpenDialog()
        {
            // For one named model, result is true and SHIRT is the only selected object. The
            // result also reports the type code, the device, the storage and the storage's folder
            // under the store.
            AccumarkDialogResult one = DataInterface.AMFileOpenDialog("Open", (uint)FileOpenDialogFlags.SHOW_MODEL, "C:", "DATA", "", "SHIRT", false, false, IntPtr.Zero);
            Assert.True(one.result);
            Assert.Equal(new object[] { "SHIRT" }, one.selectedObjects.ToArray());
            Assert.Equal((int)LookupDataTypes.PMN_MODEL_DATA_TYPE, one.dataType);
            Assert.Equal("C:", one.device);
            Assert.Equal("DATA", one.storage);
            Assert.Equal(Path.Combine(SampleStore.Folder, "C:", "DATA"), one.dosPath);

            // With no name and the seventh argument true, every item of C:DATA comes back, nine in
            // all, and the first three are the alphabetically first names.
            AccumarkDialogResult all = DataInterface.AMFileOpenDialog("Open", 0, "C:", "DATA", "", "", true, false, IntPtr.Zero);
            Assert.Equal(9, all.count);
            Assert.Equal(new object[] { "A1-LADIES", "ANNOT", "FRONT" }, all.selectedObjects.GetRange(0, 3).ToArray());

            // An unknown name gives a false result, count 0 and an empty, non-null list.
            AccumarkDialogResult none = DataInterface.AMFileOpenDialog("Open", 0, "C:", "DATA", "", "NOPE", false, false, IntPtr.Zero);
            Assert.False(none.result);
            Assert.Equal(0, none.count);
            Assert.Empty(none.selectedObjects);
        }

        [Fact]
        public void RuleTableInputOnASqlStorage()
        {
            using (var host = new HostInstallation())
            {
                // The import storage is given in marked SQL notation, so the rule table is looked
                // up there: RULES-SQL exists in it, while MENS, a rule table of C:DATA, does not.
                host.SetValue("DCUImportStorage", "~0:PRODA");
                var box = new TextBox();
                var errors = new ErrorProvider();

                box.Text = "RULES-SQL";
                Assert.True(FormValidator.ValidateRuleTableInput(box, errors, new CancelEventArgs(), true, ConvertDirection.Import, false));

                box.Text = "MENS";
                var e = new CancelEventArgs();
                // A failed check puts the message on the box through the provider and, with the
                // fourth argument true, cancels the Validating event.
                Assert.False(FormValidator.ValidateRuleTableInput(box, errors, e, true, ConvertDirection.Import, false));
                Assert.Equal("This rule table does not exist in the storage area.", errors.GetError(box));
                Assert.True(e.Cancel);

                box.Text = "";
                // An empty box passes when the last argument is true, and the earlier message is
                // cleared.
                Assert.True(FormValidator.ValidateRuleTableInput(box, errors, new CancelEventArgs(), true, ConvertDirection.Import, true));
                Assert.Equal(string.Empty, errors.GetError(box));
            }
        }

        [Fact]
        public void AnnotationAndPlotParameterInputOnTheExportStorage()
        {
            using (var host = new HostInstallation())
            {
                // The export direction reads DCUExportStorage, set here to C:DATA.
                host.SetValue("DCUExportStorage", "C:DATA");
                var box = new TextBox();
                var errors = new ErrorProvider();

                box.Text = "MY-ANNOT";
                // MY-ANNOT passes when the second argument is the same name, even though C:DATA
                // has no such table. With ANNOT as the second argument, the same text fails.
                Assert.True(FormValidator.ValidateAnnotationInput(box, "MY-ANNOT", errors, new CancelEventArgs(), true, ConvertDirection.Export, false));
                var e = new CancelEventArgs();
                Assert.False(FormValidator.ValidateAnnotationInput(box, "ANNOT", errors, e, false, ConvertDirection.Export, false));
                Assert.Equal("This annotation table does not exist in the storage area.", errors.GetError(box));
                // The fifth argument false leaves the event uncancelled, so focus can move on
                // despite the error.
                Assert.False(e.Cancel);

                box.Text = "P-PIECE-PLOT";
                // P-PIECE-PLOT is a piece plot parameter, so it passes as Piece and fails as
                // Marker.
                Assert.True(FormValidator.ValidatePlotParameterInput(box, errors, new CancelEventArgs(), true, ConvertDirection.Export, PlotParameter.Piece));
                Assert.False(FormValidator.ValidatePlotParameterInput(box, errors, new CancelEventArgs(), true, ConvertDirection.Export, PlotParameter.Marker));
                Assert.Equal("This plot parameter table does not exist in the storage area.", errors.GetError(box));
            }
        }
    }
}
