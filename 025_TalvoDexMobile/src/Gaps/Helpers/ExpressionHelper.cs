using System.Linq.Expressions;
using System.Reflection;

namespace TalvoDex.Mobile.Shared;

/// <summary>
/// Gap (missing from the first commit): PasswordHelper reads the name of the view model's property that a lambda
/// selects (a boxed bool arrives as a conversion) and sets that property by name.
/// </summary>
public static class ExpressionHelper
{
    public static string GetMemberNameFromExpression(Expression expression) => expression switch
    {
        MemberExpression member => member.Member.Name,
        UnaryExpression { Operand: MemberExpression member } => member.Member.Name,
        _ => throw new ArgumentException("The expression does not select a member.", nameof(expression)),
    };

    public static void SetPropertyValue(object target, string propertyName, object? value)
    {
        var property = target.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?? throw new ArgumentException($"{target.GetType().Name} has no property {propertyName}.", nameof(propertyName));
        property.SetValue(target, value);
    }
}
