/*
 * String keys for the two atlas kinds, hd and sd.
 */
namespace engine.system
{
	public static class TYPE_ATLAS
	{
		public static readonly string HD = "hd";
		public static readonly string SD = "sd";
	}
}
