/*
 * Holds a single compile-time constant base URL for use by other code.
 */
namespace Prisarix.RbimExchange
{
    public static class UrlProvider
    {
        public const string Url = "http://vendor.example";
    }
}
