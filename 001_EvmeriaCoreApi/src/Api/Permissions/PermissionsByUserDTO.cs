/*
 * Flat counterpart of the user permission grant: it has the same keys and the same optional
 * expiration, and its references use the flat DTOs, which hold no collections.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class PermissionsByUserDTO
    {

        public Guid Id { get; set; }
        public Guid PermissionId { get; set; }
        public Guid UserId { get; set; }
        public Guid SystemDefId { get; set; }
        public Guid SystemDefGroupId { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public bool IsDeleted { get; set; }
        public PermissionDTO? Permission { get; set; }
        public SystemDefDTO? SystemDef { get; set; }
        public SystemDefGroupDTO? SystemDefGroup { get; set; }
        public UserDTO? User { get; set; }
    }
}
