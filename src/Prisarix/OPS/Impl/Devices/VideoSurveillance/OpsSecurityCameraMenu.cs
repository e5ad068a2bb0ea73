/*
 * Menu command that asks the user for a view direction point and applies it to a security camera
 * selected in a structure compose window, setting its horizontal reach, target height and symbol
 * rotation before redrawing and saving it.
 */
using Prisarix.Acad;
using Prisarix.CAE.GUI.StructureCompose;
using Prisarix.Electrica;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Impl.Devices.VideoSurveillance
{
    #region ========  OpsSecurityCameraMenu  ========

    /// <summary>
    ///     Выбор направления обзора камеры
    /// </summary>
    internal class OpsSecurityCameraMenu : SelectDirectionMenuBase
    {
        protected override string Tooltip => ObjectLibOpsLocalizationDictionary.SelectDirectionOfViewCamera.GetLocalizedString();
        protected override string Text => ObjectLibOpsLocalizationDictionary.SelectDirectionOfViewCamera.GetLocalizedString();

        protected override void SelectDirectionPoint(StructureComposeBaseWindow form)
        {
            // Does nothing unless the selected object is a security camera.
            if (form.ViewModel?.SelectedObject is not OpsSecurityCamera camera) return;
            SelectDirectionPoint(camera);
        }

        public void SelectDirectionPoint(OpsSecurityCamera camera)
        {
            var dirPoint = SelectDirection(camera);
            if (dirPoint.IsInvalid) return;
            // Only X and Y form the horizontal vector. For example, point (3, 4, 500) with
            // mounting height 2500 gives length 5 and direction point height 3000.
            var dirVector2d = new Point3d(dirPoint.X, dirPoint.Y, 0);
            camera.DirectionVectorLength = dirVector2d.Length();

            camera.DirectionPointHeight = camera.MountingHeightMm + dirPoint.Z;
            camera.SetUgoRotation(dirVector2d);
            camera.UpdateView(false);
            camera.SaveMe();
        }
    }
    #endregion
}
