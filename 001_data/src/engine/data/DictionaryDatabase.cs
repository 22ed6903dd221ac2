/*
 * Keeps in-memory hash indexes over class records, with subclasses supplying the keys.
 * HashMultiIndex files one record under every key in its key set and keeps a list per key, while
 * HashUniqueIndex maps each key to one record. Removal finds a record by reference and works
 * whatever its keys are now, so call UpdateObject after key values change to re-file the record
 * under its new keys.
 */
using System.Collections;
using System.Collections.Generic;

namespace engine.data
{
    public abstract class HashMultiIndex<K, T> : AbstractIndex<K, T> where T : class
    {
        #region Member variables.

        #endregion

        /// <summary>
        /// A null set leaves the record unindexed.
        /// </summary>
        public abstract HashSet<K> GetIndexSet(T data);
        
        #region Public methods.
        public override void AddObject(T data)
        {
            HashSet<K> fieldSet = GetIndexSet(data);
            if (fieldSet != null)
            {
                // Adding the same record twice lists it twice under each key.
                foreach (var key in fieldSet)
                {
                    if (!_index.ContainsKey(key))
                    {
                        _index[key] = new List<T>();
                    }

                    _index[key].Add(data);
                }
            }
        }

        public override void RemoveObject(T data)
        {
            // Keys are copied because emptied lists are removed from _index inside the loop, which
            // would break a live enumeration.
            List<K> keys = new List<K>(_index.Keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                K key = keys[i];
                List<T> objs = _index[key];
                // Only the first matching reference per key goes, and the break leaves the foreach
                // before the changed list is enumerated again.
                foreach (var obj in objs)
                {
                    if (obj == data)
                    {
                        objs.Remove(obj);
                        if (objs.Count == 0)
                        {
                            _index.Remove(key);
                        }

                        break;
                    }
                }
            }
        }

        public override void UpdateObject(T data)
        {
            RemoveObject(data);
            AddObject(data);
        }

        public override List<T> Search(K key)
        {
            if (!_index.ContainsKey(key))
            {
                return _emptyList;
            }
            // The stored list itself is returned, so caller changes alter the index.
            return _index[key];
        }
        public override void Clear()
        {
            _index.Clear();
        }
        #endregion

        #region Member variables
        private Dictionary<K, List<T>> _index = new Dictionary<K, List<T>>();
        #endregion
    }

    public abstract class HashUniqueIndex<K, T> : AbstractUniqueIndex<K, T> where T : class
    {
        #region Member variables.

        #endregion

        public abstract K GetIndexField(T data, HashUniqueIndex<K, T> index);

        #region Public methods.
        public override void AddObject(T data)
        {
            // A record already filed under the same key is replaced.
            _index[GetIndexField(data, this)] = data;
        }

        public override void RemoveObject(T data)
        {
            // The method returns right after its one removal, so the dictionary is never
            // enumerated after it changes.
            IDictionaryEnumerator enumerator = _index.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Value == data)
                {
                    _index.Remove((K)enumerator.Key);
                    return;
                }
            }
        }

        public override void UpdateObject(T data)
        {
            K key = GetIndexField(data, this);
            // Otherwise the record leaves its old key and is re-added, replacing any other record
            // on the new key. Example: moving from key 5 to 7 removes it at 5 and stores it at 7.
            if (_index.ContainsKey(key) && _index[key] == data)
            {
                return ;
            }

            RemoveObject(data);
            AddObject(data);
        }

        public override T Search(K key)
        {
            if (!_index.ContainsKey(key))
            {
                return null;
            }
            return _index[key];
        }
        public override void Clear()
        {
            _index.Clear();
        }
        #endregion

        #region Member variables
        private Dictionary<K, T> _index = new Dictionary<K, T>();
        #endregion
    }

}
