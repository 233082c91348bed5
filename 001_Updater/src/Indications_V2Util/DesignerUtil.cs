using System;
using System.Reflection;

namespace Indications_V2Util
{
    public class DesignerUtil
    {
        public static bool IsDesignTime() // This function returns true if we are running inside the VS designer.
        {
            // typeof(int) lives in the core runtime library, so that assembly's identity shows
            // which base runtime is loaded.
            Assembly oAsm = typeof(int).Assembly;
            if ((oAsm != null)) {
                // An assembly full name ends with its public key token; upper-casing makes the
                // match ignore case.
                if (oAsm.FullName.ToUpper().EndsWith("B77A5C561934E089")) {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// This check is independent of IsDesignTime, so both can return false.
        /// </summary>
        public static bool IsRunTime() // This function returns true if we are running in the real world.
        {
            Assembly oAsm = typeof(int).Assembly;
            if ((oAsm != null)) {
                if (oAsm.FullName.ToUpper().EndsWith("969DB8053D3322AC")) {
                    return true;
                }
            }
            return false;
        }
    }
}
