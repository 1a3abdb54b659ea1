/*
 * Exposes serialization as extension methods over three back ends: Serializer for text formats
 * chosen by SerializerType, ByteArraySerializer for byte arrays, and ExpressionSerializer for LINQ
 * expression trees. The JSON and XML shortcuts only fix the SerializerType argument, and each
 * deserialize call needs the format that produced its input.
 */
using System.Linq.Expressions;
using Evmeria.Core.Serialization;
using Evmeria.Core.Serialization.Byte;
using Evmeria.Core.Serialization.Linq;

namespace Evmeria.Core.Extensions;

public static class SerializerExtensions
{
    public static string ToJSON(this object @object)
        => Serialize( @object, SerializerType.Json );

    public static T FromJSON<T>(this string @string)
        => Deserialize<T>( @string, SerializerType.Json );

    public static string ToXML(this object @object)
        => Serialize( @object, SerializerType.Xml );

    public static T FromXML<T>(this string @string)
        => Deserialize<T>( @string, SerializerType.Xml );

    public static string Serialize(this object @object, SerializerType serializerType = SerializerType.Json)
        => Serializer.Serialize( @object, serializerType );

    public static T Deserialize<T>(this string @string, SerializerType serializerType = SerializerType.Json)
        => Serializer.Deserialize<T>( @string, serializerType );

    public static byte[] SerializeToByteArray(this object value)
        => ByteArraySerializer.Instance.Serialize( value );
    /// <summary>
    /// The receiver type picks the overload: a byte array comes here, a string goes to the text
    /// Deserialize.
    /// </summary>
    public static T Deserialize<T>(this byte[] byteArray)
        => ByteArraySerializer.Instance.Deserialize<T>( byteArray );

    /// <summary>
    /// For an Expression receiver this overload wins over the object ToJSON because it is more
    /// specific.
    /// </summary>
    public static string ToJSON(this Expression expression)
        => ExpressionSerializer.Instance.Serialize( expression );
    public static T ToLinqExpression<T>(this string expression) where T : LambdaExpression
        => ExpressionSerializer.Instance.Deserialize<T>( expression );
}
