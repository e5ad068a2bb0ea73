/*
 * Contract for an item that exposes an IDbKit through Kit.
 */
namespace Prisarix.Data.Database_kits
{
    public interface IDbKitItem
    {
        IDbKit Kit { get; }
    }
}
