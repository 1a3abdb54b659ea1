/*
 * The root object bound from the CloudStorageSettings section; it holds only the Azure settings.
 */
namespace Evmeria.Core.Configuration.Settings
{
    public class CloudStorageSettings
    {
        public AzureSettings AzureSettings { get; set; }  
    }
}
