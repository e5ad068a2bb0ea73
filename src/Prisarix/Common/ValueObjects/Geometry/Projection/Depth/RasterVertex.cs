/*
 * A vertex in pixel space, with its depth carried through unchanged.
 */
namespace Prisarix.Common.ValueObjects.Geometry.Projection.Depth;

internal readonly record struct RasterVertex(float Px, float Py, float Depth);
