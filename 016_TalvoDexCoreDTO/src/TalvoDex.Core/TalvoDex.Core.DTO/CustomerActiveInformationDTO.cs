/*
 * Aggregate of a customer's basic information, addresses, saved cards and related sellers.
 */
using Evmeria.Core.Mvvm;
using OnlinePayments.Core.DTO.CreditCard;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class CustomerActiveInformationDTO
    {
        public CustomerInformationDTO BasicInformation { get; set; }
        public List<CustomerAddressInformationDTO> Addresses { get; set; }
        /// <summary>
        /// Cards starts as an empty ObservableList, while Addresses and RelatedSellers stay null
        /// until they are assigned.
        /// </summary>
        public ObservableList<CreditCardItemResponseDTO> Cards { get; set; } = new ObservableList<CreditCardItemResponseDTO>();
        public List<CustomerInformationSellerRelatedDTO> RelatedSellers { get; set; }
    }
}
