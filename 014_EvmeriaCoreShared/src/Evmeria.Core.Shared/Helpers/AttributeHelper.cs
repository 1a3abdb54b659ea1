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
            // An enum value may stand under several names: take the one that carries the attribute.
            var members = type.IsEnum
                ? type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(field => Equals(field.GetValue(null), @object)).ToArray<MemberInfo>()
                : type.GetMember(@object.ToString()!);
            if (members.Any())
            {
                return members.Select(member => member.GetCustomAttribute<TAttribute>()).FirstOrDefault(attribute => attribute != null)!;
            }
        }

        return type.GetCustomAttribute<TAttribute>()!;
    }
}
