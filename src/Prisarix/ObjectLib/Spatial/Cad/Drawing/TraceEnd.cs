using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

// A reachable trace end around a sign: its joint node, the trace, and the
// trace's end CP (0 = start, 1 = end).
[PublicAPI]
public readonly record struct TraceEnd(GlobalId Joint, GlobalId Trace, int Cp);

// A trace end with no node at its end CP (loose), with its position.
[PublicAPI]
public readonly record struct LooseEnd(GlobalId Trace, int Cp, Point3d Position);
