/*
 * Request type for persisting a UiuserAnswerByValidationMessageDTO; it adds nothing to its generic
 * base.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class UiuserAnswerByValidationMessageSaveChangesRequestDTO : QueryPersistableRequest<UiuserAnswerByValidationMessageDTO>
    {
    }
}
