/*
 * Contract for objects that supply their 3D representation as view parts.
 */
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface I3DObjectView
{
    List<IViewPart> Get3DView();
}
