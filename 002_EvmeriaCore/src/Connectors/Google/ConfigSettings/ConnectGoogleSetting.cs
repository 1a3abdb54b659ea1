/*
 * Describes the Google connector's connection settings and checks their shape. The common name,
 * evidence and duplicate checks come from ConnectProviderSettingBase, and this class adds no rules
 * of its own.
 */
using Evmeria.Core.Shared.Enums;
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class ConnectGoogleSetting : ConnectProviderSettingBase
    {
        public override CloudProviderType CloudProvider => CloudProviderType.Google;

        /// <summary>
        /// Starts with empty lists, so that validating a disabled setting still finds an Errors
        /// list to count.
        /// </summary>
        public ConnectGoogleSetting()
        {
            this.Errors = new List<string>();
            this.Evidences = new ConnectEvidenceCollection();
        }

        /// <summary>
        /// Returns true when no messages were collected. Because the base only resets Errors for an
        /// enabled setting, a disabled one keeps whatever Errors already held.
        /// </summary>
        internal bool ValidateStructure()
        {
            this.ValidateStructure(nameof(ConnectGoogleSetting));

            return this.Errors.Count == 0;
        }
    }

    public class ConnectGoogleSettingCollection : List<ConnectGoogleSetting>
    {
    }
}
