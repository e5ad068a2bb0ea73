/*
 * Provides the shared base for Revit spatial elements such as rooms. The constructor snapshots the
 * number and level once. The room name and boundary curves are read from Revit on every access.
 * Subclasses supply UnboundedHeight.
 */
namespace Prisarix.RPlatform.Realization.Types.Common
{
	using System.Collections.Generic;
	using System.Linq;
	using Autodesk.Revit.DB;
	using RBim.RPlatform.Geometry;
	using RBim.RPlatform.Types.Common;
	using RBim.RPlatform.Types.Mechanical;
	using ValueObjects.Common;
	using Mechanical;
	using General;
	using Curve = Geometry.Curve;

	#region Class SpatialElement

	internal abstract class SpatialElement : RevitElement, ISpatialElement
	{
		#region Constructors

		protected SpatialElement(Element element) : base(element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));
			// The cast throws InvalidCastException when the element is not a Revit spatial
			// element.
			RevitSpatialElement = (Autodesk.Revit.DB.SpatialElement) element;
			Number = RevitSpatialElement.Number;
			// An element with no level gets a null RevitLevel instead of a wrapper.
			RevitLevel = RevitSpatialElement.Level == null ? null : new RevitLevel(RevitSpatialElement.Level);
		}

		#endregion Constructors
		#region Properties

		public Autodesk.Revit.DB.SpatialElement RevitSpatialElement { get; }

		#endregion Properties
		#region ISpatialElement Members

		/// <summary>
		/// Returns one inner collection per boundary loop, each holding that loop's segment curves
		/// in Revit's order, gathered with default boundary options. The List of Lists converts to
		/// the read-only return type through IReadOnlyCollection covariance.
		/// </summary>
		public IReadOnlyCollection<IReadOnlyCollection<ICurve>> GetBoundarySegments()
		{
			var boundarySegments = RevitSpatialElement.GetBoundarySegments(new SpatialElementBoundaryOptions());
			var segmentsResult = new List<List<ICurve>>();
			foreach (var segments in boundarySegments)
			{
				segmentsResult.Add(segments.Select(segment => new Curve(segment.GetCurve()))
				                           .Cast<ICurve>()
				                           .ToList());
			}
			return segmentsResult;
		}
		public string Number { get; }
		public IRevitLevel RevitLevel { get; }
		/// <summary>
		/// Read live on each access, unlike Number, which is fixed at construction.
		/// </summary>
		public string RoomName => RevitSpatialElement.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();

		#endregion ISpatialElement Members

		public abstract Distance UnboundedHeight { get; }
	}

	#endregion Class SpatialElement
}
