/*
 * The base widget contract: a read-only id and a settable position.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IRpWidget
{
    string Id { get; }
    Point3d Position { get; set; }
}
