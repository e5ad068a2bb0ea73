using System.Linq;
using Prisarix.Acad.Events;
using Prisarix.CAE.Model.Markers;

namespace Prisarix.CAE.Report.Markers
{
	public sealed partial class MarkersComponent
	{
		/// <summary>
		/// Gives each markable object of a batch of created objects the markers that are active now;
		/// objects that take no markers are passed over.
		/// </summary>
		private static void SetMarker(object? sender, MultipleObjectsArgs e)
		{
			var markerManager = CwPlatform.ResolveNotNull<IMarkerManager>();
			foreach (var markable in e.ArgObjects.OfType<IMarkableObject>())
			{
				markerManager.SetActiveMarkersToObject(markable);
			}
		}
	}
}
