/*
 * One selectable answer for a UI message: the order it shows in, its text, the follow-up title and
 * message, a redirect target, and whether the answer is saved.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class UIMessageOptionDTO
    {
        public Guid Id { get; set; }

        public Guid UimessageByClassificationId { get; set; }

        /// <summary>
        /// Sets the answer's position among the options of the same message.
        /// </summary>
        public int DisplayIndex { get; set; }

        public string AnswerText { get; set; }

        public string MessageTitleByAnswer { get; set; }

        public string MessageByAnswer { get; set; }

        public string RedirectTo { get; set; }

        public bool IsSaveableAnswer { get; set; }
    }
}
