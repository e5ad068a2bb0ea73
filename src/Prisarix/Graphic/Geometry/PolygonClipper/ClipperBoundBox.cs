/*
 * Collects an axis-aligned integer bounding box over Clipper points and tests whether two such
 * boxes overlap.
 */
using System;
using Clipper2Lib;

namespace Prisarix.Graphic.Geometry.PolygonClipper;

public sealed class ClipperBoundBox
{
	/// <summary>
	/// The extremes start reversed, so the first AddPoint sets both minimum and maximum to that
	/// point.
	/// </summary>
	private           long _xMax = long.MinValue;
	private           long _yMax = long.MinValue;
	private           long _xMin = long.MaxValue;
	private           long _yMin = long.MaxValue;

	public void AddPoint( Point64 val )
	{
		_xMin = Math.Min( val.X, _xMin );
		_yMin = Math.Min( val.Y, _yMin );
		_xMax = Math.Max( val.X, _xMax );
		_yMax = Math.Max( val.Y, _yMax );
	}

	/// <summary>
	/// Only strict inequalities reject, so boxes that merely touch at an edge or corner count as
	/// intersecting.
	/// </summary>
	public bool IsIntersect( ClipperBoundBox otherBox )
	{
		if ( Max.X < otherBox.Min.X )
			return false;
		if ( Min.X > otherBox.Max.X )
			return false;
		if ( Max.Y < otherBox.Min.Y )
			return false;
		if ( Min.Y > otherBox.Max.Y )
			return false;
		return true;
	}

	Point64 Max
	{
		get { return new Point64( _xMax, _yMax ); }
	}

	Point64 Min
	{
		get { return new Point64( _xMin, _yMin ); }
	}
}
