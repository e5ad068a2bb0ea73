/*
 * Scales the selected graphic up or down by stored factors, both 10 at the start. Only positive
 * factors are accepted; a reduction is applied as the reciprocal. Before scaling, the result is
 * checked against MaxBoundBoxExtent. A factor above 2 or below 0.5 triggers a full view and
 * environment refresh instead of a plain redraw.
 */
using System;
using System.Globalization;
using Prisarix.Graphic.EntityGraphics;

namespace Prisarix.Graphic.Db
{
    partial class GraphicViewerViewModel
    {
        public string IncreaseScaleText
        {
            get => _increaseScale.ToString(CultureInfo.CurrentCulture);
            set => SetIncreaseScale(value);
        }

        /// <summary>
        /// Rejects zero and negative factors. The notice is raised either way, so rejected text
        /// reverts to the stored factor.
        /// </summary>
        private bool SetIncreaseScale(string value)
        {
            var success = false;
            if (double.TryParse(value, out var doubleIncrease) && doubleIncrease > 0)
            {
                _increaseScale = doubleIncrease;
                success = true;
            }

            OnPropertyChanged(nameof(IncreaseScaleText));
            return success;
        }

        public string ReduceScaleText
        {
            get => _reduceScale.ToString(CultureInfo.CurrentCulture);
            set => SetReduceScale(value);
        }

        private bool SetReduceScale(string value)
        {
            var success = false;
            if (double.TryParse(value, out var doubleIncrease) && doubleIncrease > 0)
            {
                _reduceScale = doubleIncrease;
                success = true;
            }

            OnPropertyChanged(nameof(ReduceScaleText));
            return success;
        }

        /// <summary>
        /// If the check refuses, nothing changes and no refresh happens. Example: factor 10 gives a
        /// full refresh, factor 1.5 gives a plain redraw.
        /// </summary>
        private void Scale(double scale)
        {
            if (SelectedDbGraphic == null)
            {
                return;
            }

            var graphicView = SelectedDbGraphic.GraphicView;

            if (graphicView != null && WouldExceedMaxExtent(graphicView.BoundBox, scale))
            {
                return;
            }

            SelectedDbGraphic.GraphicView = graphicView?.Scale(scale);

            SaveChanges(scale > 2 || scale < 0.5);
        }

        /// <summary>
        /// Uses the largest absolute coordinate of the box, not its width. Example: coordinates up
        /// to 2e8 with factor 10 give 2e9, which is above 1e9, so the scale is refused. An invalid
        /// box never blocks scaling.
        /// </summary>
        private static bool WouldExceedMaxExtent(Utils.Geometry3d.BoundBox3d boundBox, double scale)
        {
            if (boundBox.IsInvalid())
            {
                return false;
            }

            var maxX = Math.Max(Math.Abs(boundBox.Min.X), Math.Abs(boundBox.Max.X));
            var maxY = Math.Max(Math.Abs(boundBox.Min.Y), Math.Abs(boundBox.Max.Y));
            var maxZ = Math.Max(Math.Abs(boundBox.Min.Z), Math.Abs(boundBox.Max.Z));

            return Math.Max(Math.Max(maxX, maxY), maxZ) * Math.Abs(scale) > MaxBoundBoxExtent;
        }

        public void IncreaseScale() => Scale(_increaseScale);

        /// <summary>
        /// Reduce factor 10 scales by 0.1.
        /// </summary>
        public void ReduceScale() => Scale(1 / _reduceScale);

        public void IncreaseScaleEnter(string text)
        {
            if (!SetIncreaseScale(text))
            {
                return;
            }

            IncreaseScale();
        }

        public void ReduceScaleEnter(string text)
        {
            if (!SetReduceScale(text))
            {
                return;
            }

            ReduceScale();
        }
    }
}
