/*
 * Tells design time from run time by which core library assembly holds int. Each method
 * upper-cases that assembly's full name and tests whether it ends with its own fixed public key
 * token. If neither token matches, both methods return false.
 */
using System;
using System.Reflection;

namespace TreatmentInfoUtil
{
    public class DesignerUtil
    {
        /// <summary>
        ///     检测是否处于设计状态
        /// </summary>
        public static bool IsDesignTime()
        {
            Assembly _fxAssembly = typeof(int).Assembly;
            // ToUpper lets the uppercase literal match the token however its letters are cased in
            // FullName.
            if (_fxAssembly != null && _fxAssembly.FullName.ToUpper().EndsWith("B77A5C561934E089"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///     检测是否处于运行状态
        /// </summary>
        /// <returns>是否处于运行状态</returns>
        public static bool IsRunTime()
        {
            Assembly _fxAssembly = typeof(int).Assembly;
            // This is a separate check with a different token, so IsRunTime and IsDesignTime never
            // both return true.
            if (_fxAssembly != null && _fxAssembly.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
