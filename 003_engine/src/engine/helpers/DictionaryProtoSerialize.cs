/*
 * Wraps a DictionaryProtoData whose string keys map to SimpleTypeWrapObjectProtobuf values, so
 * those pairs can be built up, turned to and from protobuf bytes through ProtobufDataSerializer,
 * or written as a key=value&... string. Create and Deserialize replace the whole inner data, while
 * Add, Remove, the indexers and Clear edit it in place.
 */
using System.Text;
using engine.data;

namespace engine.helpers
{
    public sealed class DictionaryProtoSerialize
    {
        //Использования обертки для перекидывания в прото файл.
        internal DictionaryProtoData _data = new DictionaryProtoData();

        public DictionaryProtoSerialize() { }

        public static DictionaryProtoSerialize Create(byte[] data)
        {
            var result = new DictionaryProtoSerialize();
            // A null or empty byte array gives an empty instance rather than a deserialize call.
            if (data != null && data.Length > 0)
            {
                result.Deserialize(data);
            }
            return result;
        }

        public void Add(string key, SimpleTypeWrapObjectProtobuf value)
        {
            // Adding an existing key overwrites its value, so keys stay unique and Add never
            // throws on a duplicate.
            if (_data.data.ContainsKey(key))
            {
                _data.data[key] = value;
                return;
            }
            _data.data.Add(key, value);
        }

        public void Remove(string key)
        {
            _data.data.Remove(key);
        }

        /// <summary>
        /// Integer keys are stored as their decimal string, so this[5] and this["5"] name the same
        /// entry.
        /// </summary>
        public SimpleTypeWrapObjectProtobuf this[int key]
        {
            get { return this[key.ToString()]; }
            set { Add(key.ToString(), value); }
        }

        public SimpleTypeWrapObjectProtobuf this[string key]
        {
            get
            {
                if (_data.data.ContainsKey(key))
                {
                    return _data.data[key];
                }
                // A missing key reads as null instead of throwing.
                return null;
            }
            set { Add(key, value); }
        }

        public string UrlEncoding()
        {
            var builder = new StringBuilder();

            foreach (var pair in _data.data)
            {
                // Each entry is written with the first value from FirstOrDefaultValue. For
                // example, {a: 1, b: 2} becomes "a=1&b=2&" here.
                builder.Append(pair.Key + "=" + pair.Value.FirstOrDefaultValue().ToString() + "&");
            }

            // Removes the trailing '&', giving "a=1&b=2". An empty dictionary yields an empty
            // string.
            if (builder.Length > 0)
                builder.Remove(builder.Length - 1, 1);

            return builder.ToString();
        }

        public byte[] ToUrlBytes()
        {
            var asUrlString = UrlEncoding();
            // The query string is encoded as UTF-8 bytes, for use as a request body.
            return Encoding.UTF8.GetBytes(asUrlString);
        }

        public byte[] Serialize()
        {
            return ProtobufDataSerializer.Get.Serialize(_data);
        }

        public void Deserialize(byte[] data)
        {
            _data = ProtobufDataSerializer.Get.Deserialize<DictionaryProtoData>(data);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("Indexer has ");
            builder.Append(_data.data.Count.ToString());
            builder.AppendLine(" entries:");
            foreach (var pair in _data.data)
            {
                builder.Append(pair.Key);
                builder.Append(": ");
                builder.AppendLine(pair.Value.FirstOrDefaultValue().ToString());
            }
            return builder.ToString();
        }

        public void Clear()
        {
            _data.data.Clear();
        }
    }
}
