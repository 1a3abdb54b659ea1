/*
 * Keeps the signed-in Account in device secure storage under one fixed key as a serialized string,
 * plus an in-memory copy. The base SecurityService uses the overridden get, save and delete hooks,
 * and SystemDefId comes from the platform service.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Services;
using Evmeria.Core.Logger.Interfaces;
using Evmeria.Core.Proxy;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Serialization;
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using System;
using System.Threading.Tasks;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(Evmeria.Core.Shared.Enums.Lifespan.Singleton)]
    public class MobileSecurityService : SecurityService
    {
        #region Constants

        private const string _USERKEY = "_USER";

        #endregion 

        #region Attributes

        private Account _account;

        #endregion

        #region Properties

        public override Guid SystemDefId => _platformService.SystemDefId;

        private Account Account
        {
            get
            {
                if (_account == null)
                {
                    // The first read blocks on the asynchronous storage read and deserializes the
                    // result. The account stays cached until DeleteAccount clears it, but a null
                    // result means storage is read again on the next access.
                    _account = SecureStorage.GetAsync(_USERKEY).GetAwaiter().GetResult().Deserialize<Account>();
                }

                return _account;
            }
        }

        #endregion

        #region Constructors

        public MobileSecurityService(ISecurityProxy securityProxy, ILoggerService loggerService, IPlatformService platformService)
            : base(securityProxy, loggerService, platformService)
        {
        }

        #endregion

        #region Methods

        public override Account GetAccount()
        {
            return Account;
        }

        protected override bool DeleteAccount()
        {
            // The cache is cleared as well as the stored value, so the next read goes back to
            // storage.
            _account = null;
            SecureStorage.Remove(_USERKEY);
            return true;
        }

        protected override bool SaveAccount(Account account)
        {
            // The write is started without waiting for it. The cached copy is set at once, so
            // GetAccount returns the new account right away.
            SecureStorage.SetAsync(_USERKEY, account.Serialize()).ConfigureAwait(false);
            _account = account;
            return true;
        }

        #endregion
    }
}
