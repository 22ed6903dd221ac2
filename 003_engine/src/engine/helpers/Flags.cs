/*
 * Bit-flag helpers for enum-like value types: each generic method boxes mask and flag, unboxes
 * them as int, combines the bits and casts the result back to T. Toggle uses Contains to choose
 * between Unset and Set.
 */
using System;

namespace engine.helpers
{
	public static class Flags
	{
		public static void Set<T>( ref T mask, T flag ) where T : struct
		{
			var maskBits = (int)((object)mask);
			var flagBits = (int)((object)flag);
			
			mask = (T)((object)(maskBits | flagBits));
		}
		
		public static void Unset<T>(ref T mask, T flag) where T : struct
		{
			var maskBits = (int)(object)mask;
			var flagBits = (int)(object)flag;
			
			mask = (T)(object)(maskBits & ~flagBits);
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
		
		public static bool Contains(int mask, int flag)
		{
			// This is true when any bit of flag is set in mask, so a flag with several bits counts
			// on a partial match. A zero flag is never contained.
			return (mask & flag) != 0;
		}
	}
}
