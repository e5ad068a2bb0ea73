using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ObjectLib.Spatial.Import;

/// <summary>
/// A storey chosen to be loaded, with the level it goes to.
/// </summary>
/// <param name="Storey">The storey of the source.</param>
/// <param name="Level">The project level the rooms go to; null to make a new level for the storey.</param>
public sealed record StoreyLoad(SourceStorey Storey, DbSpatialLevel? Level);
