/*
 * Exposes the platform SMS service, resolved through DependencyService, as a singleton, and
 * forwards hash-key lookups and retriever start-up calls to it unchanged.
 */
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;

namespace TalvoDex.Mobile.Services
{
	[RegisterDependency(Lifespan = Lifespan.Singleton)]
	public class SMSService : ISMSServiceRetriever
    {
        private readonly ISMSService _sMSService;

        public SMSService()
        {
            _sMSService = DependencyService.Get<ISMSService>();
        }

        public string GetHashKey() => _sMSService.GetHashKey();

        public void StartSMSRetrieverReceiver() => _sMSService.StartSMSRetriever();
    }
}
