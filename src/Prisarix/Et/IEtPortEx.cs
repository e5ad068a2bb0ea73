/*
 * Reports through one read-only flag whether slaves are shown.
 */
namespace Prisarix.Et;

public interface IEtPortEx
{
   bool IsShowSlaves
   {
      get;
   }
}
