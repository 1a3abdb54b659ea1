namespace Evmeria.Core.Shared.Enums;

/// <summary>
/// An enumeration whose values are instances named by an id.
/// </summary>
public abstract class EnumType<TEnum> where TEnum : EnumType<TEnum>
{
    protected EnumType(string enumTypeId)
    {
        EnumTypeId = enumTypeId;
    }

    public string EnumTypeId { get; }

    public override string ToString() => EnumTypeId;
}
