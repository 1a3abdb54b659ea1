/*
 * Request that pairs a token with the Operation to run.
 */
namespace Evmeria.Core.Api
{
    public class DataRequest
    {
        public Token Token { get; set; }
        public Operation Operation { get; set; }
    }
}
