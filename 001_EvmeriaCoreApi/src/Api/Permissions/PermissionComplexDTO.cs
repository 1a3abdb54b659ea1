/*
 * Holds a permission entry together with its related records, so a permission tree and its role
 * and user grants can travel as one object graph. Parent, SystemDef and SystemDefGroup point
 * upward, and the three collections point downward.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class PermissionComplexDTO
    {

        public Guid Id { get; set; }
        public string? Path { get; set; }
        public string? Name { get; set; }
        public Guid? ParentId { get; set; }
        public Guid SystemDefGroupId { get; set; }
        public Guid SystemDefId { get; set; }
        public bool IsFather { get; set; }
        public bool IsDeleted { get; set; }
        public int Sort { get; set; }
        public string? Target { get; set; }
        public string? Icon { get; set; }
        public PermissionComplexDTO? Parent { get; set; }
        public SystemDefComplexDTO? SystemDef { get; set; }
        public SystemDefGroupComplexDTO? SystemDefGroup { get; set; }
        /// <summary>
        /// Get-only and created empty, so callers add children to the existing list instead of
        /// replacing it, and it is never null even when nothing has been loaded.
        /// </summary>
        public ICollection<PermissionComplexDTO> InverseParent { get; } = new List<PermissionComplexDTO>();
        public ICollection<PermissionsByRoleComplexDTO> PermissionsByRoles { get; } = new List<PermissionsByRoleComplexDTO>();
        public ICollection<PermissionsByUserComplexDTO> PermissionsByUsers { get; } = new List<PermissionsByUserComplexDTO>();
    }
}
