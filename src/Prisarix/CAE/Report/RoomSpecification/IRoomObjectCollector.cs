/*
 * Collects specification objects from a root list into a HashSet, so equal objects appear only
 * once.
 */
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;

namespace Prisarix.CAE.Report.RoomSpecification;

public interface IRoomObjectCollector
{
	HashSet<IDbSpecificationObject> CollectObjects(IReadOnlyList<IDbSpecificationObject> rootList);
}
