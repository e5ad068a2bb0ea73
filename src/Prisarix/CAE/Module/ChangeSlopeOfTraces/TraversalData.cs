/*
 * Maps each trace pair to a node id, and each id to a list of transition ids.
 */
using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

public sealed record TraversalData(Dictionary<TraversalCompositeId, GlobalId> ConnectionNodes, Dictionary<GlobalId, List<GlobalId>> Transitions);
