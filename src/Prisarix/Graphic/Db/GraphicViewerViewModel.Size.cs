/*
 * Shows and edits the selected graphic's bounding box extents along X, Y and Z. Reads format the
 * extent to a whole number. A typed size either scales the whole graphic proportionally (when
 * IsLock is set) or sets that single dimension, then refreshes.
 */
using System;
using Guard;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Graphic.Db
{
    partial class GraphicViewerViewModel
    {
        public string SizeXText
        {
            get
            {
                ThrowIf.Variable.IsNull(Box3d, nameof(Box3d));
                // The "##" format rounds: 12.6 shows as 13, and an extent of exactly 0 shows as an
                // empty string.
                return (Box3d.Max.X - Box3d.Min.X).ToString("##");
            }

            set
            {
                ThrowIf.Variable.IsNull(Box3d, nameof(Box3d));
                ChangeSize(value, Box3d.Max.X - Box3d.Min.X, v =>
                {
                    if (SelectedDbGraphic != null)
                    {
                        SelectedDbGraphic.GraphicView = SelectedDbGraphic.GraphicView?.SetLength(v);
                    }
                });
                // Raised even when the input was rejected, so the box shows the current extent
                // again.
                OnPropertyChanged(nameof(SizeXText));
            }
        }

        public string SizeYText
        {
            get
            {
                ThrowIf.Variable.IsNull(Box3d, nameof(Box3d));
                return (Box3d.Max.Y - Box3d.Min.Y).ToString("##");
            }

            set
            {
                ThrowIf.Variable.IsNull(Box3d, nameof(Box3d));
                ChangeSize(value, Box3d.Max.Y - Box3d.Min.Y, v =>
                {
                    if (SelectedDbGraphic != null)
                    {
                        SelectedDbGraphic.GraphicView = SelectedDbGraphic.GraphicView?.SetWidth(v);
                    }
                });
                OnPropertyChanged(nameof(SizeYText));
            }
        }

        public string SizeZText
        {
            get
            {
                ThrowIf.Variable.IsNull(Box3d, nameof(Box3d));
                return (Box3d.Max.Z - Box3d.Min.Z).ToString("##");
            }

            set
            {
                ThrowIf.Variable.IsNull(Box3d, nameof(Box3d));
                ChangeSize(value, Box3d.Max.Z - Box3d.Min.Z, v =>
                {
                    if (SelectedDbGraphic != null)
                    {
                        SelectedDbGraphic.GraphicView = SelectedDbGraphic.GraphicView?.SetHeight(v);
                    }
                });
                OnPropertyChanged(nameof(SizeZText));
            }
        }

        /// <summary>
        /// Ignores text that does not parse and sizes that are zero or below. With the lock on, the
        /// ratio goes through Scale: an extent of 50 typed as 100 gives Scale(2), which is subject
        /// to the extent limit and does only a plain redraw because 2 is not above 2.
        /// </summary>
        private void ChangeSize(string value, double oldSize, Action<double> setSize)
        {
            if (!double.TryParse(value, out var size) || size <= 0)
            {
                return;
            }

            if (IsLock)
            {
                Scale(size / oldSize);
            }
            else
            {
                setSize(size);
                SaveChanges(false);
            }
        }
    }
}
