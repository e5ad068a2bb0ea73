/*
 * Contract mapping each cord to a double computed from the specification objects and filters, with
 * an option to exclude fire-proof cables.
 */
#nullable enable
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.SCS;

namespace Prisarix.OPS;

public interface IOpsCordCalcService
{
	IDictionary<ScsCord, double> GetCords(IReadOnlyList<IDbSpecificationObject> objList, IMarkersFiltersInfo specFiltersInfo,
		bool excludeFireProofCables);
}
