/*
 * Paging and filter request in which Page is one-based: GetPaged skips (Page - 1) * PageSize rows,
 * so Page 3 with PageSize 10 skips 20.
 */
using System.Text.Json;
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared.Enums;

using Newtonsoft.Json;

using Formatting = Newtonsoft.Json.Formatting;

namespace Evmeria.Core.Api
{
    public abstract class PagedRequest
    {
        public int Page { get; set; }
        public int PageSize { get; set; }

        public string SerializedExpression { get; set; }
        public string SerializedExpressionException { get; set; }
        /// <summary>
        /// True when the exception text is not blank.
        /// </summary>
        public bool IsSerializedExpressionException => SerializedExpressionException.IsNotNullOrWhiteSpace();
    }
}
