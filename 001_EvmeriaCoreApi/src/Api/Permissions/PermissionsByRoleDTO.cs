/*
 * Same role-to-permission grant as the complex variant, but its references point at the flat DTOs,
 * so the graph carries no child collections.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class PermissionsByRoleDTO
    {

        public Guid Id { get; set; }
        public Guid RoleId { get; set; }
        public Guid PermissionId { get; set; }
        public Guid SystemDefId { get; set; }
        public Guid SystemDefGroupId { get; set; }
        public bool IsDeleted { get; set; }
        public PermissionDTO? Permission { get; set; }
        public RoleDTO? Role { get; set; }
        public SystemDefDTO? SystemDef { get; set; }
        public SystemDefGroupDTO? SystemDefGroup { get; set; }
    }
}
