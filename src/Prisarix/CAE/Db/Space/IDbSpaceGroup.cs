/*
 * Ties a group to its space and to a nullable parent group, forming a chain upward.
 */
using System.Windows;

namespace Prisarix.CAE.Db.Space;

public interface IDbSpaceGroup
{
    IDbSpace Space { get; }

    IDbSpaceGroup? Parent { get; }
}
