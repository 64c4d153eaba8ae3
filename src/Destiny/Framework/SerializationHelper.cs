using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Destiny.Framework
{
    /// <summary>
    /// The protobuf encoding of messages, requests and data contracts, for the client and the
    /// server alike.
    /// </summary>
    public static class SerializationHelper
    {
        // The engine's Vector2 that a contract carries (OperatorLog's points), by its x and y.
        static SerializationHelper()
        {
            RuntimeTypeModel.Default.Add(typeof(UnityEngine.Vector2), false).Add("x", "y");
        }

        /// <summary>
        /// Encodes value as its own runtime type (a Passport held as object too); null gives no
        /// bytes.
        /// </summary>
        public static byte[] Serialize<T>(T value)
        {
            if (value == null)
            {
                return new byte[0];
            }
            using (MemoryStream stream = new MemoryStream())
            {
                RuntimeTypeModel.Default.Serialize(stream, value);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Null gives the default; no bytes give an empty instance.
        /// </summary>
        public static T Deserialize<T>(this byte[] data)
        {
            if (data == null)
            {
                return default(T);
            }
            using (MemoryStream stream = new MemoryStream(data))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }

        /// <summary>
        /// Table entries written as text, one entity each.
        /// </summary>
        public static List<T> DeserializeEntityList<T>(List<string> data) where T : ISourceEntity, new()
        {
            List<T> list = new List<T>();
            foreach (string item in data)
            {
                T entity = new T();
                entity.Deserialize(item);
                list.Add(entity);
            }
            return list;
        }
    }
}
