/*
 * Classifies the current environment by matching the end of the full name of the assembly that
 * defines Int32 against one of two fixed tokens.
 */
using System;

namespace Indications_V1Util
{
	public class DesignerUtil
	{
		public static bool IsDesignTime() 
		{ 
			System.Reflection.Assembly assemblyClass = typeof(Int32).Assembly; 
			// FullName ends with the public key token, so ToUpper makes the match ignore case;
			// when neither token matches, both methods return false.
			if (assemblyClass != null && assemblyClass.FullName.ToUpper().EndsWith("B77A5C561934E089"))
			{ 
				return true; 
			} 
			return false; 
		} 
    
		public static bool IsRunTime() 
		{ 
			System.Reflection.Assembly assemblyClass = typeof(Int32).Assembly; 
			if (assemblyClass != null && assemblyClass.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
			{ 
				return true; 
			} 
			return false; 
		}

	}//class DesignerUtil
} //namespace
