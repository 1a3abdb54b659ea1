/*
 * One selectable filter entry identified by Id and Name; only IsSelected notifies bindings of
 * changes, through SetProperty.
 */
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Shared.Models
{
    public class FilterStructure : BindableBase
    {
        #region Fields

        private bool _isSelected;
        #endregion

        #region PROPERTIES

        public bool IsSelected { get => _isSelected; set => this.SetProperty(ref _isSelected, value); }
        public Guid Id { get; set; }
        public string Name { get; set; }
        #endregion
    }
}
