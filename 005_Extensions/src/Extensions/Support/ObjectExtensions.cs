/*
 * Small helpers on any object: attribute lookup handed to AttributeHelper, null checks, and an
 * empty sequence in place of a null one.
 */
using Evmeria.Core.Shared.Helpers;

namespace Evmeria.Core.Extensions;

public static class ObjectExtensions
{
    public static TAttribute GetCustomAttribute<TAttribute>(this object @object, bool lookAtMembers = false)
        where TAttribute : Attribute
        => AttributeHelper.GetCustomAttribute<TAttribute>( @object, lookAtMembers );

    /// <summary>
    /// Lets callers enumerate a possibly null sequence without checking it first.
    /// </summary>
    public static IEnumerable<T> AsNotNull<T>(this IEnumerable<T>? original)
        => original ?? [];

    public static bool IsNull(this object? obj)
        => obj is null;
    public static bool IsNotNull(this object? obj)
        => obj is not null;
}
