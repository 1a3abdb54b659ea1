using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

/// <summary>
/// Define the contract of the service for the entity SendVerificationCode
/// </summary>
[RegisterDependency]
public class SendVerificationCodeService : ISendVerificationCodeService
{
    private readonly IOperationProxy _operationProxy;

    /// <summary>
    /// Default constructor of the service
    /// </summary>
    /// <param name="operationProxy">Operation proxy to execute using ServiceProxy or ClientProxy depending of the configuration.</param>
    public SendVerificationCodeService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    /// <summary>
    /// Implements server side operation SendToRegisteredData
    /// </summary>
    /// <param name="queryRequest">Query send code request</param>
    /// <returns>Response's model</returns>
    public async Task<Evmeria.Core.Api.Response<SendCodeResponseDTO>> SendToRegisteredDataAsync(SendCodeRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.SendVerificationCode.SendToRegisteredData, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SendCodeResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation Send
    /// </summary>
    /// <param name="queryRequest">Query send code request</param>
    /// <returns>Response's model</returns>
    public async Task<Evmeria.Core.Api.Response<SendCodeResponseDTO>> SendAsync(SendCodeRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.SendVerificationCode.Send, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SendCodeResponseDTO>(request);
    }
}
