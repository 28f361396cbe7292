/*
 * Static managed wrapper over the native gendb, BatchDataConverter, DataExchanger and
 * DotNETCallSupport libraries; it holds no instance state. The P/Invoke declarations return raw
 * pointers, and the public helpers turn them into managed strings or string arrays with Marshal.
 * ExtractArray reads a length-prefixed header, while ExtractArrayFromIntPtr reads a bare pointer
 * array whose count the caller supplies. The lookup helpers convert the storage path, then pass an
 * item name, a fallback name and a data-type code to VerifyAndGetItem. SetDrillHolesValues must
 * run before DrillHolesLayers and InternalLayers hold data, and AMFileOpenDialog uses a static
 * flag so that only one native open dialog is read at a time.
 */
using System;

using System.Runtime.InteropServices;
using System.Collections;
using Talnonex.ConversionUtility.DataTypes;
using System.Windows.Forms;
using Talnonex.Utils;
using Talnonex.Properties;

namespace Talnonex.AccuMarkUtils
{
    public class DataInterface
    {

        #region GEN_DB DLL Functions

        [DllImport("gendb.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void gendb_RefreshSQLDrives();

        /// <summary>
        /// With CharSet.Ansi, the char device id is marshaled as a single ANSI byte, and the native
        /// int comes back as a 32-bit value.
        /// </summary>
        [DllImport("gendb.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.I4)]
        public static extern int gendb_RefreshNameCache(char deviceID);

        #endregion

        #region Batch Data Converter Dll Functions

        [DllImport("BatchDataConverter.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DoCancel();

        #endregion

        #region Structures

        /// <summary>
        /// Layout read by ExtractArray: a count, then a pointer to that many consecutive char*
        /// pointers, each pointing to an ANSI string. The struct uses the default sequential
        /// layout, so the fields are read in the order they are declared.
        /// </summary>
        protected struct NET_SA
        {
            
            public int length;
	        public IntPtr stringArray;
        };

        /// <summary>
        /// Read by SetDrillHolesValues: layerNames points to layerItemCount char* entries, and
        /// internalLayers points to internalLayersItemCount packed _NET_InternalLayer records.
        /// </summary>
        protected struct _NET_DrillHoleGridData
        {
            
            public IntPtr layerNames;
	        public int layerItemCount;

            public IntPtr internalLayers;
            public int internalLayersItemCount;
        }

        /// <summary>
        /// When read with Marshal.PtrToStructure, each string field is taken from an ANSI char*, so
        /// a record is two pointers wide and Marshal.SizeOf gives the stride used to walk the
        /// array.
        /// </summary>
        public struct _NET_InternalLayer
        {
            public string layer;
            public string label;
        }
        #endregion

        /// <summary>
        /// Fallback names passed as defaultItemValue to VerifyAndGetItem by the matching GetDefault
        /// helpers; the model, marker and piece lookups pass string.Empty instead.
        /// </summary>
        const string DEFAULT_NOTCH = "P-NOTCH";
        const string DEFAULT_RULE_TABLE = "A1-LADIES";
        const string DEFAULT_ANNOTATION = "ANNOT";
        const string DEFAULT_MARKER_PLOT_PARAM = "P-MARKER-PLOT";
        const string DEFAULT_PIECE_PLOT_PARAM = "P-PIECE-PLOT";


        // routines in DataExchanger.cpp
        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr GetNotchTables(String dev, String SA);

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr GetDefaultStoragePath();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr GetStoragePath(string storage);

        /// <summary>
        /// Takes the converted storage path, the requested item name, a fallback name and a
        /// LookupDataTypes code, and returns a pointer to an ANSI string.
        /// </summary>
        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr VerifyAndGetItem(string storage, string searchedItem, string defaultItemValue, int searchedTableItem);

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr GetRulesTables(String dev, String SA);

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern double GetConnectionTolerance();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern double GetSPLineTolerance();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAsAttribute(UnmanagedType.I4)]
        public static extern int GetUOM();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void OpenNotchEditor(string notchTable);

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void OpenSelectedNotchEditor();


        /// <summary>
        /// Both arrays stay null until SetDrillHolesValues succeeds and are replaced on each later
        /// call. The properties hand out these same array instances, so a caller that keeps an old
        /// reference does not see later refreshes.
        /// </summary>
        static string[] m_drillHolesLayers;
        static DataInterface._NET_InternalLayer[] m_internalLayers;

        public static DataInterface._NET_InternalLayer[] InternalLayers
        {
            get
            {
                return m_internalLayers;
            }
        }

        public static string[] DrillHolesLayers
        {
            get
            {
                return m_drillHolesLayers;
            }
        }

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr GetDrillHoleGridData();
       
        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetMaxCircularAngle();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetMinCircularAngle();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetInsertNonSmoothAngle();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern double GetBezierChordHeight();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetStorageDevices();

        [DllImport("DataExchanger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetStorageAreas(string device);

        // routines in DotNETCallSupport.cpp
        [DllImport("DotNETCallSupport.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr DCU_Open(String iTitle, uint iDataTypes, string iDevice, string iStorage, string iDosPath, string iName, bool iMultiselect, bool iSaveAs, IntPtr iHandle);

        //NormalizeAMItemName
        [DllImport("DotNETCallSupport.dll", EntryPoint = "NormalizeAMItemName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr CPP_NormalizeAMItemName(string InputBuffer);

        /// <summary>
        /// Copies the native ANSI result into a managed string; a zero pointer gives null.
        /// </summary>
        public static string NormalizeAMItemName(string InputBuffer)
        {
            IntPtr returnString = CPP_NormalizeAMItemName(InputBuffer);
            return Marshal.PtrToStringAnsi(returnString);
        }

        /// <summary>
        /// Returns an empty array when the native call yields a zero pointer. Any marshaling error
        /// is written to the console and then rethrown to the caller.
        /// </summary>
        public static string[] GetNotches(string dev, string SA)
        {
            string[] notchesList = null;
            try
            {
                notchesList = ExtractArray(GetNotchTables(dev, SA));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return notchesList;
        }

        /// <summary>
        /// Same pattern as GetNotches, applied to the rule tables of the given device and storage
        /// area.
        /// </summary>
        public static string[] GetRules(string dev, string SA)
        {
            string[] rulesList = null;
            try
            {
                rulesList = ExtractArray(GetRulesTables(dev, SA));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return rulesList;
        }

       

        /// <summary>
        /// Reads the native grid record and rebuilds both static arrays. The layer names are
        /// replaced first, so if reading an internal layer record throws, DrillHolesLayers already
        /// holds the new names while InternalLayers may be only partly filled, and the exception is
        /// rethrown.
        /// </summary>
        public static void SetDrillHolesValues()
        {
            
            _NET_DrillHoleGridData drillHoleData;

            try
	        {
                drillHoleData = (_NET_DrillHoleGridData)Marshal.PtrToStructure(GetDrillHoleGridData(), typeof(_NET_DrillHoleGridData));

               
                // layers
                m_drillHolesLayers = ExtractArrayFromIntPtr(drillHoleData.layerItemCount, drillHoleData.layerNames);

                IntPtr ptrTmp = drillHoleData.internalLayers;

                m_internalLayers = new _NET_InternalLayer[drillHoleData.internalLayersItemCount];

                for (int i = 0; i < drillHoleData.internalLayersItemCount; i++)
                {
                    m_internalLayers[i] = (_NET_InternalLayer)Marshal.PtrToStructure(ptrTmp, typeof(_NET_InternalLayer));
                    // Advances by one record. With 8-byte pointers a record is 16 bytes, so entry
                    // 2 is read at base + 32.
                    ptrTmp = (IntPtr)((long)ptrTmp + Marshal.SizeOf(typeof(_NET_InternalLayer)));
                }

	        }
	        catch (Exception ex)
	        {
                Console.WriteLine(ex.Message);
                throw ex;
	        }    
        }

        /// <summary>
        /// Static guard shared by all callers. It is true from just before DCU_Open until the
        /// result has been read, so a call that arrives in that window gets an empty result instead
        /// of reading a second dialog.
        /// </summary>
        static bool FileOpenDlgOpened = false;
        /// <summary>
        /// Opens the native file dialog, copies its result struct into an AccumarkDialogResult and
        /// collects the name of each selected object into selectedObjects. Any failure resets the
        /// guard, shows Resources.AMOpenDlgError and returns an empty result, so callers have to
        /// inspect the result rather than catch exceptions.
        /// </summary>
        public static AccumarkDialogResult AMFileOpenDialog(String iTitle, uint iDataTypes, string iDevice, 
            string iStorage, string iDosPath, string iName, bool iMultiselect, bool iSaveAs, IntPtr iHandle)
        {
            AMDialogResult result;
            AccumarkDialogResult dialogResult = new AccumarkDialogResult();
            try
            {
                if (!FileOpenDlgOpened)
                {
                    FileOpenDlgOpened = true;
                    IntPtr dialogResPtr = DCU_Open(iTitle, iDataTypes, iDevice, iStorage, iDosPath, iName, iMultiselect, iSaveAs, iHandle);
                    // DCU_Open returns a pointer to an AMDialogResult whose objects field points
                    // to count consecutive SelectedObject records.
                    result = (AMDialogResult)Marshal.PtrToStructure(dialogResPtr, typeof(AMDialogResult));

                    dialogResult.result = result.result;
                    dialogResult.count = result.count;
                    dialogResult.dataType = result.dataType;
                    dialogResult.device = result.device;
                    dialogResult.storage = result.storage;
                    dialogResult.dosPath = result.dosPath;

                    dialogResult.objects = result.objects;

                    SelectedObject objectRes;
                    IntPtr Ptr = dialogResult.objects;
                    dialogResult.selectedObjects = new ArrayList();
                    Console.Out.WriteLine("SD: {0}; SA: {1}", dialogResult.device, dialogResult.storage);
                    Console.Out.WriteLine("Selected files:");
                    // Walks count records at a stride of Marshal.SizeOf(SelectedObject); a count
                    // of 0 leaves selectedObjects as an empty list.
                    for (int i = 0; i < dialogResult.count; i++)
                    {
                        objectRes = (SelectedObject)Marshal.PtrToStructure(Ptr, typeof(SelectedObject));

                        // object name
                        dialogResult.selectedObjects.Add(objectRes.name);
                        Console.Out.WriteLine(objectRes.name);

                        // Incrament array pointer
                        //
                        Ptr = (IntPtr)((long)Ptr + Marshal.SizeOf(typeof(SelectedObject)));
                    }

                    // Reset here, and in the catch below when the dialog's result can't be read.
                    FileOpenDlgOpened = false;
                    return dialogResult;
                }
                else
                {
                    // Returned while the guard is set. It carries only the default values of
                    // AccumarkDialogResult, and no selectedObjects list is assigned here.
                    return new AccumarkDialogResult();
                
                }
            }
            catch (Exception ex)
            {
                // MessageBox.Show blocks until the user closes it, and only then is the full
                // exception written to the console.
                FileOpenDlgOpened = false;
                MessageBox.Show(Resources.AMOpenDlgError);
                Console.Out.WriteLine(ex.ToString());
                return  new AccumarkDialogResult();
            }
        }

        /// <summary>
        /// Return the device id.
        /// </summary>
        public static string[] GetSD()
        {
            string[] retValue = null;
            try
            {
                // Each entry is one storage device name from the native list; a zero pointer gives
                // an empty array.
                retValue = ExtractArray(GetStorageDevices());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return retValue;
        }

        /// <summary>
        /// Return the storage areas corresponding to a certain device id.
        /// </summary>
        /// <param name="device"></param>
        public static string[] GetSA(string device)
        {
            string[] retValue = null;
            try
            {
                // Storage areas of the given device, in the order the native list gives them;
                // errors are logged and rethrown.
                retValue = ExtractArray(GetStorageAreas(device));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return retValue;
        }

        /// <summary>
        /// Both overloads copy the native ANSI path; the overload with a parameter resolves the
        /// path of the named storage instead of the default one.
        /// </summary>
        public static string GetDefaultStorage()
        {
            IntPtr retInfo = GetDefaultStoragePath();
            return Marshal.PtrToStringAnsi(retInfo);
        }

        public static string GetDefaultStorage(string storage)
        {
            IntPtr retInfo = GetStoragePath(storage);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        /// <summary>
        /// Converts storage with ConvertSQLPath(..., false) before the lookup. The model, marker
        /// and piece lookups pass string.Empty as the fallback, while the table and parameter
        /// lookups below pass their DEFAULT_ constant.
        /// </summary>
        public static string GetDefaultModel(string storage, string model)
        {
            IntPtr retInfo = VerifyAndGetItem(Utils.Conversion.ConvertSQLPath(storage, false), model, string.Empty, (int)LookupDataTypes.PMN_MODEL_DATA_TYPE);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        public static string GetDefaultMarker(string storage, string marker)
        {
            IntPtr retInfo = VerifyAndGetItem(Utils.Conversion.ConvertSQLPath(storage, false), marker, string.Empty, (int)LookupDataTypes.PMN_MARKER_DATA_TYPE);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        public static string GetDefaultPiece(string storage, string piece)
        {
            IntPtr retInfo = VerifyAndGetItem(Utils.Conversion.ConvertSQLPath(storage, false), piece, string.Empty, (int)LookupDataTypes.PMN_PIECE_DATA_TYPE);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        public static string GetDefaultNotchTable(string storage, string notchTable)
        {
            IntPtr retInfo = VerifyAndGetItem(Utils.Conversion.ConvertSQLPath(storage, false), notchTable, DEFAULT_NOTCH, (int)LookupDataTypes.PMN_NOTPT_DATA_TYPE);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        public static string GetDefaultRuleTable(string storage, string ruleTable)
        {
            IntPtr retInfo = VerifyAndGetItem(Utils.Conversion.ConvertSQLPath(storage, false), ruleTable, DEFAULT_RULE_TABLE, (int)LookupDataTypes.PMN_RULTAB_DATA_TYPE);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        public static string GetDefaultAnnotation(string storage, string annotation)
        {
            IntPtr retInfo = VerifyAndGetItem(Utils.Conversion.ConvertSQLPath(storage, false), annotation, DEFAULT_ANNOTATION, (int)LookupDataTypes.PMN_ANNOT_DATA_TYPE);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        public static string GetDefaultMarkerPlotParam(string storage, string parameter)
        {
            IntPtr retInfo = VerifyAndGetItem(Utils.Conversion.ConvertSQLPath(storage, false), parameter, DEFAULT_MARKER_PLOT_PARAM, (int)LookupDataTypes.PMN_MPLPT_DATA_TYPE);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        public static string GetDefaultPiecePlotParam(string storage, string parameter)
        {
            IntPtr retInfo = VerifyAndGetItem(Utils.Conversion.ConvertSQLPath(storage, false), parameter, DEFAULT_PIECE_PLOT_PARAM, (int)LookupDataTypes.PMN_PPLPT_DATA_TYPE);
            return Marshal.PtrToStringAnsi(retInfo);
        }

        

        #region Private functions
        /// <summary>
        /// Reads a NET_SA header at p, then reads header.length pointers starting at
        /// header.stringArray and copies each one as an ANSI string. Example: a length of 3 with
        /// 8-byte pointers reads pointers at stringArray, +8 and +16. A zero p returns an empty
        /// array, and a zero entry pointer gives a null element.
        /// </summary>
        private static string[] ExtractArray(IntPtr p)
        {
            if (p == IntPtr.Zero)
            {
                return new string[0];
            }
            NET_SA header;
            IntPtr unmanagedString = IntPtr.Zero;

            string[] stringArray = null;
            
            
            try
            {
                // read the first structure
                //
                header = (NET_SA)Marshal.PtrToStructure(p, typeof(NET_SA));

                // A negative length throws OverflowException here, which is logged and rethrown
                // like any other error.
                stringArray = new string[header.length];
                // read the array of string buffers pointers 
                //
                p = header.stringArray;

                for (int i = 0; i < header.length; i++)
                {
                    // read the first string buffer pointer 
                    //
                    unmanagedString = Marshal.ReadIntPtr(p);


                    // convert the unmanaged memory to managed - as ANSI string 
                    //
                    stringArray[i] = Marshal.PtrToStringAnsi(unmanagedString);


                    // incrament the pointer
                    //
                    p = (IntPtr)((long)p + Marshal.SizeOf(typeof(IntPtr)));

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;

            }
            return stringArray;

        }

        /// <summary>
        /// Same walk as ExtractArray, but the count and array pointer come from the caller, as in
        /// the drill-hole record where they sit in separate fields. Exceptions pass through without
        /// being logged.
        /// </summary>
        private static string[] ExtractArrayFromIntPtr(int itemCount, IntPtr pStringArray)
        {
            IntPtr unmanagedString = IntPtr.Zero;
            IntPtr ptr;
            string[] stringArray = null;

            

            try
            {
                stringArray = new string[itemCount];
                ptr = pStringArray;

                for (int i = 0; i < itemCount; i++)
                {
                    // read the first string buffer pointer 
                    //
                    unmanagedString = Marshal.ReadIntPtr(ptr);


                    // convert the unmanaged memory to managed - as ANSI string 
                    //
                    stringArray[i] = Marshal.PtrToStringAnsi(unmanagedString);


                    // incrament the pointer
                    //
                    ptr = (IntPtr)((long)ptr + Marshal.SizeOf(typeof(IntPtr)));

                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
            return stringArray;

        }
        #endregion

    }
}
