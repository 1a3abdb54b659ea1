/*
 * Same security code record as the complex variant, except that SystemDef is the flat DTO, which
 * has no collections.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SecurityCodeDTO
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
        /// The null! initializer does not create a value, so this stays null until it is assigned.
        /// </summary>
        public SystemDefDTO SystemDef { get; set; } = null!;
    }
}
