/*
 * Sets the angle type of a canal fitting that joins exactly two arms. AutoSetFittingType picks a
 * mount type: Floor for two tube arms, or the arms' own mount type for two tray arms.
 * QualifyAngeType then sends Wall to the geometric check and every other mount type to Vertical.
 * Each branch that changes AngleType then calls Modify on the fitting. Other arm counts and mixed
 * canal kinds are left untouched.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;

namespace Prisarix.ObjectLib.WireCommon.Canals.AutoLink
{
    [Component]
    public sealed class FittingTypeQualifier : IFittingTypeQualifier
    {
        public void AutoSetFittingType(FittingData data)
        {
            // Only fittings with exactly two arms are handled; any other arm count returns
            // unchanged.
            if (data.Arms.Count != 2)
            {
                return;
            }

            TraceMountType mountType;
            // Both arms must be the same canal kind; any mix, such as one tube and one tray arm,
            // reaches the final return.
            if (data.GetArms(ScsCanalTypeEnum.Tube).Count == 2)
            {
                // Tube pairs ignore the arms' mount types and get Floor, so they always end up
                // Vertical.
                mountType = GetDefaultMountType(ScsCanalTypeEnum.Tube);
            }
            else if (data.GetArms(ScsCanalTypeEnum.Tray).Count == 2)
            {
                mountType = QualifyMountType(data.Arms[0], data.Arms[1]);
            }
            else
            {
                return;
            }

            QualifyAngeType(data, data.Arms[0], data.Arms[1], mountType);
        }

        private void QualifyAngeType(FittingData fittingData, FittingData.FittingArmData arm1, FittingData.FittingArmData arm2, TraceMountType mountType)
        {
            if (mountType == TraceMountType.Wall)
            {
                QualifyWallAngleType(fittingData, arm1, arm2);
            }
            else
            {
                QualifyCeilingOrFloorAngleType(fittingData);
            }
        }

        public void QualifyWallAngleType(FittingData fittingData, FittingData.FittingArmData arm1, FittingData.FittingArmData arm2)
        {
            // A zero-length direction gives no usable angle, so the current angle type is kept.
            if (arm1.Direction.IsZeroLength)
            {
                return;
            }

            if (arm2.Direction.IsZeroLength)
            {
                return;
            }

            if (MathUtils.IsParallel(arm1.Direction, arm2.Direction))
            {
                fittingData.Fitting.AngleType = ScsAngleType.Straight;
                fittingData.Fitting.Modify();
                return;
            }

            var arm1Orientation = arm1.Orienation;
            var arm2Orientation = arm2.Orienation;
            // Each orientation is flipped according to which end of its arm meets the fitting
            // (arm1 at Start, arm2 at Finish), so both are read in one sense before they are
            // compared.
            if (arm1.CpInd == FittingData.ArmInd.Start)
            {
                arm1Orientation = arm1Orientation.Reverse();
            }

            if (arm2.CpInd == FittingData.ArmInd.Finish)
            {
                arm2Orientation = arm2Orientation.Reverse();
            }

            // If the adjusted orientations disagree, the angle type is left as it was.
            if (arm1Orientation != arm2Orientation)
            {
                return;
            }

            // The angle is measured about the Z axis, and above π the mapping swaps. For example,
            // 3π/2 with Left gives Right and 3π/2 with Right gives Left, while π/2 with Right
            // gives Right.
            bool angle = MathUtils.AngleBetweenVectors(arm1.Direction, arm2.Direction, new Point3d(0, 0, 1)) > Math.PI
                            ? arm1Orientation == Orientation.Left
                            : arm1Orientation == Orientation.Right;

            fittingData.Fitting.AngleType = angle
                                            ? ScsAngleType.Right
                                            : ScsAngleType.Left;
            fittingData.Fitting.Modify();
        }

        public void QualifyCeilingOrFloorAngleType(FittingData fittingData)
        {
            fittingData.Fitting.AngleType = ScsAngleType.Vertical;
            fittingData.Fitting.Modify();
        }

        /// <summary>
        /// Определяет тип монтажа
        /// </summary>
        /// <param name="arm1">Данные первой стороны</param>
        /// <param name="arm2">Данные второй стороны</param>
        public TraceMountType QualifyMountType(FittingData.FittingArmData arm1, FittingData.FittingArmData arm2)
        {
            // The first arm's mount type wins, and the second is used only when the first is
            // NotDefined. If both are undefined, the default for the first arm's canal kind
            // applies.
            var mountType = arm1.MountType != TraceMountType.NotDefined ? arm1.MountType : arm2.MountType;
            if (mountType == TraceMountType.NotDefined)
            {
                mountType = GetDefaultMountType(arm1.Canal.CanalType);
            }

            return mountType;
        }

        private TraceMountType GetDefaultMountType(ScsCanalTypeEnum canalType)
        {
            // Tube canals default to Floor; every other canal kind defaults to Wall.
            if (canalType == ScsCanalTypeEnum.Tube)
            {
                return TraceMountType.Floor;
            }
            else
            {
                return TraceMountType.Wall;
            }
        }
    }
}
