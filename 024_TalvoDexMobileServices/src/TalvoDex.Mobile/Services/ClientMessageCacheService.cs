/*
 * Holds client messages in memory for a singleton registration. Sync fetches every message from
 * the settings service and stores the list through Save. Get filters the stored list by message
 * type, and GetAll returns it as it is.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;

namespace TalvoDex.Mobile.Services
{
    [RegisterDependency(Lifespan.Singleton)]
    public class ClientMessageCacheService : IClientMessageCacheService
    {
        /// <summary>
        /// Null until Save or Sync runs; Get calls Where on this field directly, so it needs a
        /// non-null list to have been saved first.
        /// </summary>
        List<ClientMessageDTO>? _clientMessageCollection;
        private readonly ISettingsPublicService _settingsPublicService;

        public ClientMessageCacheService()
        {
            _settingsPublicService = DependencyLocator.GetInstance<ISettingsPublicService>();
        }

        public void Save(List<ClientMessageDTO>? clientMessageCollection)
        {
            _clientMessageCollection = clientMessageCollection;
        }

        public List<ClientMessageDTO> Get(string messageType)
        {
            // Equals is an ordinal, case-sensitive comparison on MessageType. When nothing
            // matches, a new empty list is returned rather than null.
            var list = _clientMessageCollection.Where(x => x.MessageType.Equals(messageType));
            if (list.Count() > 0)
                return list.ToList();

            return new List<ClientMessageDTO>();
        }

        public List<ClientMessageDTO>? GetAll()
        {
            return _clientMessageCollection;
        }

        public async Task Sync()
        {
            // Starts empty, so a response with errors or an unsuccessful payload replaces the
            // cache with an empty list instead of keeping the old messages.
            List<ClientMessageDTO>? clientMessages = new();
            var request = new ClientMessageRequestDTO();
            var response = await _settingsPublicService.GetAllClientMessageAsync(request);
            if (!response.Data.HasErrors &&
            response.Data.Payload.Successful)
                clientMessages = response.Data.Payload.EntityCollection.ToList();

            Save(clientMessages);
        }
    }
}
