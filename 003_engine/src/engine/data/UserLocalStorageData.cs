using System;
using System.Collections.Generic;
using System.Linq;

namespace engine.data
{
    /// <summary>
    /// A user table: its records are kept as protobuf blobs by Id in a SQLite table. SaveObject and
    /// RemoveObject write at once, or between BeginTransaction and CommitTransaction at the commit.
    /// </summary>
    public abstract class UserLocalStorageData<T> : StorageData<int, T>, IUserLocalStorageData where T : class, new()
    {
        #region fields

        private readonly HashSet<int> _changed = new HashSet<int>();
        private bool _inTransaction;
        private int _lastId;

        #endregion

        #region properties

        public string TableName { get; set; }

        public SQLiteDBConnection SqlConnect { get; set; }

        public IProtobufDataSerializer Serializer { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Reads the whole table (created if missing) into memory.
        /// </summary>
        public override void InitData()
        {
            Clear();
            SqlConnect.CreateTable(TableName);
            foreach (var row in SqlConnect.ReadAll(TableName))
                Put(row.Key, Serializer.Deserialize<T>(row.Value));
        }

        /// <summary>
        /// Empties the records and their last Id, so that new records start again from 1.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _lastId = 0;
        }

        public void ClearTable()
        {
            Clear();
            SqlConnect.DropTable(TableName);
            SqlConnect.CreateTable(TableName);
        }

        /// <summary>
        /// A new record with the next free Id; it is stored by SaveObject.
        /// </summary>
        public override T NewObject()
        {
            var value = base.NewObject();
            _lastId = Math.Max(_lastId, Data.Count == 0 ? 0 : Data.Keys.Max()) + 1;
            SetId(value, _lastId);
            return value;
        }

        public override void SaveObject(T value)
        {
            base.SaveObject(value);
            int id = GetId(value);
            if (_inTransaction)
                _changed.Add(id);
            else
                SqlConnect.InsertOrReplace(TableName, id, Serializer.Serialize(value));
        }

        public override void RemoveObject(int key)
        {
            base.RemoveObject(key);
            _changed.Remove(key);
            SqlConnect.Delete(TableName, key);
        }

        public override void BeginTransaction()
        {
            _inTransaction = true;
        }

        public override void CommitTransaction()
        {
            _inTransaction = false;
            foreach (var id in _changed)
            {
                T value;
                if (Data.TryGetValue(id, out value))
                    SqlConnect.InsertOrReplace(TableName, id, Serializer.Serialize(value));
            }
            _changed.Clear();
        }

        #endregion
    }
}
