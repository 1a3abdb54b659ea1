using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a Permission Hierarchy.
    /// </summary>
    public class PermissionHierarchy
    {
        public List<PermissionStructureResponse> PermissionCollection { get; set; } = new List<PermissionStructureResponse>();
    }
}
