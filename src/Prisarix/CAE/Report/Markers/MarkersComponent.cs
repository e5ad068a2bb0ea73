/*
 * Makes newly created drawing objects receive markers once studio startup has finished: the
 * constructor registers two handlers on Startup.StartEnded, which then attach to the object
 * creation events of IObjectCreatorNotifier.
 */
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.CAE.Model.Markers;
using Prisarix.Utils;

namespace Prisarix.CAE.Report.Markers
{
	/// <summary>
	/// Проводник событий по маркерам.
	/// </summary>
	[Component(AutoActivate = true)]
	public sealed partial class MarkersComponent
	{
		/// <param name="markerManager">Сервис управления маркерами.</param>
		/// <param name="objectCreatorNotifier">Создатель объектов чертежа.</param>
		public MarkersComponent(
			IMarkerManager markerManager,
			IObjectCreatorNotifier objectCreatorNotifier)
		{
			Guard.ThrowIf.Argument.IsNull(markerManager, nameof(markerManager));
			Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
			// Both subscriptions are made only inside StartEnded, so objects created before
			// startup ends reach neither SetMarker nor the active-marker handler.
			Prisarix.Studio.Core.Startup.StartEnded += (s,a) => objectCreatorNotifier.ObjectsCreated += SetMarker;
			// ArgObject goes through 'as IAcadObject' before the cast to IMarkableObject, so a
			// non-CAD argument reaches SetActiveMarkersToObject as null rather than failing at the
			// 'as'.
			Prisarix.Studio.Core.Startup.StartEnded += (s, a) =>
				objectCreatorNotifier.DoObjectCreated += 
					(o, arg) => markerManager.SetActiveMarkersToObject((IMarkableObject)(arg.ArgObject as IAcadObject));
		}
	}
}
