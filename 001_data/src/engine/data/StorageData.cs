using System.Collections.Generic;

namespace engine.data
{
    /// <summary>
    /// A table of records by key. Only the part the serializer needs; the rest of the class is in
    /// another partial file.
    /// </summary>
    public abstract partial class StorageData<K, V>
    {
        public Dictionary<K, V> Data = new Dictionary<K, V>();
    }
}
