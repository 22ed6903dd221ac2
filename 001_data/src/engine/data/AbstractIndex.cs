using System.Collections.Generic;

namespace engine.data
{
    /// <summary>
    /// A secondary index that can file many records under one key.
    /// </summary>
    public abstract class AbstractIndex<K, T> where T : class
    {
        #region Public methods.
        public abstract void AddObject(T data);
        public abstract void RemoveObject(T data);
        /// <summary>
        /// Refiles a record whose key may have changed.
        /// </summary>
        public abstract void UpdateObject(T data);
        /// <summary>
        /// Never null: a key with no records gives an empty list.
        /// </summary>
        public abstract List<T> Search(K key);
        public abstract void Clear();
        #endregion

        #region Member variables
        // Shared by every miss; callers must not add to it.
        protected List<T> _emptyList = new List<T>();
        #endregion
    }

    /// <summary>
    /// A secondary index that holds at most one record per key.
    /// </summary>
    public abstract class AbstractUniqueIndex<K, T> where T : class
    {
        #region Public methods.
        public abstract void AddObject(T data);
        public abstract void RemoveObject(T data);
        public abstract void UpdateObject(T data);
        /// <summary>
        /// Null when no record has the key.
        /// </summary>
        public abstract T Search(K key);
        public abstract void Clear();
        #endregion
    }

    /// <summary>
    /// The unique hash index whose key callback takes a HashIndex.
    /// </summary>
    public abstract class HashIndex<K, T> : HashUniqueIndex<K, T> where T : class
    {
        public abstract K GetIndexField(T data, HashIndex<K, T> index);

        public sealed override K GetIndexField(T data, HashUniqueIndex<K, T> index)
        {
            return GetIndexField(data, this);
        }
    }
}
