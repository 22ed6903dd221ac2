using System.Collections.Generic;
using System.Text.Json;

namespace engine.helpers
{
    /// <summary>
    /// A string-keyed store of simple values (string, number, bool) read from and written to a flat
    /// JSON object. Numbers come back as long, or double when they have a fraction.
    /// </summary>
    public sealed class DictionarySerialize
    {
        public Dictionary<string, object> data = new Dictionary<string, object>();

        /// <summary>
        /// A missing key gives null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object value;
                data.TryGetValue(key, out value);
                return value;
            }
            set { data[key] = value; }
        }

        public string ToJSON()
        {
            return JsonSerializer.Serialize(data);
        }

        /// <summary>
        /// Puts the object's pairs in, over the keys already there.
        /// </summary>
        public void ParseJSON(string json)
        {
            using (var document = JsonDocument.Parse(json))
            {
                foreach (var property in document.RootElement.EnumerateObject())
                    data[property.Name] = ToValue(property.Value);
            }
        }

        private static object ToValue(JsonElement element)
        {
            long number;
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
