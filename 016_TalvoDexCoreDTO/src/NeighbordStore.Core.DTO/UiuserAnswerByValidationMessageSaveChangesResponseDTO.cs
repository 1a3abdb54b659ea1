/*
 * Query response typed on UiuserAnswerByValidationMessageDTO for the save-changes operation; it
 * declares no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class UiuserAnswerByValidationMessageSaveChangesResponseDTO : QueryResponse<UiuserAnswerByValidationMessageDTO>
    {
    }
}
