/*
 * Maps world points to 2D coordinates in a plane. The constructor builds a world-to-local matrix
 * from the plane normal and projects the plane origin once; every later projection subtracts that
 * origin, so the plane origin lands at X = 0, Y = 0.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Geometry;

public sealed class Point3DToPlaneProjection
{
	private readonly Matrix3d _wordToPlaneTransform;
	private readonly Point3d  _originTranslation;

	public Point3DToPlaneProjection( Plane3D plane )
	{
		// Must be assigned before the next line, because the origin is projected with this same
		// matrix.
		_wordToPlaneTransform = Matrix3d.CreateWorldToLocal( plane.Normal );
		_originTranslation   = GetProjectionInPlane( plane.Origin );
	}

	public Point3d GetProjectionInPlane( Point3d inPnt )
	{
		var posInWord  = inPnt * _wordToPlaneTransform;
		return new Point3d( posInWord.X - _originTranslation.X, posInWord.Y - _originTranslation.Y );
	}
}
