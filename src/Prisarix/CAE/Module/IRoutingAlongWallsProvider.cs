/*
 * Exposes one read-only flag for routing along walls.
 */
namespace Prisarix.CAE.Module;

public interface IRoutingAlongWallsProvider
{
	bool RoutingAlongWalls { get; }
}
