namespace Evmeria.Core.Mvvm
{
    public interface INavigationParameters
    {
        /// <summary>
        /// Gets the specific value associted to the key
        /// </summary>
        /// <returns>The associated value</returns>
        TValue GetValue<TValue>(string key);

        /// <summary>
        /// Gets the specific value associted to the key
        /// </summary>
        /// <param name="defaultValue">Value to return if the key is not found</param>
        /// <returns>The associated value</returns>
        TValue GetValue<TValue>(string key, TValue defaultValue);

        /// <summary>
        /// Gets the current navigate from uri
        /// </summary>
        string NavigateFrom { get; set; }
    }
}
