/*
 * Value types and a tree node used by the conversion utility. FileTypeStruct and StorageAreaInfo
 * are fixed records read through properties, and StorageAreaInfo picks its combo text from the
 * device or the storage area. DataNode builds a tree from a DataTable whose rows are linked by ID
 * and ParentID. It writes each node back into its row (node, nodeOrder, LastItem, Level) and keeps
 * the row's expanded and visible columns in step as nodes expand, collapse, show or hide.
 * loadRoots builds the tree and resets the shared order counter and message flag.
 */
using System;
using System.Data;
using System.Collections;


namespace Talnonex.ConversionUtility.DataTypes
{
    public struct FileTypeStruct
    {


        int m_FileType;

        int m_iconType;

        public string FileTypeText
        {
            get { return m_FileTypeText; }
        }

        string m_FileTypeText;

        public int IconType
        {
            get { return m_iconType; }
        }

        


        public int FileType
        {
            get
            {
                return m_FileType;

            }
        }



        public FileTypeStruct(int FileType, int iconType, string FileTypeText)
        {
            m_FileType = FileType;

            m_iconType = iconType;

            m_FileTypeText = FileTypeText;
        }

    }

    

    public struct StorageAreaInfo
    {
        string m_SA;


        public string SA
        {
            get { return m_SA; }
        }

        string m_SD;


        public string SD
        {
            get { return m_SD; }
        }

        int m_type;


        public int Type
        {
            get { return m_type; }
        }

        string m_iconName;

        public string Icon
        {
            get { return m_iconName; }
            set { m_iconName = value; }
        }

        int m_level; 

       
        public int Level
        {
            get { return m_level; }
        }

        string m_name;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
	
        string m_fullName;
	

        public string fullName
        {
            get { return m_fullName; }
        }

        string m_parentName;
	

        public string parentName
        {
            get { return m_parentName; }
        }


        /// <summary>
        /// A null or empty SA marks a device row. For example, ("D", null) shows "D", while ("D",
        /// "AREA1") shows "AREA1".
        /// </summary>
        public string ComboItem
        {
            get
            {
                if (string.IsNullOrEmpty(m_SA)) // device
                {
                    return m_SD;
                }
                else // storage areas
                {
                    return m_SA;
                }

            }
	
        }
        

        /// <summary>
        /// Sets the icon and leaves the name, fullName and parentName empty; the overload below
        /// sets fullName and parentName and leaves the icon empty instead.
        /// </summary>
        public StorageAreaInfo(string SD, string SA, int sa_type, int level, string icon)
        {
            m_SA = SA;

            m_SD = SD;

            m_type = sa_type;

            m_level = level;

            m_iconName = icon;

            m_fullName = String.Empty;

            m_parentName = String.Empty;

            m_name = String.Empty;
            
        }

        public StorageAreaInfo(string SD, string SA, int sa_type, int level, string fullName, string parentName)
        {
            m_SA = SA;

            m_SD = SD;


            m_type = sa_type;

            m_level = level;

            m_fullName = fullName;
            m_parentName = parentName;

            m_name = String.Empty;
            
            m_iconName = String.Empty;

        }

    }

    public class DataNode
    {
        private DataNode parentField;
        private ArrayList childrenField;
        private bool expandedField;
        private bool visibleField;
        private DataRow rowField;
        private int orderField;
        private int itemTypeField;
        private bool showPlusField;
        /// <summary>
        /// Static, so one loadRoots call sets it for every node of every tree. When it is false,
        /// Show leaves DATA_EMPTY nodes hidden.
        /// </summary>
        static private bool showMessagesUp;
        private int levelField;

        public bool ShowPlus
        {
            get { return showPlusField; }
            set { showPlusField = value; }
        }

        public int Level
        {
            get { return levelField; }
            set { levelField = value; }
        }

        public int ItemType
        {
            get { return itemTypeField; }
            set { itemTypeField = value; }
        }

        /// <summary>
        /// Setting Parent also appends this node to the new parent's Children list, so that parent
        /// must already have a list.
        /// </summary>
        public DataNode Parent
        {
            get { return parentField; }
            set { (parentField = value).childrenField.Add(this); }
        }

        /// <summary>
        /// Clones the given list so that later changes to the caller's list don't alter the tree,
        /// then points each child's parent at this node.
        /// </summary>
        public ArrayList Children
        {
            get { return childrenField; }
            set
            {
                childrenField = value.Clone() as ArrayList;
                foreach (DataNode node in childrenField)
                {
                    node.parentField = this;
                }
            }
        }

        /// <summary>
        /// The value is written to the row's visible column before Show or Hide runs, so the column
        /// holds the new value even when Show returns early for a DATA_EMPTY node.
        /// </summary>
        public bool Visible
        {
            get { return visibleField; }
            set
            {
                rowField["visible"] = visibleField = value;

                if (value)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }
        }

        public bool Expanded
        {
            get { return expandedField; }
            set
            {
                rowField["expanded"] = expandedField = value;

                if (value)
                {
                    Expand();
                }
                else
                {
                    Collapse();
                }
            }
        }

        public DataRow Row
        {
            get { return rowField; }
            set { rowField = value; }
        }

        public void appendChild(DataNode child)
        {
            childrenField.Add(child);
            child.parentField = this;
        }

        public DataNode()
        {
        }
        
        /// <summary>
        /// The order is taken before the children are loaded, so descendants take higher order
        /// numbers than their parent.
        /// </summary>
        private DataNode(DataRow dr, int order, int level)
        {
            showPlusField = false;
            // The Expanded, visible, ID and itemType columns must hold values, because
            // Convert.ToBoolean throws on DBNull.
            expandedField = Convert.ToBoolean(dr["Expanded"]);
            visibleField = Convert.ToBoolean(dr["visible"]);
            // loadChildren adds 1, so each child stands one level below this row.
            Children = loadChildren(dr.Table, Convert.ToString(dr["ID"]), level);
            rowField = dr;
            dr["node"] = this;
            orderField = order;
            dr["nodeOrder"] = orderField;
            itemTypeField = Convert.ToInt16(dr["itemType"]);

            foreach (DataNode node in Children)
            {
                if (node.ItemType != (int)ConversionUtility.DataTypes.Constants.DATA_EMPTY)
                {
                    showPlusField = true;
                    break;
                }
            }

            // A row with no children, or with only DATA_EMPTY children, gets LastItem true and no
            // plus sign.
            dr["LastItem"] = !showPlusField;

            dr["Level"] = levelField = level;
        }

        /// <summary>
        /// Shared counter. loadChildren takes its value before constructing each node, so numbering
        /// is depth-first: a root A with children B and C, where B has a child D, gives A=0, B=1,
        /// D=2, C=3.
        /// </summary>
        static private int instanceCounter = 0;

        public static DataNode[] loadRoots(DataTable dt, bool ShowMessagesUp)
        {
            instanceCounter = 0;

            showMessagesUp = ShowMessagesUp;

            ArrayList array = loadChildren(dt, null, 0);
            // The two counts match when every row is reached from a root; rows whose ParentID
            // chain never reaches a null ParentID are not loaded.
            Console.Out.WriteLine("instanceCounter = {0}; DataRowsCount = {1}",
                instanceCounter, dt.Rows.Count);

            
            return array.ToArray(typeof(DataNode)) as DataNode[];
        }

        #region Data Loading

        private static ArrayList loadChildren(DataTable dt, string ID, int level)
        {
            ArrayList array = new ArrayList();

            DataRow[] dr;

            if (ID == null)
            {
                dr = dt.Select("ParentID is null");
            }
            else
            {
                // The ID is inserted unquoted into the filter, so a value made of digits is read
                // as a numeric literal.
                dr = dt.Select("ParentID = " + ID);
            }

            foreach (DataRow curDataRow in dr)
            {
                array.Add(new DataNode(curDataRow, instanceCounter++, level + 1));
            }
            return array;

        }

        #endregion

        #region Node Utilities

        /// <summary>
        /// Shows only the direct children. Each shown child shows its own children only if it is
        /// itself expanded, so nested collapsed branches stay closed.
        /// </summary>
        public void Expand()
        {
            rowField["Expanded"] = expandedField = true;
            foreach (DataNode node in childrenField)
            {
                node.Show();
            }
        }

        /// <summary>
        /// Recurses into the children only while this node is expanded. A DATA_EMPTY node that is
        /// skipped here keeps its current visible state.
        /// </summary>
        public void Show()
        {
            if ((showMessagesUp == false) && (ItemType == (int)ConversionUtility.DataTypes.Constants.DATA_EMPTY))
            {
                return;  // Do not show messages
            }
            rowField["visible"] = visibleField = true;
            if (expandedField == true)
            {
                foreach (DataNode node in childrenField)
                {
                    node.Show();
                }
            }
        }

        /// <summary>
        /// Hides every descendant but keeps their Expanded flags, so a later Expand reopens the
        /// same branches.
        /// </summary>
        public void Collapse()
        {
            rowField["Expanded"] = expandedField = false;
            foreach (DataNode node in childrenField)
            {
                node.Hide();
            }
        }

        /// <summary>
        /// Hides the whole subtree whether or not the nodes are expanded.
        /// </summary>
        public void Hide()
        {
            rowField["visible"] = visibleField = false;
            foreach (DataNode node in childrenField)
            {
                node.Hide();
            }
        }

        public void Toggle()
        {
            if (expandedField)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
        }
        #endregion
    }
}
