/*
 * Describes one UI message for a classification. Most view messages come as a plain text and HTML
 * pair, filled separately. Display style is given both as a string and as an enum, plus an icon
 * URL and the answer options.
 */
using TalvoDex.Core.Shared.Enums;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class UIMessageDTO
    {
        public Guid Id { get; set; }

        public Guid ClassificationId { get; set; }

        public string SearchViewMessage { get; set; }

        public string CheckOutViewMessage { get; set; }

        public string CheckOutValidationMessage { get; set; }

        /// <summary>
        /// Style and UIMessageStyle are independent, one a string and one an enum, and neither is
        /// derived from the other here.
        /// </summary>
        public string Style { get; set; }

        public string IconUrl { get; set; }

        public string SearchViewMessageHtml { get; set; }

        public string CheckOutViewMessageHtml { get; set; }

        public UIMessageStyleEnum UIMessageStyle { get; set; }

        /// <summary>
        /// Starts empty, so a message with no options gives an empty list.
        /// </summary>
        public List<UIMessageOptionDTO> Options { get; set; } = new List<UIMessageOptionDTO>();
    }
}
