using System.Collections.Immutable;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

// A marker with its optional pose and its optional stand.
[PublicAPI]
public readonly record struct Standing(GlobalId Id, PlanPose? Pose, SignStand? Stand);
