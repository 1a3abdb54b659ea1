/*
 * Declares calls for public platform settings and functionality, each taking a request DTO and
 * returning its result wrapped in an Evmeria API Response. Several calls share a request or
 * response type, so one DTO shape serves more than one setting.
 */
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ISettingsPublicService
{
    Task<Evmeria.Core.Api.Response<PlatformFunctionalityCollectionResponseDTO>> GetAllPlatformFunctionalityAsync(PlatformFunctionalityCollectionRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<BranchOfficeDefaultResponseDTO>> GetBranchOfficeDefaultAsync(BranchOfficeDefaultRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> GetChatIconKeyAsync(SettingsRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> GetContactSupportMobileNumberAsync(SettingsRequestDTO queryRequest);
    /// <summary>
    /// This method and the next take the same MarkingSettingRequestDTO and return the same
    /// SettingValueResponseDTO, so only the member called tells them apart.
    /// </summary>
    Task<Evmeria.Core.Api.Response<SettingValueResponseDTO>> GetMarkingImageSizeAsync(MarkingSettingRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SettingValueResponseDTO>> GetMarkingTextLengthAsync(MarkingSettingRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> ShowControlsForContentBySupplierAsync(SettingsRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SettingsCollectionResponseDTO>> GetAllLabelsInMyAccountModuleAsync(SettingsRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<ClientMessageCollectionResponseDTO>> GetAllClientMessageAsync(ClientMessageRequestDTO queryRequest);
    /// <summary>
    /// Both label methods return SettingsResponseDTO, but each takes its own request DTO, unlike
    /// the getters above that share SettingsRequestDTO.
    /// </summary>
    Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> CreateAddressNeighborhoodComplementLabelAsync(CreateAddressNeighborhoodComplementLabelRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SettingsResponseDTO>> CreateAddressComplementLabelAsync(CreateAddressComplementLabelRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<UIStoreSettingCollectionResponseDTO>> GetUILabelsAsync(UIStoreSettingRequestDTO queryRequest);
}
