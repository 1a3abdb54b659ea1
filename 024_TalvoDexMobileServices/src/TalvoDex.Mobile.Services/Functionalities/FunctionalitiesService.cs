/*
 * Turns remote feature switches into plain true/false answers for the mobile client.
 * GetAllPlatformFunctionalityAsync asks the settings service for entries that apply to "Mobile"
 * and are marked available, and appends them to an in-memory list held by this instance. Every
 * getter reads only that list: it finds one entry by its exact name through
 * GetPlatformFunctionalityByName, parses the entry's Value into that feature's enum, and returns
 * true only when the result is On. Until the load has added entries, every getter returns false,
 * so the load has to complete before the answers mean anything. A missing entry, or any value
 * other than On, also yields false.
 */
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Helpers;
using static TalvoDex.Core.Shared.Functionality.AddressEditButtonModule;
using static TalvoDex.Core.Shared.Functionality.AddressNewButtonModule;
using static TalvoDex.Core.Shared.Functionality.JallenoButtonModule;
using static TalvoDex.Core.Shared.Functionality.BannerInFavoritesSectionModule;
using static TalvoDex.Core.Shared.Functionality.BannerInManufacturerSectionModule;
using static TalvoDex.Core.Shared.Functionality.BannerInStoreSectionModule;
using static TalvoDex.Core.Shared.Functionality.DeleteAccountModule;
using static TalvoDex.Core.Shared.Functionality.DeliveryInBarModule;
using static TalvoDex.Core.Shared.Functionality.DeliverySiteControlModule;
using static TalvoDex.Core.Shared.Functionality.ExternalOrdersModule;
using static TalvoDex.Core.Shared.Functionality.ShowStockLabelModule;
using static TalvoDex.Core.Shared.Functionality.FilterBrandModule;
using static TalvoDex.Core.Shared.Functionality.FilterManufacturerModule;
using static TalvoDex.Core.Shared.Functionality.NotificationInBoxModule;
using static TalvoDex.Core.Shared.Functionality.ManufacturerModule;
using static TalvoDex.Core.Shared.Functionality.ViewMyCreditCardsModule;
using static TalvoDex.Core.Shared.Functionality.LandingSearchByMyProductsModule;
using static TalvoDex.Core.Shared.Functionality.PayMyBillInMyAccountModule;
using static TalvoDex.Core.Shared.Functionality.PayYourBillsModule;
using static TalvoDex.Core.Shared.Functionality.PromotionalCodesModule;
using static TalvoDex.Core.Shared.Functionality.PromotionalCodeExpirableModule;
using static TalvoDex.Core.Shared.Functionality.ViewSellerInformationModule;
using static TalvoDex.Core.Shared.Functionality.ShoppingCartCacheModule;
using static TalvoDex.Core.Shared.Functionality.ShowDepartmentNameModule;
using static TalvoDex.Core.Shared.Functionality.SignUpButtonModule;
using static TalvoDex.Core.Shared.Functionality.SiteSelectionViewModule;
using static TalvoDex.Core.Shared.Functionality.UpdateCustomerDataModule;
using static TalvoDex.Core.Shared.Functionality.ViewPriceAndButtonInBannerModule;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;

namespace TalvoDex.Mobile.Services.Functionalities
{
    /// <summary>
    /// Functionalities Service class
    /// </summary>
    [RegisterDependency(Lifespan.Application)]
    public class FunctionalitiesService : IFunctionalitiesService
    {
        /// <summary>
        /// The platform functionalities
        /// </summary>
        private readonly List<PlatformFunctionalityDTO> _platformFunctionalities = new List<PlatformFunctionalityDTO>();

        /// <summary>
        /// The settings public service
        /// </summary>
        private readonly ISettingsPublicService _settingsPublicService;

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionalitiesService"/> class.
        /// </summary>
        public FunctionalitiesService()
        {
            //Services
            _settingsPublicService = DependencyLocator.GetInstance<ISettingsPublicService>();
        }

        /// <summary>
        /// Reads the AddressEditButtonModule entry; for example, after a load whose collection
        /// holds that name with a Value that parses to On, this returns true, and the same entry
        /// parsed as Off returns false.
        /// </summary>
        public bool GetAddressEditButton()
        {
            var function = GetPlatformFunctionalityByName("AddressEditButtonModule");

            // The null check is needed because the lookup returns null when no entry carries this
            // name; reading Value without it would throw.
            if (function != null)
            {
                // EnumHelper.TryParse turns the stored Value text into this module's enum, and the
                // switch below alone decides the result.
                AddressEditButtonModuleEnum item = EnumHelper.TryParse<AddressEditButtonModuleEnum>(function.Value);
                // Only On maps to true; Off and any other value, including members added to the
                // enum later, fall through to the discard arm and give false.
                return item switch
                {
                    AddressEditButtonModuleEnum.Off => false,
                    AddressEditButtonModuleEnum.On => true,
                    _ => false,
                };
            }
            // Reached when no entry has this exact name, which is also the case for every getter
            // until the load method has added entries.
            return false;
        }

        /// <summary>
        /// Same lookup, parse and switch steps as the edit-button getter, keyed on
        /// AddressNewButtonModule; the two address switches are read independently, so one can be
        /// On while the other is Off.
        /// </summary>
        public bool GetAddressNewButton()
        {
            var function = GetPlatformFunctionalityByName("AddressNewButtonModule");

            if (function !=null)
            {
                AddressNewButtonModuleEnum item = EnumHelper.TryParse<AddressNewButtonModuleEnum>(function.Value);
                return item switch
                {
                    AddressNewButtonModuleEnum.Off => false,
                    AddressNewButtonModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }
        /// <summary>
        /// Keyed on JallenoButtonModule; the key must match the entry's Name exactly, because the
        /// lookup compares with string.Equals, which is case-sensitive and ordinal.
        /// </summary>
        public bool GetJallenoButton()
        {
            var function = GetPlatformFunctionalityByName("JallenoButtonModule");

            if (function != null)
            {
                JallenoButtonModuleEnum item = EnumHelper.TryParse<JallenoButtonModuleEnum>(function.Value);
                return item switch
                {
                    JallenoButtonModuleEnum.Off => false,
                    JallenoButtonModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// One of three banner switches, each stored under its own name; this one reads
        /// BannerInFavoritesSectionModule and never falls back on the store or manufacturer banner
        /// entries.
        /// </summary>
        public bool GetEnableBannerInFavoritesSectionModule()
        {
            var function = GetPlatformFunctionalityByName("BannerInFavoritesSectionModule");

            if (function != null)
            {
                BannerInFavoritesSectionEnum item = EnumHelper.TryParse<BannerInFavoritesSectionEnum>(function.Value);
                return item switch
                {
                    BannerInFavoritesSectionEnum.Off => false,
                    BannerInFavoritesSectionEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads BannerInManufacturerSectionModule, which is separate from both ManufacturerModule
        /// and FilterManufacturerModule, so each of the three can hold a different value.
        /// </summary>
        public bool GetEnableBannerInManufacturerSectionModule()
        {
            var function = GetPlatformFunctionalityByName("BannerInManufacturerSectionModule");

            if (function != null)
            {
                BannerInManufacturerSectionEnum item = EnumHelper.TryParse<BannerInManufacturerSectionEnum>(function.Value);
                return item switch
                {
                    BannerInManufacturerSectionEnum.Off => false,
                    BannerInManufacturerSectionEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads BannerInStoreSectionModule; a load that lacks this name leaves the result false
        /// even when the other banner switches are On.
        /// </summary>
        public bool GetEnableBannerInStoreSectionModule()
        {
            var function = GetPlatformFunctionalityByName("BannerInStoreSectionModule");

            if (function != null)
            {
                BannerInStoreSectionEnum item = EnumHelper.TryParse<BannerInStoreSectionEnum>(function.Value);
                return item switch
                {
                    BannerInStoreSectionEnum.Off => false,
                    BannerInStoreSectionEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Fills the list that every getter reads; returns true only when the response passes
        /// IsValidResponse and its collection holds at least one item, otherwise false with the
        /// list untouched.
        /// </summary>
        public async Task<bool> GetAllPlatformFunctionalityAsync()
        {
            // ApplyTo and IsAvailable narrow the request, so entries for other targets or marked
            // unavailable never reach the list, and their getters report false.
            var response = await _settingsPublicService.GetAllPlatformFunctionalityAsync(new PlatformFunctionalityCollectionRequestDTO()
            {
                ApplyTo = "Mobile",
                IsAvailable = true
            });

            // The null and Any checks keep a missing or empty collection from counting as success:
            // zero returned items give false, exactly like an invalid response.
            if (response.IsValidResponse() && response.Data.Payload.EntityCollection != null && response.Data.Payload.EntityCollection.Any())
            {
                // Entries are appended rather than replacing the list, so a second call keeps the
                // first batch; because the lookup takes the first match, a name present in both
                // batches keeps the Value from the first load.
                _platformFunctionalities.AddRange(response.Data.Payload.EntityCollection);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the platform functionality by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private PlatformFunctionalityDTO GetPlatformFunctionalityByName(string name)
        {
            // Scans the list in insertion order and returns the first entry whose Name equals the
            // key, or null when none does; with N loaded entries each getter call makes up to N
            // comparisons.
            return _platformFunctionalities.Where(f => f.Name.Equals(name)).FirstOrDefault();
        }

        /// <summary>
        /// Reads DeleteAccountModule; when the entry is absent the answer is false, so this switch
        /// reads as off until a load finds it set to On.
        /// </summary>
        public bool GetDeleteAccount()
        {
            var function = GetPlatformFunctionalityByName("DeleteAccountModule");

            if (function != null)
            {
                DeleteAccountModuleEnum item = EnumHelper.TryParse<DeleteAccountModuleEnum>(function.Value);
                return item switch
                {
                    DeleteAccountModuleEnum.Off => false,
                    DeleteAccountModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads DeliveryInBarModule and follows the same rule: only a Value that parses to On
        /// gives true.
        /// </summary>
        public bool GetDeliveryInBar()
        {
            var function = GetPlatformFunctionalityByName("DeliveryInBarModule");

            if (function != null)
            {
                DeliveryInBarModuleEnum item = EnumHelper.TryParse<DeliveryInBarModuleEnum>(function.Value);
                return item switch
                {
                    DeliveryInBarModuleEnum.Off => false,
                    DeliveryInBarModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads DeliverySiteControlModule; unrelated to SiteSelectionViewModule, which has its own
        /// getter further down.
        /// </summary>
        public bool GetDeliverySiteControl()
        {
            var function = GetPlatformFunctionalityByName("DeliverySiteControlModule");

            if (function != null)
            {
                DeliverySiteControlModuleEnum item = EnumHelper.TryParse<DeliverySiteControlModuleEnum>(function.Value);
                return item switch
                {
                    DeliverySiteControlModuleEnum.Off => false,
                    DeliverySiteControlModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// The method name differs from its key: this reads ShowStockLabelModule and parses with
        /// ShowStockLabelEnum.
        /// </summary>
        public bool EnableStock()
        {
            var function = GetPlatformFunctionalityByName("ShowStockLabelModule");

            if (function != null)
            {
                ShowStockLabelEnum item = EnumHelper.TryParse<ShowStockLabelEnum>(function.Value);
                return item switch
                {
                    ShowStockLabelEnum.Off => false,
                    ShowStockLabelEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }
        /// <summary>
        /// Reads ExternalOrdersModule; a missing entry, an Off value or any value other than On all
        /// return false.
        /// </summary>
        public bool GetExternalOrders()
        {
            var function = GetPlatformFunctionalityByName("ExternalOrdersModule");

            if (function != null)
            {
                ExternalOrdersModuleEnum item = EnumHelper.TryParse<ExternalOrdersModuleEnum>(function.Value);
                return item switch
                {
                    ExternalOrdersModuleEnum.Off => false,
                    ExternalOrdersModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }


        /// <summary>
        /// Reads FilterBrandModule; the brand and manufacturer filters are separate entries and are
        /// never combined here.
        /// </summary>
        public bool GetEnableFilterBrandModule()
        {
            var function = GetPlatformFunctionalityByName("FilterBrandModule");

            if (function != null)
            {
                FilterBrandEnum item = EnumHelper.TryParse<FilterBrandEnum>(function.Value);
                return item switch
                {
                    FilterBrandEnum.Off => false,
                    FilterBrandEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }



        /// <summary>
        /// Reads FilterManufacturerModule, distinct from ManufacturerModule and
        /// BannerInManufacturerSectionModule despite the shared word in the names.
        /// </summary>
        public bool GetEnableFilterManufacturerModule()
        {
            var function = GetPlatformFunctionalityByName("FilterManufacturerModule");

            if (function != null)
            {
                FilterManufacturerEnum item = EnumHelper.TryParse<FilterManufacturerEnum>(function.Value);
                return item switch
                {
                    FilterManufacturerEnum.Off => false,
                    FilterManufacturerEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Keyed on NotificationInBoxModule, with a capital B; since the match is case-sensitive,
        /// an entry named NotificationInboxModule would not be found and this would return false.
        /// </summary>
        public bool EnableInbox()
        {
            var function = GetPlatformFunctionalityByName("NotificationInBoxModule");

            if (function != null)
            {
                NotificationInBoxModuleEnum item = EnumHelper.TryParse<NotificationInBoxModuleEnum>(function.Value);
                return item switch
                {
                    NotificationInBoxModuleEnum.Off => false,
                    NotificationInBoxModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }
        /// <summary>
        /// Reads ManufacturerModule and parses it with ManufacturerEnum; its result does not depend
        /// on the manufacturer filter or banner switches.
        /// </summary>
        public bool GetManufacturerModule()
        {
            var function = GetPlatformFunctionalityByName("ManufacturerModule");

            if (function != null)
            {
                ManufacturerEnum item = EnumHelper.TryParse<ManufacturerEnum>(function.Value);
                return item switch
                {
                    ManufacturerEnum.Off => false,
                    ManufacturerEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }


        /// <summary>
        /// The method name differs from its key: this reads ViewMyCreditCardsModule and parses with
        /// ViewMyCreditCardsModuleEnum.
        /// </summary>
        public bool GetEnableCreditCards()
        {
            var function = GetPlatformFunctionalityByName("ViewMyCreditCardsModule");

            if (function !=null)
            {
                ViewMyCreditCardsModuleEnum item = EnumHelper.TryParse<ViewMyCreditCardsModuleEnum>(function.Value);
                return item switch
                {
                    ViewMyCreditCardsModuleEnum.Off => false,
                    ViewMyCreditCardsModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// The method name differs from its key: this reads LandingSearchByMyProductsModule, so an
        /// entry named after the method would not match.
        /// </summary>
        public bool GetEnableMyProducts()
        {
            var function = GetPlatformFunctionalityByName("LandingSearchByMyProductsModule");

            if (function != null)
            {
                LandingSearchByMyProductsModuleEnum item = EnumHelper.TryParse<LandingSearchByMyProductsModuleEnum>(function.Value);
                return item switch
                {
                    LandingSearchByMyProductsModuleEnum.Off => false,
                    LandingSearchByMyProductsModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Keyed on PayMyBillInMyAccountModule, with singular Bill, even though the method name
        /// uses Bills; the key string is what must match the loaded Name.
        /// </summary>
        public bool GetPayMyBillsMyAccount()
        {
            var function = GetPlatformFunctionalityByName("PayMyBillInMyAccountModule");

            if (function != null)
            {
                PayMyBillInMyAccountModuleEnum item = EnumHelper.TryParse<PayMyBillInMyAccountModuleEnum>(function.Value);
                return item switch
                {
                    PayMyBillInMyAccountModuleEnum.Off => false,
                    PayMyBillInMyAccountModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads PayYourBillsModule, a switch separate from PayMyBillInMyAccountModule; the two
        /// results can differ.
        /// </summary>
        public bool GetPayYourBills()
        {
            var function = GetPlatformFunctionalityByName("PayYourBillsModule");

            if (function != null)
            {
                PayYourBillsModuleEnum item = EnumHelper.TryParse<PayYourBillsModuleEnum>(function.Value);
                return item switch
                {
                    PayYourBillsModuleEnum.Off => false,
                    PayYourBillsModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Keyed on the plural PromotionalCodesModule, while the method name is singular; the
        /// expirable-code switch below is read independently.
        /// </summary>
        public bool GetPromotionalCode()
        {
            var function = GetPlatformFunctionalityByName("PromotionalCodesModule");

            if (function != null)
            {
                PromotionalCodesModuleEnum item = EnumHelper.TryParse<PromotionalCodesModuleEnum>(function.Value);
                return item switch
                {
                    PromotionalCodesModuleEnum.Off => false,
                    PromotionalCodesModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads PromotionalCodeExpirableModule; it returns its own value even when
        /// PromotionalCodesModule is missing or Off, because nothing here links the two.
        /// </summary>
        public bool GetPromotionalCodeExpirableModule()
        {
            var function = GetPlatformFunctionalityByName("PromotionalCodeExpirableModule");

            if (function != null)
            {
                PromotionalCodeExpirableEnum item = EnumHelper.TryParse<PromotionalCodeExpirableEnum>(function.Value);
                return item switch
                {
                    PromotionalCodeExpirableEnum.Off => false,
                    PromotionalCodeExpirableEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// The method name differs from its key: this reads ViewSellerInformationModule and parses
        /// with ViewSellerInformationModuleEnum.
        /// </summary>
        public bool GetEnableSalesAdvisor()
        {
            var function = GetPlatformFunctionalityByName("ViewSellerInformationModule");

            if (function != null)
            {
                ViewSellerInformationModuleEnum item = EnumHelper.TryParse<ViewSellerInformationModuleEnum>(function.Value);
                return item switch
                {
                    ViewSellerInformationModuleEnum.Off => false,
                    ViewSellerInformationModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads ShoppingCartCacheModule; like every getter it reflects only what the last
        /// completed load appended, so a call made before that load returns false.
        /// </summary>
        public bool EnableShoppingCartCache()
        {
            var function = GetPlatformFunctionalityByName("ShoppingCartCacheModule");

            if (function != null)
            {
                ShoppingCartCacheEnum item = EnumHelper.TryParse<ShoppingCartCacheEnum>(function.Value);
                return item switch
                {
                    ShoppingCartCacheEnum.Off => false,
                    ShoppingCartCacheEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }
        /// <summary>
        /// Reads ShowDepartmentNameModule and parses with ShowDepartmentNameEnum; On gives true,
        /// anything else false.
        /// </summary>
        public bool GetEnableShowDepartmentNameModule()
        {
            var function = GetPlatformFunctionalityByName("ShowDepartmentNameModule");

            if (function != null)
            {
                ShowDepartmentNameEnum item = EnumHelper.TryParse<ShowDepartmentNameEnum>(function.Value);
                return item switch
                {
                    ShowDepartmentNameEnum.Off => false,
                    ShowDepartmentNameEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }
        /// <summary>
        /// Reads SignUpButtonModule; as with the other switches, a Value that parses to On gives
        /// true and any other case gives false.
        /// </summary>
        public bool GetSignUpButton()
        {
            var function = GetPlatformFunctionalityByName("SignUpButtonModule");

            if (function != null)
            {
                SignUpButtonModuleEnum item = EnumHelper.TryParse<SignUpButtonModuleEnum>(function.Value);
                return item switch
                {
                    SignUpButtonModuleEnum.Off => false,
                    SignUpButtonModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }


        /// <summary>
        /// Reads SiteSelectionViewModule, separate from DeliverySiteControlModule above.
        /// </summary>
        public bool GetSiteSelectionView()
        {
            var function = GetPlatformFunctionalityByName("SiteSelectionViewModule");

            if (function != null)
            {
                SiteSelectionViewModuleEnum item = EnumHelper.TryParse<SiteSelectionViewModuleEnum>(function.Value);
                return item switch
                {
                    SiteSelectionViewModuleEnum.Off => false,
                    SiteSelectionViewModuleEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads UpdateCustomerDataModule and parses with UpdateCustomerDataEnum.
        /// </summary>
        public bool GetUpdateCustomerDataModule()
        {
            var function = GetPlatformFunctionalityByName("UpdateCustomerDataModule");

            if (function != null)
            {
                UpdateCustomerDataEnum item = EnumHelper.TryParse<UpdateCustomerDataEnum>(function.Value);
                return item switch
                {
                    UpdateCustomerDataEnum.Off => false,
                    UpdateCustomerDataEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }

        /// <summary>
        /// Reads ViewPriceAndButtonInBannerModule; its result does not depend on any of the three
        /// banner-section switches, so it can be On while those are Off.
        /// </summary>
        public bool GetViewPriceAndButtonInBannerModule()
        {
            var function = GetPlatformFunctionalityByName("ViewPriceAndButtonInBannerModule");

            if (function != null)
            {
                ViewPriceAndButtonInBannerEnum item = EnumHelper.TryParse<ViewPriceAndButtonInBannerEnum>(function.Value);
                return item switch
                {
                    ViewPriceAndButtonInBannerEnum.Off => false,
                    ViewPriceAndButtonInBannerEnum.On => true,
                    _ => false,
                };
            }
            return false;
        }
    }
}
