/*
 * Holds a permission granted directly to a user within a system and group, with the linked records
 * typed as complex DTOs.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class PermissionsByUserComplexDTO
    {

        public Guid Id { get; set; }
        public Guid PermissionId { get; set; }
        public Guid UserId { get; set; }
        public Guid SystemDefId { get; set; }
        public Guid SystemDefGroupId { get; set; }
        /// <summary>
        /// Nullable, so a grant may have no expiration value.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        public bool IsDeleted { get; set; }
        public PermissionComplexDTO? Permission { get; set; }
        public SystemDefComplexDTO? SystemDef { get; set; }
        public SystemDefGroupComplexDTO? SystemDefGroup { get; set; }
        public UserComplexDTO? User { get; set; }
    }
}
