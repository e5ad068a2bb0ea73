/*
 * Gives access to an IDbSpace through a read-only Space property.
 */
namespace Prisarix.CAE.Db.Space;

public interface IDbSpaceProvider
{
    IDbSpace Space { get; }
}
