/*
 * A named value of any type, passed as a query parameter.
 */
namespace Evmeria.Core.Api
{
    public class BigQueryParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
