/*
 * Turns cloud storage configuration plus loosely typed arguments into blob upload requests and
 * blob URLs. Both public methods switch on the provider and handle only Azure; any other provider
 * returns null. Arguments arrive as params arrays in which each position has a fixed meaning. Both
 * Azure paths look up account and container settings through GetAzureSettings, which throws when
 * the blob key or the container key is not configured.
 */
using Evmeria.Core.Configuration;
using Evmeria.Core.Configuration.Settings;
using Evmeria.Core.Exception;
using Evmeria.Core.Shared.Enums;
using System.IO;
using System.Linq;

namespace Evmeria.Core.Api.Helpers
{
    public static class CloudStorageHelper
    {
        public static CloudBlobStorageEvidenceRequestBase GetBlobRequest(CloudProviderType cloudProvider, params object[] args)
        {
            switch (cloudProvider)
            {
                case CloudProviderType.Azure:
                    return GetAzureBlobStorageEvidence(args);
                default:
                    return null;
            }
        }

        public static CloudBlobStorageUrl GetBlobUrl(CloudProviderType cloudProvider, params string[] args)
        {
            switch (cloudProvider)
            {
                case CloudProviderType.Azure:
                    return GetAzureBlobUrl(args);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Expects args in the order blob key, container key, file name. Extra items are ignored,
        /// and an item that is not a string throws InvalidCastException at the cast.
        /// </summary>
        private static CloudBlobStorageUrl GetAzureBlobUrl(params string[] args)
        {
            if (args == null || args.Length < 3)
            {
                throw new EvmeriaException(@"The provided argument are not valid, please provide the BlobKey and the ContainerKey(See the CloudStorageSettings file).");
            }

            var blobKey = (string)args[0];
            var containerKey = (string)args[1];
            var fileName = (string)args[2];
            var settings = GetAzureSettings(blobKey, containerKey);
            // First cannot fail here, because GetAzureSettings throws when no container matched.
            var containerSetting = settings.ContainerSettings.First();
            // The URI template takes the account name as {0} and the blob path as {1}. With
            // container docs, blob name invoices and file a.pdf, the path is docs/invoices/a.pdf.
            var azureBlobUrl = string.Format(ConfigurationManager.CloudStorageSettings.AzureSettings.BlobStorageUriTemplate, settings.AccountName, $"{containerSetting.Name}/{containerSetting.BlobName}/{fileName}");

            return new CloudBlobStorageUrl
            {
                FileName = fileName,
                Url = azureBlobUrl
            };
        }

        /// <summary>
        /// Expects args in the order stream, blob key, container key, file name, content type. The
        /// as casts turn a wrongly typed item into null instead of throwing.
        /// </summary>
        private static CloudBlobStorageEvidenceRequestBase GetAzureBlobStorageEvidence(object[] args)
        {
            if (args == null || args.Length < 5)
            {
                throw new EvmeriaException(@"The provided argument are not valid, please provide the BlobKey and the ContainerKey(See the CloudStorageSettings file).");
            }

            var stream = args[0] as Stream;
            var blobKey = args[1] as string;
            var containerKey = args[2] as string;
            var fileName = args[3] as string;
            var contentType = args[4] as string;
            var settings = GetAzureSettings(blobKey, containerKey);
            var containerSetting = settings.ContainerSettings.First();
            
            return new AzureBlobStorageEvidenceRequest
            {
                AccountKey = settings.AccountKey,
                AccountName = settings.AccountName,
                ContainerName = containerSetting.Name,
                BlobName = containerSetting.BlobName,
                FileName = fileName,
                ContentType = contentType,
                Stream = stream
            };
        }

        /// <summary>
        /// Copies the first blob setting whose Key equals blobKey and keeps only those of its
        /// container settings whose Key equals containerKey. Both comparisons are case-sensitive.
        /// </summary>
        private static AzureBlobSettings GetAzureSettings(string blobKey, string containerKey)
        {
            var settings = ConfigurationManager.CloudStorageSettings.AzureSettings.BlobSettings.Where(b => b.Key.Equals(blobKey))
                .Select(b => new AzureBlobSettings
                {
                    AccountKey = b.AccountKey,
                    AccountName = b.AccountName,
                    Key = b.Key,
                    ContainerSettings = new AzureContainerSettingsCollection(b.ContainerSettings.Where(c => c.Key.Equals(containerKey)))
                }).FirstOrDefault();

            // The same not-found message is raised whether the blob key or the container key had
            // no match.
            if (settings == null || settings.ContainerSettings == null || settings.ContainerSettings.Count.Equals(0))
            {
                throw new EvmeriaException($"The blob storage key '{blobKey}' was not found. Please check the cloudStorageSettings json file.");
            }

            return settings;
        }
    }
}
