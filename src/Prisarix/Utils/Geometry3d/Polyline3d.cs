using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Utils.Geometry3d
{
	/// <summary>
	/// A chain of points of the drawing space; a closed contour repeats its first point at the end.
	/// </summary>
	[Serializable]
	public sealed class Polyline3d
	{
		public Polyline3d(IEnumerable<Point3d.Point3d> vertices)
		{
			if (vertices == null)
			{
				throw new ArgumentNullException(nameof(vertices));
			}

			Vertices = vertices.ToList();
		}

		public List<Point3d.Point3d> Vertices { get; }

		/// <summary>
		/// True when there are more than two vertices and the last equals the first within
		/// <see cref="Point3d.Point3d.Tolerance"/>.
		/// </summary>
		public bool IsClosed => Vertices.Count > 2 && Vertices[0] == Vertices[Vertices.Count - 1];

		/// <summary>
		/// The box around all vertices; empty for a polyline without vertices.
		/// </summary>
		public BoundBox3d BoundBox3d
		{
			get
			{
				var box = new BoundBox3d();
				foreach (var vertex in Vertices)
				{
					box.AddPoint(vertex);
				}

				return box;
			}
		}

		/// <summary>
		/// The sum of the segment lengths from the first vertex to the last.
		/// </summary>
		public double Length
		{
			get
			{
				double length = 0;
				for (var i = 1; i < Vertices.Count; i++)
				{
					length += Vertices[i].DistanceTo(Vertices[i - 1]);
				}

				return length;
			}
		}
	}
}
