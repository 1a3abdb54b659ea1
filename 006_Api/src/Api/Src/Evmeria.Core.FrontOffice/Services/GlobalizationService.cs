/*
 * Fetches culture settings by wrapping the request in an API request named for the globalization
 * operation and awaiting the injected proxy; only an async form exists, and the proxy set in the
 * constructor is the only state.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;
using System.Threading.Tasks;

namespace Evmeria.Core.FrontOffice.Services;

[RegisterDependencyAttribute]
public class GlobalizationService : IGlobalizationService
{
	private readonly IOperationProxy _operationProxy;

	public GlobalizationService(IOperationProxy operationProxy)
	{
		_operationProxy = operationProxy;
	}

	public async Task<Response<CultureSettingsResponse>> GetCultureSettingsAsync(CultureSettingsRequest cultureSettingsRequest)
	{
		var request = ApiHelper.GetNewApiRequest(OperationNames.Globalization.GetCultureSettings, cultureSettingsRequest);
		return await _operationProxy.ExecuteOperationAsync<CultureSettingsResponse>(request);
	}
}
