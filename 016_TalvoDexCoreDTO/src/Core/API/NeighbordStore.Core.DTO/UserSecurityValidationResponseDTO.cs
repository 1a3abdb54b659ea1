/*
 * Returns the security question to ask, together with the requisition id and question message id
 * that the later answer request repeats.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.Shared.Enums;
using System;

namespace TalvoDex.Core.DTO
{
    public class UserSecurityValidationResponseDTO : QueryResponse<UserSecurityValidationDTO>
    {
        public string SecurityQuestion { get; set; }
        public Guid UserRequisitionId { get; set; }
        public UIMessageKeyEnum QuestionMessageId { get; set; }
    }
}
