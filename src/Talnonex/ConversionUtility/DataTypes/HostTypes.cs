/*
 * Declares value types and enums for the conversion code. They cover a device and storage area
 * pair, two dialog result structs laid out for marshalling, and enums for dialog flags, data type
 * numbers and conversion settings. StorageAreas.SplitStorageArea fills StorageArea, and
 * MergeStorageArea joins it back by concatenation.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Talnonex.ConversionUtility.DataTypes
{
    /// <summary>
    /// SD holds the text up to and including the first colon and SA the rest. SplitStorageArea
    /// turns "0:pro_data" into SD "0:" and SA "pro_data", and with no colon SD is empty.
    /// </summary>
    public struct StorageArea
    {
        public string SD;
        public string SA;
    }
    /// <summary>
    /// Sequential layout with Unicode strings fixes the field order and character set used when
    /// marshalling, so reordering fields changes the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct AccumarkDialogResult
    {
        /// <summary>
        /// Marshals the flag as a single byte instead of the four-byte default used for bool.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool result;
        public int dataType;
        public string device;
        public string storage;
        public string dosPath;
        public int count;
        public IntPtr objects;
        public ArrayList selectedObjects;
    }
    /// <summary>
    /// Has the same fields and layout as AccumarkDialogResult, without the trailing ArrayList.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct AMDialogResult
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool result;
        public int dataType;
        public string device;
        public string storage;
        public string dosPath;
        public int count;
        public IntPtr objects;
    }
    public enum PlotParameter
    {
        Piece = 0,
        Marker = 1
    }

    /// <summary>
    /// Item types that mark rows rather than items; their values are not in ItemTypes.
    /// </summary>
    public enum Constants
    {
        DATA_EMPTY = -1
    }

    public enum DrillHoleLayers
    {
        Discontinued,
        fileWithoutExtension,
        importDllID,
        Destination,
        Progress,
        Status,
        GUID
    }
    public enum ConvertDirection
    {
        Import,
        Export
    }
    public enum PluginType
    {
        PDS,
        DCU
    }

    public struct SelectedObject
    {
        public string name;
    }

    /// <summary>
    /// Each value is a single bit, so flags combine with |; for example, SHOW_MARKER | MULTI_SELECT
    /// is 0x20000100. The uint base is needed because NO_SA_CHANGE uses the top bit, 0x80000000,
    /// which lies outside the range of int.
    /// </summary>
    public enum FileOpenDialogFlags : uint
    {
        SHOW_ALTER = 0x1,
        SHOW_ANNOT = 0x2,
        SHOW_BUFBLK = 0x4,
        SHOW_CUT = 0x8,
        SHOW_DIGITIZE = 0x10,
        SHOW_LAY = 0x20,
        SHOW_LAYRULE = 0x40,
        SHOW_MACRO = 0x80,
        SHOW_MARKER = 0x100,
        SHOW_MATCH = 0x200,
        SHOW_MODEL = 0x400,
        SHOW_ORDER = 0x800,
        SHOW_CUTPT = 0x1000,
        SHOW_LYRPT = 0x2000,
        SHOW_MPLPT = 0x4000,
        SHOW_NOTPT = 0x8000,
        SHOW_PPLPT = 0x10000,
        SHOW_USRPT = 0x20000,
        SHOW_PIECE = 0x40000,
        SHOW_PCELS = 0x80000,
        SHOW_PLOT = 0x100000,
        SHOW_RULTAB = 0x200000,
        SHOW_SIZE = 0x400000,
        SHOW_TEXT = 0x800000,
        SHOW_MICROMARKER = 0x1000000,
        SHOW_MICROSTYLE = 0x2000000,
        SHOW_MICROGRADE = 0x4000000,
        SHOW_CHECKBOX = 0x8000000,
        SAVE_DIALOG = 0x10000000,
        MULTI_SELECT = 0x20000000,
        SHOW_SA_ONLY = 0x40000000,
        NO_SA_CHANGE = 0x80000000
    }

    /// <summary>
    /// Numbered one after another from PMN_ALTER_DATA_TYPE = 1, so PMN_EACH_ALTER_TYPE is 27 and
    /// PMN_MODEL_OPTION_TYPE is 28. The order does not match the FileOpenDialogFlags bits one for
    /// one, since PMN_MEXT_DATA_TYPE has no matching flag.
    /// </summary>
    public enum LookupDataTypes
    {
        PMN_ALTER_DATA_TYPE = 1,
        PMN_ANNOT_DATA_TYPE,
        PMN_BUFBLK_DATA_TYPE,
        PMN_CUT_DATA_TYPE,
        PMN_DIGITIZE_DATA_TYPE,
        PMN_LAY_DATA_TYPE,
        PMN_LAYRULE_DATA_TYPE,
        PMN_MACRO_DATA_TYPE,
        PMN_MARKER_DATA_TYPE,
        PMN_MEXT_DATA_TYPE,
        PMN_MATCH_DATA_TYPE,
        PMN_MODEL_DATA_TYPE,
        PMN_ORDER_DATA_TYPE,
        PMN_CUTPT_DATA_TYPE,
        PMN_LYRPT_DATA_TYPE,
        PMN_MPLPT_DATA_TYPE,
        PMN_NOTPT_DATA_TYPE,
        PMN_PPLPT_DATA_TYPE,
        PMN_USRPT_DATA_TYPE,
        PMN_PIECE_DATA_TYPE,
        PMN_PCELS_DATA_TYPE,
        PMN_PLOT_DATA_TYPE,
        PMN_RULTAB_DATA_TYPE,
        PMN_SIZE_DATA_TYPE,
        PMN_TEXT_DATA_TYPE,
        PMN_PLOTTERDEV_P_TYPE,
        PMN_EACH_ALTER_TYPE,

        //this is not a lookup data type, because it is not a AutoMark data type
        //what this enum corresponds to is the format drop down shown in most automark open dialogs
        //it corresponds to the ordinary 0, 1, or 2 that was previously used
        PMN_MODEL_OPTION_TYPE
    }
}
