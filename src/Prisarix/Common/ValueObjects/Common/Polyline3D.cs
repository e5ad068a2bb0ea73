/*
 * Holds an ordered, non-empty list of 3D vertices and marks it closed when its first and last
 * vertices coincide within Meter.Epsilon. Equality compares vertex sequences exactly and in order,
 * and the hash combines the vertex hashes.
 */
namespace Prisarix.Common.ValueObjects.Common {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using InternationalSystemOfUnits;
	using JetBrains.Annotations;

	/// <summary>
	/// Vector between the vertices is not unique and produces additional complexity
	/// so at IEquatable interface member method is implemented to determine equals between to polylines
	/// </summary>
	[PublicAPI]
	public sealed class Polyline3D : IEquatable<Polyline3D> {

		public Polyline3D(IReadOnlyList<Position3D> vertices) {
			
			Guard.ThrowIf.Argument.IsNullOrEmpty(vertices, nameof(vertices));
			
			Vertices = vertices;

			// A single vertex is never closed. With two or more, the two ends are compared with
			// tolerance rather than exactly.
			IsClosed = Vertices.Count >= 2 && Vertices.First().Equals(Vertices.Last(), Meter.Epsilon);
		}

		public IReadOnlyList<Position3D> Vertices { get; }

		public bool IsClosed { get; }
		
		/// <summary>
		/// Keeps vertices[0] and drops each vertex within Meter.Epsilon of its input predecessor,
		/// so [A, A, B, A] becomes [A, B, A]. At least one vertex is required.
		/// </summary>
		private static IReadOnlyList<Position3D> RemoveEqualNeighborVertices(IReadOnlyList<Position3D> vertices) {
			
			List<Position3D> list = new List<Position3D> { vertices[0] };
			
			for (int i = 1; i < vertices.Count; i++) {
				if (!vertices[i].Equals(vertices[i - 1], Meter.Epsilon)) list.Add(vertices[i]);
			}

			return list;
		}
		
		public bool Equals(Polyline3D other) {
			
			if (other is null) return false;
			
			if (ReferenceEquals(this, other)) return true;
			
			// Uses each Position3D's default equality, not the epsilon comparison, and vertex
			// order matters.
			return Vertices.SequenceEqual(other.Vertices);
		}

		public override bool Equals(object obj) => obj is not null && (ReferenceEquals(this, obj) || obj.GetType() == GetType() && Equals((Polyline3D)obj));

		/// <summary>
		/// XORs each vertex hash multiplied by 397, so equal sequences give equal hashes, as Equals
		/// requires.
		/// </summary>
		public override int GetHashCode() => Vertices.Aggregate(0, (current, vertex) => current ^ vertex.GetHashCode() * 397);

	}

}
