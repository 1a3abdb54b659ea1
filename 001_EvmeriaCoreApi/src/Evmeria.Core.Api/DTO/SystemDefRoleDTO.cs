/*
 * Pairs one system definition id with one role id.
 */
using System;

namespace Evmeria.Core.Api.DTO
{
    public class SystemDefRoleDTO
    {
        public Guid SystemDefId { get; set; }
        public Guid RoleId { get; set; }
    }
}
