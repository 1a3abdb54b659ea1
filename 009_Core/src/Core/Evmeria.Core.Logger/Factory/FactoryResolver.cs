namespace Evmeria.Core.Logger.Factory
{
    using System;

    /// <summary>
    /// Used to find an instance of the appropiate logger to resolve.
    /// </summary>
    /// <typeparam name="TResult">Type instance to resolve.</typeparam>
    /// <typeparam name="TResolver">Resolver type.</typeparam>
    internal abstract class FactoryResolver<TResult, TResolver>
    {
        /// <summary>
        /// Resolves the logger type.
        /// </summary>
        /// <param name="resolver">A <see cref="TResolver"/> value.</param>
        /// <returns>An instance of <see cref="TResult"/>.</returns>
        public abstract TResult Resolve(TResolver resolver);
    }
}
