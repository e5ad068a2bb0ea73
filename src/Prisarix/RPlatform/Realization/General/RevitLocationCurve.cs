/*
 * Wraps a LocationCurve and keeps a typed reference beside the base class's Location, so the curve
 * can be read while moves and rotations come from the base.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	using Autodesk.Revit.DB;
	using Prisarix.RBim.RPlatform.Geometry;

	#endregion

	/// <summary>
	/// Определяет ориентацию кривой в пространстве
	/// </summary>
	internal sealed class RevitLocationCurve : RevitLocation, IRevitLocationCurve
	{
		#region Constructors

		public RevitLocationCurve(LocationCurve revitLocationCurve)
			: base(revitLocationCurve)
		{
			// The base constructor has already stored the value unchecked; this guard still throws
			// before the object can be used.
			Guard.ThrowIf.Argument.IsNull(revitLocationCurve, nameof(revitLocationCurve));
			_revitLocationCurve = revitLocationCurve;
		}

		#endregion

		#region IRevitLocationCurve Members

		/// <summary>
		/// A new Geometry.Curve wrapper is built on each read.
		/// </summary>
		public ICurve Curve => new Geometry.Curve(_revitLocationCurve.Curve);

		#endregion

		#region Fields

		private readonly LocationCurve _revitLocationCurve;

		#endregion
	}
}
