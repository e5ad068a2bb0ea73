/*
 * Ribbon command that sets the optic (photometry) axis of the lighting fixture selected in a
 * structure-compose window. SelectDirectionPoint reads the selected object and gets a direction
 * vector from the base SelectDirection, stopping on a non-lighting selection or an invalid vector.
 * It then derives the gamma, alpha and beta angles from the raw vector and recalculates the symbol
 * rotation. Next it writes the normalized axis into the element data and saves the fixture.
 * SetAngles runs before RecalcUgoRotation, so gamma is measured against the rotation in effect
 * before the recalculation.
 */
namespace Prisarix.Electrica
{
    using System;
    using System.Xaml;
    using JetBrains.Annotations;
    using Prisarix.Acad;
    using Prisarix.CAE.GUI.StructureCompose;
    using Prisarix.ObjectLib.ESN.Db.Localization;
    using Prisarix.Platform;
    using Prisarix.Platform.Localization;
    using Prisarix.Utils;
    using Prisarix.Utils.Point3d;

    /// <summary>
    /// Элемент ленты, вызывающий задание оси фотометрии.
    /// </summary>
    internal sealed class ElLightingMenu : SelectDirectionMenuBase
    {
        /// <inheritdoc/>
        protected override string Tooltip => LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.CsDefineOpticAxeLighting);

        /// <inheritdoc/>
        protected override string Text => LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.CsDefineOpticAxeLighting1);

        /// <inheritdoc/>
        protected override void SelectDirectionPoint(StructureComposeBaseWindow form)
        {
            // A missing view model or a selection that is not an ElLighting ends the command with
            // nothing changed.
            var lighting = form.ViewModel?.SelectedObject as ElLighting;
            if (lighting == null)
            {
                return;
            }

            Point3d selDirProjectVectorPoint = SelectDirection(lighting);
            // IsInvalid marks a direction that could not be obtained, and nothing is written then.
            if (selDirProjectVectorPoint.IsInvalid)
            {
                return;
            }

            // Angles are taken from the raw vector, before it is normalized below.
            SetAngles(lighting, selDirProjectVectorPoint);

            var selDirVectorPoint = selDirProjectVectorPoint;
            // A zero-length vector cannot be normalized, so the axis falls back to straight down:
            // (0,0,0) becomes (0,0,-1).
            if (!selDirVectorPoint.IsZeroLength)
            {
                selDirVectorPoint = selDirVectorPoint.Normalize();
            }
            else
            {
                selDirVectorPoint = -1 * Point3d.AxeZ;
            }

            // This runs after SetAngles has used the old rotation for gamma, and before the axis
            // is stored.
            lighting.RecalcUgoRotation();
            SetAxis(lighting, selDirVectorPoint);
            lighting.SaveMe();
        }

        /// <summary>
        /// Stores the unit axis, clears the double-sided flag, and sets the user-axis and show-axis
        /// flags. The stored length is that of the horizontal projection: the unit vector
        /// (0.6,0,-0.8) stores 0.6, and straight down stores 0.
        /// </summary>
        private static void SetAxis(ElLighting lighting, Point3d dirVec)
        {
            Point3d horizontalOpticAxis = new Point3d(dirVec.X, dirVec.Y, 0);
            // The element fields are written while the data-access object is open; it is disposed
            // before the flags on the lighting object are set.
            using (var db = lighting.GetDataAccess())
            {
                double opticAxeLenght = horizontalOpticAxis.Length();
                db.WoElement.OpticElementAxe = dirVec;
                db.WoElement.OpticElementAxeLength = opticAxeLenght;
                db.WoElement.IsDoubleSideOpticAxe = false;
            }

            lighting.IsUserOpticAxe = true;
            lighting.ShowOrientationAxe = true;
        }

        /// <summary>
        /// Установка углов.
        /// </summary>
        /// <param name="lighting">Объект светильника.</param>
        /// <param name="dirVec">Вектор скорректированный по углам ограничениям.</param>
        private static void SetAngles(ElLighting lighting, Point3d dirVec)
        {
            Point3d horizontalOpticAxis = new Point3d(dirVec.X, dirVec.Y, 0);
            double gamma = MathUtils.AngleBetweenVectors(lighting.GetUgoRotation(), horizontalOpticAxis);
            // Gamma snaps to Angle0 when the projection is within 45° of the current rotation
            // direction or its opposite (below π/4 or above 3π/4 radians), and to Angle90
            // otherwise. For example, 1.05 rad (about 60°) gives Angle90.
            var gammaAngle = (gamma > Math.PI * 3 / 4) || (gamma < Math.PI / 4)
                ? ElInstallAngle.Angle0
                : ElInstallAngle.Angle90;
            lighting.GammaAngle = gammaAngle;

            if (!horizontalOpticAxis.IsZeroLength)
            {
                // Alpha is the angle from +X to the horizontal projection, with -Z passed as the
                // third argument. It is converted from radians to degrees, so π/2 gives 90.
                lighting.AlphaAngle = MathUtils.AngleBetweenVectors(horizontalOpticAxis, Point3d.AxeX, -1 * Point3d.AxeZ) /
                    Math.PI * 180;
            }
            else
            {
                // A vertical or zero vector has no horizontal direction, so alpha is 0.
                lighting.AlphaAngle = 0;
            }

            if (!dirVec.IsZeroLength)
            {
                // Beta is the tilt from straight down in degrees: a vector equal to -Z gives 0,
                // and a horizontal one gives 90.
                lighting.BetaAngle = MathUtils.AngleBetweenVectors(dirVec, Point3d.AxeZ * -1) / Math.PI * 180;
            }
            else
            {
                lighting.BetaAngle = 0;
            }
        }
    }
}
