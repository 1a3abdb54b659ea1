/*
 * Plain settings object for push notifications: hub connection string and name, tags, channel id,
 * name and description, and an optional application name.
 */
namespace Evmeria.Mobile.Core.Entity
{
    public class PushNotificationSettings 
    {
        public string ConnectionString { get; set; }

        public string HubName { get; set; }

        public List<string> Tags { get; set; }

        public string ChannelId { get; set; }

        public string ChannelDescription { get; set; }

        public string ChannelName { get; set; }

        public string? ApplicationName { get; set; }
    }
}
