/*
 * One sort option pairing a description with its SortSetting value; only IsSelected notifies
 * bindings when it changes.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Mobile.Shared.Models
{
    public class SortStructure : BindableBase
    {
        #region Fields

        private bool _isSelected;
        #endregion

        #region PROPERTIES

        public string Description { get; set; }
        public SortSetting SortType { get; set; }
        public bool IsSelected { get => _isSelected; set => this.SetProperty(ref _isSelected, value); }
        #endregion
    }
}
