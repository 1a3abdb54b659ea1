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

    /// <summary>
    /// The message to show the user for an answer: the user message that the backend sent (its payload's UserMessage,
    /// else its Message), else the error description of the call, else <paramref name="resultMessage"/>.
    /// </summary>
    public static string GetUserMessageWithWildcard<TPayload>(this Response<TPayload>? response, string resultMessage = "", string? delimiter = null)
    {
        object? payload = response?.Data is { } responseData ? responseData.Payload : null;
        var userMessage = (payload as ResponseBase)?.UserMessage;
        if (string.IsNullOrWhiteSpace(userMessage)) userMessage = (payload as ResponseBase)?.Message ?? (payload as ResponseBaseDTO)?.Message;
        if (string.IsNullOrWhiteSpace(userMessage) && response?.Data is { HasErrors: true } data)
            userMessage = data.ErrorDescription;
        return userMessage.GetUserMessageWithWildcard(resultMessage, delimiter ?? Environment.NewLine);
    }

    /// <summary>
    /// A user message, or <paramref name="resultMessage"/> when it is empty; the lines of the user message, separated
    /// by '|' (the backend's wildcard between messages), are joined by <paramref name="delimiter"/>.
    /// </summary>
    public static string GetUserMessageWithWildcard(this string? userMessage, string resultMessage, string delimiter)
        => string.IsNullOrWhiteSpace(userMessage) ? resultMessage : string.Join(delimiter, userMessage.Split('|', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
}
