/*
 * Prints Db names, and its flag chooses whether fields are expanded.
 */
namespace Prisarix.CAE.Module
{
   public interface IPrintDbNamesService
   {
      void PrintDbNames(bool isExpandFields);
   }
}
