/*
 * Returns the joints reached next from a given input joint inside the object.
 */
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface IObjectWithInternalJointConnection : IAcadObject
{
    IReadOnlyList<IJointObject> GetNextJoints(IJointObject inputJoint);
}
