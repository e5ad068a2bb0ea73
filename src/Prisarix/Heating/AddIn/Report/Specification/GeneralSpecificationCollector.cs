/*
 * Gathers the child report objects of every object of type T in the given set, filtered by the
 * marker filter info. It returns them as one new set of extra objects. A child that belongs to
 * several T objects appears only once, because the results are merged by set union.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;

namespace Prisarix.Heating.AddIn.Report.Specification;

internal sealed class GeneralSpecificationCollector<T>: IExtraObjectCollector where T : IDbSpecificationObject
{
	#region Methods
	public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net, HashSet<IDbSpecificationObject> objList,
		HashSet<IDbSpecificationObject> rootSpecObjects, IMarkersFiltersInfo specFiltersInfo)
	{
		var extraObjects = new HashSet<IDbSpecificationObject>();
		foreach (var register in objList.OfType<T>())
		{
			extraObjects.UnionWith(CollectObject(register, specFiltersInfo));
		}
		return extraObjects;
	}

	private IEnumerable<IDbSpecificationObject> CollectObject(T register, IMarkersFiltersInfo specFiltersInfo)
	{
		return register.GetChildReportObjects(specFiltersInfo);
	}
	
	#endregion
}
