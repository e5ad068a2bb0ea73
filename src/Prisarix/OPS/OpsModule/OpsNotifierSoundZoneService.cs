/*
 * Once Initialize subscribes to object creation, every newly created notifier has its supporting
 * vector settled and is saved. Notifiers with a user-set vector skip the computation and are saved
 * as they are. Automatic ones are saved only when the farthest-point search succeeds, and are
 * skipped when they have no room contour.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.Utils;

namespace Prisarix.OPS.OpsModule
{
	[Component]
	public sealed class OpsNotifierSoundZoneService : CwComponent, IOpsNotifierSoundZoneService
	{
		private readonly IOpsFarthestPointService _opsFarthestPointService;
		private readonly IObjectCreatorNotifier _objectCreatorNotifier;

		public OpsNotifierSoundZoneService(
			IOpsFarthestPointService opsFarthestPointService,
			IObjectCreatorNotifier objectCreatorNotifier)
		{
			Guard.ThrowIf.Argument.IsNull(opsFarthestPointService, nameof(opsFarthestPointService));
			Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));

			_opsFarthestPointService = opsFarthestPointService;
			_objectCreatorNotifier = objectCreatorNotifier;
		}

		public override void Initialize()
		{
			// Until Initialize runs, created notifiers get no processing.
			_objectCreatorNotifier.ObjectsCreated += ObjFactoryWoObjectCreated;
		}

		private void ObjFactoryWoObjectCreated(object sender, MultipleObjectsArgs createArg)
		{
			createArg.ArgObjects
				.OfType<IOpsNotifier>()
				.ForEach(OpsNotifierCreated);
		}

		private void OpsNotifierCreated(IOpsNotifier opsNotifier)
		{
			RoomContour roomContour = opsNotifier.GetContour<RoomContour>();

			// A missing room is accepted only for user-set vectors, since the search needs a
			// contour.
			if (roomContour == null && !opsNotifier.IsUserSupportingVector) return;

			// Passing false makes failures visible, so an empty room shows an error box to the
			// user.
			if (!opsNotifier.IsUserSupportingVector &&
			    !_opsFarthestPointService.TryGetFarthestPoint(roomContour, opsNotifier, false))
				return;

			opsNotifier.SaveMe();
		}
	}
}
