/*
 * Email request built from an EmailSetting. The constructor copies the message fields into
 * settable properties so a single message can change them. Enable and the SMTP connection values
 * keep reading through to the setting.
 */
using Evmeria.Core.Configuration.Settings;


using Evmeria.Core.Shared;

namespace Evmeria.Core.Api
{
    public class EmailNotificationRequest
    {
        /// <summary>
        /// Must be non-null, because the constructor dereferences it at once and the read-through
        /// properties use it afterwards.
        /// </summary>
        private readonly EmailSetting _emailSetting;
        /// <summary>
        /// Byte attachments, kept apart from the Attachments string copied from the setting.
        /// </summary>
        public EmailAttachmentCollection AttachmentCollection { get; set; } = new EmailAttachmentCollection();

        public EmailNotificationRequest(EmailSetting emailSetting)
        {
            _emailSetting = emailSetting;
            Body = _emailSetting.Body;
            Subject = _emailSetting.Subject;
            To = _emailSetting.ToAddresses;
            From = _emailSetting.FromAddress;
            Attachments = _emailSetting.Attachments;
            IsBodyHtml = _emailSetting.IsBodyHtml;
            CC = _emailSetting.CcAddresses;
            Bcc = _emailSetting.BccAddresses;
            ReplyTo = _emailSetting.ReplyToAddresses;
            SuppressDefaultOverrideToAddresses = _emailSetting.SuppressDefaultOverrideToAddresses;
            SuppressDefaultReplyTo = _emailSetting.SuppressDefaultReplyTo;
            OverrideToAddresses = _emailSetting.OverrideToAddresses;
        }

        /// <summary>
        /// Reads the setting on each call, so later changes to the shared EmailSetting show up
        /// here.
        /// </summary>
        public bool Enable => _emailSetting.Enable;
        public bool SuppressDefaultOverrideToAddresses { get; set; }
        public bool SuppressDefaultReplyTo { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string Bcc { get; set; }
        public string ReplyTo { get; set; }
        public string From { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool IsBodyHtml { get; set; }
        public string Attachments { get; set; }
        public string OverrideToAddresses { get; set; }
        /// <summary>
        /// The SMTP server, credentials, port and SSL flag have no setters; Port and EnableSsl may
        /// be null.
        /// </summary>
        public string SmtpServer => _emailSetting.SmtpServer;
        public string Username => _emailSetting.Username;
        public string Password => _emailSetting.Password;
        public int? Port => _emailSetting.Port;
        public bool? EnableSsl => _emailSetting.EnableSsl;





    }
}
