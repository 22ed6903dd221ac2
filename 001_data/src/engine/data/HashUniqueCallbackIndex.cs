/*
 * Unique hash index whose key is computed by a callback given at construction, which receives the
 * record and the index. The constructor rejects a null callback.
 */
using System;

namespace engine.data
{
    public class HashUniqueCallbackIndex<K, T> : HashUniqueIndex<K, T> where T : class
    {
        public HashUniqueCallbackIndex(Func<T, HashUniqueIndex<K, T>, K> indexFieldCallback)
        {
            if (indexFieldCallback == null)
            {
                throw new ArgumentException(String.Format("HashUniqueCallbackIndex|Ctor. Index field callback must be not null!"));
            }
            _indexFieldCallback = indexFieldCallback;
        }

        public override K GetIndexField(T data, HashUniqueIndex<K, T> index)
        {
            return _indexFieldCallback(data, index);
        }

        #region Member variables.
        private Func<T, HashUniqueIndex<K, T>, K> _indexFieldCallback;
        #endregion
    }
}
