/*
 * Keeps an automatically computed rectangular area on room, zone-area and territory-area contours
 * in step with their outline. An automatic rectangle is recognised by a leading "*" in its name,
 * the same prefix this code writes, so a contour with hand-set rectangles is left alone. The
 * rectangle comes from RectangularAreaCalculator run on the contour's curve points and is stored
 * flat at Z = 0.
 */
#nullable enable

namespace Prisarix.CAE.RoomsAndFloors
{
    using System;
    using System.Linq;

    using Prisarix.Acad.BuildingModel;
    using Prisarix.Acad.Ifaces.Contours;
    using Prisarix.Geometry.Objects;
    using Prisarix.Platform;
    using Prisarix.CAE.Localization;
    using Prisarix.Platform.Localization;
    using Prisarix.RectangularAreaCalculator;
    using Prisarix.Utils;
    using Prisarix.Utils.Point3d;
    using Point3d = Prisarix.Utils.Point3d.Point3d;

    [Component]
    public sealed class ContourDefineRectZone : IContourDefineRectZone
    {
        #region  Methods - Public

        public void ContourChangeGeometry(
            IAcadContour contour)
        {
            // Other contour kinds skip the rectangle work but are still redrawn below.
            var canProccess = contour is IRoomContour
                           || contour is IBimZoneAreaContour
                           || contour is IBimTerritoryAreaContour;

            if (canProccess)
            {
                AutoDefineRectZone(contour);
            }

            contour.UpdateView(false);
        }

        public void AutoDefineRectZoneForRoom(
            IRoomContour contour)
        {
            AutoDefineRectZone(contour);
        }

        #endregion

        #region  Methods - Private

        private void AutoDefineRectZone(
            IAcadContour contour)
        {
            if (!DoAutoDefine(contour))
            {
                return;
            }

            // The rectangle is computed before the old ones are removed, so when the calculator
            // returns null the existing rectangle stays.
            var rectangleArea = RectangularAreaCalculator.Calculate(
                contour.CurvePnts.Select(
                    p => p.ToPosition3D()));

            if (rectangleArea is null)
            {
                return;
            }

            contour.RemRects();

            var points = rectangleArea.Points.Select(
                    vector2D => new Point3d(
                        vector2D.X.ValueInSI,
                        vector2D.Y.ValueInSI,
                        0))
                .ToList();

            contour.AddRect(
                points,
                $"*{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ПрямоугольнаяОбласть)}");
            
        }

        private bool DoAutoDefine(
            IAcadContour contour)
        {
            // Auto definition runs when the contour has no rectangles, or exactly one whose name
            // starts with "*". Two or more rectangles, or a single one without the prefix, block
            // it.
            var rects = contour.CountourRectArray;

            if (rects.Count == 0)
            {
                return true;
            }

            if (rects.Count == 1 && rects[0].StartsWith("*"))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
