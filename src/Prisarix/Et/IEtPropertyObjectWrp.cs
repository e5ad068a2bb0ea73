/*
 * Exposes an untyped property wrapper object, read-only, to callers.
 */
namespace Prisarix.Et;

public interface IEtPropertyObjectWrp
{
   object PropertyWrapper
   {
      get;
   }
}
