/*
 * Request wrapper holding only the DeviceInformationDTO used for app version validation.
 */
namespace TalvoDex.Core.DTO
{
    public class AppVersionValidationRequestDTO
    {
        public DeviceInformationDTO DeviceInformation { get; set; }
    }
}
