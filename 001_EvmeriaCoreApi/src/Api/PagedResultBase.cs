/*
 * Response base that adds current page, page count, page size and row count.
 */
namespace Evmeria.Core.Api
{
    public abstract class PagedResultBase : ResponseBase
    {
        public int CurrentPage { get; set; }
        public int PageCount { get; set; }
        public int PageSize { get; set; }
        public int RowCount { get; set; }
    }
}
