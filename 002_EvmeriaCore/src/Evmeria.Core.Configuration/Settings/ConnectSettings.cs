/*
 * Groups connection settings for the Azure, Aws and Google provider collections under one Enabled
 * switch, checks their structure, and finds an evidence by name across them. ValidateStructure
 * walks the three collections in that order. For each collection it checks for repeated provider
 * names, adds up each provider's Evidences count and EvidencesName entries, and copies in the
 * errors of any provider whose own ValidateStructure fails. A final check rejects evidence names
 * repeated anywhere. GetEvidenceSettingByName searches the same three collections in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration.Settings
{
    public class ConnectSettings
    {        
        public bool? Enabled { get; set; }
        public ConnectMessageSettings MessageSettings { get; set; }
        public ConnectAzureSettingCollection AzureSettings { get; set; }
        public ConnectAwsSettingCollection AwsSettings { get; set; }
        public ConnectGoogleSettingCollection GoogleSettings { get; set; }
        /// <summary>
        /// Replaced with a fresh list on each enabled validation; it is left as it was when
        /// validation is skipped, so it can still hold messages from an earlier run.
        /// </summary>
        public List<string> Errors { get; private set; }

        public ConnectSettings()
        {
            Errors = new List<string>();
            this.AzureSettings = new ConnectAzureSettingCollection();
            this.AwsSettings = new ConnectAwsSettingCollection();
            this.GoogleSettings = new ConnectGoogleSettingCollection();            
        }

        internal bool ValidateStructure() 
        {
            // A null or false Enabled counts as valid and skips every check below.
            if (!Enabled.HasValue || !Enabled.Value) 
            {
                return true;
            }

            int evidencesCount = 0;
            List<string> evidencesName= new List<string>();
            Errors = new List<string>();

            // Names are compared with default string equality, so 'a' and 'A' differ and two null
            // names count as a duplicate; for example, names A, A, B give 3 against 2 and add the
            // error.
            if (AzureSettings.Count != AzureSettings.Select((s) => s.Name).Distinct().Count())
            {
                Errors.Add("ConnectSettings: The Azure Settings Name has to be unique");
            }
            foreach (var azureSetting in AzureSettings) 
            {
                evidencesCount += azureSetting.Evidences.Count;
                evidencesName.AddRange(azureSetting.EvidencesName);
                if (!azureSetting.ValidateStructure())
                {
                    Errors.AddRange(azureSetting.Errors);
                }
            }

            if (AwsSettings.Count != AwsSettings.Select((s) => s.Name).Distinct().Count())
            {
                Errors.Add("ConnectSettings: The Aws Settings Name has to be unique");
            }
            foreach (var awsSetting in AwsSettings)
            {
                evidencesCount += awsSetting.Evidences.Count;
                evidencesName.AddRange(awsSetting.EvidencesName);
                if (!awsSetting.ValidateStructure())
                {
                    Errors.AddRange(awsSetting.Errors);
                }
            }

            if (GoogleSettings.Count != GoogleSettings.Select((s) => s.Name).Distinct().Count())
            {
                Errors.Add("ConnectSettings: The Google Settings Name has to be unique");
            }
            foreach (var googleSetting in GoogleSettings)
            {
                evidencesCount += googleSetting.Evidences.Count;
                evidencesName.AddRange(googleSetting.EvidencesName);
                if (!googleSetting.ValidateStructure())
                {
                    Errors.AddRange(googleSetting.Errors);
                }
            }

            // Compares the total evidence count with the number of distinct gathered names: two
            // providers holding one evidence each, both named X, give 2 against 1 and add the
            // error.
            if (evidencesCount != evidencesName.Distinct().Count()) 
            {
                Errors.Add("ConnectSettings: The Evidences Name has to be unique");
            }

            return Errors.Count == 0;
        }

        /// <summary>
        /// Matching is invariant and case-insensitive, and the first provider in Azure, Aws, Google
        /// order wins. A name found nowhere returns (null, null).
        /// </summary>
        public (ConnectProviderSettingBase, ConnectEvidenceSetting) GetEvidenceSettingByName(string evidenceName) 
        {       
            List<ConnectProviderSettingBase> allConnects = new List<ConnectProviderSettingBase>();
            allConnects.AddRange(AzureSettings);
            allConnects.AddRange(AwsSettings);
            allConnects.AddRange(GoogleSettings);
            var query = from p in allConnects
                        where p.Evidences.Any(e => e.Name.Equals(evidenceName, StringComparison.InvariantCultureIgnoreCase))
                        select new
                        {
                            Provider = p,
                            Evidence = p.Evidences.Find((e) => e.Name.Equals(evidenceName, StringComparison.InvariantCultureIgnoreCase))
                        };

            var providerEvidence = query.FirstOrDefault();
            return (providerEvidence?.Provider, providerEvidence?.Evidence);
        }
    }
}
