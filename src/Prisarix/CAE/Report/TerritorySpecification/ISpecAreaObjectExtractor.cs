/*
 * Extracts specification objects from an area object as an IEnumerable, so callers should not
 * assume the result is a materialized collection.
 */
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;

namespace Prisarix.CAE.Report.TerritorySpecification;

public interface ISpecAreaObjectExtractor
{
	IEnumerable<IDbSpecificationObject> Extract(IAreaObject areaObject);
}
