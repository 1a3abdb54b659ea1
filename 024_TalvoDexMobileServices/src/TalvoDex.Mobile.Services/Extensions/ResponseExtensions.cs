using Evmeria.Core.Api;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Services.Extensions;

public static class ResponseExtensions
{
    /// <summary>
    /// True when the call reached the backend without a system error and the answer says it succeeded.
    /// </summary>
    public static bool IsValidResponse<TPayload>(this Response<TPayload>? response)
        => response?.Data is { HasErrors: false, Payload: { } payload }
           && ((payload as ResponseBase)?.Successful ?? (payload as ResponseBaseDTO)?.Successful ?? true);
}
