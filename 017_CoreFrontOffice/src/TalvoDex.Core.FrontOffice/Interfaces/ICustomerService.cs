/*
 * Customer contract that mixes Response-wrapped calls with calls returning DTOs directly. Sending
 * a login code and the two user-account updates are wrapped. Identification types, tokenized card
 * creation, card listing and deletion, and route lookup by customer address Guid return bare
 * results. The identification-type and card-listing calls take no arguments, and the two updates
 * share UserAccountRequestDTO and UserAccountResponseDTO.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using OnlinePayments.Core.DTO.CreditCard;
using OnlinePayments.Core.DTO.TokenizedCard;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ICustomerService
{
    Task<Response<SendCodeResponseDTO>> SendCodeForLoginAsync(CustomerSendCodeRequestDTO queryRequest);
    Task<IEnumerable<IdentificationTypeDTO>> GetIdentificationTypesAsync();
    Task<TokenizedCardResponseDTO> CreateTokenizedCardAsync(TokenizedCardRequestDTO tokenizedCardRequestDTO);
    Task<CreditCardCollectionResponseDTO> GetCreditCardCollectionAsync();
    Task<DeleteCreditCardResponseDTO> DeleteCreditCardAsync(DeleteCreditCardRequestDTO deleteCreditCardRequestDTO);
    Task<CustomerRouteDTO> GetCustomerRouteByAddressAsync(Guid customerAddressId);
    Task<Response<UserAccountResponseDTO>> UpdateAcceptTermsAsync(UserAccountRequestDTO userAccountRequest);
    Task<Response<UserAccountResponseDTO>> UpdateReceivePromotionalCommunicationsAsync(UserAccountRequestDTO userAccountRequest);
}
