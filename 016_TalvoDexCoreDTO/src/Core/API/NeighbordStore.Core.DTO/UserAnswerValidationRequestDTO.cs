/*
 * Query request holding a user's answer to a security question. Its requisition id and question
 * message id match the fields returned by UserSecurityValidationResponseDTO.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.Shared.Enums;
using System;

namespace TalvoDex.Core.DTO
{
    public class UserAnswerValidationRequestDTO : QueryRequest<UserSecurityValidationDTO>
    {
        public Guid UserRequisitionId { get; set; }
        public string UserAnswer { get; set; }
        public UIMessageKeyEnum QuestionMessageId { get; set; }
        public Account Account { get; set; }
    }
}
