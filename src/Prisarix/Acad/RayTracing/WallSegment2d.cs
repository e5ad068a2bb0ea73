namespace Prisarix.Acad.RayTracing
{
	/// <summary>
	/// Represents a vertical wall in the plan projection.
	/// </summary>
	public readonly struct WallSegment2d
	{
		/// <summary>
		/// Bottom and top heights are stored as given; callers in the ray tracing pass bottomZ
		/// below topZ, such as 0 and the wall height.
		/// </summary>
		public WallSegment2d(double startX, double startY, double endX, double endY, double bottomZ, double topZ)
		{
			StartX = startX;
			StartY = startY;
			EndX = endX;
			EndY = endY;
			BottomZ = bottomZ;
			TopZ = topZ;
		}

		/// <summary>
		/// Gets semantics X value for StartX.
		/// </summary>
		public double StartX { get; }

		/// <summary>
		/// Gets semantics Y value for StartY.
		/// </summary>
		public double StartY { get; }

		/// <summary>
		/// Gets semantics X value for EndX.
		/// </summary>
		public double EndX { get; }

		/// <summary>
		/// Gets semantics Y value for EndY.
		/// </summary>
		public double EndY { get; }

		/// <summary>
		/// Gets semantics Z value for BottomZ.
		/// </summary>
		public double BottomZ { get; }

		/// <summary>
		/// Gets semantics Z value for TopZ.
		/// </summary>
		public double TopZ { get; }
	}
}
