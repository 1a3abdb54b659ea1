/*
 * Shared base that gives operation request data an Account.
 */
namespace Evmeria.Core.Api
{
    public class OperationDataRequestBase
    {
        public Account Account { get; set; }
    }
}
