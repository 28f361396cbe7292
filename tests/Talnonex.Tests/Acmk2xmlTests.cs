/*
 * Checks acmk2xml's listing and model conversion against the sample store. Each call writes an
 * ArrayOfDataItem XML file, and ReadItems turns that file into name.type strings. The constructor
 * points the host at the sample store before each test, and Dispose deletes the temporary file
 * again. Calls return 0 on success and nonzero for an unknown area, a wrong item or a missing
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Talnonex.AccuMarkUtils;
using Xunit;

namespace Talnonex.Tests
{
    public class Acmk2xmlTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own temporary
        /// file.
        /// </summary>
        readonly string xmlFile = Path.GetTempFileName();

        public Acmk2xmlTests()
        {
            SampleStore.Use();
        }

        public void Dispose()
        {
            File.Delete(xmlFile);
        }

        string[] ReadItems()
        {
            using (var reader = new StreamReader(xmlFile))
            {
                var items = (ArrayOfDataItem)new XmlSerializer(typeof(ArrayOfDataItem)).Deserialize(reader);
                // The type is its number, for example SHIRT.12 for a model.
                return items.DataItem.Select(i => i.name + "." + i.type).ToArray();
            }
        }

        [Fact]
        public void EnumeratesTheItemsOfAnArea()
        {
            Assert.Equal(0, acmk2xml.EnumerateItems("C:", "DATA", xmlFile, ""));
            Assert.Equal(9, ReadItems().Length);
            Assert.Contains("SHIRT.12", ReadItems());

            Assert.Equal(0, acmk2xml.EnumerateItemsOfType((int)acmk2xml.AccuMarkDataType.Model, "C:", "DATA", xmlFile, ""));
            Assert.Equal(new[] { "SHIRT.12" }, ReadItems());

            int[] listed = { (int)acmk2xml.AccuMarkDataType.GradeRuleTable, (int)acmk2xml.AccuMarkDataType.Model };
            // The count 2 says how many entries of listed to use. The result order is not relied
            // on, so it is sorted before comparing.
            Assert.Equal(0, acmk2xml.EnumerateItemsOfTypes(listed, 2, "C:", "DATA", xmlFile, ""));
            Assert.Equal(new[] { "A1-LADIES.23", "MENS.23", "SHIRT.12" }, ReadItems().OrderBy(i => i));

            int leftOut = (int)acmk2xml.AccuMarkDataType.GradeRuleTable;
            // Leaving out grade rule tables keeps 7 of the 9 items, so the area holds two rule
            // tables, A1-LADIES and MENS.
            Assert.Equal(0, acmk2xml.EnumerateItemsNotOfTypes(ref leftOut, 1, "C:", "DATA", xmlFile, ""));
            Assert.Equal(7, ReadItems().Length);
            Assert.DoesNotContain("MENS.23", ReadItems());

            Assert.NotEqual(0, acmk2xml.EnumerateItems("C:", "NO-AREA", xmlFile, ""));
        }

        [Fact]
        public void ConvertsAModelToXmlAndBackUnderAnotherName()
        {
            Assert.Equal(0, acmk2xml.ConvertModelToXML("C:", "DATA", "SHIRT", xmlFile, ""));
            Assert.Equal(new[] { "SHIRT.12" }, ReadItems());
            // FRONT exists in the area but is not a model, so the conversion fails.
            Assert.NotEqual(0, acmk2xml.ConvertModelToXML("C:", "DATA", "FRONT", xmlFile, ""));

            try
            {
                // The XML written above is read back in under a new name, and the new item's file
                // must match that XML text exactly. The finally block removes the copy so the
                // store is unchanged for other tests.
                Assert.Equal(0, acmk2xml.ConvertXMLtoModel(xmlFile, "", "C:", "DATA", "SHIRT-COPY"));
                Assert.Equal("SHIRT-COPY", DataInterface.GetDefaultModel("C:DATA", "SHIRT-COPY"));
                Assert.Equal(File.ReadAllText(xmlFile), File.ReadAllText(Path.Combine(SampleStore.Folder, "C:", "DATA", "SHIRT-COPY.12")));
            }
            finally
            {
                File.Delete(Path.Combine(SampleStore.Folder, "C:", "DATA", "SHIRT-COPY.12"));
            }
            // An input file that does not exist gives a nonzero result.
            Assert.NotEqual(0, acmk2xml.ConvertXMLtoModel(xmlFile + ".missing", "", "C:", "DATA", "SHIRT-COPY"));
        }
    }
}
