/*
 * Links a user to a system under a role. All three references are declared non-nullable and typed
 * as complex DTOs.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SystemDefUserComplexDTO
    {

        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid SystemDefId { get; set; }
        public Guid RoleId { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// The null! initializer does not create a value, so these references are null until they
        /// are assigned.
        /// </summary>
        public RoleComplexDTO Role { get; set; } = null!;
        public SystemDefComplexDTO SystemDef { get; set; } = null!;
        public UserComplexDTO User { get; set; } = null!;
    }
}
