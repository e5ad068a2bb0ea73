/*
 * Supplies an IGroomingItemId for the implementing object, with no arguments needed.
 */
namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;

public interface IGroomingItemIdProvider
{
    IGroomingItemId GetGroomingItemId();
}
