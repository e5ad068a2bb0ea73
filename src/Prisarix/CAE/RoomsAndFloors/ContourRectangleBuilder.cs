/*
 * Extension that computes a rectangle from a contour's curve points and adds it under the
 * "*"-prefixed localized name, returning its points flattened to Z = 0. Nothing is added and null
 * is returned when the calculator finds no rectangle or its efficiency is not below one whole
 * part. Existing rectangles are not removed here.
 */
namespace Prisarix.CAE.RoomsAndFloors
{
	using System.Collections.Generic;
	using System.Linq;
	using Prisarix.Acad.Ifaces.Contours;
	using Prisarix.CAE.Localization;
	using Prisarix.Platform.Localization;
	using Prisarix.RectangularAreaCalculator;
	using Prisarix.Utils.Point3d;
	using Prisarix.ValueObjects.Common;
	using Point3d = Prisarix.Utils.Point3d.Point3d;

	public static class ContourRectangleBuilder
	{
		private static readonly Efficiency MinRectangleEfficiency = Efficiency.FromParts(1);

		public static List<Point3d> BuildRectangleAndAddToContour(
			this IAcadContour contour)
		{
			var rectangleArea = RectangularAreaCalculator.Calculate(contour.CurvePnts.Select(p => p.ToPosition3D()));

			if (rectangleArea != null && (ValueInInternationalSystemOfUnits) rectangleArea.Efficiency < MinRectangleEfficiency)
			{
				var rectPoints = rectangleArea.Points.Select(
						vector2D => new Point3d(
							vector2D.X.ValueInSI,
							vector2D.Y.ValueInSI,
							0))
					.ToList();

				contour.AddRect(rectPoints, $"*{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ПрямоугольнаяОбласть)}");

				return rectPoints;
			}

			return null;
		}
	}
}
