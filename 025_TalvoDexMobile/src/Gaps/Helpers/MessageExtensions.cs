namespace TalvoDex.Mobile.Shared;

/// <summary>
/// Gap (missing from the first commit): MarkingEditView shows a marking message cut into the lines that fit the
/// marking (at most <c>maxLength</c> characters each).
/// </summary>
public static class MessageExtensions
{
    public static IEnumerable<string> SplitMessage(this string message, int maxLength)
    {
        if (string.IsNullOrEmpty(message) || maxLength <= 0) yield break;
        for (int i = 0; i < message.Length; i += maxLength)
            yield return message.Substring(i, Math.Min(maxLength, message.Length - i));
    }
}
