/*
 * Content types a request can declare; Json is the only value.
 */
namespace Evmeria.Core.Network.Enums
{
    public enum ContentType
    {
        Json
    }
}
