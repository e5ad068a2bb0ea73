/*
 * Computes a notifier's supporting vector, from its position to the farthest point of its room it
 * can cover. The room rectangle containing the position is found and its bounding box is sampled
 * on a 150 by 150 grid. A grid point is kept only if it lies inside the room, inside that
 * rectangle and inside the notifier's cone. The vector to the farthest kept point is shortened in
 * plan so that, combined with the height difference to the measurement level, it stays within the
 * maximum listener distance. The result is written into SupportingVectorX and SupportingVectorY.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.OpsModule;

[Component]
public sealed class OpsFarthestPointService : CwComponent, IOpsFarthestPointService
{
	/// <summary>
	/// leftTop collects min X and max Y, and rightBottom collects max X and min Y. Z comes from the
	/// first vertex, so the list must not be empty.
	/// </summary>
	private void GetBoundPoints(IReadOnlyList<Point3d> vertices, out Point3d leftTop, out Point3d rightBottom)
	{
		leftTop = vertices[0];
		rightBottom = vertices[0];

		foreach (Point3d vertice in vertices)
		{
			if (leftTop.X > vertice.X) leftTop = new Point3d(vertice.X, leftTop.Y, leftTop.Z);
			if (leftTop.Y < vertice.Y) leftTop = new Point3d(leftTop.X, vertice.Y, leftTop.Z);

			if (rightBottom.X < vertice.X) rightBottom = new Point3d(vertice.X, rightBottom.Y, rightBottom.Z);
			if (rightBottom.Y > vertice.Y) rightBottom = new Point3d(rightBottom.X, vertice.Y, rightBottom.Z);
		}
	}

	public bool TryGetFarthestPoint(IAcadContour contour, IOpsNotifier notifier, bool silent)
	{
		Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
		Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

		// An empty rectangle list is first rebuilt if the contour can calculate it; the method
		// fails only if the list is still empty afterwards.
		RebuildRectangleIfNeed(contour);

		if (contour.CountourRectArray.Count == 0)
		{
			// silent only suppresses the error box; the result is false either way.
			if (!silent)
			{
				CwPlatform.ResolveNotNull<IMessageBox>()
					.Show(ObjectLibOpsLocalizationDictionary.EmptyRoomsAreUnhandled.GetLocalizedString(), PlatformLocalizationDictionary.Error);
			}

			return false;
		}

		Point3d position = notifier.AreaPosition;
		int rectIndex = GetRectIndex(contour, position);

		// A position outside every rectangle yields false with no message.
		if (rectIndex == -1) return false;

		AcadContour.AcadCountourRect item = contour.GetContourRect(rectIndex);

		GetBoundPoints(item.Vertecies, out Point3d leftTop, out Point3d rightBottom);

		IReadOnlyList<Point3d> gridPoints = BuildGridPoints(
			rightBottom,
			leftTop,
			150,
			150,
			contour,
			notifier,
			rectIndex);

		// The farthest point is made relative to the notifier. If no grid point passed the
		// filters, the position itself comes back and the vector is zero.
		Point3d tmpPoint = GetFarthestPoint(position, gridPoints) - notifier.AreaPosition;

		// Emitter height above the measurement level; only the plan part of the allowed length
		// remains after removing it.
		double heightDifferenceMm = notifier.EmitterHeightMm - OpsSoundMeasurementHeight.GetForContour(contour);
		tmpPoint = LimitSupportingVector(tmpPoint, heightDifferenceMm, OpsNotificationRules.GetMaxListenerDistanceMm(contour));

		notifier.SupportingVectorX = tmpPoint.X;
		notifier.SupportingVectorY = tmpPoint.Y;
		return true;
	}

	private static Point3d LimitSupportingVector(Point3d supportingVector, double heightDifferenceMm,
		double maxLengthMm)
	{
		// An infinite limit means no cap.
		if (double.IsPositiveInfinity(maxLengthMm)) return supportingVector;

		// Pythagoras gives the plan limit: a limit of 5000 with a height of 3000 gives sqrt(25e6 -
		// 9e6) = 4000. A height above the limit clamps the plan limit to zero.
		double maxPlanarLength = System.Math.Sqrt(
			System.Math.Max(0d, maxLengthMm * maxLengthMm - heightDifferenceMm * heightDifferenceMm));

		double planarLength = System.Math.Sqrt(supportingVector.X * supportingVector.X +
		                                       supportingVector.Y * supportingVector.Y);

		if (planarLength.LessOrEqual(maxPlanarLength)) return supportingVector;

		// Example: a plan length of 8000 against a limit of 4000 gives scale 0.5; Z is left
		// unchanged.
		double scale = maxPlanarLength / planarLength;

		return new Point3d(
			supportingVector.X * scale,
			supportingVector.Y * scale,
			supportingVector.Z);
	}

	private static void RebuildRectangleIfNeed(IAcadContour contour)
	{
		if (contour.CountourRectArray.Count == 0)
		{
			//Патамушта мы НЕ можем рассчитать площадь помещения
			if (contour is IRectangleCalculator rectCalc) rectCalc.DefineRectangle();
		}
	}

	private Point3d GetFarthestPoint(Point3d point, IReadOnlyList<Point3d> gridPoints)
	{
		if (gridPoints.Count == 0) return point;

		Point3d farthestPoint = gridPoints[0];
		// Starting at zero, only strictly greater distances replace the first grid point, which
		// serves as the fallback.
		double maxDistance = 0;

		foreach (Point3d tmpPoint in gridPoints)
		{
			double tmpDistance = (point - tmpPoint).Length();

			if (tmpDistance > maxDistance)
			{
				farthestPoint = tmpPoint;
				maxDistance = tmpDistance;
			}
		}

		return farthestPoint;
	}

	private IReadOnlyList<Point3d> BuildGridPoints(Point3d rightBottom, Point3d leftTop,
		int maxPointsX, int maxPointsY,
		IAcadContour room,
		IOpsNotifier notifier,
		int rectIndex)
	{
		OpsNotifierInConeChecker inCone = new(notifier, OpsSoundMeasurementHeight.GetForContour(room));
		// Each step divides the box into maxPoints intervals. The loops from 1 to maxPoints - 1
		// sample only interior points, at most 149 by 149, so the box edges are skipped.
		double stepX = (rightBottom.X - leftTop.X) / maxPointsX;
		double stepY = (leftTop.Y - rightBottom.Y) / maxPointsY;

		AcadContour.AcadCountourRect rect = room.GetContourRect(rectIndex);

		List<Point3d> gridPoints = new();

		for (int x = 1; x < maxPointsX; x++)
		{
			for (int y = 1; y < maxPointsY; y++)
			{
				// Grid points lie at Z zero, whatever the box's Z.
				Point3d point = new(leftTop.X + x * stepX, rightBottom.Y + y * stepY, 0);

				// The room and rectangle tests run before the cone test, so the cone is checked
				// only for points inside both.
				if (room.IsPointInside(point) && rect.IsPointInside(point))
					if (inCone.IsPointInCone(point))
						gridPoints.Add(point);
			}
		}

		return gridPoints;
	}

	/// <summary>
	/// Returns the index of the first rectangle containing the point, or -1 when none does.
	/// </summary>
	private int GetRectIndex(IAcadContour contour, Point3d currentPoint)
	{
		int index = -1;

		for (int t = 0; t < contour.CountourRectArray.Count; t++)
		{
			AcadContour.AcadCountourRect rect = contour.GetContourRect(t);

			if (rect.IsPointInside(currentPoint))
			{
				index = t;
				break;
			}
		}

		return index;
	}
}
