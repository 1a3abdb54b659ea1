/*
 * File error kinds; InvalidFile aliases SupportedFileExtensionError, and both have value 1.
 */
namespace TalvoDex.Mobile.Entity
{
    public enum FileInformationError
    {
        GeneralError,
        SupportedFileExtensionError,
        InvalidFile = SupportedFileExtensionError
    }
}
