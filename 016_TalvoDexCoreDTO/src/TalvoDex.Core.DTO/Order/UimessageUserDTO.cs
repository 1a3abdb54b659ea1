/*
 * Defines one configurable user message: a key, view-specific texts with HTML variants, style,
 * icon, visibility and deletion flags, distributor reference, and a link back to its
 * classification join.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class UimessageUserDTO
    {
        public System.Guid Id { get; set; }
        /// <summary>
        /// UimessageKey identifies the message by string alongside the Guid Id.
        /// </summary>
        public string UimessageKey { get; set; }
        public string StoreCartViewMessage { get; set; }
        public string SearchViewMessage { get; set; }
        public string CheckOutViewMessage { get; set; }
        public string Style { get; set; }
        public string ReferenceValue { get; set; }
        public bool IsVisible { get; set; }
        public bool IsDeleted { get; set; }
        public string DistributorReferenceCode { get; set; }
        public string CheckOutValidationMessage { get; set; }
        public string SearchViewMessageHtml { get; set; }
        public string CheckOutViewMessageHtml { get; set; }
        public string IconUrl { get; set; }
        /// <summary>
        /// Customized and MessageType are separate fields; this type gives them no fixed meaning or
        /// allowed values.
        /// </summary>
        public bool Customized { get; set; }
        public string MessageType { get; set; }  

        /// <summary>
        /// Refers back to the classification join whose UIMessageUser can point here, so two linked
        /// objects can reference each other.
        /// </summary>
        public UimessageByClassificationDTO UIMessageByClassification { get; set; }
    }
}
