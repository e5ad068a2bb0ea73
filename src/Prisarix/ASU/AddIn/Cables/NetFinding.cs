/*
 * Pairs a net fault with the global ids of the plan objects it concerns.
 */
namespace Prisarix.ASU.AddIn.Cables;

internal sealed record NetFinding(
	Prisarix.ASU.Core.ProjectModel.Cables.NetFault Fault,
	System.Collections.Immutable.ImmutableArray<Prisarix.Acad.GlobalId> Objects);
