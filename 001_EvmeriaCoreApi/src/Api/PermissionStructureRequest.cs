/*
 * Permission structure used as request input, adding no members.
 */
namespace Evmeria.Core.Api
{
    public class PermissionStructureRequest : PermissionStructure
    {
    }
}
