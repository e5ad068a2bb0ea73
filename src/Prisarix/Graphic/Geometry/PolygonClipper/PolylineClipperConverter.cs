/*
 * Converts polylines between floating-point XY coordinates and Clipper integer paths. Points are
 * shifted by the bound-box midpoint, multiplied by the scale factor times 10^5, and truncated to
 * long. The reverse conversion divides by the same product, adds the midpoint back and sets Z to
 * 0. Both directions depend on the same midpoint and factor, so one instance should be used for a
 * round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Geometry.PolygonClipper;

public sealed class PolylineClipperConverter
{
	private readonly Point3d _midPoint3D;

	/// Коэффициент увеличения координат при преобразовании из длинной арифметики в числа с плавающей запятой.
	private readonly double _scaleToLongFactor;

	/// Коэффициент увеличения координат при преобразовании из числа с плавающей запятой в длинную арифметику. 10^5.
	private const double DigitFromDoubleToLong = 100000D;

	public PolylineClipperConverter( BoundBox3d boundBox )
	{
		// Centring on the midpoint keeps the converted coordinates around zero on both axes.
		_midPoint3D = ( boundBox.Max + boundBox.Min ) / 2;

		var xLen        = ( boundBox.Max.X - boundBox.Min.X );
		var yLen        = ( boundBox.Max.Y - boundBox.Min.Y );
		var maxLen      = Math.Max( xLen, yLen );
		_scaleToLongFactor = 1.0;
		const double maxClipperIntValue = long.MaxValue / DigitFromDoubleToLong; // Максимально допустимое значение координат при получении пересечения.
		// Spans no larger than 1 / maxClipperIntValue keep factor 1. A span below 1, for example
		// 0.5, gets 10 / 0.5 = 20, so the multiplier is 2,000,000 and the 0.5 span covers about
		// 1,000,000 integer steps.
		if ( maxLen > 1.0 / maxClipperIntValue )
		{
			if ( maxLen < 1.0 )
				_scaleToLongFactor = 10.0 / maxLen;
			if ( maxLen > maxClipperIntValue )
				_scaleToLongFactor = maxLen / maxClipperIntValue;
		}
	}
	/// Метод для преобразования ломаной в представление Clipper.
	public Path64 GetPathForClipper( Polyline3d polyline )
	{
		var innerPolyline = polyline.Vertices;
		var clipperPolygon = new Path64( innerPolyline.Count );
		var mul = _scaleToLongFactor * DigitFromDoubleToLong;
		foreach ( var val in innerPolyline )
		{
			var x2 = ( val.X - _midPoint3D.X ) * mul;
			var y2 = ( val.Y - _midPoint3D.Y ) * mul;

			// The cast truncates toward zero, so detail finer than one integer step is lost.
			clipperPolygon.Add( new Point64( ( long )x2, ( long )y2 ) );
		}

		return clipperPolygon;
	}

	public Polyline3d GetPolygonFromClipperPath( Path64 clipperPolygon )
	{
		var polygon = new List<Point3d>( clipperPolygon.Count );
		var divide = _scaleToLongFactor * DigitFromDoubleToLong;
		foreach ( var clipperPoint in clipperPolygon )
		{
			var x2 = clipperPoint.X / divide + _midPoint3D.X;
			var y2 = clipperPoint.Y / divide + _midPoint3D.Y;
			polygon.Add( new Point3d( x2, y2, 0.0 ) );
		}

		// Repeating the first point closes the returned polygon; an empty path stays empty.
		if ( polygon.Count > 0 )
			polygon.Add( polygon.First() );

		return new Polyline3d( polygon );
	}
}
