using Evmeria.Core.Shared.Attributes;

namespace OnlinePayments.Core.Shared
{
    /// <summary>
    /// Enumerator of available person types.
    /// </summary>
    public enum PersonType
    {
        [EnumInformation("PERSON", "Natural")]
        Natural = 1,

        [EnumInformation("LEGAL_PERSON", "Jurídica")]
        Legal = 2
    }
}
