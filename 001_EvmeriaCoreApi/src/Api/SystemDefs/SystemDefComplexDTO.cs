/*
 * Holds a system definition with its group and each collection of records that point to it: branch
 * office users, menus, permissions, role and user grants, security codes and user assignments.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class SystemDefComplexDTO
    {

        public Guid Id { get; set; }
        public string Name { get; set; } = null!;
        public bool IsDeleted { get; set; }
        public Guid SystemDefGroupId { get; set; }
        public string TypeId { get; set; } = null!;
        /// <summary>
        /// Nullable here, while SystemDefGroupId is a plain Guid, so the id can be set without the
        /// group being loaded.
        /// </summary>
        public SystemDefGroupComplexDTO? SystemDefGroup { get; set; }
        /// <summary>
        /// Get-only and created empty, so callers add to these lists rather than replace them, and
        /// none of them is ever null.
        /// </summary>
        public ICollection<BranchOfficeUserComplexDTO> BranchOfficeUsers { get; } = new List<BranchOfficeUserComplexDTO>();
        public ICollection<MenuByRoleComplexDTO> MenuByRoles { get; } = new List<MenuByRoleComplexDTO>();
        public ICollection<PermissionComplexDTO> Permissions { get; } = new List<PermissionComplexDTO>();
        public ICollection<PermissionsByRoleComplexDTO> PermissionsByRoles { get; } = new List<PermissionsByRoleComplexDTO>();
        public ICollection<PermissionsByUserComplexDTO> PermissionsByUsers { get; } = new List<PermissionsByUserComplexDTO>();
        public ICollection<SecurityCodeComplexDTO> SecurityCodes { get; } = new List<SecurityCodeComplexDTO>();
        public ICollection<SystemDefUserComplexDTO> SystemDefUsers { get; } = new List<SystemDefUserComplexDTO>();
    }
}
