/*
 * Supplies extra specification objects. It asks the patch cord service for the patch cords that
 * match the given specification objects and filter info, then returns them in a new set, where
 * cords that are equal under the set's comparison appear once.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Utils;

namespace Prisarix.SCS.Reports
{
	public sealed class SpecPatchCordCollector : IExtraObjectCollector
	{
		private readonly IScsPatchCordService _scsPatchCordService;

		public SpecPatchCordCollector()
		{
			_scsPatchCordService = CwPlatform.ResolveNotNull<IScsPatchCordService>();
		}

		public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net, HashSet<IDbSpecificationObject> specObjs, HashSet<IDbSpecificationObject> rootSpecObjects, IMarkersFiltersInfo specFiltersInfo)
		{
			IEnumerable<ScsPatchCord> patchCords = _scsPatchCordService.GetPatchCords(specObjs, specFiltersInfo);
			var objects = new HashSet<IDbSpecificationObject>();
			foreach (var patchCord in patchCords)
			{
				objects.Add(patchCord);
			}
			return objects;
		}
	}
}
