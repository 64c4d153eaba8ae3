// Stands in for the engine's JsonUtility: JSON of the serialized fields (public or [SerializeField]) of [Serializable] types.
using System;
using System.Collections;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions compact = new JsonSerializerOptions { TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFieldsOnly } } };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions(compact) { WriteIndented = true };

        // An object is written as its serialized fields, as the engine's serializer sees it; properties are left out.
        static void SerializedFieldsOnly(JsonTypeInfo typeInfo)
        {
            if (typeInfo.Kind != JsonTypeInfoKind.Object)
                return;
            typeInfo.Properties.Clear();
            for (Type type = typeInfo.Type; type != null && type != typeof(object) && type != typeof(ValueType); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Cloner.IsSerialized(field) && IsSerializable(field.FieldType))
                    {
                        JsonPropertyInfo property = typeInfo.CreateJsonPropertyInfo(field.FieldType, field.Name);
                        property.Get = field.GetValue;
                        property.Set = field.SetValue;
                        typeInfo.Properties.Add(property);
                    }
        }

        // Primitives, strings, enums, arrays and lists of those, and [Serializable] classes and structs.
        static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
                return true;
            if (type.IsArray)
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            if (type.IsGenericType)
                return type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) && IsSerializable(type.GetGenericArguments()[0]);
            // Fields that hold engine objects are left out here, while Unity writes such
            // references as their instance IDs.
            if (typeof(Object).IsAssignableFrom(type) || typeof(IEnumerable).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type))
                return false;
            return type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly;
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : compact);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            return string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, compact);
        }
    }
}
