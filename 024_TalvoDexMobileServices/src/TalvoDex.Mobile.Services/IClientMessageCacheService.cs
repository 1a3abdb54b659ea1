/*
 * Stores a list of client messages, reads them by message type or all at once, and syncs
 * asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Services
{
    public interface IClientMessageCacheService
    {
        void Save(List<ClientMessageDTO> clientMessageCollection);
        List<ClientMessageDTO> Get(string messageType);
        List<ClientMessageDTO> GetAll();

        Task Sync();
    }
}
