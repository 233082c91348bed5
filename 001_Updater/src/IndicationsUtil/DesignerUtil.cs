using System;

namespace IndicationsUtil
{
    public class DesignerUtil
    {
        /// <summary>
        /// Upper-cases the full name of the assembly that defines int and returns true only if it
        /// ends with this fixed string, so the match ignores case in the name.
        /// </summary>
        public static bool IsDesignTime()
        {
            var assembly = typeof(int).Assembly;

            if (assembly != null && assembly.FullName.ToUpper().EndsWith("B77A5C561934E089"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the same check against a different suffix. A name cannot end with both strings, so
        /// at most one method returns true, and both can return false.
        /// </summary>
        public static bool IsRunTime()
        {
            var assembly = typeof(int).Assembly;

            if (assembly != null && assembly.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
            {
                return true;
            }

            return false;
        }
    }
}
