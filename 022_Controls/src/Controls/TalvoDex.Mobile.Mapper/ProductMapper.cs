/*
 * Converts product data between the server's DTOs and the mobile app's UI models. The inputs are
 * flat ProductDTO records, card DTOs that wrap a nested information object, related and promotion
 * cards, order items and kit components. ProductUI sits at the centre of the flow: each
 * ToOrderItemUI overload first builds a ProductUI through the matching ToProductUI overload, then
 * wraps it in an OrderItemUI with a quantity and, for most overloads, a colour. Every ProductUI is
 * constructed with the image, loading and error URLs read from AppSettingsHelper, so those
 * settings must be available before any mapping runs. The class keeps no state of its own; each
 * call builds and returns new objects from its argument.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Mapper
{
    /// <summary>
    /// Static, stateless mapper; every method can be called in any order. No public method checks
    /// its argument for null except the two collection methods, so callers must pass non-null
    /// objects whose nested information objects are also set. Across the ToProductUI overloads,
    /// ProductUI.Id is always filled from the source's ProductBranchOfficeId (or ProductDTO.Id,
    /// which ToProductDTO fills from the same field). Code that looks products up by Id should
    /// therefore expect branch-office ids, not ProductId, which is carried separately.
    /// </summary>
    public static class ProductMapper
    {
        /// <summary>
        /// Builds one OrderItemUI per favourite-list entry, keeping the input order, with
        /// ItemQuantity 1 and the given primary colour on each. A null list yields an empty
        /// collection rather than null, so callers can bind or enumerate the result without a null
        /// check. An empty list also yields an empty collection, by running the loop zero times.
        /// The imageBaseUrl argument is not read in this body; the per-item image value comes from
        /// each entry instead.
        /// </summary>
        public static OrderItemUICollection ToOrderItemUICollection(string imageBaseUrl, Color primaryColor
            , IList<UIStoreCartProductInformationFavoriteListDTO> productCollection)
        {
            var result = new OrderItemUICollection();
            // Null guard: returning the freshly created empty collection keeps the return value
            // non-null for every input.
            if (productCollection == null)
            {
                return result;
            }

            // Each entry goes through the single-item ToOrderItemUI overload for
            // UIStoreCartProductInformationFavoriteListDTO, so the MaxQuantity clamp and field
            // selection of that path apply here too.
            foreach (var item in productCollection)
            {
                var tempProduct = ToOrderItemUI(item, primaryColor);
                // This line runs after the mapping and overwrites Product.ImageBaseUrl, which the
                // mapper had set from item.ImageBaseUrl, with item.ImageName. Items in this
                // collection therefore end up with the image name, not the base URL, in that
                // property. Moving this line before the mapping call is not possible, and dropping
                // it would leave the mapper's ImageBaseUrl value in place.
                tempProduct.Product.ImageBaseUrl = item.ImageName;
                result.Add(tempProduct);
            }

            return result;
        }

        /// <summary>
        /// Maps the flat ProductDTO to ProductUI, copying the widest set of fields of any
        /// ToProductUI overload. That set includes Code, ImageNames, Description, Raiting,
        /// Informative and ImageBannerProduct, which no other overload sets. ImageBannerProduct is
        /// coalesced so a null banner becomes string.Empty and UI bindings never receive null for
        /// it. MaxQuantity is clamped to at least 1, so a 0 or -4 from the server becomes 1 while
        /// 12 stays 12. The DTO's own formatted prices are copied onto the ProductUI.
        /// ToOrderItemUI(OrderItemDTO) relies on this overload for the product inside an order
        /// line.
        /// </summary>
        public static ProductUI ToProductUI(ProductDTO product)
        {
            // The constructor receives the three configured URLs first; the object initializer
            // then runs, so any property the constructor derives from those URLs is set before the
            // values below are assigned.
            return new ProductUI(AppSettingsHelper.ImageURL, AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
            {
                Id = product.Id,
                Code = product.Code,
                ImageNames = product.ImageNames,
                ImageBannerProduct = product.ImageBannerProduct ?? string.Empty,
                Name = product.Name,
                Price = product.Price,
                NewPrice = product.NewPrice,
                Discount = product.Discount,
                DiscountPercentage = product.DiscountPercentage,
                UnitMeasure = product.UnitMeasure,
                Description = product.Description,
                ClassificationName = product.ClassificationName,
                Raiting = product.Raiting,
                InFavoriteList = product.InFavoriteList,
                MaxQuantity = product.MaxQuantity < 1 ? 1 : product.MaxQuantity,
                SoldOut = product.SoldOut,
                Informative = product.Informative,
                TargetedOffer = product.TargetedOffer,
                CustomerLimit = product.CustomerLimit,
                DistributorName = product.DistributorName,
                DistributorReferenceCode = product.DistributorReferenceCode,
                Pum = product.Pum,
                IsMarking = product.IsMarking,
                ReferenceCode = product.ReferenceCode,
                EarlyPaymentAmount = product.EarlyPaymentAmount,
                IsImage = product.IsImage,
                ProductId = product.ProductId,
                ImageBaseUrl = product.ImageBaseUrl,
                DepartmentName = product.DepartmentName,
                ManufacturerName = product.ManufacturerName,
                PriceFormatted = product.PriceFormatted,
                NewPriceFormatted = product.NewPriceFormatted,
            };
        }

        /// <summary>
        /// Maps a store card, reading almost everything from the nested ProductStoreInformation
        /// object, which must be non-null or the first access throws. Two values come from the
        /// outer card instead: InFavoriteList and ImageBaseUrl, the latter taken from the card's
        /// ImageFullPath. The favourite flag shown is therefore the card's, even if the nested
        /// object carries its own. MaxQuantity uses the same floor of 1, so 0 maps to 1 and 3 stays
        /// 3. Informative, Description and Code are not assigned here.
        /// </summary>
        public static ProductUI ToProductUI(ProductStoreCardDTO product)
        {
            return new ProductUI(AppSettingsHelper.ImageURL, AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
            {
                Id = product.ProductStoreInformation.ProductBranchOfficeId,
                Name = product.ProductStoreInformation.Name,
                Price = product.ProductStoreInformation.Price,
                NewPrice = product.ProductStoreInformation.NewPrice,
                Discount = product.ProductStoreInformation.Discount,
                DiscountPercentage = product.ProductStoreInformation.DiscountPercentage,
                UnitMeasure = product.ProductStoreInformation.UnitMeasure,
                ClassificationName = product.ProductStoreInformation.ClassificationName,
                InFavoriteList = product.InFavoriteList,
                MaxQuantity = product.ProductStoreInformation.MaxQuantity < 1 ? 1 : product.ProductStoreInformation.MaxQuantity,
                SoldOut = product.ProductStoreInformation.SoldOut,
                TargetedOffer = product.ProductStoreInformation.TargetedOffer,
                CustomerLimit = product.ProductStoreInformation.CustomerLimit,
                DistributorName = product.ProductStoreInformation.DistributorName,
                DistributorReferenceCode = product.ProductStoreInformation.DistributorReferenceCode,
                Pum = product.ProductStoreInformation.Pum,
                IsMarking = product.ProductStoreInformation.IsMarking,
                ReferenceCode = product.ProductStoreInformation.ReferenceCode,
                EarlyPaymentAmount = product.ProductStoreInformation.EarlyPaymentAmount,
                IsImage = product.ProductStoreInformation.IsImage,
                ProductId = product.ProductStoreInformation.ProductId,
                ImageBaseUrl = product.ImageFullPath,
                DepartmentName = product.ProductStoreInformation.DepartmentName,
                ManufacturerName = product.ProductStoreInformation.ManufacturerName,
                PriceFormatted = product.ProductStoreInformation.PriceFormatted,
                NewPriceFormatted = product.ProductStoreInformation.NewPriceFormatted,
            };
        }

        /// <summary>
        /// Maps a related-product card UI model back to ProductUI so it can be shown or ordered
        /// like any other product. Fields come from RelatedProductInformation, except
        /// InFavoriteList and ImageBaseUrl, which are read from the outer card (ImageFullPath).
        /// SoldOut, TargetedOffer, CustomerLimit, IsMarking and IsImage are not assigned, so they
        /// keep whatever value ProductUI gives them at construction. MaxQuantity is floored at 1,
        /// so -1 becomes 1.
        /// </summary>
        public static ProductUI ToProductUI(RelatedProductStoreCardUI product)
        {
            return new ProductUI(AppSettingsHelper.ImageURL, AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
            {
                Id = product.RelatedProductInformation.ProductBranchOfficeId,
                Name = product.RelatedProductInformation.Name,
                Price = product.RelatedProductInformation.Price,
                NewPrice = product.RelatedProductInformation.NewPrice,
                Discount = product.RelatedProductInformation.Discount,
                DiscountPercentage = product.RelatedProductInformation.DiscountPercentage,
                UnitMeasure = product.RelatedProductInformation.UnitMeasure,
                ClassificationName = product.RelatedProductInformation.ClassificationName,
                InFavoriteList = product.InFavoriteList,
                MaxQuantity = product.RelatedProductInformation.MaxQuantity < 1 ? 1 : product.RelatedProductInformation.MaxQuantity,
                DistributorName = product.RelatedProductInformation.DistributorName,
                DistributorReferenceCode = product.RelatedProductInformation.DistributorReferenceCode,
                Pum = product.RelatedProductInformation.Pum,
                ReferenceCode = product.RelatedProductInformation.ReferenceCode,
                EarlyPaymentAmount = product.RelatedProductInformation.EarlyPaymentAmount,
                ProductId = product.RelatedProductInformation.ProductId,
                ImageBaseUrl = product.ImageFullPath,
                DepartmentName = product.RelatedProductInformation.DepartmentName,
                ManufacturerName = product.RelatedProductInformation.ManufacturerName,
                PriceFormatted = product.RelatedProductInformation.PriceFormatted,
                NewPriceFormatted = product.RelatedProductInformation.NewPriceFormatted,
            };
        }

        /// <summary>
        /// Maps a favourite-list entry directly; the flat DTO has no nested object, so only the
        /// argument itself must be non-null. InFavoriteList, Pum, EarlyPaymentAmount and
        /// DistributorReferenceCode are not assigned here. ImageBaseUrl is copied from the entry's
        /// ImageBaseUrl, but ToOrderItemUICollection later overwrites it with ImageName for items
        /// built through that method. MaxQuantity is floored at 1, so 0 becomes 1.
        /// </summary>
        public static ProductUI ToProductUI(UIStoreCartProductInformationFavoriteListDTO product)
        {
            return new ProductUI(AppSettingsHelper.ImageURL, AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
            {
                Id = product.ProductBranchOfficeId,
                Name = product.Name,
                Price = product.Price,
                NewPrice = product.NewPrice,
                Discount = product.Discount,
                DiscountPercentage = product.DiscountPercentage,
                UnitMeasure = product.UnitMeasure,
                ClassificationName = product.ClassificationName,
                MaxQuantity = product.MaxQuantity < 1 ? 1 : product.MaxQuantity,
                SoldOut = product.SoldOut,
                TargetedOffer = product.TargetedOffer,
                CustomerLimit = product.CustomerLimit,
                DistributorName = product.DistributorName,
                IsMarking = product.IsMarking,
                ReferenceCode = product.ReferenceCode,
                IsImage = product.IsImage,
                ProductId = product.ProductId,
                ImageBaseUrl = product.ImageBaseUrl,
                DepartmentName = product.DepartmentName,
                ManufacturerName = product.ManufacturerName,
                PriceFormatted = product.PriceFormatted,
                NewPriceFormatted = product.NewPriceFormatted,
            };
        }

        /// <summary>
        /// Maps a cart line's product information. ImageBaseUrl is taken from ImageFullPath.
        /// PriceFormatted, NewPriceFormatted, InFavoriteList and Pum are not assigned, so any
        /// display relying on them sees ProductUI's initial values. MaxQuantity is floored at 1, so
        /// 0 becomes 1 and 7 stays 7.
        /// </summary>
        public static ProductUI ToProductUI(StoreCartProductInformationDTO product)
        {
            return new ProductUI(AppSettingsHelper.ImageURL, AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
            {
                Id = product.ProductBranchOfficeId,
                Name = product.Name,
                Price = product.Price,
                NewPrice = product.NewPrice,
                Discount = product.Discount,
                DiscountPercentage = product.DiscountPercentage,
                UnitMeasure = product.UnitMeasure,
                ClassificationName = product.ClassificationName,
                MaxQuantity = product.MaxQuantity < 1 ? 1 : product.MaxQuantity,
                SoldOut = product.SoldOut,
                TargetedOffer = product.TargetedOffer,
                CustomerLimit = product.CustomerLimit,
                DistributorName = product.DistributorName,
                IsMarking = product.IsMarking,
                ReferenceCode = product.ReferenceCode,
                IsImage = product.IsImage,
                ProductId = product.ProductId,
                ImageBaseUrl = product.ImageFullPath,
                DepartmentName = product.DepartmentName,
                ManufacturerName = product.ManufacturerName,
            };
        }

        /// <summary>
        /// Wraps a ProductDTO as a new order line with quantity 1 and the caller's colour. The
        /// product goes through ToProductUI(ProductDTO), so its MaxQuantity is at least 1 and the
        /// starting quantity never exceeds it.
        /// </summary>
        public static OrderItemUI ToOrderItemUI(ProductDTO product, Color primaryColor)
        {
            return new OrderItemUI(ToProductUI(product))
            {
                ItemQuantity = 1,
                PrimaryColor = primaryColor,
            };
        }

        /// <summary>
        /// Same wrapping for a favourite-list entry, using
        /// ToProductUI(UIStoreCartProductInformationFavoriteListDTO). ToOrderItemUICollection calls
        /// this overload for every entry before replacing the image value.
        /// </summary>
        public static OrderItemUI ToOrderItemUI(UIStoreCartProductInformationFavoriteListDTO product, Color primaryColor)
        {
            return new OrderItemUI(ToProductUI(product))
            {
                ItemQuantity = 1,
                PrimaryColor = primaryColor
            };
        }

        /// <summary>
        /// Same wrapping for a store card. The product's favourite flag and image come from the
        /// outer card, as set by ToProductUI(ProductStoreCardDTO).
        /// </summary>
        public static OrderItemUI ToOrderItemUI(ProductStoreCardDTO product, Color primaryColor)
        {
            return new OrderItemUI(ToProductUI(product))
            {
                ItemQuantity = 1,
                PrimaryColor = primaryColor
            };
        }

        /// <summary>
        /// Rebuilds an existing order line, keeping its quantity instead of starting at 1. A
        /// quantity of 0 or below is raised to 1, so 0 becomes 1, -2 becomes 1 and 3 stays 3.
        /// PrimaryColor is not set on this path, unlike the other ToOrderItemUI overloads.
        /// Formatted prices and the line total are copied from the order line onto the OrderItemUI
        /// itself, separately from the formatted prices the nested ProductUI receives from
        /// orderItem.Product. orderItem.Product must be non-null, since ToProductUI reads it
        /// without a check.
        /// </summary>
        public static OrderItemUI ToOrderItemUI(OrderItemDTO orderItem)
        {
            return new OrderItemUI(ToProductUI(orderItem.Product))
            {
                ItemQuantity = orderItem.Quantity > 0 ? orderItem.Quantity : 1,
                KitProduct = orderItem.KitProduct,
                ProductType = orderItem.ProductType,
                InternalId = orderItem.InternalId,
                PriceFormatted = orderItem.PriceFormatted,
                NewPriceFormatted = orderItem.NewPriceFormatted,
                TotalItemFormatted = orderItem.TotalItemFormatted,
            };
        }

        /// <summary>
        /// Same wrapping for a cart product-information DTO through
        /// ToProductUI(StoreCartProductInformationDTO), so the resulting product has no formatted
        /// prices set.
        /// </summary>
        public static OrderItemUI ToOrderItemUI(StoreCartProductInformationDTO product, Color primaryColor)
        {
            return new OrderItemUI(ToProductUI(product))
            {
                ItemQuantity = 1,
                PrimaryColor = primaryColor
            };
        }

        /// <summary>
        /// Flattens a store card's nested information into a ProductDTO, so callers can reuse code
        /// written for ProductDTO. Id receives ProductBranchOfficeId and ImageNames receives the
        /// singular ImageName, matching how the other mappers treat these fields. Unlike the
        /// ToProductUI overloads, MaxQuantity is copied unchanged, so a 0 stays 0 here. The floor
        /// of 1 only appears if the result later passes through ToProductUI(ProductDTO).
        /// </summary>
        public static ProductDTO ToProductDTO(ProductStoreInformationDTO productInformation)
        {
            return new ProductDTO
            {
                DiscountPercentage = productInformation.DiscountPercentage,
                TargetedOffer = productInformation.TargetedOffer,
                IsMarking = productInformation.IsMarking,
                IsImage = productInformation.IsImage,
                Name = productInformation.Name,
                UnitMeasure = productInformation.UnitMeasure,
                DistributorName = productInformation.DistributorName,
                SoldOut = productInformation.SoldOut,
                ReferenceCode = productInformation.ReferenceCode,
                Discount = productInformation.Discount,
                ProductCategory = productInformation.ProductCategory,
                ProductGroup = productInformation.ProductGroup,
                DepartmentName = productInformation.DepartmentName,
                ClassificationName = productInformation.ClassificationName,
                ManufacturerName = productInformation.ManufacturerName,
                ImageNames = productInformation.ImageName,
                CustomerLimit = productInformation.CustomerLimit,
                Stock = productInformation.Stock,
                ProductId = productInformation.ProductId,
                Id = productInformation.ProductBranchOfficeId,
                Price = productInformation.Price,
                NewPrice = productInformation.NewPrice,
                ManufacturerId = productInformation.ManufacturerId,
                ProductBrandId = productInformation.ProductBrandId,
                ProductTypeId = productInformation.ProductTypeId,
                BusinessUnitCode = productInformation.BusinessUnitCode,
                BusinessUnitName = productInformation.BusinessUnitName,
                SiteCode = productInformation.SiteCode,
                SiteName = productInformation.SiteName,
                DistributorReferenceCode = productInformation.DistributorReferenceCode,
                MaxQuantity = productInformation.MaxQuantity,
                InFavoriteList = productInformation.InFavoriteList,
                Pum = productInformation.Pum,
                Content = productInformation.Content,
                ContentUnitId = productInformation.ContentUnitId,
                FormattedDiscountPercentage = productInformation.FormattedDiscountPercentage,
                EarlyPaymentAmount = productInformation.EarlyPaymentAmount,
                SupplierId = productInformation.SupplierId,
                UnitMeasureId = productInformation.UnitMeasureId,
                BranchOfficeId = productInformation.BranchOfficeId,
                BusinessUnitId = productInformation.BusinessUnitId,
                PriceFormatted = productInformation.PriceFormatted,
                NewPriceFormatted = productInformation.NewPriceFormatted,
            };
        }

        /// <summary>
        /// Flattens related-product information into a ProductDTO with the same field pairing as
        /// the overload above (Id from ProductBranchOfficeId, ImageNames from ImageName).
        /// TargetedOffer, IsMarking, IsImage, SoldOut, CustomerLimit and Stock are not assigned, so
        /// they keep ProductDTO's initial values. MaxQuantity is copied without clamping.
        /// </summary>
        public static ProductDTO ToProductDTO(RelatedProductInformationUI productInformation)
        {
            return new ProductDTO
            {
                DiscountPercentage = productInformation.DiscountPercentage,
                Name = productInformation.Name,
                UnitMeasure = productInformation.UnitMeasure,
                DistributorName = productInformation.DistributorName,
                ReferenceCode = productInformation.ReferenceCode,
                Discount = productInformation.Discount,
                ProductCategory = productInformation.ProductCategory,
                ProductGroup = productInformation.ProductGroup,
                DepartmentName = productInformation.DepartmentName,
                ClassificationName = productInformation.ClassificationName,
                ManufacturerName = productInformation.ManufacturerName,
                ImageNames = productInformation.ImageName,
                ProductId = productInformation.ProductId,
                Id = productInformation.ProductBranchOfficeId,
                Price = productInformation.Price,
                NewPrice = productInformation.NewPrice,
                ManufacturerId = productInformation.ManufacturerId,
                ProductBrandId = productInformation.ProductBrandId,
                ProductTypeId = productInformation.ProductTypeId,
                BusinessUnitCode = productInformation.BusinessUnitCode,
                BusinessUnitName = productInformation.BusinessUnitName,
                SiteCode = productInformation.SiteCode,
                SiteName = productInformation.SiteName,
                DistributorReferenceCode = productInformation.DistributorReferenceCode,
                MaxQuantity = productInformation.MaxQuantity,
                InFavoriteList = productInformation.InFavoriteList,
                Pum = productInformation.Pum,
                Content = productInformation.Content,
                ContentUnitId = productInformation.ContentUnitId,
                FormattedDiscountPercentage = productInformation.FormattedDiscountPercentage,
                EarlyPaymentAmount = productInformation.EarlyPaymentAmount,
                SupplierId = productInformation.SupplierId,
                UnitMeasureId = productInformation.UnitMeasureId,
                BranchOfficeId = productInformation.BranchOfficeId,
                BusinessUnitId = productInformation.BusinessUnitId,
                PriceFormatted = productInformation.PriceFormatted,
                NewPriceFormatted = productInformation.NewPriceFormatted,
            };
        }

        /// <summary>
        /// Converts a related-product card UI model back into a ProductStoreCardDTO, the reverse
        /// direction of RelatedProductToRelatedProductStoreCardUICollection. This lets a related
        /// card go through the store-card paths, such as ToProductUI(ProductStoreCardDTO). The
        /// card-level fields copied are ImageFullPath and BackgroundColorHexMobile;
        /// BackgroundColorHexWeb is not assigned on the result.
        /// </summary>
        public static ProductStoreCardDTO RelatedProductStoreCardUIToProductStoreCard(RelatedProductStoreCardUI relatedProductStoreCard)
        {
            var result = new ProductStoreCardDTO
            {
                ImageFullPath = relatedProductStoreCard.ImageFullPath,
                BackgroundColorHexMobile = relatedProductStoreCard.BackgroundColorHexMobile,
            };

            // The nested object is created after the outer card and attached by assignment. Here
            // InFavoriteList is taken from the nested RelatedProductInformation, while
            // ToProductUI(ProductStoreCardDTO) later reads the outer card's InFavoriteList, which
            // this method does not set. MaxQuantity is copied unchanged; the floor of 1 is applied
            // only when ToProductUI reads it.
            result.ProductStoreInformation = new()
            {
                BranchOfficeId = relatedProductStoreCard.RelatedProductInformation.BranchOfficeId,
                BusinessUnitCode = relatedProductStoreCard.RelatedProductInformation.BusinessUnitCode,
                BusinessUnitId = relatedProductStoreCard.RelatedProductInformation.BusinessUnitId,
                BusinessUnitName = relatedProductStoreCard.RelatedProductInformation.BusinessUnitName,
                ClassificationName = relatedProductStoreCard.RelatedProductInformation.ClassificationName,
                Content = relatedProductStoreCard.RelatedProductInformation.Content,
                ContentUnitId = relatedProductStoreCard.RelatedProductInformation.ContentUnitId,
                DepartmentName = relatedProductStoreCard.RelatedProductInformation.DepartmentName,
                Discount = relatedProductStoreCard.RelatedProductInformation.Discount,
                DiscountPercentage = relatedProductStoreCard.RelatedProductInformation.DiscountPercentage,
                DistributorName = relatedProductStoreCard.RelatedProductInformation.DistributorName,
                DistributorReferenceCode = relatedProductStoreCard.RelatedProductInformation.DistributorReferenceCode,
                EarlyPaymentAmount = relatedProductStoreCard.RelatedProductInformation.EarlyPaymentAmount,
                FormattedDiscountPercentage = relatedProductStoreCard.RelatedProductInformation.FormattedDiscountPercentage,
                InFavoriteList = relatedProductStoreCard.RelatedProductInformation.InFavoriteList,
                ImageName = relatedProductStoreCard.RelatedProductInformation.ImageName,
                ManufacturerId = relatedProductStoreCard.RelatedProductInformation.ManufacturerId,
                ManufacturerName = relatedProductStoreCard.RelatedProductInformation.ManufacturerName,
                MaxQuantity = relatedProductStoreCard.RelatedProductInformation.MaxQuantity,
                Name = relatedProductStoreCard.RelatedProductInformation.Name,
                NewPrice = relatedProductStoreCard.RelatedProductInformation.NewPrice,
                Price = relatedProductStoreCard.RelatedProductInformation.Price,
                ProductBranchOfficeId = relatedProductStoreCard.RelatedProductInformation.ProductBranchOfficeId,
                ProductBrandId = relatedProductStoreCard.RelatedProductInformation.ProductBrandId,
                ProductCategory = relatedProductStoreCard.RelatedProductInformation.ProductCategory,
                ProductGroup = relatedProductStoreCard.RelatedProductInformation.ProductGroup,
                ProductId = relatedProductStoreCard.RelatedProductInformation.ProductId,
                ProductTypeId = relatedProductStoreCard.RelatedProductInformation.ProductTypeId,
                Pum = relatedProductStoreCard.RelatedProductInformation.Pum,
                ReferenceCode = relatedProductStoreCard.RelatedProductInformation.ReferenceCode,
                SiteCode = relatedProductStoreCard.RelatedProductInformation.SiteCode,
                SiteName = relatedProductStoreCard.RelatedProductInformation.SiteName,
                SupplierId = relatedProductStoreCard.RelatedProductInformation.SupplierId,
                UnitMeasure = relatedProductStoreCard.RelatedProductInformation.UnitMeasure,
                UnitMeasureId = relatedProductStoreCard.RelatedProductInformation.UnitMeasureId,
                PriceFormatted = relatedProductStoreCard.RelatedProductInformation.PriceFormatted,
                NewPriceFormatted = relatedProductStoreCard.RelatedProductInformation.NewPriceFormatted,
            };

            return result;
        }

        /// <summary>
        /// Turns related-product card DTOs from the server into the UI collection used for
        /// related-product lists, preserving input order. Each DTO's RelatedProductStoreInformation
        /// must be non-null, or the projection throws while ToList runs.
        /// </summary>
        public static RelatedProductStoreCardCollectionUI RelatedProductToRelatedProductStoreCardUICollection
            (ICollection<RelatedProductStoreCardDTO> relatedProductStoreCardCollection)
        {
            // Null and empty inputs both return a new empty collection, so callers never get null
            // and never construct the collection from an empty sequence.
            if (relatedProductStoreCardCollection == null || !relatedProductStoreCardCollection.Any())
            {
                return new();
            }

            // ToList forces the lazy Select to run once, here, so the collection receives a
            // materialized list. Without it the projection would be deferred and could run again
            // on each enumeration, creating new UI objects each time.
            return new RelatedProductStoreCardCollectionUI(relatedProductStoreCardCollection.Select(item =>
            {
                var relatedProductStoreCardUI = new RelatedProductStoreCardUI
                {
                    ImageFullPath = item.ImageFullPath,
                    BackgroundColorHexMobile = item.BackgroundColorHexMobile,
                    BackgroundColorHexWeb = item.BackgroundColorHexWeb,
                };

                // The nested information is built field by field from
                // RelatedProductStoreInformation and attached after the card is created.
                // ToProductDTO(RelatedProductInformationUI) and
                // RelatedProductStoreCardUIToProductStoreCard later read these same fields back
                // out.
                relatedProductStoreCardUI.RelatedProductInformation = new()
                {
                    ProductBranchOfficeId = item.RelatedProductStoreInformation.ProductBranchOfficeId,
                    ImageName = item.RelatedProductStoreInformation.ImageName,
                    ReferenceCode = item.RelatedProductStoreInformation.ReferenceCode,
                    Name = item.RelatedProductStoreInformation.Name,
                    Price = item.RelatedProductStoreInformation.Price,
                    NewPrice = item.RelatedProductStoreInformation.NewPrice,
                    DiscountPercentage = item.RelatedProductStoreInformation.DiscountPercentage,
                    ManufacturerId = item.RelatedProductStoreInformation.ManufacturerId,
                    ProductBrandId = item.RelatedProductStoreInformation.ProductBrandId,
                    ProductTypeId = item.RelatedProductStoreInformation.ProductTypeId,
                    UnitMeasure = item.RelatedProductStoreInformation.UnitMeasure,
                    ClassificationName = item.RelatedProductStoreInformation.ClassificationName,
                    DepartmentName = item.RelatedProductStoreInformation.DepartmentName,
                    BusinessUnitCode = item.RelatedProductStoreInformation.BusinessUnitCode,
                    BusinessUnitName = item.RelatedProductStoreInformation.BusinessUnitName,
                    SiteCode = item.RelatedProductStoreInformation.SiteCode,
                    SiteName = item.RelatedProductStoreInformation.SiteName,
                    DistributorName = item.RelatedProductStoreInformation.DistributorName,
                    DistributorReferenceCode = item.RelatedProductStoreInformation.DistributorReferenceCode,
                    ProductId = item.RelatedProductStoreInformation.ProductId,
                    MaxQuantity = item.RelatedProductStoreInformation.MaxQuantity,
                    Discount = item.RelatedProductStoreInformation.Discount,
                    InFavoriteList = item.RelatedProductStoreInformation.InFavoriteList,
                    Pum = item.RelatedProductStoreInformation.Pum,
                    Content = item.RelatedProductStoreInformation.Content,
                    ContentUnitId = item.RelatedProductStoreInformation.ContentUnitId,
                    ProductCategory = item.RelatedProductStoreInformation.ProductCategory,
                    ProductGroup = item.RelatedProductStoreInformation.ProductGroup,
                    FormattedDiscountPercentage = item.RelatedProductStoreInformation.FormattedDiscountPercentage,
                    EarlyPaymentAmount = item.RelatedProductStoreInformation.EarlyPaymentAmount,
                    SupplierId = item.RelatedProductStoreInformation.SupplierId,
                    UnitMeasureId = item.RelatedProductStoreInformation.UnitMeasureId,
                    BranchOfficeId = item.RelatedProductStoreInformation.BranchOfficeId,
                    BusinessUnitId = item.RelatedProductStoreInformation.BusinessUnitId,
                    ManufacturerName = item.RelatedProductStoreInformation.ManufacturerName,
                    PriceFormatted = item.RelatedProductStoreInformation.PriceFormatted,
                    NewPriceFormatted = item.RelatedProductStoreInformation.NewPriceFormatted,
                };

                return relatedProductStoreCardUI;
            }).ToList());
        }

        /// <summary>
        /// Same conversion as RelatedProductToRelatedProductStoreCardUICollection, but the source
        /// information sits under PromotionRelatedProductStoreInformation. Promotion items
        /// therefore end up in the same RelatedProductStoreCardCollectionUI type as ordinary
        /// related products. Code downstream cannot tell the two apart from the result type alone.
        /// A null or empty input again yields a new empty collection.
        /// </summary>
        public static RelatedProductStoreCardCollectionUI PromotionRelatedProductToRelatedProductCardUICollection
            (ICollection<PromotionRelatedProductStoreCardDTO> promotionRelatedProductStoreCardCollection)
        {
            if (promotionRelatedProductStoreCardCollection == null || !promotionRelatedProductStoreCardCollection.Any())
            {
                return new();
            }

            // ToList materializes the projection once, in input order, before the collection is
            // constructed, exactly as in the non-promotion version.
            return new RelatedProductStoreCardCollectionUI(promotionRelatedProductStoreCardCollection.Select(item =>
            {
                var relatedProductStoreCardUI = new RelatedProductStoreCardUI
                {
                    ImageFullPath = item.ImageFullPath,
                    BackgroundColorHexMobile = item.BackgroundColorHexMobile,
                    BackgroundColorHexWeb = item.BackgroundColorHexWeb,
                };

                relatedProductStoreCardUI.RelatedProductInformation = new()
                {
                    ProductBranchOfficeId = item.PromotionRelatedProductStoreInformation.ProductBranchOfficeId,
                    ImageName = item.PromotionRelatedProductStoreInformation.ImageName,
                    ReferenceCode = item.PromotionRelatedProductStoreInformation.ReferenceCode,
                    Name = item.PromotionRelatedProductStoreInformation.Name,
                    Price = item.PromotionRelatedProductStoreInformation.Price,
                    NewPrice = item.PromotionRelatedProductStoreInformation.NewPrice,
                    DiscountPercentage = item.PromotionRelatedProductStoreInformation.DiscountPercentage,
                    ManufacturerId = item.PromotionRelatedProductStoreInformation.ManufacturerId,
                    ProductBrandId = item.PromotionRelatedProductStoreInformation.ProductBrandId,
                    ProductTypeId = item.PromotionRelatedProductStoreInformation.ProductTypeId,
                    UnitMeasure = item.PromotionRelatedProductStoreInformation.UnitMeasure,
                    ClassificationName = item.PromotionRelatedProductStoreInformation.ClassificationName,
                    DepartmentName = item.PromotionRelatedProductStoreInformation.DepartmentName,
                    BusinessUnitCode = item.PromotionRelatedProductStoreInformation.BusinessUnitCode,
                    BusinessUnitName = item.PromotionRelatedProductStoreInformation.BusinessUnitName,
                    SiteCode = item.PromotionRelatedProductStoreInformation.SiteCode,
                    SiteName = item.PromotionRelatedProductStoreInformation.SiteName,
                    DistributorName = item.PromotionRelatedProductStoreInformation.DistributorName,
                    DistributorReferenceCode = item.PromotionRelatedProductStoreInformation.DistributorReferenceCode,
                    ProductId = item.PromotionRelatedProductStoreInformation.ProductId,
                    MaxQuantity = item.PromotionRelatedProductStoreInformation.MaxQuantity,
                    Discount = item.PromotionRelatedProductStoreInformation.Discount,
                    InFavoriteList = item.PromotionRelatedProductStoreInformation.InFavoriteList,
                    Pum = item.PromotionRelatedProductStoreInformation.Pum,
                    Content = item.PromotionRelatedProductStoreInformation.Content,
                    ContentUnitId = item.PromotionRelatedProductStoreInformation.ContentUnitId,
                    ProductCategory = item.PromotionRelatedProductStoreInformation.ProductCategory,
                    ProductGroup = item.PromotionRelatedProductStoreInformation.ProductGroup,
                    FormattedDiscountPercentage = item.PromotionRelatedProductStoreInformation.FormattedDiscountPercentage,
                    EarlyPaymentAmount = item.PromotionRelatedProductStoreInformation.EarlyPaymentAmount,
                    SupplierId = item.PromotionRelatedProductStoreInformation.SupplierId,
                    UnitMeasureId = item.PromotionRelatedProductStoreInformation.UnitMeasureId,
                    BranchOfficeId = item.PromotionRelatedProductStoreInformation.BranchOfficeId,
                    BusinessUnitId = item.PromotionRelatedProductStoreInformation.BusinessUnitId,
                    ManufacturerName = item.PromotionRelatedProductStoreInformation.ManufacturerName,
                    PriceFormatted = item.PromotionRelatedProductStoreInformation.PriceFormatted,
                    NewPriceFormatted = item.PromotionRelatedProductStoreInformation.NewPriceFormatted,
                };

                return relatedProductStoreCardUI;
            }).ToList());
        }

        /// <summary>
        /// Copies a dynamic-kit component's cart information into the component DTO, field for
        /// field. The one renamed pair is ComponentType, which is filled from the source's
        /// ProductType; code reading ComponentType is really reading the product type. MinQuantity
        /// and MaxQuantity are copied without the floor of 1 used by the ProductUI mappers, so kit
        /// limits such as 0 pass through unchanged.
        /// </summary>
        public static StoreCartDynamicKitComponentDTO ToStoreCartDynamicKitComponent(StoreCartDynamicKitComponentInformationDTO storeCartDynamicKitComponentInformation)
        {
            return new StoreCartDynamicKitComponentDTO
            {
                BackgroundColorHexMobile = storeCartDynamicKitComponentInformation.BackgroundColorHexMobile,
                BackgroundColorHexWeb = storeCartDynamicKitComponentInformation.BackgroundColorHexWeb,
                Balance = storeCartDynamicKitComponentInformation.Balance,
                BalanceFormatted = storeCartDynamicKitComponentInformation.BalanceFormatted,
                ComponentType = storeCartDynamicKitComponentInformation.ProductType,
                ImageFullPath = storeCartDynamicKitComponentInformation.ImageFullPath,
                InternalId = storeCartDynamicKitComponentInformation.InternalId,
                IsFixed = storeCartDynamicKitComponentInformation.IsFixed,
                IsOptional = storeCartDynamicKitComponentInformation.IsOptional,
                MaxQuantity = storeCartDynamicKitComponentInformation.MaxQuantity,
                MinQuantity = storeCartDynamicKitComponentInformation.MinQuantity,
                Name = storeCartDynamicKitComponentInformation.Name,
                Price = storeCartDynamicKitComponentInformation.Price,
                PriceFormatted = storeCartDynamicKitComponentInformation.PriceFormatted,
                ProductBranchOfficeId = storeCartDynamicKitComponentInformation.ProductBranchOfficeId,
                RecordId = storeCartDynamicKitComponentInformation.RecordId,
                ReferenceCode = storeCartDynamicKitComponentInformation.ReferenceCode,
                SupplierId = storeCartDynamicKitComponentInformation.SupplierId,
                UnitMeasure = storeCartDynamicKitComponentInformation.UnitMeasure,
            };
        }

        /// <summary>
        /// Wraps a product-detail card as a new order line with quantity 1 and the caller's colour.
        /// Overload resolution picks the private ToProductUI(ProductStoreCardDetailDTO) from the
        /// argument's static type.
        /// </summary>
        public static OrderItemUI ToOrderItemUI(ProductStoreCardDetailDTO product, Color primaryColor)
        {
            return new OrderItemUI(ToProductUI(product))
            {
                ItemQuantity = 1,
                PrimaryColor = primaryColor
            };
        }

        /// <summary>
        /// Private because only the detail-card ToOrderItemUI above uses it. All values come from
        /// ProductDetailInformation, which must be non-null. ImageBaseUrl is filled from ImageNames
        /// rather than a full path, unlike the store-card overloads. SoldOut, InFavoriteList, Pum
        /// and the formatted prices are not assigned here. MaxQuantity uses the same floor of 1, so
        /// 0 becomes 1.
        /// </summary>
        private static ProductUI ToProductUI(ProductStoreCardDetailDTO product)
        {
            return new ProductUI(AppSettingsHelper.ImageURL, AppSettingsHelper.LoadingImageUrl, AppSettingsHelper.ErrorImageUrl)
            {
                Id = product.ProductDetailInformation.ProductBranchOfficeId,
                Name = product.ProductDetailInformation.Name,
                Price = product.ProductDetailInformation.Price,
                NewPrice = product.ProductDetailInformation.NewPrice,
                Discount = product.ProductDetailInformation.Discount,
                DiscountPercentage = product.ProductDetailInformation.DiscountPercentage,
                UnitMeasure = product.ProductDetailInformation.UnitMeasure,
                ClassificationName = product.ProductDetailInformation.ClassificationName,
                MaxQuantity = product.ProductDetailInformation.MaxQuantity < 1 ? 1 : product.ProductDetailInformation.MaxQuantity,
                TargetedOffer = product.ProductDetailInformation.TargetedOffer,
                CustomerLimit = product.ProductDetailInformation.CustomerLimit,
                DistributorName = product.ProductDetailInformation.DistributorName,
                IsMarking = product.ProductDetailInformation.IsMarking,
                ReferenceCode = product.ProductDetailInformation.ReferenceCode,
                IsImage = product.ProductDetailInformation.IsImage,
                ProductId = product.ProductDetailInformation.ProductId,
                ImageBaseUrl = product.ProductDetailInformation.ImageNames,
                DepartmentName = product.ProductDetailInformation.DepartmentName,
                ManufacturerName = product.ProductDetailInformation.ManufacturerName,
            };
        }
    }
}
