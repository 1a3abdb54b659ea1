/*
 * Permission structure as returned, adding the permission's Guid.
 */
using System;

namespace Evmeria.Core.Api
{
    public class PermissionStructureResponse : PermissionStructure
    {
        public Guid PermissionId { get; set; }
    }
}
