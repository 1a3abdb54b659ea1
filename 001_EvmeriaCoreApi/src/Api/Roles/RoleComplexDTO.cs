/*
 * Holds a role together with the menus, permission grants and system-user assignments tied to it.
 * The collections are get-only and start empty.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class RoleComplexDTO
    {

        public Guid Id { get; set; }
        /// <summary>
        /// The null! initializer only silences the nullable warning, so Name is still null until
        /// something sets it.
        /// </summary>
        public string Name { get; set; } = null!;
        public bool IsDeleted { get; set; }
        public bool IsSystemRole { get; set; }
        public ICollection<MenuByRoleComplexDTO> MenuByRoles { get; } = new List<MenuByRoleComplexDTO>();
        public ICollection<PermissionsByRoleComplexDTO> PermissionsByRoles { get; } = new List<PermissionsByRoleComplexDTO>();
        public ICollection<SystemDefUserComplexDTO> SystemDefUsers { get; } = new List<SystemDefUserComplexDTO>();
    }
}
