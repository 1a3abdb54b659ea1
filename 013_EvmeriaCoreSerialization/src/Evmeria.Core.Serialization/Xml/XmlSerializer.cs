/*
 * Converts objects to XML text and back with System.Xml.Serialization, through one lazily created
 * shared instance. The class takes no lock: it has no instance state, and each call builds its own
 * framework serializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Encoding = System.Text.Encoding;

namespace Evmeria.Core.Serialization.Xml;

public class XmlSerializer : ISerializer<string>
{
    private static readonly Lazy<XmlSerializer> SingletonInstance = new(() => new XmlSerializer());

    private XmlSerializer()
    {
    }

    public static XmlSerializer Instance => SingletonInstance.Value;

    /// <summary>
    ///     Creates XML serialized string
    /// </summary>
    /// <param name="value">object to serialize</param>
    /// <returns>serialized text</returns>
    public string? Serialize(object value)
    {
        if (value == null) return null;

        using (var stream = new MemoryStream())
        {
            // The serializer is built from the runtime type of value rather than a declared type,
            // so a derived object is written with its own members.
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(value.GetType());
            xmlSerializer.Serialize(stream, value);
            stream.Seek(0, SeekOrigin.Begin);
            // ToArray returns the whole buffer no matter where the stream position is, and those
            // bytes are decoded as UTF-8 text.
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    /// <summary>
    ///     Deserializes xml markup from a string into an object
    /// </summary>
    /// <param name="value">xml text</param>
    public T? Deserialize<T>(string value)
    {
        var result = default(T);

        // Null text returns default(T) without building a serializer.
        if (value == null) return result;

        // The framework serializer targets typeof(T), so the XML's root element must match what T
        // expects, or Deserialize throws InvalidOperationException.
        var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
        using (var reader = new StringReader(value))
        {
            result = (T?)xmlSerializer.Deserialize(reader);
        }

        return result;
    }
}
