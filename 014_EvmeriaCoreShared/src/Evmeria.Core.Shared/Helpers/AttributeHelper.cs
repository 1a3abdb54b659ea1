using System.Reflection;

namespace Evmeria.Core.Shared.Helpers;

public static class AttributeHelper
{
    /// <summary>
    /// Gets an attribute of the object's type or, with <paramref name="lookAtMembers"/>, of the member that
    /// the object names (an enum value's field).
    /// </summary>
    public static TAttribute GetCustomAttribute<TAttribute>(object @object, bool lookAtMembers = false)
        where TAttribute : Attribute
    {
        var type = @object as Type ?? @object.GetType();
        if (lookAtMembers && @object is not Type)
        {
            var member = type.GetMember(@object.ToString()!).FirstOrDefault();
            if (member != null)
            {
                return member.GetCustomAttribute<TAttribute>()!;
            }
        }

        return type.GetCustomAttribute<TAttribute>()!;
    }
}
