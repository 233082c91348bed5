/*
 * Tells design time from run time by the end of the full name of the assembly that defines int.
 * The name is upper-cased, so the suffix match ignores case. The two checks test different
 * suffixes, so both can return false.
 */
namespace IndicationsUtil
{
	using System;

	/// <summary>
	/// Check if in Design or Runtime Mode
	/// </summary>
	public class DesignerUtil
	{
		/// <summary>
		/// constructor
		/// </summary>
		public DesignerUtil()
		{}

		public static bool IsDesignTime()
		{
			System.Reflection.Assembly ass = typeof(int).Assembly;
			if (ass != null && ass.FullName.ToUpper().EndsWith("B77A5C561934E089"))
			{
				return true;
			}
			return false;
		}

		public static bool IsRunTime()
		{
			System.Reflection.Assembly ass = typeof(int).Assembly;
			if (ass != null && ass.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
			{
				return true;
			}
			return false;
		}
	}
}
