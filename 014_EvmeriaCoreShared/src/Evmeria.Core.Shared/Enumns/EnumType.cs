namespace Evmeria.Core.Shared.Enums;

/// <summary>
/// An enumeration whose values are instances named by an id.
/// </summary>
public abstract class EnumType<TEnum> where TEnum : EnumType<TEnum>
{
    protected EnumType(string enumTypeId)
    {
        Name = enumTypeId;
    }

    public string Name { get; }

    public override string ToString() => Name;
}
