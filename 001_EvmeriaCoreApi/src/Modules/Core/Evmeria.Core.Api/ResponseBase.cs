/*
 * Result fields shared by all responses. Successful defaults to false, so it must be set when an
 * operation succeeds.
 */
namespace Evmeria.Core.Api
{
    public abstract class ResponseBase
    {
        public bool Successful { get; set; }
        public string Message { get; set; }
        public string ErrorCode { get; set; }
        public string ExceptionMessage { get; set; }
        public string UserMessage { get; set; }
    }
}
