/*
 * A named, switchable SQL command with its parameters in a Container.
 */
using Evmeria.Core.Shared;

namespace Evmeria.Core.Configuration.Settings
{
    public class SqlCommand
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public Container Parameters { get; set; }
    }
}
