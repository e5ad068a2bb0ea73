/*
 * Turns a scalar grid into equal-value contours for each requested level. ExtractContours narrows
 * the levels to the range the field's values reach, allocates per-level segment lists and point
 * maps only for that range, visits every cell, and hands each level's pieces to ContourStitcher.
 * Each cell compares its corners with a level, picks crossed sides from a 4-bit mask and records
 * segments whose ends are keyed by grid edge, so neighbouring cells sharing an edge store one
 * crossing point per level.
 */
using Prisarix.Electrica;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Prisarix.CAE.Isolines
{
	/// <summary>
	/// Extracts equal-value polylines from a regular grid using cell crossing classification.
	/// Reference: https://en.wikipedia.org/wiki/Marching_squares
	/// </summary>
	public static class MarchingSquaresAlgorithm
	{
		private enum Side { Bottom = 0, Right = 1, Top = 2, Left = 3 }

		/// <summary>
		/// Corner values of one cell, counterclockwise from bottom-left, with extremes cached so
		/// MarchCell can skip levels the cell cannot reach.
		/// </summary>
		private readonly struct CellCorners
		{
			public CellCorners(double bottomLeft, double bottomRight, double topRight, double topLeft)
			{
				BottomLeft = bottomLeft;
				BottomRight = bottomRight;
				TopRight = topRight;
				TopLeft = topLeft;
				Minimum = Math.Min(Math.Min(bottomLeft, bottomRight), Math.Min(topRight, topLeft));
				Maximum = Math.Max(Math.Max(bottomLeft, bottomRight), Math.Max(topRight, topLeft));
			}

			public double BottomLeft { get; }

			public double BottomRight { get; }

			public double TopRight { get; }

			public double TopLeft { get; }

			public double Minimum { get; }

			public double Maximum { get; }

			public double Center() =>
				(BottomLeft + BottomRight + TopRight + TopLeft) * 0.25;
		}

		/// <summary>
		/// sortedLevels must be ascending, as SortedLevels finds level ranges by binary search; the
		/// result has one entry per input level, in input order.
		/// </summary>
		public static IsolineLevelLoops2D[] ExtractContours(
			MarchingSquaresField field,
			IReadOnlyList<double> sortedLevels)
		{
			Guard.ThrowIf.Argument.IsNull(field, nameof(field));
			Guard.ThrowIf.Argument.IsNull(sortedLevels, nameof(sortedLevels));

			var levels = new SortedLevels(sortedLevels);
			DetermineRelevantLevelRange(field, levels, out int firstRelevantLevel, out int lastRelevantLevel);

			var segmentsByLevel = new List<Segment>[levels.Count];
			var pointsByLevel = new Dictionary<long, Point>[levels.Count];
			AllocateLevelBuffers(segmentsByLevel, pointsByLevel, firstRelevantLevel, lastRelevantLevel);
			MarchAllCells(field, levels, firstRelevantLevel, lastRelevantLevel, segmentsByLevel, pointsByLevel);
			return BuildContours(segmentsByLevel, pointsByLevel);
		}

		/// <summary>
		/// Gives a half-open index range: first is the highest level at or below the field minimum
		/// (0 if none is), last is the first level above the maximum. Example: levels 0, 1, 2, 3
		/// with values 0.5 to 2.5 give first 0 and last 3.
		/// </summary>
		private static void DetermineRelevantLevelRange(
			MarchingSquaresField field,
			SortedLevels levels,
			out int firstRelevantLevel,
			out int lastRelevantLevel)
		{
			firstRelevantLevel = levels.UpperBound(field.MinValue);
			if (firstRelevantLevel > 0)
			{
				firstRelevantLevel -= 1;
			}

			lastRelevantLevel = levels.UpperBound(field.MaxValue);
		}

		private static void AllocateLevelBuffers(
			List<Segment>[] segmentsByLevel,
			Dictionary<long, Point>[] pointsByLevel,
			int firstRelevantLevel,
			int lastRelevantLevel)
		{
			// Only this range gets buffers; other entries stay null, which BuildContours turns
			// into IsolineLevelLoops2D.Empty.
			for (int levelIndex = firstRelevantLevel; levelIndex < lastRelevantLevel; levelIndex++)
			{
				segmentsByLevel[levelIndex] = new List<Segment>();
				pointsByLevel[levelIndex] = new Dictionary<long, Point>();
			}
		}

		private static void MarchAllCells(
			MarchingSquaresField field,
			SortedLevels levels,
			int firstRelevantLevel,
			int lastRelevantLevel,
			List<Segment>[] segmentsByLevel,
			Dictionary<long, Point>[] pointsByLevel)
		{
			// Nx and Ny count nodes, so there are (Nx-1)*(Ny-1) cells and a grid one node wide or
			// tall yields no segments.
			for (int rowIndex = 0; rowIndex < field.Ny - 1; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < field.Nx - 1; columnIndex++)
				{
					MarchCell(
						field,
						columnIndex,
						rowIndex,
						levels,
						firstRelevantLevel,
						lastRelevantLevel,
						segmentsByLevel,
						pointsByLevel);
				}
			}
		}

		private static IsolineLevelLoops2D[] BuildContours(
			IReadOnlyList<List<Segment>> segmentsByLevel,
			IReadOnlyList<Dictionary<long, Point>> pointsByLevel)
		{
			var contours = new IsolineLevelLoops2D[segmentsByLevel.Count];

			for (int i = 0; i < contours.Length; i++)
			{
				var segments = segmentsByLevel[i];
				if (segments == null)
				{
					contours[i] = IsolineLevelLoops2D.Empty;
					continue;
				}

				var stitcher = new ContourStitcher(segments, pointsByLevel[i]);
				contours[i] = stitcher.Stitch();
			}

			return contours;
		}

		private static void MarchCell(
			MarchingSquaresField field,
			int columnIndex,
			int rowIndex,
			SortedLevels levels,
			int firstRelevantLevel,
			int relevantLevelEnd,
			IReadOnlyList<List<Segment>> segmentsByLevel,
			IReadOnlyList<Dictionary<long, Point>> pointsByLevel)
		{
			var corners = ReadCorners(field, columnIndex, rowIndex);
			double cellMinimum = corners.Minimum;
			double cellMaximum = corners.Maximum;
			// LowerBound skips levels below the cell minimum and the loop breaks at the first
			// level above the cell maximum, so every level handled lies within the cell's value
			// range.
			int firstLevelInCell = Math.Max(levels.LowerBound(cellMinimum), firstRelevantLevel);

			for (int levelIndex = firstLevelInCell; levelIndex < relevantLevelEnd; levelIndex++)
			{
				double level = levels[levelIndex];
				if (level > cellMaximum)
				{
					break;
				}

				AppendCellSegments(
					field,
					columnIndex,
					rowIndex,
					corners,
					level,
					segmentsByLevel[levelIndex],
					pointsByLevel[levelIndex]);
			}
		}

		private static CellCorners ReadCorners(MarchingSquaresField field, int columnIndex, int rowIndex)
		{
			return new CellCorners(
				field.Value(columnIndex, rowIndex),
				field.Value(columnIndex + 1, rowIndex),
				field.Value(columnIndex + 1, rowIndex + 1),
				field.Value(columnIndex, rowIndex + 1));
		}

		private static void AppendCellSegments(
			MarchingSquaresField field,
			int columnIndex,
			int rowIndex,
			CellCorners corners,
			double level,
			ICollection<Segment> segments,
			IDictionary<long, Point> points)
		{
			// Mask 0 or 15 puts all four corners on one side of the level, so it does not cross
			// this cell.
			int mask = CornerMask(corners, level);
			if (mask is 0 or 15)
			{
				return;
			}

			// Ends are stored under their edge keys; a neighbour crossing the same edge writes the
			// same key, so the shared crossing is kept once and the segment refers to it by key.
			void AddSegment(Side fromSide, Side toSide)
			{
				var from = Intersection(field, columnIndex, rowIndex, corners, level, fromSide);
				var to = Intersection(field, columnIndex, rowIndex, corners, level, toSide);
				points[from.Key] = from.Point;
				points[to.Key] = to.Point;
				segments.Add(new Segment(from.Key, to.Key));
			}

			// Each case keeps the corners at or above the level on the left of the from-to
			// direction (y up), so complementary masks such as 1 and 14 give the same segment
			// reversed.
			switch (mask)
			{
				case 1:
					AddSegment(Side.Bottom, Side.Left);
					break;
				case 2:
					AddSegment(Side.Right, Side.Bottom);
					break;
				case 3:
					AddSegment(Side.Right, Side.Left);
					break;
				case 4:
					AddSegment(Side.Top, Side.Right);
					break;
				case 6:
					AddSegment(Side.Top, Side.Bottom);
					break;
				case 7:
					AddSegment(Side.Top, Side.Left);
					break;
				case 8:
					AddSegment(Side.Left, Side.Top);
					break;
				case 9:
					AddSegment(Side.Bottom, Side.Top);
					break;
				case 11:
					AddSegment(Side.Right, Side.Top);
					break;
				case 12:
					AddSegment(Side.Left, Side.Right);
					break;
				case 13:
					AddSegment(Side.Bottom, Side.Right);
					break;
				case 14:
					AddSegment(Side.Left, Side.Bottom);
					break;
				// Saddle with bottom-left and top-right high: a center at or above the level joins
				// them, so the segments cut off the two low corners; otherwise each high corner is
				// cut off alone.
				case 5:
					// Disambiguate saddle sign (diagonal BL-TR) using cell center average. 
					if (corners.Center() >= level)
					{
						AddSegment(Side.Bottom, Side.Right);
						AddSegment(Side.Top, Side.Left);
					}
					else
					{
						AddSegment(Side.Bottom, Side.Left);
						AddSegment(Side.Top, Side.Right);
					}

					break;
				case 10:
					// Disambiguate saddle sign (diagonal BR-TL) using cell center average. 
					if (corners.Center() >= level)
					{
						AddSegment(Side.Left, Side.Bottom);
						AddSegment(Side.Right, Side.Top);
					}
					else
					{
						AddSegment(Side.Right, Side.Bottom);
						AddSegment(Side.Left, Side.Top);
					}

					break;
			}
		}

		/// <summary>
		/// Bits: bottom-left 1, bottom-right 2, top-right 4, top-left 8; a corner equal to the
		/// level counts as above it. Example: corners 3, 0, 0, 0 at level 2 give mask 1.
		/// </summary>
		private static int CornerMask(CellCorners corners, double level)
		{
			int mask = 0;
			if (corners.BottomLeft >= level)
			{
				mask |= 1;
			}

			if (corners.BottomRight >= level)
			{
				mask |= 2;
			}

			if (corners.TopRight >= level)
			{
				mask |= 4;
			}

			if (corners.TopLeft >= level)
			{
				mask |= 8;
			}

			return mask;
		}

		/// <summary>
		/// Bottom and Top are horizontal edges at rows rowIndex and rowIndex+1, Left and Right
		/// vertical edges at columns columnIndex and columnIndex+1, so each side's key matches the
		/// opposite side's key in the neighbouring cell.
		/// </summary>
		private static(long Key, Point Point) Intersection(
			MarchingSquaresField field,
			int columnIndex,
			int rowIndex,
			CellCorners corners,
			double level,
			Side side)
		{
			switch (side)
			{
				case Side.Bottom:
					// Example: bottom-left 0, bottom-right 4, level 1 give a fraction of 0.25, a
					// quarter of StepX right of the cell's left column.
					double fBottom = EdgeFraction(corners.BottomLeft, corners.BottomRight, level);
					return (
						EdgeKey(horizontal: true, columnIndex, rowIndex),
						new Point(field.WorldX(columnIndex) + (fBottom * field.StepX), field.WorldY(rowIndex)));
				case Side.Top:
					double fTop = EdgeFraction(corners.TopLeft, corners.TopRight, level);
					return (
						EdgeKey(horizontal: true, columnIndex, rowIndex + 1),
						new Point(field.WorldX(columnIndex) + (fTop * field.StepX), field.WorldY(rowIndex + 1)));
				case Side.Left:
					double fLeft = EdgeFraction(corners.BottomLeft, corners.TopLeft, level);
					return (
						EdgeKey(horizontal: false, columnIndex, rowIndex),
						new Point(field.WorldX(columnIndex), field.WorldY(rowIndex) + (fLeft * field.StepY)));
				case Side.Right:
					double fRight = EdgeFraction(corners.BottomRight, corners.TopRight, level);
					return (
						EdgeKey(horizontal: false, columnIndex + 1, rowIndex),
						new Point(field.WorldX(columnIndex + 1), field.WorldY(rowIndex) + (fRight * field.StepY)));
				default:
					throw new ArgumentOutOfRangeException(nameof(side));
			}
		}

		/// <summary>
		/// On the sides a mask selects, one end is at or above the level and the other below, so
		/// the divisor is not zero and the fraction lies between 0 and 1.
		/// </summary>
		private static double EdgeFraction(double fromValue, double toValue, double level) =>
			(level - fromValue) / (toValue - fromValue);

		private static long EdgeKey(bool horizontal, int columnIndex, int rowIndex)
		{
			Guard.ThrowIf.Argument.Negative(columnIndex, nameof(columnIndex));
			Guard.ThrowIf.Argument.Negative(rowIndex, nameof(rowIndex));
			// Column in bits 33 and up, row in bits 1 to 31, horizontal flag in bit 0; the guards
			// keep indices non-negative so fields cannot overlap. Example: vertical edge at column
			// 3, row 2 gives (3 << 33) | 4.
			return ((long)columnIndex << 33) | ((long)rowIndex << 1) | (horizontal ? 1L : 0L);
		}
	}
}
