/*
 * Asynchronously returns device information. The location timeout argument defaults to the private
 * interface constant GETLOCATION_TIMEOUT, 1000.
 */
using System.Threading.Tasks;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Services
{
    public interface IDeviceInformationService
    {
        private const int GETLOCATION_TIMEOUT = 1000;
        Task<DeviceInformationDTO> GetDeviceInformationAsync(int getLocationTimeOut = GETLOCATION_TIMEOUT);
    }
}
