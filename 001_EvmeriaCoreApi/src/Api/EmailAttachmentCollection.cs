/*
 * List of EmailAttachment, used by EmailNotificationRequest.AttachmentCollection; it can start
 * empty or copy an existing sequence.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    public class EmailAttachmentCollection : List<EmailAttachment>
    {
        public EmailAttachmentCollection()
        {

        }
        public EmailAttachmentCollection(IEnumerable<EmailAttachment> collection) : base(collection)
        {
        }
    }
}
