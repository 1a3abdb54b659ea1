/*
 * Loads the selectable options for a platform option source (SourceId, SourceType, SourceBase) for
 * the current customer's branch office and address, which it reads from CustomerHelper. It
 * converts the results with ToPlatformOptionCollection and marks the first option as selected. The
 * tuple carries either a filled collection with an empty message, or an empty collection with the
 * service's user message.
 */
namespace TalvoDex.Mobile.Services;

using Evmeria.Core.Shared.Attributes;
using Extensions;
using TalvoDex.Core.DTO;
using Entity;
using TalvoDex.Mobile.Services.Helpers;
using Newtonsoft.Json;
using Evmeria.Core.Api;
using ResponseExtensions = Extensions.ResponseExtensions;
using TalvoDex.Core.FrontOffice.Interfaces;

[RegisterDependency]
public class PlatformOptionService : IPlatformOptionService
{
    private IPlatformOptionCardService _platformOptionCardService;
    public PlatformOptionService(IPlatformOptionCardService platformOptionCardService)
    {
        _platformOptionCardService = platformOptionCardService;
    }

    public async Task<(PlatformOptionCollection PlatformOptionCollection, string ErrorMessage)> GetPlatformCollectionAsync(PlatformOption platformOption)
    {
        var responseCollection = new PlatformOptionCollection();
        // The branch office and the address are awaited one after the other before the request is
        // built, because their Ids go into the request. CustomerHelper is static, so both values
        // come from shared state outside this class.
        var branchOffice = await CustomerHelper.GetBranchOfficeAsync().ConfigureAwait(false);
        var customerAddress = await CustomerHelper.GetAddressAsync().ConfigureAwait(false);
        var cartResponse = await _platformOptionCardService.GetAllAsync(new PlatformOptionCardRequestDTO
        {
            BranchOfficeId = branchOffice.Id,
            CustomerAddressId = customerAddress.Id,
            SourceId = platformOption.SourceId,
            SourceType = platformOption.SourceType,
            SourceBase = platformOption.SourceBase,
        }).ConfigureAwait(false);
        // IsValidResponse is evaluated first, so Count is only read on a response that passed that
        // check.
        if (cartResponse.IsValidResponse() && cartResponse.Data.Payload.EntityCollection.Count > 0)
        {
            responseCollection = cartResponse.Data.Payload.EntityCollection.ToPlatformOptionCollection();
            // First() cannot throw here because Count > 0 was checked. The selection defaults to
            // the first option.
            responseCollection.First().IsSelected = true;
        }
        else
        {
            // The ?. chain means the message can be null when Data or Payload is missing, and the
            // collection stays empty.
            return (responseCollection, cartResponse.Data?.Payload?.UserMessage);
        }
        // String.Empty, rather than null, is the success signal for the message part.
        return (responseCollection, String.Empty);
    }
}
