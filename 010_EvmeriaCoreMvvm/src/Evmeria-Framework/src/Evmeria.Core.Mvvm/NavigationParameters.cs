using System.Collections.Generic;
using Evmeria.Core.Shared;

namespace Evmeria.Core.Mvvm
{
    /// <summary>
    /// The parameters used for navigation
    /// </summary>
    public class NavigationParameters : Container, INavigationParameters
    {
        public string NavigateFrom { get; set; } = string.Empty;

        /// <summary>
        /// The parameters used for navigation
        /// </summary>
        public NavigationParameters() { }

        /// <summary>
        /// The parameters used for navigation
        /// </summary>
        public NavigationParameters(IDictionary<string, object> dictionary) : base(dictionary) { }

        /// <summary>
        /// The parameters used for navigation
        /// </summary>
        public NavigationParameters(string navigateFrom)
        {
            NavigateFrom = navigateFrom;
        }


        TValue INavigationParameters.GetValue<TValue>(string key) => base.GetValue<TValue>(key);

        TValue INavigationParameters.GetValue<TValue>(string key, TValue defaultValue) => base.GetValue<TValue>(key, defaultValue);
    }
}
