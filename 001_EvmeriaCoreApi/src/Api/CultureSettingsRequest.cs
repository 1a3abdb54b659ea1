namespace Evmeria.Core.Api
{
    /// <summary>
    /// Request to retrieve the server culture settings.
    /// </summary>
    public class CultureSettingsRequest : Request
    {

    }
}
