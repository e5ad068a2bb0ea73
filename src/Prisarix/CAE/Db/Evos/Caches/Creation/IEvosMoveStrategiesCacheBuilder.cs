/*
 * Builds the EvosMoveStrategiesCacheData in one call, internal to this assembly.
 */
namespace Prisarix.CAE.Db.Evos.Caches.Creation;

internal interface IEvosMoveStrategiesCacheBuilder
{
    EvosMoveStrategiesCacheData Build();
}
