/*
 * String names for platform kinds: OSX and Windows standalone, Android, iOS and an unknown
 * fallback.
 */
namespace engine.system
{
	public static class SYSTEM_TYPE
	{
		public static readonly string STANDALONE_OSX = "OSX";
		public static readonly string STANDALONE_WIN = "WIN";
		public static readonly string ANDROID		 = "ANDROID";
		public static readonly string IOS			 = "IOS";
		public static readonly string UNKNOWN		 = "UNKNOWN";
	}
}
