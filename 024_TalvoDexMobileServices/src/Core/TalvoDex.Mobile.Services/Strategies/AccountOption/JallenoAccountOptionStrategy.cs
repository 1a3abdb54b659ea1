/*
 * Delegates the account option lookup to the injected account service's GetJallenoOptionAsync and
 * returns that task without awaiting it.
 */
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services.Strategies
{
    public class JallenoAccountOptionStrategy : IAccountOptionStrategy
    {
        private readonly IAccountService _accountService;

        public JallenoAccountOptionStrategy(IAccountService accountService)
        {
            _accountService = accountService;
        }

        public Task<AccountOption> GetOptionAsync()
            => _accountService.GetJallenoOptionAsync();
    }
}
