/*
 * Returns one entity of the given type along with the base response fields.
 */
namespace Evmeria.Core.Api
{
    public class QueryResponse<TEntityResponse> : ResponseBase where TEntityResponse : class
    {
        public TEntityResponse Entity { get; set; }
    }
}
