
namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents every datagrid cell.
    /// </summary>
    public class BigQueryCell
    {
        public string Field { get; set; }
        public object Value { get; set; }
    }
}
