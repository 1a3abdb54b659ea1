/*
 * Menu entry assigned to a role within a system definition and its group, holding ids for all
 * three plus the nested complex objects.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class MenuByRoleComplexDTO
    {
        public Guid Id { get; set; }
        public Guid RoleId { get; set; }
        public Guid SystemDefGroupId { get; set; }
        public Guid SystemDefId { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
        public RoleComplexDTO Role { get; set; }
        public SystemDefComplexDTO SystemDef { get; set; }
        public SystemDefGroupComplexDTO SystemDefGroup { get; set; }
    }
}
