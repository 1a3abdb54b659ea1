/*
 * Bindable brand record with its identity, names, classification and navigation collections of
 * products and branch-office products.
 */
using Evmeria.Core.Mvvm;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TalvoDex.Core.DTO
{
    public class ProductBrand : BindableBase
    {
        public ProductBrand()
        {

        }

        public Guid Id { get; set; }
        public string ReferenceCode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid ClassificationId { get; set; }

        public virtual ICollection<ProductDTO> Product { get; set; }
        public virtual ICollection<ProductBranchOfficeDTO> ProductBranchOffice { get; set; }

        /// <summary>
        /// Only forwards to the base notification; it adds no behaviour of its own.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Forwards to the base SetProperty without passing ignoreNullValues, so the base call uses
        /// its own default for that flag whatever the caller passes.
        /// </summary>
        protected override bool SetProperty<T>(ref T oldValue, T newValue, [CallerMemberName] string propertyName = null, bool ignoreNullValues = false)
        {
            return base.SetProperty(ref oldValue, newValue, propertyName);
        }
    }
}
