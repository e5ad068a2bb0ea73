/*
 * Rotates the selected graphic about the X, Y or Z unit axis by an angle typed in degrees. Each
 * axis keeps its last valid angle, which is shown and parsed in the current culture. The Enter
 * methods store the typed angle and rotate right away; text that does not parse keeps the old
 * angle and rotates nothing.
 */
using System.Globalization;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Db
{
    partial class GraphicViewerViewModel
    {
        public void Rotate(Point3d axis, double angle)
        {
            if (SelectedDbGraphic != null)
            {
                // Converts degrees to radians: 90 becomes PI * 90 / 180 = PI / 2.
                SelectedDbGraphic.GraphicView = SelectedDbGraphic.GraphicView?.Rotate(axis, System.Math.PI * angle / 180);
                SaveChanges(false);
            }
        }

        #region Ox

        public string RotateOxText
        {
            get => _rotateOx.ToString(CultureInfo.CurrentCulture);
            set => SetRotateOx(value);
        }

        public void RotateOx() => Rotate(new Point3d(1, 0, 0), _rotateOx);

        public void RotateOxEnter(string text)
        {
            if (!SetRotateOx(text))
            {
                return;
            }

            RotateOx();
        }

        /// <summary>
        /// Notifies even when parsing fails, so unparsable text is replaced by the stored angle.
        /// Any number is accepted, including negative angles.
        /// </summary>
        private bool SetRotateOx(string value)
        {
            var success = false;
            if (double.TryParse(value, out var doubleShift))
            {
                _rotateOx = doubleShift;
                success = true;
            }

            OnPropertyChanged(nameof(RotateOxText));
            return success;
        }

        #endregion

        #region Oy

        public string RotateOyText
        {
            get => _rotateOy.ToString(CultureInfo.CurrentCulture);
            set => SetRotateOy(value);
        }

        /// <summary>
        /// Same pattern as Ox with axis (0, 1, 0).
        /// </summary>
        public void RotateOy() => Rotate(new Point3d(0, 1, 0), _rotateOy);

        public void RotateOyEnter(string text)
        {
            if (!SetRotateOy(text))
            {
                return;
            }

            RotateOy();
        }

        private bool SetRotateOy(string value)
        {
            var success = false;
            if (double.TryParse(value, out var doubleShift))
            {
                _rotateOy = doubleShift;
                success = true;
            }

            OnPropertyChanged(nameof(RotateOyText));
            return success;
        }

        #endregion

        #region Oz

        public string RotateOzText
        {
            get => _rotateOz.ToString(CultureInfo.CurrentCulture);
            set => SetRotateOz(value);
        }

        /// <summary>
        /// Same pattern with axis (0, 0, 1).
        /// </summary>
        public void RotateOz() => Rotate(new Point3d(0, 0, 1), _rotateOz);

        public void RotateOzEnter(string text)
        {
            if (!SetRotateOz(text))
            {
                return;
            }

            RotateOz();
        }

        private bool SetRotateOz(string value)
        {
            var success = false;
            if (double.TryParse(value, out var doubleShift))
            {
                _rotateOz = doubleShift;
                success = true;
            }

            OnPropertyChanged(nameof(RotateOzText));
            return success;
        }

        #endregion
    }
}
