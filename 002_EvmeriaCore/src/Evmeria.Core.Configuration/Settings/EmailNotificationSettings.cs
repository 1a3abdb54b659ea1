/*
 * Holds SMTP connection values and default addresses for all messages, with per-message
 * definitions in EmailSettings, which a new instance starts as an empty list.
 */
namespace Evmeria.Core.Configuration.Settings
{
    public class EmailNotificationSettings
    {
        public string SmtpServer { get; set; }
        /// <summary>
        /// Defaults to 465 when the configuration gives no port.
        /// </summary>
        public int Port { get; set; } = 465;
        public string Username { get; set; }
        public string Password { get; set; }
        public bool EnableSsl { get; set; }
        public string DefaultFromAddress { get; set; }
        public string DefaultReplyToAddresses { get; set; }
        public string DefaultOverrideToAddresses { get; set; }
        public EmailSettingCollection EmailSettings { get; set; }

        public EmailNotificationSettings() {
            EmailSettings = new EmailSettingCollection();
        }
    }
}
