/*
 * Payload base; OperationData.GetPayload sets Account when the payload type derives from it.
 */
namespace Evmeria.Core.Api
{
    public abstract class PayloadBase
    {
        public Account Account { get; set; }
    }
}
