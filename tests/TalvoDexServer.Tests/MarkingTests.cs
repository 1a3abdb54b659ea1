// Tests of the TalvoDex backend stand-in for this project (not the real backend): product marking, called the way
// MarkingViewModel calls it through MarkingPriceService.
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy;
using TalvoDex.Core.DTO;
using Xunit;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class MarkingTests
{
    private static readonly Guid ImageMarking = Guid.Parse("c000000d-0000-4000-8000-000000000202");

    [Fact]
    public async Task MarkingPrice_IsThatOfTheType_AndAnUnknownTypeIsRefused()
    {
        var proxy = new OperationProxy(await StandIn.NewSecurityServiceAsync());

        var known = await proxy.ExecuteOperationAsync<MarkingPriceDTO>(ApiHelper.GetNewApiRequest(Ops.Marking.GetByMarkingTypeId, ImageMarking));
        var unknown = await proxy.ExecuteOperationAsync<MarkingPriceDTO>(ApiHelper.GetNewApiRequest(Ops.Marking.GetByMarkingTypeId, Guid.NewGuid()));

        Assert.Equal((false, 1500m), (known.Data.HasErrors, known.Data.Payload.Price));
        Assert.Equal((true, "MARKING_TYPE_NOT_FOUND"), (unknown.Data.HasErrors, unknown.Data.Error));
    }
}
