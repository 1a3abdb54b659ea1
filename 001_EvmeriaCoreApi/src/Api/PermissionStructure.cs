/*
 * Permission record for a system definition group. ToString joins the group id, system id, full
 * path and name with commas in that order, which differs from the declaration order.
 */
using System;

namespace Evmeria.Core.Api
{
    public class PermissionStructure
    {
        public Guid SystemDefGroupId { get; set; }
        public string PermissionFullPath { get; set; }
        public string PermissionName { get; set; }
        public Guid SystemDefId { get; set; }

        public override string ToString()
        {
            return $"{SystemDefGroupId}, {SystemDefId}, {PermissionFullPath}, {PermissionName}";
        }
    }
}
