/*
 * Declares one method that returns the operating system API level as a string.
 */
namespace TalvoDex.Mobile.Services
{
    public interface IApiLevelOSService
    {
        string GetApiLevel();
    }
}
