using System.Collections.Generic;

namespace engine.helpers
{
    public static class CollectionExtension
    {
        /// <summary>
        /// Puts the items in a random order (Fisher-Yates over UnityEngine.Random).
        /// </summary>
        public static void Shuffle<T>(this List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }

        /// <summary>
        /// Puts every pair of the other dictionary into this one, replacing equal keys.
        /// </summary>
        public static void AddAll<K, V>(this Dictionary<K, V> dictionary, Dictionary<K, V> other)
        {
            foreach (var pair in other)
                dictionary[pair.Key] = pair.Value;
        }
    }
}
