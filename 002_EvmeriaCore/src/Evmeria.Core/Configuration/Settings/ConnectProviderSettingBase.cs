/*
 * The shared base for the cloud connector settings. It holds the name, the enabled flag, the
 * evidence list and a collected error list. ValidateStructure applies the common rules, and each
 * subclass wraps it and adds its own checks.
 */
using Evmeria.Core.Shared.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration.Settings
{
    public abstract class ConnectProviderSettingBase
    {
        public string Name { get; set; }

        public bool? Enabled { get; set; }

        public abstract CloudProviderType CloudProvider { get; }

        public ConnectEvidenceCollection Evidences { get; set; }

        /// <summary>
        /// Projects the evidence names on each read. It requires Evidences to be non-null.
        /// </summary>
        public List<string> EvidencesName => this.Evidences.Select(s => s.Name).ToList();

        public List<string> Errors { get; set; }

        /// <summary>
        /// Does nothing unless Enabled is true. In that case it replaces Errors with a new list, so
        /// earlier messages are dropped.
        /// </summary>
        internal void ValidateStructure(string className)
        {
            if (this.Enabled != null && this.Enabled.Value)
            {
                this.Errors = new List<string>();
                if (string.IsNullOrEmpty(this.Name))
                {
                    this.Errors.Add($"{className}: The '{nameof(this.Name)}' is required");
                }

                // Compares the count with the count of distinct names. For example, the names A, A
                // and B give 3 against 2, which reports the error. Two null names also count as a
                // duplicate.
                if (this.Evidences.Count != this.Evidences.Select(s => s.Name).Distinct().Count())
                {
                    this.Errors.Add($"{className}: The Evidence Name has to be unique");
                }

                // An empty evidence list returns right after adding its message, so there is
                // nothing to validate per entry.
                if (this.Evidences.Count == 0)
                {
                    this.Errors.Add($"{className}: No '{nameof(this.Evidences)}' configured");
                    return;
                }

                // Each evidence keeps its own errors, and only the failing entries' messages are
                // copied here.
                foreach (var evidence in this.Evidences)
                {
                    if (!evidence.ValidateStructure())
                    {
                        this.Errors.AddRange(evidence.Errors);
                    }
                }
            }
        }
    }
}
