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
/// Define the contract of the service for the entity SettingsService
/// </summary>
[RegisterDependency]
public class SettingsPublicService : ISettingsPublicService
{
    private readonly IOperationProxy _operationProxy;

    /// <summary>
    /// Default constructor of the service
    /// </summary>
    /// <param name="operationProxy">Operation proxy to execute using ServiceProxy or ClientProxy depending of the configuration.</param>
    public SettingsPublicService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    /// <summary>
    /// Implements server side operation GetAllPlatformFunctionality
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and Platform functionality</param>
    /// <returns>PlatformFunctionalityCollectionResponseDTO: Platform functionality</returns>
    public async Task<Evmeria.Core.Api.Response<PlatformFunctionalityCollectionResponseDTO>> GetAllPlatformFunctionalityAsync(PlatformFunctionalityCollectionRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.Settings.GetAllPlatformFunctionality, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<PlatformFunctionalityCollectionResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation GetBranchOfficeDefault
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and GetBranchOfficeDefault</param>
    /// <returns>BranchOfficeDefaultResponseDTO: BranchOfficeId</returns>
    public async Task<Evmeria.Core.Api.Response<BranchOfficeDefaultResponseDTO>> GetBranchOfficeDefaultAsync(BranchOfficeDefaultRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.SettingsPublic.GetBranchOfficeDefault, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<BranchOfficeDefaultResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation GetChatIconKey
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and GetChatIconKey</param>
    /// <returns>SettingsResponseDTO: Setting value of ChatIconKey</returns>
    public async Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> GetChatIconKeyAsync(SettingsRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.SettingsPublic.GetChatIconKey, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SettingsResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation GetContactSupportMobileNumber
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and GetContactSupportMobileNumber</param>
    /// <returns>SettingsResponseDTO: Setting value of ContactSupportMobileNumber</returns>
    public async Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> GetContactSupportMobileNumberAsync(SettingsRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.Settings.GetContactSupportMobileNumber, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SettingsResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation GetMarkingImageSize
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and MarkingSetting</param>
    /// <returns>SettingValueResponseDTO: Size of Products Image</returns>
    public async Task<Evmeria.Core.Api.Response<SettingValueResponseDTO>> GetMarkingImageSizeAsync(MarkingSettingRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.Settings.GetMarkingImageSize, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SettingValueResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation GetMarkingTextLength
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and MarkingSetting</param>
    /// <returns>SettingValueResponseDTO: Display the length of the products in characters</returns>
    public async Task<Evmeria.Core.Api.Response<SettingValueResponseDTO>> GetMarkingTextLengthAsync(MarkingSettingRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.Settings.GetMarkingTextLength, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SettingValueResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation ShowControlsForContentBySupplier
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and ShowControlsForContentBySupplier</param>
    /// <returns>SettingsResponseDTO: Setting value of ShowControlsForContentBySupplier</returns>
    public async Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> ShowControlsForContentBySupplierAsync(SettingsRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.SettingsPublic.ShowControlsForContentBySupplier, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SettingsResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation GetAllLabelsInMyAccountModule
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and GetAllLabelsInMyAccountModule</param>
    /// <returns> SettingsCollectionResponseDTO: Collection of Settings list</returns>
    public async Task<Evmeria.Core.Api.Response<SettingsCollectionResponseDTO>> GetAllLabelsInMyAccountModuleAsync(SettingsRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.Settings.GetAllLabelsInMyAccountModule, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SettingsCollectionResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation GetAllClientMessage
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and ClientMessage</param>
    /// <returns>ClientMessageCollectionResponseDTO: The collection of messages for clients</returns>
    public async Task<Evmeria.Core.Api.Response<ClientMessageCollectionResponseDTO>> GetAllClientMessageAsync(ClientMessageRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.SettingsPublic.GetAllClientMessage, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<ClientMessageCollectionResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation CreateAddressNeighborhoodComplementLabel
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and CreateAddressNeighborhoodComplementLabel</param>
    /// <returns> SettingsResponseDTO: Setting value of the label</returns>
    public async Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> CreateAddressNeighborhoodComplementLabelAsync(CreateAddressNeighborhoodComplementLabelRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.Settings.CreateAddressNeighborhoodComplementLabel, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SettingsResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation CreateAddressComplementLabel
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and CreateAddressComplementLabel</param>
    /// <returns> SettingsResponseDTO: Setting value of the label</returns>
    public async Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> CreateAddressComplementLabelAsync(CreateAddressComplementLabelRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.Settings.CreateAddressComplementLabel, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SettingsResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation GetUILabels
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and UILabels</param>
    /// <returns>Collection of UIStoreSettings list</returns>
    public async Task<Evmeria.Core.Api.Response<UIStoreSettingCollectionResponseDTO>> GetUILabelsAsync(UIStoreSettingRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.SettingsPublic.GetUILabels, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<UIStoreSettingCollectionResponseDTO>(request);
    }
}
