/*
 * A user's answer text, linked by id to the user, the chosen answer and the classified message,
 * with matching navigation objects for the last two.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class UiuserAnswerByValidationMessageDTO
    {
        public Guid Id { get; set; }
        public Guid UianswerByValidationMessageId { get; set; }
        public Guid UimessageByClassificationId { get; set; }
        public string AnswerText { get; set; }
        public Guid UserId { get; set; }
        public string Username { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// These navigation objects mirror the two ids above. Nothing in this class keeps each
        /// object in sync with its id.
        /// </summary>
        public UianswerByValidationMessageDTO UianswerByValidationMessage { get; set; }
        public UimessageByClassificationDTO UimessageByClassification { get; set; }
    }
}
