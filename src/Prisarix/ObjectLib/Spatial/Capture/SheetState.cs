/*
 * Pairs a spatial key with a plan pose that may be null.
 */
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Capture;

public readonly record struct SheetState(SpatialKey Key, PlanPose? Pose);
