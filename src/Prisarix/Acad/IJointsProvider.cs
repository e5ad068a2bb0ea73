/*
 * Exposes a read-only list of data joints.
 */
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface IJointsProvider
{
    IReadOnlyList<IDataJoint> Joints { get; }
}
