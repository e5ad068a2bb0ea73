/*
 * Exposes the fider through a single read-only CaeFider property.
 */
namespace Prisarix.Electrica
{
   public interface ICaeConnGroupFiderWrapper
   {
      ObjectLib.WireCommon.CaeFider.Model.ICaeFider CaeFider { get; }
   }
}
