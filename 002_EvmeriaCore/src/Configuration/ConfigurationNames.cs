namespace Evmeria.Core.Configuration;

/// <summary>
/// This class represents settings defined in appsettings configuration file.
/// Every new config setting must be add to appsettings file and to this class too.
/// </summary>
public static class ConfigurationNames
{
    public const string AppSettings = "AppSettings";
    public const string ConnectionStrings = "ConnectionStrings";
    public const string EmailNotificationSettings = "EmailNotificationSettings";
    public const string SchedulerSettings = "SchedulerSettings";
    public const string LoggerSettings = "LoggerSettings";
    public const string ConnectSettings = "ConnectSettings";
    public const string SystemName = "SystemName";
    public const string AppName = "AppName";
    public const string SystemDefId = "SystemDefId";
    public const string LogPath = "LogPath";
    public const string CloudStorageSettings = "CloudStorageSettings";
    public const string ZZZProjectSettings = "ZZZProjectSettings";
    public const string Globalization = "Globalization";
    public const string BigQuerySettings = "BigQuerySettings";
    public const string StrategySettings = "StrategySettings";
}
