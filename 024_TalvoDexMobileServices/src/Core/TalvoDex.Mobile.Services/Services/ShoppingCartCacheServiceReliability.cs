/*
 * Keeps the shopping cart in the app cache directory, one compressed JSON file per user token,
 * alongside an in-memory copy. Reads go through LoadCartAsync. It first moves a cart saved while
 * signed out to the signed-in user. It then starts and saves a new cart, reloads from disk on a
 * token change, or keeps the in-memory cart. _backedTokeId and _shoppingCartCacheFilePath tie the
 * in-memory cart to a user. LoadCacheAsync deletes the file, rebuilds the cart from the server's
 * saved cart and writes it back.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Services;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.DTO;
using Microsoft.AppCenter.Crashes;
using Evmeria.Core.Extensions;
using Evmeria.Core.Serialization;
using TalvoDex.Mobile.Services.Helpers;

namespace TalvoDex.Mobile.Services
{
    [RegisterDependency(Lifespan.Singleton)]
    public class ShoppingCartCacheManagerService : IShoppingCartCacheManagerService
    {
        /// <summary>
        /// Per-user cache file name; a token of abc gives SHOPPINGCART_SESSIONabc.TEMP inside
        /// FileSystem.CacheDirectory.
        /// </summary>
        private const string ShoppingCartCacheFormatFileName = "SHOPPINGCART_SESSION{0}.TEMP";
        /// <summary>
        /// Recursion is allowed because SaveAsync takes the read lock and may then call
        /// LoadCartAsync, which takes it again.
        /// </summary>
        private readonly System.Threading.ReaderWriterLockSlim _readerWriterLockSlim = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion);

        private readonly ISecurityService _securityService;
        private readonly ICustomerCacheService _customerCacheService;
        private readonly IStoreCartService _storeCartService;

        /// <summary>
        /// In-memory cart returned by GetAsync; it is null until the first load, which SaveAsync
        /// checks for.
        /// </summary>
        private ShoppingCart _shoppingCart;
        private string _shoppingCartCacheFilePath;
        /// <summary>
        /// Token that the in-memory cart and the cached path belong to; a user switch is detected
        /// by comparing it with the current token. The starting text _TEMP makes the first lookup
        /// count as a change unless a token equals it.
        /// </summary>
        private string _backedTokeId = "_TEMP";

        // When the user logout the shopping cart is erased, then we need to resolve previous session magically at the begining of the process of creating a new shopping
        // this is a temporal solution: #neighSecRefact230221
        private string _shoppingCartNotLoggedUserId = Guid.Empty.ToString();

        public ShoppingCartCacheManagerService(ISecurityService securityService, ICustomerCacheService customerCacheService, IStoreCartService storeCartService)
        {
            _securityService = securityService;
            _customerCacheService = customerCacheService;
            _storeCartService = storeCartService;
        }

        #region ShoppingCartCacheManagerService overrides

        /// <summary>
        /// Runs the full load first, so the cart returned matches the current token's file, a
        /// migrated signed-out cart or a fresh one.
        /// </summary>
        public async Task<ShoppingCart> GetAsync()
        {
            await LoadCartAsync();
            return _shoppingCart;
        }

        /// <summary>
        /// Serializes the in-memory cart to JSON, compresses it and overwrites the current token's
        /// file; LoadCartAsync reverses this with DeCompress and Deserialize.
        /// </summary>
        private async Task SaveCartAsync()
        {
            string cartJson = SerializerExtensions.Serialize(this._shoppingCart, SerializerType.Json);
            string cartCompressed = cartJson.Compress();
            string fileName = await ShoppingCartCacheFilePathAsync();

            await File.WriteAllTextAsync(fileName, cartCompressed);
        }

        /// <summary>
        /// Loads first when nothing is in memory, so the save has a cart to write; failures are
        /// reported through Crashes.TrackError and not rethrown.
        /// </summary>
        public async Task SaveAsync()
        {
            _readerWriterLockSlim.EnterReadLock();

            try
            {
                if (this._shoppingCart == null)
                {
                    await LoadCartAsync();
                }

                await SaveCartAsync();
                return;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "ShoppingCartCacheManagerService", "SaveAsync" } });
            }
            finally
            {
                // Exits only when the current thread holds a read lock, so ExitReadLock is not
                // called without one.
                if (_readerWriterLockSlim.IsReadLockHeld)
                {
                    _readerWriterLockSlim.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Deletes only the current token's file and leaves _shoppingCart in memory; the next
        /// GetAsync finds no file and replaces it with a fresh saved cart. On a failure the
        /// in-memory cart is reset instead.
        /// </summary>
        public async Task ClearAsync()
        {
            try
            {
                string filePath = await ShoppingCartCacheFilePathAsync();

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "ShoppingCartCacheManagerService", "ClearAsync" } });
                _shoppingCart = await GetNewCartAsync();
            }
        }

        /// <summary>
        /// Settles _shoppingCart for the current user in one of three ways. With no file, it starts
        /// and saves a new cart. With a token change, it reads the file. With an unchanged token,
        /// it keeps the cart already in memory.
        /// </summary>
        private async Task LoadCartAsync()
        {
            _readerWriterLockSlim.EnterReadLock();

            try
            {
                try
                {
                    // load token or if it is unauthenticated user use default id #neighSecRefact230221
                    string token = await GetTokenAsync();
                    var user = await GetUserAsync();

                    // A cart saved while signed out is handed to the signed-in user: the file is
                    // read, its ClientCartId is rewritten, the signed-out file is deleted and the
                    // content is written under the user's file name.
                    if (File.Exists(DefaultShoppingCartCacheFilePath) && user is not null)
                    {
                        string pathToNewFile = DefaultShoppingCartCacheFilePath.Replace(_shoppingCartNotLoggedUserId, token);
                        string defaultSesionContent = await File.ReadAllTextAsync(DefaultShoppingCartCacheFilePath);
                        var defaultSession = defaultSesionContent.DeCompress().Deserialize<ShoppingCart>();

                        // ClientCartId is built as token|guid, so the signed-out id part becomes
                        // the user's token followed by the same guid.
                        defaultSession.ClientCartId = defaultSession.ClientCartId.Replace(_shoppingCartNotLoggedUserId, token);

                        defaultSesionContent = SerializerExtensions.Serialize(defaultSession, SerializerType.Json).Compress();

                        File.Delete(DefaultShoppingCartCacheFilePath);
                        await File.WriteAllTextAsync(pathToNewFile, defaultSesionContent);
                    }

                    string filePath = await ShoppingCartCacheFilePathAsync();
                    // Checked after the path lookup, which rebuilds the path but leaves
                    // _backedTokeId alone, so both calls see the same change.
                    var isChangedUser = await GetUserChangedAsync();

                    // With no file, the token is recorded before saving, so SaveCartAsync reuses
                    // the path just built for it.
                    if (!File.Exists(filePath))
                    {
                        this._backedTokeId = token;
                        this._shoppingCart = await GetNewCartAsync();
                        await SaveCartAsync();
                        return;
                    }

                    // A changed token with an existing file loads that user's saved cart; with the
                    // same token the in-memory cart is kept and the file is not reread.
                    if (isChangedUser)
                    {
                        this._backedTokeId = token;
                        var sesionContent = await File.ReadAllTextAsync(filePath);
                        var json = sesionContent.DeCompress();
                        this._shoppingCart = json.Deserialize<ShoppingCart>();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as a file that cannot be decompressed or deserialized,
                    // deletes both cart files and starts an unsaved cart without updating
                    // _backedTokeId.
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "ShoppingCartCacheManagerService", "LoadCartAsync" } });
                    await DeleteShoppingCartFiles();
                    this._shoppingCart = await GetNewCartAsync();
                }
            }
            finally
            {
                if (_readerWriterLockSlim.IsReadLockHeld)
                {
                    _readerWriterLockSlim.ExitReadLock();
                }
            }
        }

        private async Task DeleteShoppingCartFiles()
        {
            try
            {
                //We need to delete default anonymous track file #neighSecRefact230221
                if (File.Exists(DefaultShoppingCartCacheFilePath))
                {
                    File.Delete(DefaultShoppingCartCacheFilePath);
                }

                string filePath = await ShoppingCartCacheFilePathAsync();

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);

                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "ShoppingCartCacheManagerService", "DeleteShoppingCartFiles" } });
            }
        }

        /// <summary>
        /// Builds an unsaved cart whose ClientCartId is the token, a bar and a new guid, for
        /// example abc|&lt;new guid&gt;; address and branch ids are filled in only for an
        /// authenticated user.
        /// </summary>
        private async Task<ShoppingCart> GetNewCartAsync()
        {
            var token = await GetTokenAsync();
            var result = new ShoppingCart
            {
                ClientCartId = $"{token}|{Guid.NewGuid()}",
                CurrencyFormat = CultureConfigurationHelper.CurrencyFormat
            };

            if (await this._securityService.IsAuthenticatedAsync())
            {
                await UpdateCustomerInformationAsync(result);
            }

            return result;
        }

        /// <summary>
        /// Signed-out users are skipped; otherwise the loaded cart gets the current address and
        /// branch office ids and is written back.
        /// </summary>
        public async Task RefreshCustomerAsync()
        {
            if (await this._securityService.IsAuthenticatedAsync())
            {
                var shoppingCart = await this.GetAsync();
                await UpdateCustomerInformationAsync(shoppingCart);
                await SaveAsync();
            }
        }

        private static async Task UpdateCustomerInformationAsync(ShoppingCart shoppingCart)
        {
            var customer = await CustomerHelper.GetAddressAsync();
            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();

            // A missing address or branch office leaves the id as Guid.Empty.
            shoppingCart.CustomerAddressId = customer?.Id ?? Guid.Empty;
            shoppingCart.BranchOfficeId = branchOffice?.Id ?? Guid.Empty;
        }

        public async Task LoadCacheAsync(StoreCartGetSavedRequestDTO storeCartGetSavedRequest)
        {
            // Markings and the token they belonged to are captured before ClearAsync, since the
            // reload that follows replaces the in-memory cart.
            var (markings, markingsTokenId) = (_shoppingCart?.MarkingPurchaseCollection, _backedTokeId);
            await ClearAsync();

            // The file was just deleted, so this returns a new cart, already saved once by the
            // load, to be filled from the server.
            var shoppingCart = await this.GetAsync();
            shoppingCart.CustomerAddressId = storeCartGetSavedRequest.CustomerAddressId;
            shoppingCart.BranchOfficeId = storeCartGetSavedRequest.BranchOfficeId;
            var storeCartGetSavedResponse = await _storeCartService.GetSavedAsync(storeCartGetSavedRequest);

            // On errors, an unsuccessful payload or no entity, the new empty cart from the load
            // remains in memory and on disk.
            if (storeCartGetSavedResponse.Data.HasErrors == false)
            {
                if (storeCartGetSavedResponse.Data.Payload is not null
            && storeCartGetSavedResponse.Data.Payload.Successful
            && storeCartGetSavedResponse.Data.Payload.Entity is not null)
                {
                    foreach (var item in storeCartGetSavedResponse.Data.Payload.Entity.StoreItemCartCollection)
                    {
                        var kitProduct = item.MapToProduct();
                        var shoppingCartItem = new ShoppingCartItem()
                        {
                            Product = kitProduct,
                            InternalId = item.InternalId,
                            Quantity = item.Quantity,
                            KitProduct = item.MapToKitProduct(),
                            ProductType = item.ProductType
                        };
                        // Product.Id is set to the branch-office product id, which the markings
                        // filter below compares with ProductBranchOfficeId.
                        shoppingCartItem.Product.Id = item.ProductBranchOfficeId;
                        shoppingCartItem.PriceFormatted = item.PriceFormatted;
                        shoppingCartItem.NewPriceFormatted = item.NewPriceFormatted;
                        shoppingCartItem.TotalItemFormatted = item.TotalItemFormatted;

                        shoppingCart.Items.Add(shoppingCartItem);
                    }

                    // The saved cart prices a line's markings; what they are (type, position, message) is kept here, for the same user.
                    if (markings is not null && markingsTokenId.Equals(_backedTokeId))
                        shoppingCart.MarkingPurchaseCollection.AddRange(markings.Where(m => shoppingCart.Items.Any(i => i.Product.Id == m.ProductBranchOfficeId)));

                    ShoppingCartMappers.MapUserMessages(storeCartGetSavedResponse.Data.Payload.Entity.UIMessageUserCollection, shoppingCart);
                    ShoppingCartMappers.MapSubtotals(storeCartGetSavedResponse.Data.Payload.Entity.SubTotals, shoppingCart);
                    await SaveAsync();
                }
            }
        }

        #endregion ShoppingCartCacheManagerService overrides

        #region Private methods

        private async Task<bool> GetUserChangedAsync()
        {
            var token = await GetTokenAsync();
            // True when the current token differs from _backedTokeId, that is when the user signed
            // in, signed out or switched.
            return _backedTokeId.Equals(token).Equals(false);
        }

        private async Task<string> ShoppingCartCacheFilePathAsync()
        {
            // The path is rebuilt only on a token change; otherwise the path cached at the last
            // change is returned.
            var isChangedUser = await GetUserChangedAsync();
            if (isChangedUser)
            {
                var token = await GetTokenAsync();
                var filename = string.Format(ShoppingCartCacheFormatFileName, token);
                this._shoppingCartCacheFilePath = Path.Combine(FileSystem.CacheDirectory, filename);
            }

            return this._shoppingCartCacheFilePath;
        }

        // Shopping cart cache file path for anonymous user #neighSecRefact230221
        private string DefaultShoppingCartCacheFilePath
        {
            get
            {
                var filename = string.Format(ShoppingCartCacheFormatFileName, _shoppingCartNotLoggedUserId);
                return Path.Combine(FileSystem.CacheDirectory, filename);
            }
        }

        private async Task<string> GetTokenAsync()
        {
            var user = await GetUserAsync();
            // Signed-out callers get the shared not-logged-in id as their token.
            return user?.Id.ToString() ?? _shoppingCartNotLoggedUserId;
        }

        private async Task<Evmeria.Core.Api.User> GetUserAsync()
            => (await this._securityService.GetAccountAsync())?.User;

        #endregion Private methods
    }
}
