using System;

namespace Talnonex.Utils
{
    /// <summary>
    /// Converts storage strings between the two notations of a SQL storage: marked with a leading
    /// '~' ("~0:3|SQL:|O:\") and plain ("0:3|SQL:|O:\"). A disk storage such as "C:DATA" passes
    /// unchanged.
    /// </summary>
    public class Conversion
    {
        /// <summary>
        /// toSQLNotation true gives the marked form, false the plain form.
        /// </summary>
        public static string ConvertSQLPath(string path, bool toSQLNotation)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            string plainPath = path.StartsWith("~") ? path.Substring(1) : path;
            if (!OtherUtils.IsNumeric(plainPath.Substring(0, 1)))
                return path;

            return toSQLNotation ? "~" + plainPath : plainPath;
        }
    }
}
