/*
 * Moves the selected graphic along a fixed axis by a shift typed for that axis. Each axis keeps
 * its last valid shift; the Text properties format it in the current culture, and the setters
 * parse text in the current culture, so what is shown can be typed back. An Enter method stores
 * the value and moves at once, but only if the text parses.
 */
using System.Globalization;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Db
{
    partial class GraphicViewerViewModel
    {
        /// <summary>
        /// Works on the stored GraphicView; a null view stays null, and the view is still
        /// refreshed.
        /// </summary>
        public void Move(Point3d axis, double shift)
        {
            if (SelectedDbGraphic != null)
            {
                SelectedDbGraphic.GraphicView = SelectedDbGraphic.GraphicView?.Move(axis, shift);
                SaveChanges(false);
            }
        }

        #region Ox

        public string MoveOxText
        {
            get => _moveOx.ToString(CultureInfo.CurrentCulture);
            set => SetMoveOx(value);
        }

        public void MoveOx() => Move(new Point3d(1, 0, 0), _moveOx);

        public void MoveOxEnter(string text)
        {
            if (!SetMoveOx(text))
            {
                return;
            }

            MoveOx();
        }

        /// <summary>
        /// The change notice is raised even when parsing fails, so the box reverts to the last
        /// valid shift. Negative and zero shifts are accepted.
        /// </summary>
        private bool SetMoveOx(string value)
        {
            bool success = false;
            if (System.Double.TryParse(value, out var doubleShift))
            {
                _moveOx = doubleShift;
                success = true;
            }

            OnPropertyChanged(nameof(MoveOxText));
            return success;
        }
        #endregion

        #region Oy

        public string MoveOyText
        {
            get => _moveOy.ToString(CultureInfo.CurrentCulture);
            set => SetMoveOy(value);
        }

        /// <summary>
        /// Same pattern as Ox: unit axis (0, 1, 0) with the last valid Y shift.
        /// </summary>
        public void MoveOy() => Move(new Point3d(0, 1, 0), _moveOy);
        public void MoveOyEnter(string text)
        {
            if (!SetMoveOy(text))
            {
                return;
            }

            MoveOy();
        }

        private bool SetMoveOy(string value)
        {
            var success = false;
            if (System.Double.TryParse(value, out var doubleShift))
            {
                _moveOy = doubleShift;
                success = true;
            }

            OnPropertyChanged(nameof(MoveOyText));
            return success;
        }
        #endregion

        #region Oz

        public string MoveOzText
        {
            get => _moveOz.ToString(CultureInfo.CurrentCulture);
            set => SetMoveOz(value);
        }

        /// <summary>
        /// Same pattern with axis (0, 0, 1).
        /// </summary>
        public void MoveOz() => Move(new Point3d(0, 0, 1), _moveOz);
        public void MoveOzEnter(string text)
        {
            if (!SetMoveOz(text))
            {
                return;
            }

            MoveOz();
        }

        private bool SetMoveOz(string value)
        {
            var success = false;
            if (System.Double.TryParse(value, out var doubleShift))
            {
                _moveOz = doubleShift;
                success = true;
            }

            OnPropertyChanged(nameof(MoveOzText));
            return success;
        }
        #endregion
    }
}
