/*
 * Hash index keyed by a public property named in the constructor and looked up once there. Casting
 * to K needs the property to hold that exact type.
 */
using System;
using System.Reflection;

namespace engine.data
{
    public class HashReflectIndex<K, T> : HashIndex<K, T> where T : class
    {
        public HashReflectIndex(String keyField)
        {
            _keyFieldName = keyField;
            _keyField = typeof(T).GetProperty(_keyFieldName);
        }

        public override K GetIndexField(T data, HashIndex<K, T> index)
        {
            return (K)_keyField.GetValue(data, null);
        }

        #region Member variables.
        private String _keyFieldName;
        private PropertyInfo _keyField;
        #endregion
    }
}
