/*
 * Gives string serialization one entry point. The static Serializer helpers ask the singleton
 * SerializerFactory for a serializer: the XML one when Xml is requested, and the JSON one
 * otherwise. The call is then forwarded to that serializer, with JSON as the default.
 */
using System;
using Evmeria.Core.Serialization.JSon;
using Evmeria.Core.Serialization.Xml;

namespace Evmeria.Core.Serialization;

public interface ISerializer<TSerialize>
{
    TSerialize Serialize(object value);
    TDeserialize? Deserialize<TDeserialize>(TSerialize value);
}

public class SerializerFactory
{
    private static readonly Lazy<SerializerFactory> SingletonInstance = new(() => new SerializerFactory());

    private SerializerFactory()
    {
    }

    public static SerializerFactory Instance => SingletonInstance.Value;
    
    /// <summary>
    /// Binary and every value other than Xml fall through to JSON, because this method returns only
    /// ISerializer&lt;string&gt;, which the byte-array serializer does not implement.
    /// </summary>
    public ISerializer<string> GetSerializer(SerializerType serializerType)
    {
        if (serializerType == SerializerType.Xml)
        {
            return XmlSerializer.Instance;
        }

        return JSonSerializer.Instance;
    }
}

public enum SerializerType
{
    JSon,
    Xml,
    Binary,
    /// <summary>
    /// These aliases share JSon's underlying value 0, so no comparison or switch can tell them
    /// apart from JSon.
    /// </summary>
    Json = JSon,
    Default = JSon,
    Standard = JSon,
    NewtonsoftJson = JSon
}

public static class Serializer
{
    public static T? Deserialize<T>(string value, SerializerType serializerType = SerializerType.JSon)
    {
        return SerializerFactory.Instance.GetSerializer(serializerType).Deserialize<T>(value);
    }
    
    public static string? Serialize(object value, SerializerType serializerType = SerializerType.JSon)
    {
        return SerializerFactory.Instance.GetSerializer(serializerType).Serialize(value);
    }
}
