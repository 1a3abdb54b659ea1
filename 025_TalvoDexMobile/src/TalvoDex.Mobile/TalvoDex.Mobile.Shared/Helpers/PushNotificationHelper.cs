/*
 * Registers the device with an Azure Notification Hub through the platform
 * IPushNotificationService, attaching tags under which pushes can be targeted. Init and Unregister
 * both send the anonymous tag set (application plus not-logged-user): Init passes it to Init, and
 * Unregister passes it to AddRegistrationAsync. RegisterAsync registers instead with tags derived
 * from the signed-in account and the cached customer. All three send the same hub settings from
 * PlatformConfigurationService and differ only in their tags. NormalizeTag is the shared step that
 * cleans each value and wraps it in a group/value envelope.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Interfaces;
using Evmeria.Mobile.Core.Services;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Shared.Helpers
{
    using Services = TalvoDex.Mobile.Services;
    public static class PushNotificationHelper
    {
        public static void Init()
        {
            IPushNotificationService pushNotificationService;
            // Resolved from MAUI's DependencyService; if Get returns null, the ?. below skips
            // initialization entirely.
            pushNotificationService = DependencyService.Get<IPushNotificationService>();

            // The not-logged-user constant is used as both the group and the value of the second
            // tag.
            AzureTagList tag = new AzureTagList
            {
                NormalizeTag(Services.Constants.PushNotificationTags.Application, AppSettingsHelper.AppName),
                NormalizeTag(
               Services.Constants.PushNotificationTags.NotLoggedUser,
               Services.Constants.PushNotificationTags.NotLoggedUser)
            };

            pushNotificationService?.Init(new PushNotificationSettings
            {
                HubName = PlatformConfigurationService.AzureNotificationHubSettings.HubName,
                ConnectionString = PlatformConfigurationService.AzureNotificationHubSettings.ConnectionString,
                ChannelId = PlatformConfigurationService.AzureNotificationHubSettings.ChannelId,
                ChannelName = PlatformConfigurationService.AzureNotificationHubSettings.ChannelName,
                ChannelDescription = PlatformConfigurationService.AzureNotificationHubSettings.ChannelDescription,
                ApplicationName = AppSettingsHelper.AppName,
                Tags = tag
            });
        }

        public static async Task RegisterAsync()
        {
            try
            {
                // The security and customer-cache services come from DependencyLocator, while the
                // push service comes from MAUI's DependencyService.
                var securityService = DependencyLocator.GetInstance<Evmeria.Core.FrontOffice.Interfaces.ISecurityService>();
                var customerCacheService = DependencyLocator.GetInstance<Services.ICustomerCacheService>();
                var pushNotificationService = DependencyService.Get<IPushNotificationService>();

                // The account is fetched before any tag is built. An exception here or in any
                // later step is caught below, and no registration is sent.
                var accountResponse = await securityService.GetAccountAsync();

                var customer = customerCacheService.Get();

                AzureTagList tag = new AzureTagList();

                // Starts empty and is only filled when the customer has a business unit. The
                // branch-office loop reads it, so the customer block must run first. With no unit,
                // a combined tag ends in an underscore: Name B1 and Description North give
                // B1_North_ inside the envelope, because Trim does not remove underscores.
                string businessUnitName = string.Empty;

                if (customer != null && customer.BasicInformation != null)
                {
                    // Identification is passed straight to NormalizeTag, which calls Normalize on
                    // it. A null value throws, and the catch then skips the whole registration.
                    string identificationTag = PushNotificationHelper.NormalizeTag(Services.Constants.PushNotificationTags.User, customer.BasicInformation.Identification);
                    tag.AddTag(identificationTag);

                    if (customer.BasicInformation.BusinessUnitName != null)
                    {
                        businessUnitName = customer.BasicInformation.BusinessUnitName;
                        string businessUnitTag = PushNotificationHelper.NormalizeTag(Services.Constants.PushNotificationTags.BusinessUnit, customer.BasicInformation.BusinessUnitName);
                        tag.AddTag(businessUnitTag);
                    }
                }

                if (accountResponse != null && accountResponse.User != null && accountResponse.User.BranchOffices != null)
                {
                    foreach (var branchOffice in accountResponse.User.BranchOffices)
                    {
                        // String concatenation treats a null Name or Description as empty, so
                        // these calls never hand null to NormalizeTag.
                        string branchOfficeTag = PushNotificationHelper.NormalizeTag(Services.Constants.PushNotificationTags.BranchOffice, branchOffice.Name + "_" + branchOffice.Description);
                        tag.AddTag(branchOfficeTag);

                        // The combined branch/business-unit tag is added once per branch office
                        // whenever a cached customer exists, even if businessUnitName stayed
                        // empty.
                        if (customer != null)
                        {
                            string branchOfficeByBusinessUnitTag = PushNotificationHelper.NormalizeTag(Services.Constants.PushNotificationTags.BranchOfficeBusinessUnit, branchOffice.Name + "_" + branchOffice.Description + "_" + businessUnitName);
                            tag.AddTag(branchOfficeByBusinessUnitTag);
                        }
                    }
                }

                if (accountResponse != null && accountResponse.SystemDef != null)
                {
                    // SystemDef.Name goes to NormalizeTag unchecked and must not be null.
                    string systemTag = PushNotificationHelper.NormalizeTag(Services.Constants.PushNotificationTags.SystemName, accountResponse.SystemDef.Name);
                    tag.AddTag(systemTag);
                }

                // The application tag is added in every successful pass, so a user without
                // customer or account data is still registered under the application.
                string applicationTag = PushNotificationHelper.NormalizeTag(Services.Constants.PushNotificationTags.Application, AppSettingsHelper.AppName);
                tag.AddTag(applicationTag);

                await pushNotificationService?.AddRegistrationAsync(new PushNotificationSettings
                {
                    HubName = PlatformConfigurationService.AzureNotificationHubSettings.HubName,
                    ConnectionString = PlatformConfigurationService.AzureNotificationHubSettings.ConnectionString,
                    ChannelId = PlatformConfigurationService.AzureNotificationHubSettings.ChannelId,
                    ChannelName = PlatformConfigurationService.AzureNotificationHubSettings.ChannelName,
                    ChannelDescription = PlatformConfigurationService.AzureNotificationHubSettings.ChannelDescription,
                    ApplicationName = AppSettingsHelper.AppName,
                    Tags = tag
                });
            }
            catch (Exception ex)
            {
                // The error is tagged with this helper and method name, and the method completes
                // normally instead of rethrowing.
                Crashes.TrackError(ex, properties: new Dictionary<string, string>() { { "PushNotificationHelper", "RegisterAsync" } });
            }
        }

        public static void Unregister()
        {
            IPushNotificationService pushNotificationService;
            pushNotificationService = DependencyService.Get<IPushNotificationService>();

            AzureTagList tag = new AzureTagList
            {
                NormalizeTag(Services.Constants.PushNotificationTags.Application, AppSettingsHelper.AppName),
                NormalizeTag(
               Services.Constants.PushNotificationTags.NotLoggedUser,
               Services.Constants.PushNotificationTags.NotLoggedUser)
            };

            // The task returned by AddRegistrationAsync is not awaited, so Unregister returns
            // before the hub call finishes and its outcome is not observed here.
            pushNotificationService?.AddRegistrationAsync(new PushNotificationSettings
            {
                HubName = PlatformConfigurationService.AzureNotificationHubSettings.HubName,
                ConnectionString = PlatformConfigurationService.AzureNotificationHubSettings.ConnectionString,
                ChannelId = PlatformConfigurationService.AzureNotificationHubSettings.ChannelId,
                ChannelName = PlatformConfigurationService.AzureNotificationHubSettings.ChannelName,
                ChannelDescription = PlatformConfigurationService.AzureNotificationHubSettings.ChannelDescription,
                ApplicationName = AppSettingsHelper.AppName,
                Tags = tag
            });
        }

        public static string NormalizeTag(string group, string tag)
        {
            tag = Regex.Replace(tag.Normalize(System.Text.NormalizationForm.FormD), @"[^a-zA-Z0-9_@#.:\- ]+", "").Trim().Replace(" ", "_");

            string strTag = string.Empty;

            if (!tag.IsNullOrEmpty())
            {
                strTag = $"_@@Group:-@-{group}-@-##Value:-@-{tag}-@-@@_";
            }

            return strTag;
        }
    }
}
