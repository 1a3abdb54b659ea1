/*
 * One named evidence entry with its parameter container. It validates only itself and keeps its
 * own error list for the owning provider setting to collect.
 */
using Evmeria.Core.Shared;
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class ConnectEvidenceSetting
    {
        public string Name { get; set; }

        public bool? Enabled { get; set; }

        public Container Parameters { get; set; }

      
        public List<string> Errors { get; private set; }

        public ConnectEvidenceSetting()
        {
            this.Parameters = new Container();
            this.Errors = new List<string>();
        }

        /// <summary>
        /// Starts a fresh error list on every call, so repeated validation does not pile up
        /// messages. A disabled or unset Enabled always passes. An enabled entry needs a non-empty
        /// Name and at least one parameter, and it can report both messages at once.
        /// </summary>
        internal bool ValidateStructure()
        {
            this.Errors = new List<string>();

            if (this.Enabled != null && this.Enabled.Value)
            {
                if (string.IsNullOrEmpty(this.Name))
                {
                    this.Errors.Add($"{nameof(ConnectEvidenceSetting)}: The '{nameof(this.Name)}' is required");
                }
                if (this.Parameters.Count == 0)
                {
                    this.Errors.Add($"{nameof(ConnectEvidenceSetting)}: No '{nameof(this.Parameters)}' configured");
                }
            }

            return this.Errors.Count == 0;
        }
    }
}
