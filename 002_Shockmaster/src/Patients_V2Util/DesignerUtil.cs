using System;
using System.Reflection;

namespace Patients_V2Util
{
    public class DesignerUtil
    {
        public static Boolean IsDesignTime()
        {
            // This is the core library that defines int, not the entry assembly, so the result
            // depends only on which runtime is loaded.
            Assembly coreAssembly = typeof(int).Assembly;
            // FullName ends with the public key token, and ToUpper makes the hex match regardless
            // of case.
            if (coreAssembly != null && coreAssembly.FullName.ToUpper().EndsWith("B77A5C561934E089"))
            {
                return true;
            }
            return false;
        }

        public static Boolean IsRunTime()
        {
            Assembly coreAssembly = typeof(int).Assembly;
            if (coreAssembly != null && coreAssembly.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
            {
                return true;
            }
            return false;
        }
    }
}
