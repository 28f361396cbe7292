/*
 * Declares entry points of the native acmk2xml library, which list the items of a storage area or
 * convert single items between that storage and XML files. Each call names a drive and area, an
 * item name where one is converted, and an XML file plus schema, and returns an int from the
 * native side. No CharSet or EntryPoint is given. Strings therefore cross as ANSI, and each entry
 * point is looked up by the method's own name.
 */
using System.Runtime.InteropServices;

namespace Talnonex.AccuMarkUtils
{
    /// <summary>
    /// Declarations of the native acmk2xml conversion functions.
    /// </summary>
    public class acmk2xml
    {
        #region DLL and Enums

        /// <summary>
        /// Values reach the enumerate functions as raw ints, so the numbers rather than the names
        /// are what the native side receives; renumbering a member changes what is requested.
        /// </summary>
        public enum AccuMarkDataType : int
        {
            Invalid = 0,
            Alteration = 1,
            Annotation = 2,
            BlockBuffer = 3,
            Cut = 4,
            RawPiece = 5,
            LayLimits = 6,
            LayRules = 7,
            Macro = 8,
            Marker = 9,
            MarkerExtension = 10,
            Matching = 11,
            Model = 12,
            Order = 13,
            CutParameterTable = 14,
            LayRuleSearchParameterTable = 15,
            MarkerPlotParameterTable = 16,
            NotchParameterTable = 17,
            PiecePlotParameterTable = 18,
            UserEnvironmentParameterTable = 19,
            Piece = 20,
            PieceList = 21,
            Plot = 22,
            GradeRuleTable = 23,
            SizeCode = 24,
            Text = 25,
            PlotParameterTable = 26,
            DigitizeData = 27,
            StorageArea = 28
        }

        [DllImport("acmk2xml.dll")]
        public static extern int EnumerateItems(string drive, string area,
            string xmlFileName, string xmlSchema);

        /// <summary>
        /// dataType takes one AccuMarkDataType value cast to int.
        /// </summary>
        [DllImport("acmk2xml.dll")]
        public static extern int EnumerateItemsOfType(int dataType, string drive, string area,
            string xmlFileName, string xmlSchema);

        /// <summary>
        /// dataTypes is passed as a pointer to its first element, and numberOfTypes gives its
        /// count.
        /// </summary>
        [DllImport("acmk2xml.dll")]
        public static extern int EnumerateItemsOfTypes([In, Out] int[] dataTypes, int numberOfTypes,
            string drive, string area, string xmlFileName, string xmlSchema);

        /// <summary>
        /// ref int passes the address of a single int; to send several types, pass ref to the first
        /// element of an int array and its length in numberOfTypes.
        /// </summary>
        [DllImport("acmk2xml.dll")]
        public static extern int EnumerateItemsNotOfTypes(ref int dataTypes, int numberOfTypes,
            string drive, string area, string xmlFileName, string xmlSchema);

        [DllImport("acmk2xml.dll")]
        public static extern int ConvertOrderToXML(string drive, string area,
            string order, string xmlfilename, string xmlschema);

        /// <summary>
        /// The XML-to-storage functions take the XML file and schema first and the target drive,
        /// area and item last. This is the reverse of the storage-to-XML functions' order, so
        /// swapped arguments compile but name the wrong files.
        /// </summary>
        [DllImport("acmk2xml.dll")]
        public static extern int ConvertXMLtoOrder(string xmlfilename, string xmlschema,
            string drive, string area, string order);

        [DllImport("acmk2xml.dll")]
        public static extern int ConvertModelToXML(string drive, string area,
            string model, string xmlfilename, string xmlschema);

        [DllImport("acmk2xml.dll")]
        public static extern int ConvertXMLtoModel(string xmlfilename, string xmlschema,
            string drive, string area, string model);

        [DllImport("acmk2xml.dll")]
        public static extern int ConvertMarkerToXML(string drive, string area,
            string marker, string xmlfilename, string xmlschema);

        [DllImport("acmk2xml.dll")]
        public static extern int ConvertXMLtoMarker(string xmlfilename, string xmlschema,
            string drive, string area, string marker);

        [DllImport("acmk2xml.dll")]
        public static extern int ConvertCutToXML(string drive, string area,
            string cut, string xmlfilename, string xmlschema);

        [DllImport("acmk2xml.dll")]
        public static extern int ConvertXMLtoCut(string xmlfilename, string xmlschema,
            string drive, string area, string cut);

        [DllImport("acmk2xml.dll")]
        public static extern int ConvertPlotToXML(string drive, string area,
            string item, string xmlfile, string xmlschema);

        #endregion
    }
}
