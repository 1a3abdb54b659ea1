/*
 * Holds one grant that links a role to a permission within a system and group. The linked records
 * are typed as complex DTOs, so their own collections can also be filled.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class PermissionsByRoleComplexDTO
    {

        public Guid Id { get; set; }
        public Guid RoleId { get; set; }
        public Guid PermissionId { get; set; }
        public Guid SystemDefId { get; set; }
        public Guid SystemDefGroupId { get; set; }
        public bool IsDeleted { get; set; }
        public PermissionComplexDTO? Permission { get; set; }
        public RoleComplexDTO? Role { get; set; }
        public SystemDefComplexDTO? SystemDef { get; set; }
        public SystemDefGroupComplexDTO? SystemDefGroup { get; set; }
    }
}
