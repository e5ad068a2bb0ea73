/*
 * Simplifies vertex lists. RemoveEqualPoints drops consecutive duplicates. GetNormalizedPolyline
 * then drops each interior vertex whose incoming and outgoing segments IsCodirectional reports as
 * codirectional, and always keeps the first and last vertices.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Geometry;

public sealed class Polyline3DNormalizer
{
	[NotNull]
	public IReadOnlyList<Point3d> GetNormalizedPolyline( [NotNull] IReadOnlyList<Point3d> inVertices )
	{
		var vertices = RemoveEqualPoints( inVertices );
		// With two or fewer distinct points there is no interior vertex to test, so the list is
		// returned as is.
		if ( vertices.Count <= 2 )
			return vertices;

		var outVertices = new List<Point3d>();
		var pnt1        = vertices[ 0 ];
		var pnt2        = vertices[ 1 ];

		var vect = pnt2 - pnt1;

		outVertices.Add( pnt1 );
		for ( var i = 2; i < vertices.Count; i++ )
		{
			var pnt      = vertices[ i ];
			var vertNext = pnt - pnt2;

			// pnt2 is kept only when the segment into it and the segment out of it are not
			// codirectional.
			if ( !vect.IsCodirectional( vertNext ) )
				outVertices.Add( pnt2 );

			pnt1 = pnt2;
			pnt2 = pnt;
			vect = vertNext;
		}

		outVertices.Add( pnt2 );
		return outVertices;
	}

	[NotNull]
	public IReadOnlyList<Point3d> RemoveEqualPoints( [NotNull] IReadOnlyList<Point3d> origPoints )
	{
		// The copy is made lazily. If there are no duplicates, the input instance itself is
		// returned. For [A, A, B], the list [A] is created at index 1 and B is added at index 2,
		// giving [A, B].
		List<Point3d>? normalizedList = null;

		int ii;
		for ( ii = 1; ii < origPoints.Count; ii++ )
		{
			if ( origPoints[ ii ] == origPoints[ ii - 1 ] )
			{
				if ( normalizedList == null )
				{
					normalizedList = new List<Point3d>( origPoints.Count );
					for ( var loop = 0; loop < ii; loop++ )
						normalizedList.Add( origPoints[ loop ] );
				}
			}
			else
				normalizedList?.Add( origPoints[ ii ] );
		}

		return normalizedList ?? origPoints;
	}
}
