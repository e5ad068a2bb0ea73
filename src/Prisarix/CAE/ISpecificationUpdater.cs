/*
 * Applies an update to the given specification through one method.
 */
namespace Prisarix.CAE;

public interface ISpecificationUpdater
{
    void UpdateSpecification(Specification spec);
}
