/*
 * Handles taps on promotional banners and builds deduplicated manufacturer and brand lists from
 * the filter tree. Each banner method casts its argument to
 * BannerPopUpPromotionalBasicInformationDTO and acts only when the navigation data holds the id it
 * needs. Most of them record analytics with TrackBannerClick first, then add a product to the
 * cart, open product details or open a modal view. They read and write members shared across the
 * class, such as FiltersCollection, CategoryName, ViewName, NavigationOptions, IsPopupOpen and
 * SelectedProductCard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Entity;
using Color = Microsoft.Maui.Graphics.Color;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal abstract partial class StoreViewModelBase : SecureViewModelBase
{
    /// <summary>
    /// Flattens every filter's cascade sections and keeps sections whose Name equals "Fabricantes"
    /// exactly, since string.Equals is ordinal and case-sensitive. It then joins their items into
    /// one lazy sequence that is evaluated again on each enumeration.
    /// </summary>
    private IEnumerable<FilterItemDTO> GetManufacturersFilterCollection(IEnumerable<FilterItemDTO> filters)
    {
        return filters.SelectMany(f => f.CascadeFilterSectionCollection).
            Where(f => f.Name.Equals("Fabricantes")).
            SelectMany(f => f.Items);
    }

    /// <summary>
    /// Same flattening as the manufacturers helper, but it keeps the sections named "Marcas".
    /// </summary>
    private IEnumerable<FilterItemDTO> GetBrandsFilterCollection(IEnumerable<FilterItemDTO> filters)
    {
        return filters.SelectMany(f => f.CascadeFilterSectionCollection).
            Where(f => f.Name.Equals("Marcas")).
            SelectMany(f => f.Items);
    }

    /// <summary>
    /// Copies only Id and Name into new DTOs, then groups by Id and keeps the first item of each
    /// group. Items with Ids A, B, A give two entries in first-seen order, and A keeps the name of
    /// its first occurrence.
    /// </summary>
    private List<FilterItemDTO> GetManufacturers()
    {
        return GetManufacturersFilterCollection(FiltersCollection).
        Select(f => new FilterItemDTO()
        {
            Id = f.Id,
            Name = f.Name
        }).GroupBy(x => x.Id).
        Select(x => x.First()).ToList();
    }

    /// <summary>
    /// Selects the "Marcas" section items from FiltersCollection directly. It then applies the same
    /// Id and Name projection and first-per-Id deduplication as GetManufacturers.
    /// </summary>
    private List<FilterItemDTO> GetBrands()
    {
        return FiltersCollection.SelectMany(f => f.CascadeFilterSectionCollection).
        Where(f => f.Name.Equals("Marcas")).
        SelectMany(f => f.Items).
        Select(f => new FilterItemDTO()
        {
            Id = f.Id,
            Name = f.Name,
        }).GroupBy(x => x.Id).
        Select(x => x.First()).ToList();
    }

    /// <summary>
    /// Does nothing unless the banner carries a ProductBranchOfficeId, and does nothing more if no
    /// order item comes back for it. Any exception from the lookup, the tracking or the cart calls
    /// shows an alert naming the banner's product.
    /// </summary>
    protected async Task AddItemBanner(BannerPopUpInformationDTO banner)
    {
        try
        {
            if (((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation?.ProductInformation?.ProductBranchOfficeId is not null)
            {
                // The null check just above guarantees that this id has a value.
                Guid productBranchOfficeId = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ProductInformation.ProductBranchOfficeId.Value;
                OrderItemUI orderItemUi = await GetOrderItemUI(productBranchOfficeId);

                if (orderItemUi is not null)
                {
                    // The current CategoryName is written onto the product before tracking, so the
                    // analytics event carries the category of this view.
                    orderItemUi.Product.CategoryName = CategoryName;
                    _applicationMonitoringService.TrackAddingProduct(orderItemUi.Product, ViewName);

                    // The banner's ProductType string is compared ordinally with the name of the
                    // KD enum member. A match sends the product through the kit flow, and any
                    // other value goes straight to the cart.
                    if (((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ProductInformation.ProductType.Equals(Enum.GetName(TalvoDex.Core.Constants.Enums.ProductType.KD)))
                    {
                        // The kit flow gets its quantity limits from the fetched order item and
                        // its name from the banner.
                        ProductInformationUI productInformationUi = new ProductInformationUI()
                        {
                            ProductBranchOfficeId = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ProductInformation.ProductBranchOfficeId!.Value,
                            Name = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ProductInformation.ProductName,
                            MaxQuantity = (int)orderItemUi.MaxQuantity,
                            CustomerLimit = orderItemUi.Product.CustomerLimit
                        };

                        await AddKitProductAsync(productInformationUi);
                    }
                    else
                    {
                        // The cart entry uses the fetched product's Id and quantity, while the
                        // name comes from the banner.
                        await AddItemToShoppingCartAsync(new()
                        {
                            ProductBranchOfficeId = orderItemUi.Product.Id,
                            Quantity = orderItemUi.Quantity,
                            ProductName = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ProductInformation.ProductName
                        });
                    }
                }
            }
        }
        catch (Exception)
        {
            await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_AddProductErrorMessage, ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ProductInformation.ProductName));
        }
    }

    /// <summary>
    /// The click is tracked before the order item is fetched, so it is recorded even when the
    /// lookup returns null and no details open. Nothing is tracked when the banner has no
    /// ProductBranchOfficeId.
    /// </summary>
    protected async Task ShowProductDetailsFromHighlightedOffersContent(BannerPopUpInformationDTO banner, string source)
    {
        if (((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation?.ProductInformation?.ProductBranchOfficeId is not null)
        {
            var productInformation = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ProductInformation;
            var analytics = new BannerByProductAnalytics
            {
                Classification = productInformation.ClassificationName,
                ItemId = (productInformation.ProductBranchOfficeId ?? new Guid()).ToString(),
                ItemName = productInformation.ProductName,
                Price = productInformation.Price,
                Manufacturer = productInformation.ManufacturerName
            };

            TrackBannerClick(source, banner, analytics);
            var orderItemUi = await GetOrderItemUI(((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ProductInformation.ProductBranchOfficeId!.Value);

            if (orderItemUi is not null)
                await ShowProductDetails(source, orderItemUi);
        }
    }

    /// <summary>
    /// Acts only when the banner has a CategoryId. A missing DepartmentId is recorded as the
    /// default value of its type, and the supplier name is sent as Manufacturer.
    /// </summary>
    protected async Task GoToCategory(BannerPopUpInformationDTO banner, string source)
    {
        if (((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation?.CategoryId is not null)
        {
            var analytics = new BannerByCategoryAnalytics
            {
                CategoryId = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryId!.Value.ToString(),
                CategoryName = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryName,
                DepartmentId = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.DepartmentId.GetValueOrDefault().ToString(),
                DepartmentName = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.DepartmentName,
                Manufacturer = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.SupplierName
            };

            TrackBannerClick(source, banner, categories: analytics);

            // Opens the products of that category, passing the category and department names from
            // the banner.
            await ShowProductsByCategoryAsync(((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryId!.Value,
                ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryName, ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.DepartmentName);
        }
    }

    /// <summary>
    /// Records the same category analytics as GoToCategory. It then opens ContentSubCategoryView as
    /// a modal, with the category name as the title and the category id as the parameter.
    /// </summary>
    protected async Task GoToContentSubCategory(BannerPopUpInformationDTO banner, string source)
    {
        if (((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation?.CategoryId is not null)
        {
            var analytics = new BannerByCategoryAnalytics
            {
                CategoryId = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryId!.Value.ToString(),
                CategoryName = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryName,
                DepartmentId = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.DepartmentId.GetValueOrDefault().ToString(),
                DepartmentName = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.DepartmentName,
                Manufacturer = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.SupplierName
            };

            TrackBannerClick(source, banner, categories: analytics);

            await _navigationService.NavigateToModalAsync(ViewNames.ContentSubCategoryView, new NavigationParameters()
            {
                { Variables.Title, ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryName },
                { Variables.CategoryId, ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryId }
            });
        }
    }

    /// <summary>
    /// Keyed on ContentSubCategoryId rather than CategoryId. The category analytics type is filled
    /// with the subcategory's id and name.
    /// </summary>
    protected async Task GoToMyTips(BannerPopUpInformationDTO banner, string source)
    {
        if (((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation?.ContentSubCategoryId is not null)
        {
            var analytics = new BannerByCategoryAnalytics
            {
                CategoryId = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ContentSubCategoryId!.Value.ToString(),
                CategoryName = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ContentSubCategoryName,
                DepartmentId = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.DepartmentId.GetValueOrDefault().ToString(),
                DepartmentName = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.DepartmentName,
                Manufacturer = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.SupplierName
            };

            TrackBannerClick(source, banner, categories: analytics);
            // The label is set on the shared NavigationOptions before navigating, because the same
            // object is passed to MyTipsView below.
            NavigationOptions.AccountOption = new AccountOption { Label = ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ContentSubCategoryName };

            await _navigationService.NavigateToModalAsync(ViewNames.MyTipsView, new NavigationParameters()
            {
                { Variables.IsMyTipsModal, true },
                { Variables.CategoryId, ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.ContentSubCategoryId! },
                { Variables.NavigationOptions, NavigationOptions }
            });
        }
    }

    /// <summary>
    /// Opens ProductsView with the CategoryId as the products query and the category name as the
    /// title. This path records no analytics.
    /// </summary>
    protected async Task NavigateToType(BannerPopUpInformationDTO banner)
    {

        if (((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation?.CategoryId is not null)
        {
            await _navigationService.NavigateToModalAsync(ViewNames.ProductsView, new NavigationParameters()
            {
                { Variables.ProductsQuery, ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryId! },
                {Variables.Title, ((BannerPopUpPromotionalBasicInformationDTO)banner).NavigationInformation.CategoryName }
            });
        }
    }

    /// <summary>
    /// Sets IsPopupOpen, then stores the related card, converted to a ProductStoreCardDTO by
    /// ProductMapper, as the selected product card.
    /// </summary>
    protected void AddProduct(RelatedProductStoreCardUI product)
    {
        IsPopupOpen = true;
        ProductStoreCardDTO productConverted = ProductMapper.RelatedProductStoreCardUIToProductStoreCard(product);
        SelectedProductCard = productConverted;
    }
}
