/*
 * Describes the AWS connector's settings. It relies entirely on the shared base validation for
 * name, evidence uniqueness and per-evidence checks.
 */
using System.Collections.Generic;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Configuration.Settings
{
    public class ConnectAwsSetting : ConnectProviderSettingBase
    {
        public override CloudProviderType CloudProvider => CloudProviderType.Aws;

        public ConnectAwsSetting()
        {
            this.Errors = new List<string>();
            this.Evidences = new ConnectEvidenceCollection();
        }

        /// <summary>
        /// Runs the base checks under this class's name and reports success when no messages were
        /// collected.
        /// </summary>
        internal bool ValidateStructure()
        {
            this.ValidateStructure(nameof(ConnectAwsSetting));

            return this.Errors.Count == 0;
        }
    }

    public class ConnectAwsSettingCollection : List<ConnectAwsSetting>
    {
    }
}
