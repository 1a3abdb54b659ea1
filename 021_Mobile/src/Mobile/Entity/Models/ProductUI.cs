/*
 * A product display model that adds image path logic to ProductDTO. The main image URL is the base
 * URL plus ImageCode, where the base is the product's own ImageBaseUrl when present and the
 * constructor's default otherwise. DetailImages splits the semicolon-separated ImageNames into a
 * cached ProductImageCollection built on the same base.
 */
using Microsoft.Maui.Graphics;
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO.Enums;

namespace TalvoDex.Mobile.Entity
{
    public class ProductUI : ProductDTO, IImagePaths
    {
        public string CategoryName { get; set; } = string.Empty;
        public string Source { get; set; } = string.Empty;
        private ProductImageCollection _productImageCollection;
        private readonly string _baseImageUrl;

        public ProductUI(string baseImageUrl, string defaultLoadingImageUrl, string defaultErrorImagePath)
        {
            _baseImageUrl = baseImageUrl;
            LoadingImagePath = defaultLoadingImageUrl;
            ErrorImagePath = defaultErrorImagePath;
        }

        public string ImageCode { get; set; }
        /// <summary>
        /// Plain concatenation with no separator added: a base of "b/" and the code "p1.png" give
        /// "b/p1.png".
        /// </summary>
        public string ImageFullPath => BaseUrl + ImageCode;

        public string BaseUrl
        {
            get
            {
                if (!StringExtensions.IsNullOrEmpty(ImageBaseUrl))
                {
                    return ImageBaseUrl;
                }

                return _baseImageUrl;
            }
        }

        public string LoadingImagePath { get; }
        public string ErrorImagePath { get; }
        public ProductImageCollection DetailImages
        {
            get
            {
                // With no names there are no detail images, and null is returned instead of an
                // empty collection.
                if (ImageNames is null)
                    return null;

                // Banner products swap in ImageBannerProduct on every read, even when the cached
                // collection is returned below.
                if (Source.Equals(BannerProductSource))
                {
                    ImageNames = ImageBannerProduct;
                }                    

                // The collection is built once, so later changes to ImageNames do not rebuild it.
                if (_productImageCollection is not null)
                {
                    return _productImageCollection;
                }
                

                // For "a.png;b.png" this yields two images, at base + "products/mobile/a.png" and
                // base + "products/mobile/b.png", with Index 0 and 1; an empty segment still adds
                // an entry.
                string[] imageNames = ImageNames.Split(';');

                _productImageCollection = new();
                foreach(var image in imageNames)
                {
                    var url = BaseUrl + "products/mobile/" + image;
                    _productImageCollection.Add(new(image, url, LoadingImagePath, ErrorImagePath,_productImageCollection.Count));
                }

                return _productImageCollection;
            }
        }

        /// <summary>
        /// Compared with Source to detect banner products.
        /// </summary>
        public const string BannerProductSource = "Banner";
    }
}
