/*
 * Merges configured ConnectSettings into a base instance in place; ConfigurationManager uses the
 * embedded defaults as that base. Scalar values from the client side win only when they are
 * present: non-empty for strings, non-null for nullable values. AzureSettings is replaced
 * outright.
 */
namespace Evmeria.Core.Configuration.Settings
{
    internal static class ConnectMapper
    {
        public static void Sinchronize(ConnectSettings connectConfigBase, ConnectSettings connectConfigClient)
        {
            // Overload resolution picks the string or the nullable version according to the type
            // of Enabled.
            connectConfigBase.Enabled = SinchronizePropertyValue(connectConfigBase.Enabled, connectConfigClient.Enabled);

            SinchronizeMessageSettings(connectConfigBase.MessageSettings, connectConfigClient.MessageSettings);

            // This is copied unconditionally, so a client without AzureSettings clears the base's
            // value to null.
            connectConfigBase.AzureSettings = connectConfigClient.AzureSettings;
        }

        /// <summary>
        /// When newMessageSettings is null, the base settings are left untouched. Otherwise
        /// baseMessageSettings must be non-null, because its properties are read directly.
        /// </summary>
        static void SinchronizeMessageSettings(ConnectMessageSettings baseMessageSettings, ConnectMessageSettings newMessageSettings)
        {
            if (newMessageSettings != null)
            {
                baseMessageSettings.SaveToDataBase = SinchronizePropertyValue(baseMessageSettings.SaveToDataBase, newMessageSettings.SaveToDataBase);

                baseMessageSettings.MoveToHistorical = SinchronizePropertyValue(baseMessageSettings.MoveToHistorical, newMessageSettings.MoveToHistorical);
                baseMessageSettings.MoveToHistoricalTimeHoursExecution = SinchronizePropertyValue(baseMessageSettings.MoveToHistoricalTimeHoursExecution, newMessageSettings.MoveToHistoricalTimeHoursExecution);
                baseMessageSettings.MoveToHistoricalLastDays = SinchronizePropertyValue(baseMessageSettings.MoveToHistoricalLastDays, newMessageSettings.MoveToHistoricalLastDays);
                baseMessageSettings.MoveToHistoricalBlockSize = SinchronizePropertyValue(baseMessageSettings.MoveToHistoricalBlockSize, newMessageSettings.MoveToHistoricalBlockSize);

                baseMessageSettings.DeleteHistorical = SinchronizePropertyValue(baseMessageSettings.DeleteHistorical, newMessageSettings.DeleteHistorical);
                baseMessageSettings.DeleteHistoricalExecutionTimeInHours = SinchronizePropertyValue(baseMessageSettings.DeleteHistoricalExecutionTimeInHours, newMessageSettings.DeleteHistoricalExecutionTimeInHours);
                baseMessageSettings.DeleteHistoricalBlockSize = SinchronizePropertyValue(baseMessageSettings.DeleteHistoricalBlockSize, newMessageSettings.DeleteHistoricalBlockSize);
                baseMessageSettings.KeepHistoricalInDays = SinchronizePropertyValue(baseMessageSettings.KeepHistoricalInDays, newMessageSettings.KeepHistoricalInDays);
            }
        }

        /// <summary>
        /// An empty or null new value keeps the base value. For example, a base of "x" with a new
        /// value of "" gives "x", and a new value of "y" gives "y".
        /// </summary>
        private static string SinchronizePropertyValue(string baseValue, string newValue)
        {
            if (string.IsNullOrEmpty(newValue))
            {
                return baseValue;
            }

            return newValue;
        }

        /// <summary>
        /// The new value wins whenever it has a value, including false or 0. For example, a base of
        /// true with a new value of false gives false, and a new value of null gives true.
        /// </summary>
        private static T? SinchronizePropertyValue<T>(T? baseValue, T? newValue) where T : struct
        {
            return newValue ?? baseValue;
        }
    }
}
