/*
 * Builds the entries shown on the account screen, plus a separate grouped Jalleno card.
 * GetOptionCollectionAsync first refreshes four label fields from the settings service. It then
 * picks a builder by the configured AccountOptionsStyle. Each builder adds entries in a fixed
 * order, some only when a feature flag is on, and the result is sorted by Sort. The label fields
 * are shared instance state that the builders copy when they run, so the refresh must finish
 * first. GetJallenoOptionAsync does not trigger that refresh: its pay-bills label is whatever the
 * field holds from the last refresh, or its default.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared.Attributes;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Shared.Resources;

namespace TalvoDex.Mobile.Shared.Services;

[RegisterDependency]
public class AccountService : IAccountService
{
    private readonly ISettingsPublicService _settingsPublicService;
    private readonly ICustomerCacheService _customerCacheService;
    /// <summary>
    /// Matched against ApplicationOption.Name to find the configured option whose link needs the
    /// customer id appended.
    /// </summary>
    private const string ComplaintsBook = "ComplaintsBook";

    /// <summary>
    /// These four labels start as built-in defaults and are overwritten by
    /// GetAllLabelsInMyAccountModuleAsync; a value set by an earlier refresh stays in place if a
    /// later refresh fails.
    /// </summary>
    private string _manageMyAccountLabel = "Gestionar mi Cuenta";
    private string _myOrdersLabel = AppResources.MyOrders_Title;
    private string _contentLabel = ResourceHelper.TipsTitleText;
    private string _payBillsLabel = "Pagar Mis Facturas";

    public AccountService(ISettingsPublicService settingsPublicService, ICustomerCacheService customerCacheService)
    {
        _settingsPublicService = settingsPublicService;
        _customerCacheService = customerCacheService;
    }

    public async Task<AccountOptionCollection> GetOptionCollectionAsync()
    {
        var optionsStyle = AppSettingsHelper.AccountOptionsStyle;

        // Awaited before building so the builders, which copy the label fields into new options,
        // see the server values rather than the defaults.
        await GetAllLabelsInMyAccountModuleAsync();
        
        // Any style other than these two throws NotImplementedException instead of returning an
        // empty list.
        AccountOptionCollection collection = optionsStyle switch
        {
            AccountOptionStyle.Standard => GetStandard(),
            AccountOptionStyle.GroupAccountJalleno => GetGroupAccountJalleno(),
            _ => throw new NotImplementedException()
        };

        // LINQ OrderBy is a stable sort, so entries that share a Sort value, as all entries left
        // unset do, keep the order they were added in; only a differing Sort value moves an entry.
        return new AccountOptionCollection(collection.OrderBy(o => o.Sort).ToList());
    }

    /// <summary>
    /// Flat layout: every entry is top level, and optional entries sit at fixed positions between
    /// the fixed ones; with only EnableCreditCards on, the order is account, password, orders,
    /// cards, addresses, tips.
    /// </summary>
    private AccountOptionCollection GetStandard()
    {
        AccountOptionCollection collection = new AccountOptionCollection
        {
            new AccountOption
            {
                Image = "myaccount.png",
                NavigateToViewName = ViewNames.MyAccountView,
                Label = "Mi Cuenta"
            },
            new AccountOption
            {
                Image = "changepassword.png",
                NavigateToViewName = ViewNames.ChangePasswordView,
                Label = "Cambiar Contraseña"
            },
            new AccountOption
            {
                Image = "myorders.png",
                NavigateToViewName = ViewNames.MyOrdersView,
                Label = _myOrdersLabel
            }
        };
        
        if (FeaturesFlagService.EnableCreditCards)
        {
            collection.Add(new AccountOption
            {
                Image = "mycards.png",
                NavigateToViewName = ViewNames.MyCreditCardsView,
                Label = "Mis Tarjetas"
            });
        }

        collection.Add(new AccountOption
        {
            Image = "myaddresses.png",
            NavigateToViewName = ViewNames.MyAddressesView,
            Label = "Mis Direcciones"
        });
        
        collection.Add(new AccountOption
        {
            Image = "mytips.png",
            NavigateToViewName = ViewNames.MyTipsView,
            Label = _contentLabel
        });
        
        if (FeaturesFlagService.PayMyBillsMyAccount)
        {
            collection.Add(new AccountOption
            {
                Image = "myinvoices.png",
                NavigateToViewName = ViewNames.MyInvoicesView,
                Label = _payBillsLabel
            });
        }

        if (FeaturesFlagService.DeleteAccount)
        {
            collection.Add(new AccountOption
            {
                Image = "deleteaccount.png",
                NavigateToViewName = ViewNames.DeleteAccountView,
                Label = "Eliminar Cuenta"
            });
        }
        
        // This entry leaves NavigateToViewName unset and sets a boolean navigation flag instead,
        // so it cannot be opened by view name like the others.
        if (FeaturesFlagService.EnableInbox)
        {
            collection.Add(new AccountOption
            {
                Image = "mynotifications.png",
                Label = AppResources.MyNotifications_Title,
                NavigateToClevertapService = true
            });
        }

        return collection;
    }

    /// <summary>
    /// Grouped layout: account-management entries go into one parent entry's SubOptions, followed
    /// by orders, tips, the optional bills and notifications entries, and then any enabled account
    /// options from the app settings.
    /// </summary>
    private AccountOptionCollection GetGroupAccountJalleno()
    {
        // Unlike the flat layout, orders, tips and bills are not part of this group; cards and
        // delete are added to it only when their flags are on.
        AccountOptionCollection manageAccountCollection = new AccountOptionCollection
        {
            new AccountOption
            {
                Image = "myaccount.png",
                NavigateToViewName = ViewNames.MyAccountView,
                Label = "Mi Cuenta"
            },
            new AccountOption
            {
                Image = "changepassword.png",
                NavigateToViewName = ViewNames.ChangePasswordView,
                Label = "Cambiar Contraseña"
            }
        };
        
        if (FeaturesFlagService.EnableCreditCards)
        {
            manageAccountCollection.Add(new AccountOption
            {
                Image = "mycards.png",
                NavigateToViewName = ViewNames.MyCreditCardsView,
                Label = "Mis Tarjetas"
            });
        }

        manageAccountCollection.Add(new AccountOption
        {
            Image = "myaddresses.png",
            NavigateToViewName = ViewNames.MyAddressesView,
            Label = "Mis Direcciones"
        });

        if (FeaturesFlagService.DeleteAccount)
        {
            manageAccountCollection.Add(new AccountOption
            {
                Image = "deleteaccount.png",
                NavigateToViewName = ViewNames.DeleteAccountView,
                Label = "Eliminar Cuenta"
            });
        }
        
        AccountOptionCollection collection = new AccountOptionCollection
        {
            new AccountOption
            {
                // The parent has no view name; it carries its children in SubOptions and uses the
                // same text for its label and sub-option title.
                Image = "manage_account.png",
                Label = _manageMyAccountLabel,
                SubOptionTitle = _manageMyAccountLabel,
                Sort = 0,
                SubOptions = manageAccountCollection
            },
            new AccountOption
            {
                Image = "myorders.png",
                NavigateToViewName = ViewNames.MyOrdersView,
                Label = _myOrdersLabel
            },
            new AccountOption
            {
                Image = "mytips.png",
                NavigateToViewName = ViewNames.MyTipsView,
                Label = _contentLabel
            }
        };
        
        if (FeaturesFlagService.PayMyBillsMyAccount)
        {
            collection.Add(new AccountOption
            {
                Image = "myinvoices.png",
                NavigateToViewName = ViewNames.MyInvoicesView,
                Label = _payBillsLabel
            });
        }
        
        if (FeaturesFlagService.EnableInbox)
        {
            collection.Add(new AccountOption
            {
                Image = "mynotifications.png",
                Label = AppResources.MyNotifications_Title,
                NavigateToClevertapService = true
            });
        }

        ApplicationOptionType accountOption = ApplicationOptionType.AccountOption;

        // Keeps settings options whose Type text equals the AccountOption type name and that are
        // enabled; the query is deferred, so GetAccountOption runs when the sequence is enumerated
        // below, not here.
        IEnumerable<AccountOption> jallenoOptions =
            AppSettingsHelper.ApplicationOptions
                .Where(option => option.Type.Equals(accountOption.Name) && option.Enabled)
                .Select(option => GetAccountOption(option));
        
        if (jallenoOptions is not null && jallenoOptions.Any())
        {
            collection.AddRange(jallenoOptions);
        }

        return collection;
    }

    /// <summary>
    /// Turns a settings-defined option into an entry with the same image and label, using
    /// NavigateTo as the destination.
    /// </summary>
    private AccountOption GetAccountOption(ApplicationOption applicationOption)
    {
        string navigateTo = applicationOption.NavigateTo;
        
        // string.Equals here is an exact, case-sensitive comparison.
        if (applicationOption.Name.Equals(ComplaintsBook))
        {
            // Needs a cached customer with basic information; the id is encrypted and web-encoded,
            // then concatenated directly onto NavigateTo with no separator, so the configured
            // value has to end where the id belongs.
            string customerId = _customerCacheService.Get().BasicInformation.Id.ToString().EncryptAndEncodeForWeb();
            
            navigateTo = applicationOption.NavigateTo + customerId;
        }
        
        return new AccountOption
        {
            Image = applicationOption.ImageSource,
            Label = applicationOption.Label,
            NavigateToViewName = navigateTo
        };
    }

    /// <summary>
    /// Builds the Jalleno card inside Task.Run; the card holds its services in SubOptions and has
    /// no label or view name of its own.
    /// </summary>
    public Task<AccountOption> GetJallenoOptionAsync()
    {
        return Task.Run(() =>
        {
            // With the flag off, the result is a bare AccountOption with no sub-options added, not
            // null.
            if (FeaturesFlagService.JallenoButton)
            {
                AccountOption option = new AccountOption
                {
                    SubOptionTitle = "Jalleno",
                    BackgroundImageVisible = true,
                    BackgroundImage = "jalleno.png",
                    Sort = 1,
                    BackgroundColor = Color.FromArgb("#123785")
                };

                // Gated by PayYourBills, a different flag from the PayMyBillsMyAccount flag used
                // by the account lists, so the bills entry can appear in either place, both or
                // neither.
                if (FeaturesFlagService.PayYourBills)
                {
                    option.SubOptions.Add(new AccountOption
                    {
                        Image = "myinvoices.png",
                        NavigateToViewName = ViewNames.MyInvoicesView,
                        Label = _payBillsLabel
                    });
                }
                
                // Payment history, commercial certificate, account status and electronic documents
                // are always added; these Add calls rely on a new AccountOption already having a
                // SubOptions collection.
                option.SubOptions.Add(new AccountOption
                {
                    Image = "paymenthistory.png",
                    NavigateToViewName = ViewNames.PaymentHistoryView,
                    Label = AppResources.PaymentHistory_Label
                });
                
                option.SubOptions.Add(new AccountOption
                {
                    Image = "certification.png",
                    NavigateToViewName = ViewNames.CommercialCertificateView,
                    Label = AppResources.CommercialCertificate_Label
                });
                
                option.SubOptions.Add(new AccountOption
                {
                    Image = "accountstatusoption.png",
                    NavigateToViewName = ViewNames.AccountStatusView,
                    Label = AppResources.AccountStatus_Label
                });
                
                option.SubOptions.Add(new AccountOption
                {
                    Image = "myelectronicdocuments.png",
                    NavigateToViewName = ViewNames.MyElectronicDocumentsView,
                    Label = AppResources.MyElectronicDocuments_Label
                });

                if (FeaturesFlagService.ViewSellerInformation)
                {
                    option.SubOptions.Add(new AccountOption
                    {
                        Image = "salesadvisor.png",
                        NavigateToViewName = ViewNames.SalesAdvisorView,
                        Label = AppResources.SalesAdvisor_Label
                    });
                }
                
                if (FeaturesFlagService.ExternalOrders)
                {
                    option.SubOptions.Add(new AccountOption
                    {
                        Image = "myorders.png",
                        NavigateToViewName = ViewNames.MyExternalOrdersView,
                        Label = AppResources.MyOrders_External_Title
                    });
                }
                
                return option;
            }

            return new AccountOption();
        });
    }

    /// <summary>
    /// Refreshes the four label fields from the settings service; on an invalid response nothing
    /// changes and the current values stay.
    /// </summary>
    private async Task GetAllLabelsInMyAccountModuleAsync()
    {
        var response = await _settingsPublicService.GetAllLabelsInMyAccountModuleAsync(new SettingsRequestDTO());

        if (response.IsValidResponse())
        {
            // Each item's Key is compared with the enum member names. An item updates at most one
            // field, because continue skips the remaining checks. Unknown keys are ignored, and
            // for a repeated key the last item wins.
            foreach (SettingsDTO item in response.Data.Payload.EntityCollection)
            {
                if (item.Key.Equals(LabelsInMyAccountModuleEnum.MANAGE_ACCOUNT.ToString()))
                {
                    _manageMyAccountLabel = item.Value;
                    continue;
                }
                
                if (item.Key.Equals(LabelsInMyAccountModuleEnum.ORDERS.ToString()))
                {
                    _myOrdersLabel = item.Value;
                    continue;
                }
                
                if (item.Key.Equals(LabelsInMyAccountModuleEnum.TIPS_CONTENT.ToString()))
                {
                    _contentLabel = item.Value;
                    continue;
                }
                
                if (item.Key.Equals(LabelsInMyAccountModuleEnum.PAY_BILLS.ToString()))
                {
                    _payBillsLabel = item.Value;
                    continue;
                }
            }
        }
    }
}
