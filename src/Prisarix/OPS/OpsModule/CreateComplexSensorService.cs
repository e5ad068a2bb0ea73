/*
 * Lets the user pick a second sensor for a given complex sensor and, when the pick is its
 * opposite, builds a complex element of type T from the two. The given object stays highlighted
 * while the user picks. The finally block clears the highlight on every path, including the early
 * returns.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.Utils;

namespace Prisarix.OPS.OpsModule
{
	[Component]
	public sealed class CreateComplexSensorService : ICreateComplexSensorService
	{
		private readonly ICaeObjectHighlightService _caeObjectHighlightService;
		private readonly ICadSelectionService _selectionService;
		private readonly IWoFactory _woFactory;
		private readonly IAcadNetFactory _netFactory;
		private readonly IWoObjectFactory _woObjectFactory;

		public CreateComplexSensorService(
			[NotNull]
			IWoObjectFactory woObjectFactory,
			[NotNull]
			ICaeObjectHighlightService caeObjectHighlightService,
			[NotNull]
			ICadSelectionService selectionService,
			[NotNull]
			IWoFactory woFactory,
			[NotNull]
			IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
			Guard.ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
			Guard.ThrowIf.Argument.IsNull(selectionService, nameof(selectionService));
			Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

			_woObjectFactory = woObjectFactory;
			_caeObjectHighlightService = caeObjectHighlightService;
			_selectionService = selectionService;
			_woFactory = woFactory;
			_netFactory = netFactory;
		}

		public void SelectOppositeSensor<T>(
			[NotNull]
			IAcadObject acadObject)
			where T : AcadComplex
		{
			Guard.ThrowIf.Argument.IsNull(acadObject, nameof(acadObject));
			
			// Objects that are not complex sensors are ignored before any highlighting starts, so
			// they need no reset.
			if (acadObject is not IComplexSensor sensor) return;
			
			try
			{
				_caeObjectHighlightService.AddMainObjects(new List<GlobalId> { acadObject.AcId });
				GlobalId gid = _selectionService.SelectObject();
				// A null id means the pick produced nothing; returning here still runs the reset
				// in finally.
				if (gid.IsNull) return;

				IAcadNet net = _netFactory.NewNet();
				if (!sensor.IsOppositeSensor(net.OpenObject(gid))) return;

				// The source sensor comes first and the picked one second; the factory maps both
				// handles to object ids.
				List<ObjectId> ids = new()
				{
					_woFactory.GetIdByHandle(acadObject.AcId.handle),
					_woFactory.GetIdByHandle(gid.handle)
				};

				// The element is placed at the source sensor's area position, which requires the
				// sensor to also be an IOpsDevice for the cast.
				T complex = _woObjectFactory.CreateComplexElement<T>(net, ids, ((IOpsDevice)sensor).AreaPosition);
				// A null result is tolerated; single grip mode is turned off only on a created
				// element.
				if (complex != null) complex.IsSingleGripMode = false;
			}
			finally
			{
				_caeObjectHighlightService.Reset();
			}
		}
	}
}
