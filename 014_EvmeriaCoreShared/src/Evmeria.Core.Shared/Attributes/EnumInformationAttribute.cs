namespace Evmeria.Core.Shared.Attributes;

/// <summary>
/// Describes an enum value with a code (as sent to other systems) and a readable description.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumInformationAttribute : Attribute
{
    public EnumInformationAttribute(string code, string description)
    {
        Code = code;
        Description = description;
    }

    public string Code { get; }

    public string Description { get; }
}
