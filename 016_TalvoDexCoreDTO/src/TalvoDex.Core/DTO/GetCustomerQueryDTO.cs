/*
 * Customer query type whose constructor only calls the default constructor of QueryBaseDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class GetCustomerQueryDTO : QueryBaseDTO
    {
        #region Constructors
        public GetCustomerQueryDTO():base()
        {
        }
        #endregion
    }
}
