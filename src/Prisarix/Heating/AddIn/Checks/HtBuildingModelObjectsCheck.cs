/*
 * Base class for checks that examine a collection of building model objects. The collection is
 * received at construction and stored unchanged in ModelObjects for subclasses to read.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;

namespace Prisarix.Heating.AddIn.Checks;

public abstract class HtBuildingModelObjectsCheck : CaeBaseCheck
{
	protected readonly IReadOnlyCollection<IBuildingModelObject> ModelObjects;

	protected HtBuildingModelObjectsCheck(IAcadNet net, IReadOnlyCollection<IBuildingModelObject> modelObjects) : base(net)
	{
		ModelObjects = modelObjects;
	}
}
