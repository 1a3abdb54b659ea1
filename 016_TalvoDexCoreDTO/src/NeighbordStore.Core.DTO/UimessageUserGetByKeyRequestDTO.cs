/*
 * Requests a user message by its UIMessageKeyEnum key.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class UimessageUserGetByKeyRequestDTO
    {
        public UIMessageKeyEnum UIMessageKey { get; set; }
    }
}
