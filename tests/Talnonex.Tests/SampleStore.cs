using System;
using System.IO;

namespace Talnonex.Tests
{
    /// <summary>
    /// Points the host stand-in (stubs/) at the copy of its sample store in the test output.
    /// </summary>
    public static class SampleStore
    {
        public static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store");

        public static void Use()
        {
            Environment.SetEnvironmentVariable("TALNONEX_HOST_STORE", Folder);
        }
    }
}
