/*
 * Describes one system definition: its id and name, the role attached to it, its group name and
 * type, and its permission entries.
 */
using Evmeria.Core.Shared.Enums;
using System;

namespace Evmeria.Core.Api
{
    public class SystemDef
    {

        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid RoleId { get; set; }

        public string RoleName { get; set; }

        public string SystemDefGroupName { get; set; }

        public SystemDefType Type { get; set; }

        public SystemDefPermissionCollection Permissions { get; set; }
    }
}
