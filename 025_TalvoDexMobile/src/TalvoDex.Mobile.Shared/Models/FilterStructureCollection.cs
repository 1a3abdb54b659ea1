/*
 * Observable list of FilterStructure entries that can be created empty or filled from any sequence
 * passed to the base list.
 */
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Shared.Models
{
    public class FilterStructureCollection : ObservableList<FilterStructure>
    {
        #region Constructors

        public FilterStructureCollection() : base()
        {
        }

        public FilterStructureCollection(IEnumerable<FilterStructure> collection) : base(collection)
        {
        }
        #endregion
    }
}
