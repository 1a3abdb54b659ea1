/*
 * Turns LINQ expression trees into JSON text through Serialize.Linq, and text back into lambda
 * expressions. On serialize, every whole-word match of the first lambda parameter's full type name
 * becomes a fixed placeholder. On deserialize, that placeholder is replaced with the type taken
 * from the first generic argument of TDeserialize's first generic argument. For
 * Expression<Func<Order,bool>> this resolves to Func<Order,bool> and then to Order. Both methods
 * share one library serializer and hold the same exclusive lock while they use it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading;
using Serialize.Linq.Serializers;

namespace Evmeria.Core.Serialization.Linq;

public class ExpressionSerializer : ISerializer<string>
{
    private const string ObjectExpressionKey = "ObjectExpression:#Serialize";
    private static readonly Lazy<ExpressionSerializer> SingletonInstance = new(() => new ExpressionSerializer());
    private readonly Serialize.Linq.Serializers.ExpressionSerializer _expressionSerializer;

    private readonly ReaderWriterLockSlim _readerWriterLockSlim;

    private ExpressionSerializer()
    {
        _readerWriterLockSlim = new ReaderWriterLockSlim();
        // These flags make the library also register array and list forms of the known types it
        // adds.
        _expressionSerializer = new Serialize.Linq.Serializers.ExpressionSerializer(new Serialize.Linq.Serializers.JsonSerializer())
        {
            AutoAddKnownTypesAsArrayTypes = true,
            AutoAddKnownTypesAsListTypes = true
        };
    }

    public static ExpressionSerializer Instance => SingletonInstance.Value;

    /// <summary>
    /// Converts text into an L2S object
    /// </summary>
    /// <param name="value">string value</param>
    public TDeserialize? Deserialize<TDeserialize>(string value)
    {
        _readerWriterLockSlim.EnterWriteLock();
        try
        {
            // If TDeserialize is not generic, no substitution happens and the text is deserialized
            // unchanged.
            var genericType = typeof(TDeserialize).GetGenericArguments().FirstOrDefault();
            if (genericType != null)
            {
                var innerType = genericType.GetGenericArguments().FirstOrDefault();
                const string pattern = @"\bObjectExpression:#Serialize\b";
                value = Regex.Replace(value, pattern, innerType?.FullName!);
            }

            // If the result is not a LambdaExpression, the as-cast gives null. The cast through
            // object lets the lambda be returned as TDeserialize, and a type that does not match
            // throws InvalidCastException.
            return (TDeserialize?)(object?)(_expressionSerializer.DeserializeText(value) as LambdaExpression);
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }

    /// <summary>
    /// Converts an L2S object into text
    /// </summary>
    /// <param name="value">object to serialize</param>
    /// <returns>string representation</returns>
    public string? Serialize(object value)
    {
        _readerWriterLockSlim.EnterWriteLock();
        try
        {
            if (value is Expression valueExpression)
            {
                var serializeText = _expressionSerializer.SerializeText(valueExpression);

                if (value is LambdaExpression { Parameters.Count: > 0 } expression)
                {
                    var param = expression.Parameters[0].Type.FullName;

                    var pattern = $@"\b{param}\b";
                    // Example: for x => x.Id > 0 where x is MyApp.Order, each whole-word
                    // MyApp.Order in the JSON becomes ObjectExpression:#Serialize. Only the first
                    // parameter's type is replaced.
                    serializeText = Regex.Replace(serializeText, pattern, ObjectExpressionKey);
                }

                return serializeText;
            }

            // Values that are not expressions, including null, produce null.
            return null;
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }
}
