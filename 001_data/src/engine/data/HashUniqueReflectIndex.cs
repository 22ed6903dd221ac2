/*
 * Unique hash index keyed by a public property named in the constructor and looked up once there.
 * Casting to K needs the property to hold that exact type.
 */
using System;
using System.Reflection;

namespace engine.data
{
    public class HashUniqueReflectIndex<K, T> : HashUniqueIndex<K, T> where T : class
    {
        public HashUniqueReflectIndex(String keyField)
        {
            _keyFieldName = keyField;
            _keyField = typeof(T).GetProperty(_keyFieldName);
        }

        public override K GetIndexField(T data, HashUniqueIndex<K, T> index)
        {
            return (K)_keyField.GetValue(data, null);
        }
        
        #region Member variables.
        private String _keyFieldName;
        private PropertyInfo _keyField;
        #endregion
    }

}
