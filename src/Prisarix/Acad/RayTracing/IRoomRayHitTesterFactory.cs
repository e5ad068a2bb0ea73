/*
 * Contract for creating a contour ray-hit tester from layer parameters.
 */
namespace Prisarix.Acad.RayTracing
{
	public interface IRoomRayHitTesterFactory
	{
		IContourRayHitTester Create(RayHitLayer parameters);
	}
}
