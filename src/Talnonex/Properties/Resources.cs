/*
 * Looks up localized message strings by key through a single ResourceManager over this assembly's
 * Talnonex.Properties.Resources resources. Each property returns the text for its own key in the
 * current UI culture.
 */
namespace Talnonex.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on first access and reused for every later lookup.
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Talnonex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string AMOpenDlgError
        {
            // ResourceManager.GetString returns null when the key is not in the resources.
            get { return ResourceManager.GetString("AMOpenDlgError"); }
        }

        internal static string WrongRuleName
        {
            get { return ResourceManager.GetString("WrongRuleName"); }
        }

        internal static string WrongAnnotation
        {
            get { return ResourceManager.GetString("WrongAnnotation"); }
        }

        internal static string WrongPiecePlotParameter
        {
            get { return ResourceManager.GetString("WrongPiecePlotParameter"); }
        }

        internal static string StartNumberValue
        {
            get { return ResourceManager.GetString("StartNumberValue"); }
        }

        internal static string IntegerNumber
        {
            get { return ResourceManager.GetString("IntegerNumber"); }
        }

        internal static string DoubleNumber
        {
            get { return ResourceManager.GetString("DoubleNumber"); }
        }
    }
}
