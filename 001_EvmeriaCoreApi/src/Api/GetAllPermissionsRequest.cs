/*
 * Names the assembly file whose permissions are requested.
 */
namespace Evmeria.Core.Api
{
    public class GetAllPermissionsRequest
    {
        public string AssemblyFileName { get; set; }
    }
}
