/*
 * Hash index whose key is computed by a callback given at construction, which receives the record
 * and the index. The constructor rejects a null callback.
 */
using System;

namespace engine.data
{
    public class HashCallbackIndex<K, T> : HashIndex<K, T> where T : class
    {
        public HashCallbackIndex(Func<T, HashIndex<K,T>, K> indexFieldCallback)
        {
            if (indexFieldCallback == null)
            {
                throw new ArgumentException(String.Format("HashCallbackIndex|Ctor. Index field callback must be not null!"));
            }
            _indexFieldCallback = indexFieldCallback;
        }

        public override K GetIndexField(T data, HashIndex<K, T> index)
        {
            return _indexFieldCallback(data, index);
        }

        #region Member variables.
        private Func<T, HashIndex<K, T>, K> _indexFieldCallback;
        #endregion
    }
}
