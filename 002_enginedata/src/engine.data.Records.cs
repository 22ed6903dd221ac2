// The engine.data records that ProtobufSerializer writes and reads: the data scheme (which table
// file holds which type) and the string-keyed dictionary of simple values.
using System.Collections.Generic;

namespace engine.data
{
    public class DataScheme
    {
        public List<DataSchemeFileInfo> dataInfo;
    }

    public class DataSchemeFileInfo
    {
        // typeof(V).ToString() of the table's value type.
        public string type;
        public uint mtime;
        public string hash_sum;
    }

    public class DictionaryProtoData
    {
        // Created here: DictionaryProtoSerialize uses it straight after new DictionaryProtoData().
        public Dictionary<string, SimpleTypeWrapObjectProtobuf> data = new Dictionary<string, SimpleTypeWrapObjectProtobuf>();
    }

    /// <summary>
    /// One simple value; the wire keeps only the fields that differ from their defaults.
    /// </summary>
    public class SimpleTypeWrapObjectProtobuf
    {
        public bool BoolValue;
        public int IntValue;
        public float FloatValue;
        public double DoubleValue;
        public long LongValue;
        public string StringValue;

        /// <summary>
        /// The first field, in wire order, that holds a value other than its default; an all-default
        /// wrapper gives IntValue (0), so the result is never null.
        /// </summary>
        public object FirstOrDefaultValue()
        {
            if (BoolValue) return BoolValue;
            if (IntValue != 0) return IntValue;
            if (FloatValue != 0f) return FloatValue;
            if (DoubleValue != 0.0) return DoubleValue;
            if (LongValue != 0L) return LongValue;
            if (StringValue != null) return StringValue;
            return IntValue;
        }
    }
}
