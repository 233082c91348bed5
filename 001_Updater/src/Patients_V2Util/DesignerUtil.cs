using System;
using System.Xml.Serialization;
using System.Reflection;
using System.Windows.Forms;

namespace Patients_V2Util
{
    public class DesignerUtil
    {
        /// <summary>
        /// Returns true if the current execution process is coming from a designer (e.g. Visual Studio).
        /// </summary>
        public static bool IsDesignTime()
        {
            // typeof(int).Assembly is the core runtime library, not the entry assembly.
            Assembly coreAssembly = typeof(int).Assembly;

            // FullName ends with the public key token, so the upper-cased name must end with this
            // exact token; any other token returns false.
            if (coreAssembly != null && coreAssembly.FullName.ToUpper().EndsWith("B77A5C561934E089"))
            {
                return true;
            }

            return false;
        }
        

        /// <summary>
        /// Returns true if the current execution process is run by the runtime.
        /// </summary>
        public static bool IsRunTime()
        {
            Assembly coreAssembly = typeof(int).Assembly;
            // A different token from IsDesignTime, so both methods may return false.
            if (coreAssembly != null && coreAssembly.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
            {
                return true;
            }
            return false;
        }
    }
}
