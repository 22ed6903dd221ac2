/*
 * Multi-key hash index whose key set is computed by a callback given at construction. The
 * constructor rejects a null callback, and a null result leaves the record unindexed.
 */
using System;
using System.Collections.Generic;

namespace engine.data
{
    public class HashCallbackMultiIndex<K, T> : HashMultiIndex<K, T> where T : class
    {
        public HashCallbackMultiIndex(Func<T, HashSet<K>> indexFieldCallback)
        {
            if (indexFieldCallback == null)
            {
                throw new ArgumentException(String.Format("HashCallbackMultiIndex|Ctor. Index field callback must be not null!"));
            }
            _indexFieldCallback = indexFieldCallback;
        }

        public override HashSet<K> GetIndexSet(T data)
        {
            return _indexFieldCallback(data);
        }

        #region Member variables.
        private Func<T, HashSet<K>> _indexFieldCallback;
        #endregion
    }
}
