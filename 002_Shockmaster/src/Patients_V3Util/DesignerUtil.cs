/*
 * Tells design time from run time by testing which fixed hex suffix ends the upper-cased full name
 * of the assembly that defines int; the two checks are separate, so both can return false.
 */
using System;
using System.Reflection;
using System.Drawing.Imaging;



namespace Patients_V3Util
{
    public class DesignerUtil
    {

        public static bool IsDesignTime()
        {
            Assembly coreAssembly = typeof(int).Assembly;
            // ToUpper makes the suffix match ignore case.
            if (coreAssembly != null && coreAssembly.FullName.ToUpper().EndsWith("B77A5C561934E089"))
            {
                return true;
            }
            return false;
        }

        public static bool IsRunTime()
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
