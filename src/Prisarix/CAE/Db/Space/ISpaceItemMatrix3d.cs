/*
 * Describes a placement as a position point plus three axis points, X, Y and Z, all settable.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space;

public interface ISpaceItemMatrix3d
{
    Point3d Position { get; set; }

    Point3d TransformationAxeX { get; set; }

    Point3d TransformationAxeY { get; set; }

    Point3d TransformationAxeZ { get; set; }
}
