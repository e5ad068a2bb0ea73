using System;
using System.Collections.Generic;
using Prisarix.Electrica;
using Prisarix.Utils.Geometry;

namespace Prisarix.CAE.Isolines
{
	/// <summary>
	/// Scalar grid for marching squares: one cell is the square between four neighbor nodes.
	/// <see cref="Nx"/> and <see cref="Ny"/> are node counts, not cell counts.
	/// Node (0,0) is in the lower-left; contour polylines use the same world
	/// coordinates as the grid origin and steps.
	/// </summary>
	/// <remarks>
	/// Reference algorithm: https://en.wikipedia.org/wiki/Marching_squares
	/// </remarks>
	public sealed class MarchingSquaresField
	{
		/// <summary>
		/// The border ring and unsampled nodes hold this value. Contours of levels above it close
		/// around sampled regions instead of running off the grid.
		/// </summary>
		private const double BackgroundValue = -1;
		private readonly double[] _values;

		private readonly struct ValueRange
		{
			public ValueRange(double minimum, double maximum)
			{
				Minimum = minimum;
				Maximum = maximum;
			}

			public double Minimum { get; }

			public double Maximum { get; }

			/// <summary>
			/// True only when no value was written, since minimum then stays +Infinity and maximum
			/// stays -Infinity.
			/// </summary>
			public bool IsEmpty => Minimum > Maximum;
		}

		/// <summary>
		/// Creates a scalar grid with world-aligned geometry.
		/// </summary>
		/// <param name="nodeCountX">Number of grid nodes along X (columns).</param>
		/// <param name="nodeCountY">Number of grid nodes along Y (rows).</param>
		/// <param name="stepX">Grid step along X.</param>
		/// <param name="stepY">Grid step along Y.</param>
		/// <param name="originX">World X at node column 0 (left edge of the grid).</param>
		/// <param name="originY">World Y at node row 0 (bottom edge of the grid).</param>
		/// <param name="values">Scalar value per node, length <paramref name="nodeCountX"/> * <paramref name="nodeCountY"/>.</param>
		/// <param name="minValue">Minimum value in <paramref name="values"/>.</param>
		/// <param name="maxValue">Maximum value in <paramref name="values"/>.</param>
		internal MarchingSquaresField(
			int nodeCountX,
			int nodeCountY,
			double stepX,
			double stepY,
			double originX,
			double originY,
			double[] values,
			double minValue,
			double maxValue)
		{
			ValidateArguments(nodeCountX, nodeCountY, stepX, stepY, values);

			Nx = nodeCountX;
			Ny = nodeCountY;
			StepX = stepX;
			StepY = stepY;
			OriginX = originX;
			OriginY = originY;
			_values = values;
			MinValue = minValue;
			MaxValue = maxValue;
		}

		public int Nx { get; }

		public int Ny { get; }

		public double StepX { get; }

		public double StepY { get; }

		public double OriginX { get; }

		public double OriginY { get; }

		public double MinValue { get; }

		public double MaxValue { get; }

		public double Value(int columnIndex, int rowIndex) =>
			_values[NodeIndex(columnIndex, rowIndex, Nx)];

		private static int NodeIndex(int columnIndex, int rowIndex, int nodeCountX) =>
			columnIndex + (rowIndex * nodeCountX);

		/// <summary>
		/// World X coordinate of a grid node column.
		/// </summary>
		public double WorldX(int columnIndex) => OriginX + (columnIndex * StepX);

		/// <summary>
		/// World Y coordinate of a grid node row.
		/// </summary>
		public double WorldY(int rowIndex) => OriginY + (rowIndex * StepY);

		/// <summary>
		/// Builds a scalar grid from sampled amplitude nodes using the given steps.
		/// </summary>
		public static MarchingSquaresField FromAmplitudePoints(
			IReadOnlyList<AmplitudePoint> points,
			double stepX,
			double stepY)
		{
			Guard.ThrowIf.Argument.IsNull(points, nameof(points));
			if (points.Count == 0)
			{
				throw new ArgumentException("Points collection is empty.", nameof(points));
			}

			if (stepX <= 0 || stepY <= 0)
			{
				throw new ArgumentException("Grid steps must be positive.");
			}

			// Node (0,0) maps to the bounds minimum minus one step, which makes room for the
			// background ring.
			var bounds = BoundBox2d.FromPoints(points, point => point.Point.X, point => point.Point.Y);

			// Node span plus one for the endpoints, plus two for a background ring. Example: span
			// 10 and step 2 give 5+1+2 = 8 nodes.
			int nodeCountX = NodeCountWithBackgroundRing(bounds.MinimumX, bounds.MaximumX, stepX);
			int nodeCountY = NodeCountWithBackgroundRing(bounds.MinimumY, bounds.MaximumY, stepY);
			double[] values = new double[nodeCountX * nodeCountY];
			FillWithBackground(values);

			var valueRange = WriteSampleNodes(points, bounds, stepX, stepY, nodeCountX, nodeCountY, values);
			// Every point was an obstacle, or none landed inside the grid.
			if (valueRange.IsEmpty)
			{
				throw new ArgumentException("Points collection has no calculated nodes.", nameof(points));
			}

			return new MarchingSquaresField(
				nodeCountX,
				nodeCountY,
				stepX,
				stepY,
				bounds.MinimumX - stepX,
				bounds.MinimumY - stepY,
				values,
				valueRange.Minimum,
				valueRange.Maximum);
		}

		private static void ValidateArguments(
			int nodeCountX,
			int nodeCountY,
			double stepX,
			double stepY,
			double[] values)
		{
			if (nodeCountX <= 0 || nodeCountY <= 0)
			{
				throw new ArgumentException("Grid dimensions must be positive.");
			}

			if (stepX <= 0 || stepY <= 0)
			{
				throw new ArgumentException("Grid steps must be positive.");
			}

			if (values.Length != nodeCountX * nodeCountY)
			{
				throw new ArgumentException("Values length does not match grid dimensions.");
			}
		}

		private static int NodeCountWithBackgroundRing(double minimum, double maximum, double step) =>
			(int)Math.Round((maximum - minimum) / step) + 1 + 2;

		private static void FillWithBackground(double[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = BackgroundValue;
			}
		}

		private static ValueRange WriteSampleNodes(
			IReadOnlyList<AmplitudePoint> points,
			BoundBox2d bounds,
			double stepX,
			double stepY,
			int nodeCountX,
			int nodeCountY,
			double[] values)
		{
			double minimum = double.PositiveInfinity;
			double maximum = double.NegativeInfinity;

			foreach (AmplitudePoint sample in points)
			{
				// Obstacles keep the background value and do not affect the min/max range.
				if (sample.IsObstacle)
				{
					continue;
				}

				// The +1 skips the background ring. Rounding snaps each sample to its nearest
				// node; two samples on one node leave the later value.
				int columnIndex = (int)Math.Round((sample.Point.X - bounds.MinimumX) / stepX) + 1;
				int rowIndex = (int)Math.Round((sample.Point.Y - bounds.MinimumY) / stepY) + 1;

				// Keeps the outer ring at background even when rounding pushes a sample outward.
				bool isInteriorNode = columnIndex >= 1 && columnIndex < nodeCountX - 1
					&& rowIndex >= 1 && rowIndex < nodeCountY - 1;
				if (!isInteriorNode)
				{
					continue;
				}

				int nodeIndex = NodeIndex(columnIndex, rowIndex, nodeCountX);
				double amplitude = sample.Amplitude;
				values[nodeIndex] = amplitude;
				if (amplitude < minimum)
				{
					minimum = amplitude;
				}

				if (amplitude > maximum)
				{
					maximum = amplitude;
				}
			}

			return new ValueRange(minimum, maximum);
		}
	}
}
