/*
 * Lazily created singleton that turns objects into protobuf byte arrays and back through one
 * shared ProtobufSerializer. Each call uses a fresh MemoryStream, and Deserialize asks for the
 * requested type T and casts the result.
 */
using System.IO;

namespace engine.data
{

	/// <summary>
	/// Сериализатор данных пользовательских хранилищ в protobuf
	/// </summary>
	public sealed class ProtobufDataSerializer : IProtobufDataSerializer
	{
		private static ProtobufDataSerializer _instance;

		private ProtobufSerializer _serializer = new ProtobufSerializer();

		private ProtobufDataSerializer()
		{
		}

		/// <summary>
		/// Геттер инстанса
		/// </summary>
		public static ProtobufDataSerializer Get
		{
			get { return _instance ?? (_instance = new ProtobufDataSerializer()); }
		}

		public T Deserialize<T>(byte[] data)
		{
			using (MemoryStream stream = new MemoryStream(data))
			{
				return (T)_serializer.Deserialize(stream, null, typeof(T));
			}
		}

		public byte[] Serialize<T>(T data)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				_serializer.Serialize(stream, data);
				return stream.ToArray();
			}
		}
	}
}
