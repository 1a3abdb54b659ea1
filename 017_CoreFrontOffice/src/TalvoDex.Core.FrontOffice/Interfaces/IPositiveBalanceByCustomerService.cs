/*
 * Single async lookup of a customer's positive balance, returned as PositiveBalanceReponseDTO in a
 * Response wrapper.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IPositiveBalanceByCustomerService
{
    Task<Response<PositiveBalanceReponseDTO>> GetPositiveBalanceByCustomerAsync( PositiveBalanceByCustomerRequestDTO queryRequest);
}
