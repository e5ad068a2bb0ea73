/*
 * Pairs a cabinet with one of its placement surfaces.
 */
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Arrangement;

public readonly record struct CabinetSide(DbAsuCabinet Cabinet, AsuPlacementSurface Side);
