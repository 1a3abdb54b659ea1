/*
 * Permission listing result, given both as serialized text and as a PermissionHierarchy.
 */
namespace Evmeria.Core.Api
{
    public class GetAllPermissionsResponse : ResponseBase
    {
        public string SerializedPermissions { get; set; }
        public PermissionHierarchy PermissionHierarchy { get; set; }
    }
}
