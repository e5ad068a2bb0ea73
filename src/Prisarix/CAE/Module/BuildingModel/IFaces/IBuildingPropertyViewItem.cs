/*
 * Exposes the items to show in the property view as plain objects.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.IFaces;

public interface IBuildingPropertyViewItem
{
	IEnumerable<object> PropertyItems { get; }
}
