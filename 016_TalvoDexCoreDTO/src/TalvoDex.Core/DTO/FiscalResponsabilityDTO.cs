/*
 * Fiscal responsibility entry with a code and a name.
 */
namespace TalvoDex.Core.DTO
{
    public class FiscalResponsabilityDTO
    {
        #region Properties
        public string Code { get; set; }
        public string Name { get; set; }
        #endregion
    }
}
