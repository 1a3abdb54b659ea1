/*
 * Holds a security code record tied to one system, with the system typed as the complex DTO.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SecurityCodeComplexDTO
    {

        public Guid Id { get; set; }
        public Guid SystemDefId { get; set; }
        public string ReferenceCode { get; set; } = null!;
        public string? Code { get; set; }
        public string StatusId { get; set; } = null!;
        public string TypeId { get; set; } = null!;
        public long Ticks { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Declared non-nullable through null!, yet it stays null until a caller or mapper assigns
        /// it.
        /// </summary>
        public SystemDefComplexDTO SystemDef { get; set; } = null!;
    }
}
