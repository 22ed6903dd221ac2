using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using engine.helpers;

namespace engine.data
{
    /// <summary>
    /// A table of records by key (Data) with numbered secondary indexes, added by the table's
    /// constructor in the order of their numbers. A record's key is its Id field or property.
    /// </summary>
    public abstract partial class StorageData<K, V> : IStorageData where V : class, new()
    {
        #region static

        private static StorageData<K, V> _instance;

        private static readonly FieldInfo IdField = typeof(V).GetField("Id");
        private static readonly PropertyInfo IdProperty = typeof(V).GetProperty("Id");

        /// <summary>
        /// The table's instance: the last one created, else one of the concrete table class found by
        /// reflection.
        /// </summary>
        public static StorageData<K, V> Get
        {
            get
            {
                if (_instance == null)
                {
                    Activator.CreateInstance(Utility.GetListSubclassByRawGeneric(typeof(StorageData<,>))
                        .First(type => !type.IsAbstract && typeof(StorageData<K, V>).IsAssignableFrom(type)));
                }
                return _instance;
            }
        }

        #endregion

        #region fields

        private readonly List<object> _indexes = new List<object>();
        private Action<V> _addToIndexes;
        private Action<V> _removeFromIndexes;
        private Action _clearIndexes;

        #endregion

        #region constructor

        protected StorageData()
        {
            _instance = this;
        }

        #endregion

        #region public methods

        public virtual void InitData() { }

        public virtual void InitData(object data)
        {
            var table = data as Dictionary<K, V>;
            if (table == null)
                return;
            foreach (var pair in table)
                Put(pair.Key, pair.Value);
        }

        public virtual void Clear()
        {
            Data.Clear();
            if (_clearIndexes != null)
                _clearIndexes();
        }

        public V GetObjectByKey(K key)
        {
            V value;
            Data.TryGetValue(key, out value);
            return value;
        }

        public List<V> GetValues()
        {
            return new List<V>(Data.Values);
        }

        /// <summary>
        /// The records filed under the key in index indexNo (a non-unique index).
        /// </summary>
        public List<V> Search<TK>(int indexNo, TK key)
        {
            return ((AbstractIndex<TK, V>)_indexes[indexNo]).Search(key);
        }

        /// <summary>
        /// The record filed under the key in index indexNo (a unique index), or null.
        /// </summary>
        public V SearchUnique<TK>(int indexNo, TK key)
        {
            return ((AbstractUniqueIndex<TK, V>)_indexes[indexNo]).Search(key);
        }

        public virtual V NewObject()
        {
            return new V();
        }

        public virtual void SaveObject(V value)
        {
            Put(GetId(value), value);
        }

        public virtual void RemoveObject(K key)
        {
            Drop(key);
        }

        public virtual void BeginTransaction() { }

        public virtual void CommitTransaction() { }

        #endregion

        #region protected methods

        protected void AddIndex<TK>(AbstractIndex<TK, V> index)
        {
            _indexes.Add(index);
            Link(index.AddObject, index.RemoveObject, index.Clear);
        }

        protected void AddIndex<TK>(AbstractUniqueIndex<TK, V> index)
        {
            _indexes.Add(index);
            Link(index.AddObject, index.RemoveObject, index.Clear);
        }

        /// <summary>
        /// Puts the record under the key, in place of the one there before, and files it in every index.
        /// </summary>
        protected void Put(K key, V value)
        {
            Drop(key);
            Data[key] = value;
            if (_addToIndexes != null)
                _addToIndexes(value);
        }

        protected static K GetId(V value)
        {
            return (K)(IdField != null ? IdField.GetValue(value) : IdProperty.GetValue(value, null));
        }

        protected static void SetId(V value, K id)
        {
            if (IdField != null)
                IdField.SetValue(value, id);
            else
                IdProperty.SetValue(value, id, null);
        }

        #endregion

        #region private methods

        private void Drop(K key)
        {
            V value;
            if (!Data.TryGetValue(key, out value))
                return;
            Data.Remove(key);
            if (_removeFromIndexes != null)
                _removeFromIndexes(value);
        }

        private void Link(Action<V> add, Action<V> remove, Action clear)
        {
            _addToIndexes += add;
            _removeFromIndexes += remove;
            _clearIndexes += clear;
        }

        #endregion
    }
}
