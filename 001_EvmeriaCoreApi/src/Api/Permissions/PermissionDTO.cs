/*
 * Flat form of a permission entry: it keeps the parent, system and group references but, unlike
 * the complex variant, holds no child or grant collections.
 */
namespace Evmeria.Core.Api.DTO.Entity
{
    public class PermissionDTO
    {

        public Guid Id { get; set; }
        public string? Path { get; set; }
        public string? Name { get; set; }
        /// <summary>
        /// Nullable, unlike the other ids, so an entry may have no parent.
        /// </summary>
        public Guid? ParentId { get; set; }
        public Guid SystemDefGroupId { get; set; }
        public Guid SystemDefId { get; set; }
        public bool IsFather { get; set; }
        public bool IsDeleted { get; set; }
        public int Sort { get; set; }
        public string? Target { get; set; }
        public string? Icon { get; set; }
        public PermissionDTO? Parent { get; set; }
        public SystemDefDTO? SystemDef { get; set; }
        public SystemDefGroupDTO? SystemDefGroup { get; set; }
    }
}
