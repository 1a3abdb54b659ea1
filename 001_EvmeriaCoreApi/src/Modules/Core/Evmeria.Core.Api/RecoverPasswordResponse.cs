/*
 * Adds nothing to the base response fields.
 */
namespace Evmeria.Core.Api
{
    public class RecoverPasswordResponse : DataResponseBase
    {
    }
}
