/*
 * The untyped request holds OperationData, which is deserialized through GetPayload. The generic
 * form holds a payload that is already typed.
 */
namespace Evmeria.Core.Api
{
    public class OperationDataRequest : OperationDataRequestBase
    {
        public OperationData Operation { get; set; }
    }

    public class OperationDataRequest<TPayload> : OperationDataRequestBase
    {
        public OperationData<TPayload> Operation { get; set; }
    }
}
