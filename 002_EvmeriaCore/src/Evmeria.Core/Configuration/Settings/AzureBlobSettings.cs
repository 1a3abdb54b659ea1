/*
 * Holds the Azure part of the cloud storage settings as plain objects filled by configuration
 * binding. AzureSettings carries a URI template and a list of blob accounts, and each account
 * lists its containers. The collections offer a parameterless constructor for the binder and a
 * copy constructor for building from an existing sequence.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class AzureBlobSettings
    {
        public string Key { get; set; }

        public string AccountName { get; set; }

        public string AccountKey { get; set; }

        public AzureContainerSettingsCollection ContainerSettings { get; set; }
    }

    /// <summary>
    /// The configuration binder needs the parameterless constructor to create the list before
    /// adding bound items.
    /// </summary>
    public class AzureBlobSettingsCollection : List<AzureBlobSettings>
    {
        public AzureBlobSettingsCollection() : base() { }
        public AzureBlobSettingsCollection(IEnumerable<AzureBlobSettings> collection) : base(collection) { }
    }

    public class AzureContainerSettings
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string BlobName { get; set; }
    }

    public class AzureContainerSettingsCollection : List<AzureContainerSettings>
    {
        public AzureContainerSettingsCollection() : base() { }
        public AzureContainerSettingsCollection(IEnumerable<AzureContainerSettings> collection) : base(collection) { }
    }

    /// <summary>
    /// The root object under CloudStorageSettings.AzureSettings.
    /// </summary>
    public class AzureSettings
    {
        public string BlobStorageUriTemplate { get; set; }
        public AzureBlobSettingsCollection BlobSettings { get; set; }
    }
}
