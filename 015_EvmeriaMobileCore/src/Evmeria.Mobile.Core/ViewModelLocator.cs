#nullable enable
namespace Evmeria.Mobile.Core
{
    using Evmeria.Core.IoC;
    using Evmeria.Core.Mvvm;
    using System;

    /// <summary>
    /// Class used to resolve viewmodels instances..
    /// </summary>
    internal static class ViewModelLocator
    {
        /// <summary>
        /// Get the viewmodel instance from the viewmodel key.
        /// </summary>
        /// <param name="viewModelKey">The viewmodel key.</param>
        /// <returns>Returns a refernece to the viewmodel.</returns>
        public static ViewModelBase? Resolve(string viewModelKey)
        {
            var viewModelType = Type.GetType(viewModelKey);
            if (viewModelType == null)
            {
                return null;
            }

            return DependencyLocator.GetInstance<ViewModelBase>(viewModelType);
        }
    }
}
