/*
 * Narrows the store's cascading filter options to match the user's current selections. Selected
 * ids from the manufacturer, brand and classification lists are pooled and matched against the
 * category and manufacturer filter sections. The nested cascade sections of the matches are walked
 * to collect the manufacturer and brand items still reachable. These are deduplicated by id and
 * passed, with the pooled ids, to GetFilterOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Shared.Models;

namespace TalvoDex.Mobile.Shared.ViewModels;

/// <summary>
/// Base View Model for TalvoDex.
/// </summary>
internal abstract partial class StoreViewModelBase : SecureViewModelBase
{
    #region Methods
    protected async Task ReloadCardProductsStockAsync()
    {
            // The three id lists are merged into one pool further down, so a section item matches
            // if its id was selected in any of these lists.
            List<Guid> manufacturersId = Manufacturers.Where(x => x.IsSelected).Select(y => y.Id).ToList();
            List<Guid> productBrandsId = ProductBrands.Where(x => x.IsSelected).Select(y => y.Id).ToList();
            List<Guid> classificationsId = Classifications.Where(x => x.IsSelected).Select(y => y.Id).ToList();

            var categoryFilterSection = FilterSectionCollection.Where(x => x.Name.Equals("Categorías")).FirstOrDefault();
            var manufacturersFilterSection = FilterSectionCollection.Where(x => x.Name.Equals("Fabricantes")).FirstOrDefault();
            var brandsFilterSection = FilterSectionCollection.Where(x => x.Name.Equals("Marcas")).FirstOrDefault();

            List<Guid> filterIdsList = [..manufacturersId, ..productBrandsId, ..classificationsId];

            // With nothing selected, the cascade is skipped and the full option set is reloaded.
            if(filterIdsList.Count == 0)
            {
                LoadFilterOptions();
                return;
            }

            var categoriesFilterSelected = categoryFilterSection?.Items
                .Where(f => filterIdsList.Any(id => id.Equals(f.Id)));

            var manufacturesFilterSelected = manufacturersFilterSection?.Items
                .Where(f => filterIdsList.Any(id => id.Equals(f.Id)));

            IEnumerable<FilterItemDTO> productBrandsGroup = [];
            IEnumerable<FilterItemDTO> manufacturesGroup = [];
            IEnumerable<FilterItemDTO> categoriesGroup = [];

            // Category matches take precedence: manufacturer matches only drive the result when no
            // category item matched.
            if(categoriesFilterSelected is not null && categoriesFilterSelected.Any())
            {
                // Collects the manufacturer items nested under each selected category. GroupBy
                // followed by First keeps one item per id, so a manufacturer listed under two
                // selected categories appears once.
                productBrandsGroup = categoriesFilterSelected
                    .SelectMany(f => f.CascadeFilterSectionCollection.Where(f => f.Name.Equals("Fabricantes")).SelectMany(f => f.Items))
                    .Select(f => new FilterItemDTO { Id = f.Id, Name = f.Name })
                    .GroupBy(x => x.Id).Select(x => x.First()).ToList();

                // Keeps only the nested manufacturers that are also selected in the manufacturer
                // section.
                var filterOvercategories = categoriesFilterSelected
                    .SelectMany(f => f.CascadeFilterSectionCollection.Where(f => f.Name.Equals("Fabricantes")).SelectMany(f => f.Items))
                    .Where(f => manufacturesFilterSelected.Any(m => m.Id.Equals(f.Id)));

                // If a selected manufacturer sits under a selected category, only that
                // manufacturer's brands are offered. Otherwise the brands of every manufacturer
                // under the selected categories are offered.
                if(filterOvercategories.Any())
                {
                    categoriesGroup = filterOvercategories
                        .SelectMany(f => f.CascadeFilterSectionCollection.Where(f => f.Name.Equals("Marcas")).SelectMany(f => f.Items))
                        .Select(f => new FilterItemDTO { Id = f.Id, Name = f.Name })
                        .GroupBy(x => x.Id).Select(x => x.First()).ToList();
                }
                else
                {
                    categoriesGroup = categoriesFilterSelected
                        .SelectMany(f => f.CascadeFilterSectionCollection.Where(f => f.Name.Equals("Fabricantes")).SelectMany(f => f.Items)
                        .SelectMany(f => f.CascadeFilterSectionCollection.Where(f => f.Name.Equals("Marcas")).SelectMany(f => f.Items)))
                        .Select(f => new FilterItemDTO { Id = f.Id, Name = f.Name })
                        .GroupBy(x => x.Id).Select(x => x.First()).ToList();
                }
            }
            else if(manufacturesFilterSelected is not null && manufacturesFilterSelected.Any())
            {
                // With no category matched, manufacturers are not narrowed, and only the brands of
                // the selected manufacturers are gathered.
                productBrandsGroup = [];

                categoriesGroup = manufacturesFilterSelected
                    .SelectMany(f => f.CascadeFilterSectionCollection.Where(f => f.Name.Equals("Marcas")).SelectMany(f => f.Items))
                    .Select(f => new FilterItemDTO { Id = f.Id, Name = f.Name })
                    .GroupBy(x => x.Id).Select(x => x.First()).ToList();
            }
            else
            {
                productBrandsGroup = [];
                categoriesGroup = [];
            }
            
            // manufacturesGroup is still empty here, while the manufacturer items travel in
            // productBrandsGroup and the brands travel in categoriesGroup.
            GetFilterOptions(productBrandsGroup, manufacturesGroup, categoriesGroup, filterIdsList);
    }
    #endregion
}
