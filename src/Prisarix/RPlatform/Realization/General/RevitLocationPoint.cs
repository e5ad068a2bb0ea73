/*
 * Wraps a LocationPoint and keeps a typed reference so point data can be read, while moves and
 * rotations come from the base class.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	using Autodesk.Revit.DB;

	#endregion

	/// <summary>
	/// Определяет положение точки в пространстве
	/// </summary>
	internal sealed class RevitLocationPoint : RevitLocation, IRevitLocationPoint
	{
		#region Constructors

		public RevitLocationPoint(LocationPoint revitLocation)
			: base(revitLocation)
		{
			Guard.ThrowIf.Argument.IsNull(revitLocation, nameof(revitLocation));
			_revitLocation = revitLocation;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Revit gives the rotation in radians. Both properties read the live Revit values on each
		/// access, so they reflect earlier Move or Rotate calls.
		/// </summary>
		public Angle Rotation => Angle.FromRadians(_revitLocation.Rotation);

		public Position3D Position => _revitLocation.Point.ToPosition3D();

		#endregion

		#region Fields

		private readonly LocationPoint _revitLocation;

		#endregion
	}
}
