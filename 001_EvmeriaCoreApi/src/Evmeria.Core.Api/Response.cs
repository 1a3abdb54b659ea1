/*
 * Response envelopes whose constructors create Data, so a new response has non-null Data unless a
 * caller passes or sets null.
 */
using Evmeria.Core.Api.Enums;

namespace Evmeria.Core.Api
{
    public class Response
    {
        public Response() : this(new DataResponse()) { }

        public Response(DataResponse dataResponse)
        {
            Data = dataResponse;
        }

        public DataResponse Data { get; set; }
    }

    public class Response<TPayload>
    {
        public Response()
        {
            Data = new DataResponse<TPayload>();
        }

        public DataResponse<TPayload> Data { get; set; }
    }
}
