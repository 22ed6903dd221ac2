using ExitGames.Client.Photon;

namespace engine.helpers
{
    public static class PhotonHashtableExtension
    {
        public delegate bool TryParseHandler<T>(string text, out T value);

        /// <summary>
        /// The property as T: kept as T, or parsed from its text; the default when it is missing
        /// or does not parse.
        /// </summary>
        public static T GetCustomProperties<T>(this Hashtable properties, string key, TryParseHandler<T> tryParse, T defaultValue)
        {
            object value = properties[key];
            if (value is T)
                return (T)value;
            T parsed;
            return value != null && tryParse(value.ToString(), out parsed) ? parsed : defaultValue;
        }
    }
}
