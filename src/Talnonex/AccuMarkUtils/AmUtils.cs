/*
 * Maps item types and statuses to numbered images in an image list, and converts paths and file
 * dialog filter strings into the forms callers need. GetImageIndex picks one of three images for
 * an item type from its Status. GetItemTypeName turns a stored integer back into an ItemTypes
 * name. GetLastFileTypeIndex finds where a file type sits in a dialog filter, and
 * FormatDestination reduces a path to a directory with no trailing separator. The methods are
 * static and keep no state between calls.
 */
using System;
using System.IO;

namespace Talnonex.AccuMarkUtils
{
    /// <summary>
    /// Values run from UNKNOWN = 0 to DIGITIZE_DATA = 12 in declaration order, so an int stored for
    /// an item converts back by a plain cast, as GetItemTypeName does. Inserting a member shifts
    /// every later value.
    /// </summary>
    public enum ItemTypes
    {
        UNKNOWN = 0,
        ROOT,
        ACTIVITY,
        FILE,
        MODEL,
        STYLE,
        PIECE,
        RULE_TABLE,
        SIZE,
        MESSAGE,
        NOTCH_TABLE,
        MARKER,
        DIGITIZE_DATA,
    }

    /// <summary>
    /// Slots 0 to 7 of the image list have no names here. From FILE_INFO = 8, each type takes three
    /// slots in a row in the order INFO, WARNING, ERROR, so PIECE_INFO is 17 and DIGITIZE_ERROR is
    /// 43. Adding or reordering a member moves every later index, so the image list has to change
    /// with it.
    /// </summary>
    public enum ImageIndex
    {
        FILE_INFO = 8,
        FILE_WARNING,
        FILE_ERROR,
        MODEL_INFO,
        MODEL_WARNING,
        MODEL_ERROR,
        STYLE_INFO,
        STYLE_WARNING,
        STYLE_ERROR,
        PIECE_INFO,
        PIECE_WARNING,
        PIECE_ERROR,
        RULE_TABLE_INFO,
        RULE_TABLE_WARNING,
        RULE_TABLE_ERROR,
        SIZE_INFO,
        SIZE_WARNING,
        SIZE_ERROR,
        GENERAL_INFO,
        GENERAL_WARNING,
        GENERAL_ERROR,
        ACTIVITY_INFO,
        ACTIVITY_WARNING,
        ACTIVITY_ERROR,
        NOTCH_TABLE_INFO,
        NOTCH_TABLE_WARNING,
        NOTCH_TABLE_ERROR,
        MARKER_INFO,
        MARKER_WARNING,
        MARKER_ERROR,
        MESSAGE_INFO,
        MESSAGE_WARNING,
        MESSAGE_ERROR,
        DIGITIZE_INFO, //[#94056]-2008-10-21
        DIGITIZE_WARNING,
        DIGITIZE_ERROR,
    }

    /// <summary>
    /// INFO = 0, WARNING = 1, FATAL = 2. GetImageIndex treats FATAL as the error image and any
    /// value other than FATAL or WARNING as the info image.
    /// </summary>
    public enum Status
    {
        INFO,
        WARNING,
        FATAL,
    }

    public class AMUtils
    {
        /// <summary>
        /// Casts any int to ItemTypes without a range check. Format "G" gives the member name for a
        /// defined value, such as 6 giving "PIECE", and the number as text for an undefined one,
        /// such as 13 giving "13".
        /// </summary>
        public static string GetItemTypeName(int itemIndex)
        {
            return ((ItemTypes)itemIndex).ToString("G"); 
        }

        /// <summary>
        /// Chooses by item type first, then by status within that type. UNKNOWN, ROOT and any value
        /// outside ItemTypes fall to the GENERAL images. Example: PIECE with WARNING gives
        /// PIECE_WARNING, which is 18, and ROOT with FATAL gives GENERAL_ERROR, which is 28.
        /// </summary>
        public static int GetImageIndex(ItemTypes it, Status status)
        {
            ImageIndex imgIndex;
            switch (it)
            {
                case ItemTypes.ACTIVITY:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.ACTIVITY_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.ACTIVITY_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.ACTIVITY_INFO;
                            break;
                    }
                    break;
                case ItemTypes.FILE:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.FILE_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.FILE_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.FILE_INFO;
                            break;
                    }
                    break;
                case ItemTypes.STYLE:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.STYLE_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.STYLE_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.STYLE_INFO;
                            break;
                    }
                    break;
                case ItemTypes.MODEL:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.MODEL_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.MODEL_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.MODEL_INFO;
                            break;
                    }
                    break;
                case ItemTypes.SIZE:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.SIZE_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.SIZE_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.SIZE_INFO;
                            break;
                    }
                    break;
                case ItemTypes.PIECE:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.PIECE_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.PIECE_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.PIECE_INFO;
                            break;
                    }
                    break;
                case ItemTypes.NOTCH_TABLE:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.NOTCH_TABLE_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.NOTCH_TABLE_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.NOTCH_TABLE_INFO;
                            break;
                    }
                    break;
                case ItemTypes.MARKER:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.MARKER_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.MARKER_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.MARKER_INFO;
                            break;
                    }
                    break;
                case ItemTypes.RULE_TABLE:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.RULE_TABLE_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.RULE_TABLE_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.RULE_TABLE_INFO;
                            break;
                    }
                    break;
                case ItemTypes.MESSAGE:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.MESSAGE_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.MESSAGE_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.MESSAGE_INFO;
                            break;
                    }
                    break;
                case ItemTypes.DIGITIZE_DATA://[#94056]-2008-10-21
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.DIGITIZE_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.DIGITIZE_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.DIGITIZE_INFO;
                            break;
                    }
                    break;
                default:
                    switch (status)
                    {
                        case Status.FATAL:
                            imgIndex = ImageIndex.GENERAL_ERROR;
                            break;
                        case Status.WARNING:
                            imgIndex = ImageIndex.GENERAL_WARNING;
                            break;
                        default:
                            imgIndex = ImageIndex.GENERAL_INFO;
                            break;
                    }
                    break;
            }
            // Every branch, including both default cases, assigns imgIndex, which is what lets it
            // be read here without an initial value.
            return (int)imgIndex;
        }

        /// <summary>
        /// Returns the one-based position of the first description and pattern pair whose text
        /// contains fileType, ignoring case, or 0 when no pair does. The description is searched as
        /// well as the pattern, so with the filter "Text (*.txt)|*.txt|All (*.*)|*.*", fileType
        /// "txt" gives 1 and "dat" gives 0. An empty fileType matches the first pair.
        /// </summary>
        public static int GetLastFileTypeIndex(string fileType, string filter)
        {
            string[] result = filter.Split('|');
            string descriptionAndPattern;
            // Steps two segments at a time, so the filter is expected to consist of whole pairs,
            // with result[i + 1] being the pattern for the description in result[i].
            for (int i = 0; i < result.Length; i += 2)
            {
                descriptionAndPattern = result[i] + "|" + result[i + 1];
                descriptionAndPattern = descriptionAndPattern.ToLower();
                if (descriptionAndPattern.Contains(fileType.ToLower()))
                {
                    // Pair i / 2 is counted from zero, so adding 1 matches a file dialog's
                    // FilterIndex, where the first filter is 1.
                    return i / 2 + 1;//the index is begin from 1
                }
            }
            return 0;
        }

        public static string FormatDestination(string str)
        {
            // Null and empty input give an empty string rather than passing on to the Path calls.
            if (string.IsNullOrEmpty(str))
                return string.Empty;
            string dirPath;
            // With a separator appended, GetDirectoryName removes only that separator, so
            // "C:\data\out" gives "C:\data\out" rather than its parent "C:\data".
            if (str.LastIndexOf(Path.DirectorySeparatorChar) == str.Length)
                dirPath = Path.GetDirectoryName(str);
            else
                dirPath = Path.GetDirectoryName(str + Path.DirectorySeparatorChar);
            // GetDirectoryName returns null for a root such as "C:\\" or "\\\\server\\share". The
            // root's trailing separator is then cut, as in "C:".
            if (Path.GetDirectoryName(str) == null)
            {
                dirPath = Path.GetPathRoot(str);
                dirPath = dirPath.TrimEnd(Path.DirectorySeparatorChar);
            }
            return dirPath;
        }
    }
}
