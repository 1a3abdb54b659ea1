/*
 * Links user-facing messages to classifications and defines the answers a user can pick.
 * UimessageByClassificationDTO joins one classification to one UimessageUserDTO.
 * UianswerByValidationMessageDTO is one answer option under that link, with display order, answer
 * text, follow-up message, redirect target and a flag for saving the answer.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class UianswerByValidationMessageDTO
    {
        public System.Guid Id { get; set; }
        public System.Guid UimessageByClassificationId { get; set; }
        /// <summary>
        /// DisplayIndex sets the order of answers shown for the same message.
        /// </summary>
        public int DisplayIndex { get; set; }
        public string AnswerText { get; set; }
        public bool IsSaveableAnswer { get; set; }
        public string MessageTitleByAnswer { get; set; }
        public string MessageByAnswer { get; set; }
        public string RedirectTo { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// UimessageByClassificationId is stored alongside this object, and nothing here keeps the
        /// id and the object in sync.
        /// </summary>
        public UimessageByClassificationDTO UimessageByClassification { get; set; }
    }

    public class UimessageByClassificationDTO
    {
        public System.Guid Id { get; set; }
        public System.Guid ClassificationId { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// UIMessageUserId and UIMessageUser are set separately, so either can be present without
        /// the other.
        /// </summary>
        public System.Guid UIMessageUserId { get; set; }
        public UimessageUserDTO UIMessageUser { get; set; }
        public ClassificationDTO Classification { get; set; }
    }
}
