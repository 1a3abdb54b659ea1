/*
 * Azure blob evidence that keeps its settings as entries in the inherited keyed store, with each
 * property reading and writing under its own name. IsValid checks that all five entries exist.
 */
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public class AzureBlobStorageEvidenceRequest : CloudBlobStorageEvidenceRequestBase
    {
        #region Private Constant Fields

        /// <summary>
        /// Returned by IsValid when any required entry is absent.
        /// </summary>
        private const string ERROR_EVIDENCE_MESSAGE = "The AccountName, AccountKey, Container and Blob ara mandatory values.";

        #endregion Private Constant Fields

        #region Magic Method Implementation When It Makes Sense

        /// <summary>
        /// Only key presence is tested, not the stored values. Success pairs with an empty string
        /// and failure with ERROR_EVIDENCE_MESSAGE.
        /// </summary>
        public override (bool success, string error) IsValid()
        {
            var valid = ContainsKey(nameof(AccountName))
                        && ContainsKey(nameof(AccountKey))
                        && ContainsKey(nameof(ContainerName))
                        && ContainsKey(nameof(BlobName))
                        && ContainsKey(nameof(ContentType));
            return (valid, valid ? string.Empty : ERROR_EVIDENCE_MESSAGE);
        }
        #endregion Magic Method Implementation When It Makes Sense

        #region Public Properties

        /// <summary>
        /// Keys come from nameof, so renaming a property changes both the key it uses and the key
        /// IsValid checks.
        /// </summary>
        public string ContentType { get => GetValue<string>(nameof(ContentType)); set => this[nameof(ContentType)] = value; }

        /// <summary>
        /// Each property maps to one entry, for example AccountName to the key "AccountName".
        /// </summary>
        public string AccountName { get => GetValue<string>(nameof(AccountName)); set => this[nameof(AccountName)] = value; }

        public string AccountKey { get => GetValue<string>(nameof(AccountKey)); set => this[nameof(AccountKey)] = value; }

        public string ContainerName { get => GetValue<string>(nameof(ContainerName)); set => this[nameof(ContainerName)] = value; }

        public string BlobName { get => GetValue<string>(nameof(BlobName)); set => this[nameof(BlobName)] = value; }

        /// <summary>
        /// Gets the name of the Cloud Provider.
        /// </summary>
        /// <value>
        /// The name of the Cloud Provider.
        /// </value>
        /// <remarks>
        /// Required (when it makes sense) to define polymorphism within the Evidence class.
        /// </remarks>
        public override CloudProviderType CloudProvider => CloudProviderType.Azure;

        #endregion Public Properties
    }
}
