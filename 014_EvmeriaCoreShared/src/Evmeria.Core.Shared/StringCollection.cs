/*
 * A plain list of strings under its own type name.
 */
namespace Evmeria.Core.Shared;

public class StringCollection : List<string>
{
}
