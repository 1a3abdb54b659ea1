using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Shared.Models
{
    public interface IProductCatalogModel
    {
        /// <summary>
        /// Asynchronously loads the initial products based on the specified query filter, sort, and other parameters.
        /// </summary>
        /// <param name="productQuerySort">The query filter and sort options for the products.</param>
        /// <returns>Returns a task of type <see cref="Task"/> that represents the asynchronous operation of loading the initial products.</returns>
        Task<ProductCatalogResponse> LoadInitialProductsAsync(ProductQueryFilterAndSortDTO productQuerySort);

        /// <summary>
        /// Loads the products by category ID.
        /// </summary>
        /// <param name="categoryId">The ID of the category.</param>
        /// <param name="productQuerySort">The query filter and sort options for the products.</param>
        /// <returns>Returns a task of type <see cref="Task"/> that represents the asynchronous operation of loading the products by category ID.</returns>
        Task<ProductCatalogResponse> LoadProductsByCategoryId(Guid categoryId, ProductQueryFilterAndSortDTO productQuerySort);

        /// <summary>
        /// Get a list of products by name.
        /// </summary>
        /// <param name="productName">The term searched for.</param>
        /// <param name="productQuerySort">The query filter and sort options for the products.</param>
        /// <returns>Returns a Task <see cref="Task"/> that represents the asynchronous operation of get of product by name.</returns>
        Task<ProductCatalogResponse> GetProductsByNameAsync(string productName, ProductQueryFilterAndSortDTO productQuerySort);

        /// <summary>
        /// Retrieves the user's own list of products.
        /// </summary>
        /// <param name="productQuerySort">The query filter and sort options for the products.</param>
        /// <returns>Returns a Task <see cref="Task"/> that represents the asynchronous operation of getting products</returns>
        Task<ProductCatalogResponse> GetMyProductsAsync(ProductQueryFilterAndSortDTO productQuerySort);

        /// <summary>
        /// Loads banner products asynchronously.
        /// </summary>
        /// <param name="bannerSection">The banner section.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a boolean indicating whether the banner products were successfully loaded.</returns>
        Task<bool> LoadBannerProductsAsync(BannerSection bannerSection);

        /// <summary>
        /// Resets the page index to its default value.
        /// </summary>
        void ResetPageIndex();

        /// <summary>
        /// Asynchronously loads banner products by category ID.
        /// </summary>
        /// <param name="categoryId">The ID of the category.</param>
        /// <returns>Returns a task representing the asynchronous operation. The task result contains a boolean value indicating whether the banner products were successfully loaded.</returns>
        Task<bool> LoadBannerProductsByCategoryIdAsync(Guid categoryId);

        /// <summary>
        /// Gets or sets the products carousel.
        /// </summary>
        ProductsCarouselUICollection CarouselProducts { get; set; }

        /// <summary>
        /// Gets the current page number.
        /// </summary>
        /// <value>
        /// The current page number.
        /// </value>
        int CurrentPage { get; }

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        int PageCount { get; }

        /// <summary>
        /// Gets or sets a value indicating whether there are more pages.
        /// </summary>
        /// <value>
        ///   <c>true</c> if there are more pages; otherwise, <c>false</c>.
        /// </value>
        bool HasMorePages { get; set; }
    }
}
