/*
 * Detects which runtime is loaded by checking whether the uppercased full name of the assembly
 * that defines int ends with one of two fixed suffixes.
 */
namespace PatientsUtil
{
    using System;
    using System.Reflection;

    public class DesignerUtil
    {
        public static bool IsDesignTime()
        {
            Assembly assembly = typeof(int).Assembly;
            // Both methods return false when neither suffix matches, so they can both be false at
            // once.
            if ((assembly != null) && assembly.FullName.ToUpper().EndsWith("B77A5C561934E089"))
            {
                return true;
            }
            return false;
        }

        public static bool IsRunTime()
        {
            Assembly assembly = typeof(int).Assembly;
            if ((assembly != null) && assembly.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
            {
                return true;
            }
            return false;
        }
    }
}
