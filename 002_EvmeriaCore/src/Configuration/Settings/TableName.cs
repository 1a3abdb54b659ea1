namespace Evmeria.Core.Configuration.Settings;

/// <summary>
/// This class defines TableName with Schema, Name and TimeOut.
/// </summary>
public class TableName
{
    /// <summary>
    /// Get or Set (if Database) Name service Enabled. Default value: True.
    /// </summary>
    public bool Enabled { get; set; } = true;

    /// <summary>
    /// Get or Set (if Database) Schema of TableName.
    /// </summary>
    public string? Schema { get; set; }

    /// <summary>
    /// Get or Set (if Database) Name of TableName.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Get or Set (if Database) TimeOut of TableName.
    /// </summary>
    public int? TimeOut { get; set; }
}
