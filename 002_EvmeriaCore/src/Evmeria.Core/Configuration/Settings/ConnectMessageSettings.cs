/*
 * Options for message storage and historical retention within the connect settings. Each value is
 * nullable, so "not set" differs from false or zero, and ConnectMapper keeps the embedded default
 * when a value is unset.
 */
namespace Evmeria.Core.Configuration.Settings
{
    public class ConnectMessageSettings
    {
        public bool? SaveToDataBase { get; set; }

        public bool? MoveToHistorical { get; set; }
        public int? MoveToHistoricalTimeHoursExecution { get; set; }
        public int? MoveToHistoricalLastDays { get; set; }
        public int? MoveToHistoricalBlockSize { get; set; }

        public bool? DeleteHistorical { get; set; }
        public int? DeleteHistoricalExecutionTimeInHours { get; set; }
        public int? DeleteHistoricalBlockSize { get; set; }
        public int? KeepHistoricalInDays { get; set; }

    }
}
