/*
 * One email definition, looked up by Id through EmailSettingCollection. Port and EnableSsl are
 * nullable so an unset value can be told from 0 or false, unlike Enable. Addresses, attachments
 * and the Suppress flags are kept as plain values with no parsing or validation here.
 */
namespace Evmeria.Core.Configuration.Settings
{
    public class EmailSetting
    {
        public string Id { get; set; }
        public string SmtpServer { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int? Port { get; set; }
        public bool? EnableSsl { get; set; }
        public bool Enable { get; set; }
        public string FromAddress { get; set; }
        public string ToAddresses { get; set; }
        public string CcAddresses { get; set; }
        public string BccAddresses { get; set; }
        public string ReplyToAddresses { get; set; }
        public bool SuppressDefaultReplyTo { get; set; }
        public string OverrideToAddresses { get; set; }
        public bool SuppressDefaultOverrideToAddresses { get; set; }
        public string Subject { get; set; }
        public bool IsBodyHtml { get; set; }
        public string Body { get; set; }
        public string Attachments { get; set; }
    }
}
