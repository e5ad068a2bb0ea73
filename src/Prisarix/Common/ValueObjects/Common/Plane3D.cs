/*
 * Describes a plane by an origin position and a normal vector; the one-argument constructor uses
 * Position3D.Zero as the origin.
 */
namespace Prisarix.Common.ValueObjects.Common {
	using System.Runtime.CompilerServices;
	using Extensions;
	using InternationalSystemOfUnits;
	using JetBrains.Annotations;

	[PublicAPI]
	public sealed partial class Plane3D {

		private readonly Meter _distance;

		public Plane3D(in Vector3 normal) : this(Position3D.Zero, normal) { }
		
		public Position3D Origin { get; }

		public Vector3 Normal { get; }
		
	}

}
