/*
 * Base wrapper over a Revit Location that forwards moves and rotations to it. Subclasses pass
 * their specific location type through the protected constructor. Move turns the vector into a
 * Revit XYZ through a position.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	using Autodesk.Revit.DB;

	#endregion

	/// <summary>
	/// Определяет положение экземпляра семейства в пространстве
	/// </summary>
	internal class RevitLocation : IRevitLocation
	{
		#region Fields

		private readonly Location _revitLocation;

		#endregion

		#region Constructors

		protected RevitLocation(Location revitLocation)
		{
			_revitLocation = revitLocation;
		}

		#endregion

		#region IRevitLocation Members

		public void Move(Vector3D vector)
		{
			_revitLocation.Move(vector.ToPosition().ToXyz());
		}

		public void Rotate(ILine line, Angle angle)
		{
			// The line must be the project's Geometry.Line, or the cast throws
			// InvalidCastException. The angle is passed to Revit in radians.
			_revitLocation.Rotate(((Geometry.Line)line).RevitLine, angle.GetValueInRadians().Value);
		}

		#endregion
	}
}
