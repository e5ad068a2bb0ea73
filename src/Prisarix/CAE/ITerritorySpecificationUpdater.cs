/*
 * Applies an update to the given territory specification through one method.
 */
namespace Prisarix.CAE
{
    public interface ITerritorySpecificationUpdater
    {
        void UpdateSpecification(TerritorySpecification spec);
    }
}
