/*
 * Exposes app configuration as static properties read through ConfigurationManager. Most
 * properties reread their setting on every access, so a changed value shows up on the next read.
 * ImageURL, LoadingImageUrl and ErrorImageUrl are kept after their first non-null read.
 * ApplicationOptions is loaded once, from its own configuration section, the first time the class
 * is used. Typed settings go through GetSettingValue with an explicit default value, such as 25
 * for DeafaultPageSize or false for the boolean switches.
 */
using Evmeria.Core.Configuration;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;

namespace TalvoDex.Mobile.Services
{
    public static class AppSettingsHelper
    {
        /// <summary>
        /// Backing fields for the three cached image URLs; null means the setting has not yet been
        /// read, or it was read and came back null.
        /// </summary>
        private static string? _imageURL;
        private static string? _loadingImageUrl;
        private static string? _errorImageUrl;

        /// <summary>
        /// A static constructor runs once, before the first use of any member, so
        /// ApplicationOptions is read a single time from the section named by nameof, that is
        /// "ApplicationOptions".
        /// </summary>
        static AppSettingsHelper()
        {
            ApplicationOptions = ConfigurationManager.GetSection<ApplicationOptionCollection>(nameof(ApplicationOptions));
        }

        public static string? PaymentResponseUrl => ConfigurationManager.AppSettings["WebCheckoutPaymenteResponseUrl"];
        public static string? SplashImageURL => ConfigurationManager.AppSettings["SplashImageURL"];
        public static string? StartupImageURL => ConfigurationManager.AppSettings["StartupImageURL"];
        public static string? ImageURL
        {
            get
            {
                // ??= assigns only while the field is null. A missing setting therefore yields
                // null and is looked up again on the next get. Once a value is found, it is kept
                // for the life of the process, and later configuration changes are not seen.
                _imageURL ??= ConfigurationManager.AppSettings["ImageURL"];

                return _imageURL;
            }
        }

        public static string? LoadingImageUrl
        {
            get
            {
                _loadingImageUrl ??= ConfigurationManager.AppSettings["LoadingImageUrl"];

                return _loadingImageUrl;
            }
        }

        public static string? ErrorImageUrl
        {
            get
            {
                _errorImageUrl ??= ConfigurationManager.AppSettings["ErrorImageUrl"];

                return _errorImageUrl;
            }
        }

        public static string? ErrorAccountImageUrl => ConfigurationManager.AppSettings["ErrorAccountImageUrl"];
        public static string? HabeasDataUrl => ConfigurationManager.AppSettings["HabeasDataUrl"];
        public static string? TermsConditionsUrl => ConfigurationManager.AppSettings["TermsConditionsUrl"];
        public static string? ContactUrl => ConfigurationManager.AppSettings["ContactUrl"];
        public static string? ChatUrl => ConfigurationManager.AppSettings["ChatUrl"];
        public static int DeafaultPageSize => ConfigurationManager.AppSettings.GetSettingValue<int>("DeafaultPageSize", 25);
        public static bool IsSignUpEnabled => ConfigurationManager.AppSettings.GetSettingValue<bool>("IsSignUpEnabled", false);
        public static bool IsEditableAddressEnabled => ConfigurationManager.AppSettings.GetSettingValue<bool>("IsEditableAddressEnabled", false);
        public static string? AppName => ConfigurationManager.AppSettings.GetSettingValue<string>("AppName", string.Empty);
        public static string? PaymentProvider => ConfigurationManager.AppSettings.GetSettingValue<string>("PaymentProvider", string.Empty);
        public static bool IsEnableComercialInformation => ConfigurationManager.AppSettings.GetSettingValue<bool>("IsEnableComercialInformation", false);
        public static string? DefaultReferenceCodeNIT => ConfigurationManager.AppSettings.GetSettingValue<string>("DefaultReferenceCodeNIT", string.Empty);
        public static bool IsAgreementCodeEnabled => ConfigurationManager.AppSettings.GetSettingValue<bool>("IsAgreementCodeEnabled", false);
        /// <summary>
        /// The generic type is inferred from the default argument, so this reads an int and falls
        /// back to 10.
        /// </summary>
        public static int MobileNumberLength => ConfigurationManager.AppSettings.GetSettingValue("MobileNumberLength", 10);
        /// <summary>
        /// The enum type is inferred from the default AccountOptionStyle.Style1, which is passed
        /// when the "AccountOptionStyle" key is read.
        /// </summary>
        public static AccountOptionStyle AccountOptionsStyle => ConfigurationManager.AppSettings.GetSettingValue("AccountOptionStyle", AccountOptionStyle.Style1);
        public static StartupViewEnum StartupViewSetting => ConfigurationManager.AppSettings.GetSettingValue("StartupView", StartupViewEnum.MainView);
        /// <summary>
        /// Has no setter, so it can only be assigned in the static constructor and then stays
        /// fixed.
        /// </summary>
        public static ApplicationOptionCollection ApplicationOptions { get; }
        public static string? PrivacyPolicyUrl => ConfigurationManager.AppSettings["PrivacyPolicyUrl"];
    }
}
