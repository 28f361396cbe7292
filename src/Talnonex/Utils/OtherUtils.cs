using System;

namespace Talnonex.Utils
{
    public class OtherUtils
    {
        /// <summary>
        /// True when the whole text reads as a number, for example "0" or "12.5".
        /// </summary>
        public static bool IsNumeric(string value)
        {
            double number;
            return double.TryParse(value, out number);
        }
    }
}
