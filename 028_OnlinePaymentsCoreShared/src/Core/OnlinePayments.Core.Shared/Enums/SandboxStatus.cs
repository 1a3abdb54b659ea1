using Evmeria.Core.Shared.Attributes;

namespace OnlinePayments.Core.Shared
{
    /// <summary>
    /// Representa los estados a retornar en la plataforma SandBox para las realizaciones de pagos
    /// </summary>
    public enum SandboxStatus
    {
        [EnumInformation("APPROVED", "Approved Status.")]
        Approved = 1,
        [EnumInformation("DECLINED", "Declined Status.")]
        Declined = 2,
        [EnumInformation("ERROR", "Error Status.")]
        Error = 3
    }
}
