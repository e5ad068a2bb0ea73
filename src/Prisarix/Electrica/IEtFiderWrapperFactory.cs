/*
 * Builds a CaeConnGroupFiderWrapper around a given CaeFider.
 */
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;

namespace Prisarix.Electrica
{
   public interface IEtFiderWrapperFactory
   {
      CaeConnGroupFiderWrapper CreateFiderWrapper(CAE.CaeFider fider);
   }
}
