using System;

namespace engine.helpers
{
	public static class Flags
	{
		/// <summary>
		/// T must unbox to int: int itself or int-backed enums. Other types throw
		/// InvalidCastException.
		/// </summary>
		public static void Set<T>( ref T mask, T flag ) where T : struct
		{
			var convMask = (int)((object)mask);
			var convFlag = (int)((object)flag);
			
			mask = (T)((object)(convMask | convFlag));
		}
		
		public static void Unset<T>(ref T mask, T flag) where T : struct
		{
			var convMask = (int)(object)mask;
			var convFlag = (int)(object)flag;
			
			mask = (T)(object)(convMask & ~convFlag);
		}
		
		public static void Toggle<T>(ref T mask, T flag) where T : struct
		{
			if (Contains<T>(mask, flag))
			{
				Unset(ref mask, flag);
			}
			else
			{
				Set(ref mask, flag);
			}
		}
		
		public static bool Contains<T>(T mask, T flag) where T : struct
		{
			return Contains((int)(object)mask, (int)(object)flag);
		}
		
		/// <summary>
		/// True when any bit overlaps, so a zero flag is never contained.
		/// </summary>
		public static bool Contains(int mask, int flag)
		{
			return (mask & flag) != 0;
		}
	}
}
