namespace TalvoDex.Mobile.Entity
{
    public enum FileInformationError
    {
        GeneralError,
        SupportedFileExtensionError
    }
}
