/*
 * Pairs an item with its Matrix3d transformation and TransformBy; out T makes it covariant, so it
 * fits IDbSpaceItemInstance<IDbSpaceItem>.
 */
using Prisarix.Data;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space;

public interface IDbSpaceItemInstance<out T>
    where T : class, IDbSpaceItem
{
    Matrix3d TransformationMatrix { get; }

    void TransformBy(Matrix3d transformation);

    T Item { get; }
}
