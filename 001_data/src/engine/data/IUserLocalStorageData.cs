/*
 * Declares storage ids, a byte serializer contract and a local storage table contract that holds a
 * table name, an SQLite connection and a serializer.
 */
using System;

public enum UserStorageDataEnums
{
    UserStorageDataId = 100,
    UserArtikulStorageDataId = 200
}

namespace engine.data
{
    public interface IProtobufDataSerializer
    {
        byte[] Serialize<T>(T data);
        T Deserialize<T>(byte[] data);
    }

    public interface IUserLocalStorageData
    {
        String TableName { get; set; }
        SQLiteDBConnection SqlConnect { get; set; }
        IProtobufDataSerializer Serializer { get; set; }
        
        void ClearTable();
    }
}
