using UnityEngine;

namespace engine.logger
{
    public static class DebugTrace
    {
        /// <summary>
        /// Logs an error; the arguments, if any, are formatted into the text.
        /// </summary>
        public static void Error(string format, params object[] args)
        {
            Debug.LogError(args == null || args.Length == 0 ? format : string.Format(format, args));
        }
    }
}
