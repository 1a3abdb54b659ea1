/*
 * Connection string names and SQL commands, as carried by a Scheduler.
 */
using Evmeria.Core.Shared;

namespace Evmeria.Core.Configuration.Settings
{
    public class SqlCommandSettings
    {
        public ConnectionStringCollection ConnectionStringNames { get; set; }
        public SqlCommandCollection SqlCommands { get; set; }
    }
}
