/*
 * Holds a system group with each collection of records tied to it: menus, permissions, role and
 * user grants, and the systems it contains. The collections are get-only and start empty, so they
 * can be filled but never replaced or left null.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SystemDefGroupComplexDTO
    {

        public Guid Id { get; set; }
        public string Name { get; set; } = null!;
        public bool IsDeleted { get; set; }
        public ICollection<MenuByRoleComplexDTO> MenuByRoles { get; } = new List<MenuByRoleComplexDTO>();
        public ICollection<PermissionComplexDTO> Permissions { get; } = new List<PermissionComplexDTO>();
        public ICollection<PermissionsByRoleComplexDTO> PermissionsByRoles { get; } = new List<PermissionsByRoleComplexDTO>();
        public ICollection<PermissionsByUserComplexDTO> PermissionsByUsers { get; } = new List<PermissionsByUserComplexDTO>();
        public ICollection<SystemDefComplexDTO> SystemDefs { get; } = new List<SystemDefComplexDTO>();
    }
}
