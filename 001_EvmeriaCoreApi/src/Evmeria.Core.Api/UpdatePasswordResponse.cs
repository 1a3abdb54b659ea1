/*
 * Returns a message about the password change along with the base response fields.
 */
namespace Evmeria.Core.Api
{
    public class UpdatePasswordResponse : DataResponseBase
    {
        public string Message { get; set; }
    }
}
