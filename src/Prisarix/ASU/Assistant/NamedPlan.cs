/*
 * Pairs a plan with its level and a display name.
 */
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.Assistant;

internal sealed record NamedPlan(DbSpatialPlan Plan, DbSpatialLevel Level, string Name)
{
	public string Titled => $"{Name} ({Level.Name})";
}
