using System.ComponentModel;

namespace Evmeria.Core.Configuration.Enumerations;

/// <summary>
/// Enum to set connection string type.
/// </summary>
public enum ConnectionStringType
{
    [Description("")]
    SqlServer,

    [Description("Npgsql.NpgsqlConnection, Npgsql")]
    PostgreSql,

    [Description("Redis")]
    Redis,
}
