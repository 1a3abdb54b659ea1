namespace TalvoDex.Mobile.Shared;

/// <summary>
/// Gap (missing from the first commit): CouponViewModel opens the coupon's terms-and-conditions address, which the
/// backend may send without its scheme; the browser needs an absolute address.
/// </summary>
public static class UrlHelper
{
    public static string NormalizeUrl(string url)
    {
        if (string.IsNullOrWhiteSpace(url)) return string.Empty;
        url = url.Trim();
        return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
            ? url
            : "https://" + url;
    }
}
