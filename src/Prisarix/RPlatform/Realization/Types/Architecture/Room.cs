/*
 * Wraps a Revit architectural room as an IRoom, keeping the downcast Revit object and reporting
 * its unbounded height as a Distance measured in feet.
 */
namespace Prisarix.RPlatform.Realization.Types.Architecture
{
	using Autodesk.Revit.DB;
	using Common;
	using Autodesk.Revit.DB.Architecture;
	using RBim.RPlatform.Types.Architecture;
	using ValueObjects.Common;
	using SpatialElement = Common.SpatialElement;

	#region Class Room

	internal sealed class Room : SpatialElement, IRoom
	{
		#region Constructors

		public Room(Element element) : base(element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));
			// The cast throws InvalidCastException when the element is not an architectural room,
			// so only room elements can be wrapped.
			RevitRoom = (Autodesk.Revit.DB.Architecture.Room) element;
		}

		#endregion Constructors
		#region Properties

		public Autodesk.Revit.DB.Architecture.Room RevitRoom { get; }

		#endregion Properties
		#region Methods

		/// <summary>
		/// The Revit value is taken as feet; for example, a raw 10.0 becomes a Distance of 10 ft.
		/// </summary>
		public override Distance UnboundedHeight => Distance.FromFt(RevitRoom.UnboundedHeight);

		#endregion Methods
	}

	#endregion Class Room
}
