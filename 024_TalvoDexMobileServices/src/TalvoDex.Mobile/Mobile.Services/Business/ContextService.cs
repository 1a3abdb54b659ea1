/*
 * Turns an account's "RestrictionsByUser" list into an AccountRestrictions object and keeps the
 * latest result in memory. Because the service is a singleton, every caller shares that one cached
 * value. GetAccountRestrictions reflects an account only after SaveAccountRestrictions has run for
 * it; before that it returns a fresh default object.
 */
using System;
using System.Collections.Generic;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using Newtonsoft.Json.Linq;

namespace TalvoDex.Mobile.Services
{
    [RegisterDependency(Lifespan.Singleton)]
    public class AccountCacheService : IAccountCacheService
    {
        #region Fields

        private AccountRestrictions _accountRestrictions;

        #endregion Fields

        #region Constructors

        public AccountCacheService()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// SaveAccountRestrictions
        /// </summary>
        public AccountRestrictions SaveAccountRestrictions(Account account)
        {
            try
            {
                // The cache is replaced before parsing starts, so if parsing throws, the cache
                // keeps this empty instance rather than the previous account's flags.
                _accountRestrictions = new AccountRestrictions();

                var restrictions = account.Datamap.GetValue<JArray>("RestrictionsByUser").ToObject<List<string>>();

                // Each flag is set only when the list holds the code from that enum member's
                // UserRestrictionAttribute; codes with no matching check are ignored.
                if (restrictions.Contains(RestrictionByUserEnum.Channels2FA.GetCustomAttribute<Core.Shared.Attributes.UserRestrictionAttribute>(true).Code))
                    _accountRestrictions.Requires2FA = true;

                if (restrictions.Contains(RestrictionByUserEnum.ReadOnly.GetCustomAttribute<Core.Shared.Attributes.UserRestrictionAttribute>(true).Code))
                    _accountRestrictions.ReadOnly = true;

                if (restrictions.Contains(RestrictionByUserEnum.Buying.GetCustomAttribute<Core.Shared.Attributes.UserRestrictionAttribute>(true).Code))
                    _accountRestrictions.Buy = true;

                return _accountRestrictions;
            }
            catch (Exception ex)
            {
                // Any failure is reported to App Center tagged with this method's name, and the
                // caller gets default restrictions.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, properties: new System.Collections.Generic.Dictionary<string, string>
                {
                    { "AccountCacheService", "SaveAccountRestrictions" }
                });
                return new AccountRestrictions();
            }
        }

        public AccountRestrictions GetAccountRestrictions()
        {
            // When nothing is cached, a new object is returned on each call, so changes made to it
            // are not kept.
            if (_accountRestrictions != null)
                return _accountRestrictions;
            else
                return new AccountRestrictions();
        }

        #endregion Methods
    }
}
