/*
 * Account request for a one-time password, with a type, a reference code and a Datamap for extra
 * values.
 */
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public class OTPRequest : AccountRequest
    {
        public virtual OTPType Type { get; set; }
        public string ReferenceCode { get; set; }
        public Container Datamap { get; set; } = new Container();
    }
}
