/*
 * Lists the outs a cable assembly can unite, as checkable items. It walks the assembly's parent
 * device depth-first, starting with the device itself. Slot sockets and star box hub outs are
 * kept. Each kept out is wrapped with a flag that is true when the assembly already unites it. If
 * there is no parent device, the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Kit.CheckableItem;
using Prisarix.OPS.Interfaces.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;

namespace Prisarix.OPS.Impl.Devices.CableUnion
{
	public sealed class OpsCableUnionManualGrouping
	{
		private readonly IOpsCableUnion _cableUnion;

		public OpsCableUnionManualGrouping(IOpsCableUnion cableUnion)
		{
			// A null assembly throws at once, so later calls can use it without checks.
			Guard.ThrowIf.Argument.IsNull(cableUnion, nameof(cableUnion));
			_cableUnion = cableUnion;
		}

		public List<ICheckableItem> GetOutWrappers()
		{
			var wrappers = new List<ICheckableItem>();
			var unitedOuts = _cableUnion.UnitedOuts;
			foreach (var cableUnionOut in GetValidOuts())
			{
				var wrapper = new CableUnionOutWrapper(_cableUnion, cableUnionOut, unitedOuts.Contains(cableUnionOut));
				wrappers.Add(wrapper);
			}
			return wrappers;
		}

		private IReadOnlyList<IAcadObject> GetValidOuts()
		{
			var validOuts = new List<IAcadObject>();
			var thisDevice = _cableUnion.ThisDevice;
			if (thisDevice != null)
				CollectOuts(thisDevice, validOuts);
			return validOuts;
		}

		private void CollectOuts(IAcadObject obj, ICollection<IAcadObject> validOuts)
		{
			if (ValidOut(obj))
				validOuts.Add(obj);
			// Recurses through every child whether or not the current object matched, so outs
			// nested at any depth are found.
			obj.ContentList.ForEach(child => { CollectOuts(child, validOuts); });
		}

		private bool ValidOut(IAcadObject acadObject)
		{
			if (acadObject is IOpsSlotSocket)
				return true;
			if (acadObject is IOpsStarBoxSlotSocketHubOut)
				return true;

			return false;
		}
	}
}
