/*
 * Maps a factory key to the concrete Type that IoCFactory resolves.
 */
namespace Evmeria.Core.IoC;

public interface IIoCFactoryResolver<TKey>
{
    Type Resolve(TKey key);
}
