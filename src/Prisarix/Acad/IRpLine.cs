/*
 * A line widget that adds a settable end position to its widget Position.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IRpLine: IRpWidget
{
    Point3d EndPosition { get; set; }
}
