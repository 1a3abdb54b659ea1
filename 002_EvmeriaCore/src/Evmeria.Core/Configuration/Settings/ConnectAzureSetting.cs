/*
 * Describes the Azure connector's settings. On top of the shared base rules, it adds a connection
 * string, an optional concurrency limit and a receive mode.
 */
using Evmeria.Core.Shared.Enums;
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class ConnectAzureSetting : ConnectProviderSettingBase
    {
        public override CloudProviderType CloudProvider => CloudProviderType.Azure;

        public string ConnectionString { get; set; }

        public int? MaxConcurrentCalls { get; set; }

        public ReceiveModeType? ReceiveModeType { get; set; }

        public ConnectAzureSetting()
        {
            this.Errors = new List<string>();
            this.Evidences = new ConnectEvidenceCollection();
        }

        /// <summary>
        /// The ConnectionString check runs whether or not Enabled is set. A disabled setting
        /// without a connection string still fails, while the base checks apply only to enabled
        /// settings.
        /// </summary>
        internal bool ValidateStructure()
        {
            this.ValidateStructure(nameof(ConnectAzureSetting));

            if (string.IsNullOrEmpty(this.ConnectionString))
            {
                this.Errors.Add($"{nameof(ConnectAzureSetting)}: The '{nameof(this.ConnectionString)}' is required");
            }

            return this.Errors.Count == 0;
        }
    }

    public class ConnectAzureSettingCollection : List<ConnectAzureSetting>
    {
    }
}
