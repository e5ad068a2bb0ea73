/*
 * Static geometry helpers for two-branch angle joints. CheckBranchesDirections is the shared gate:
 * both TryGetPipeBranches and IsCompatible use it to reject pairs with a zero direction or with
 * directions that are nearly parallel or opposite. TryGetRotationMatrix checks that two angle
 * joints have matching angles and the same pair of pipes in either order. It then builds an
 * orthonormal basis from the second joint's branch directions.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Углы.
    /// </summary>
    public static class PipeAngle
    {
        /// <summary>
        /// Возвращает список соединений, отсортированный по размеру трубы.
        /// </summary>
        public static bool TryGetPipeBranches(IReadOnlyList<IPipeBranch> pipeBranches,
            out List<IPipeBranch> sortedBranches)
        {
            Guard.ThrowIf.Argument.IsNull(pipeBranches, nameof(pipeBranches));
            if (!CheckBranchesDirections(pipeBranches))
            {
                sortedBranches = new List<IPipeBranch>();
                return false;
            }

            // The largest diameter comes first. OrderByDescending is stable, so branches of equal
            // diameter keep their input order.
            sortedBranches = pipeBranches.OrderByDescending(b => b.Pipe.Diameter).ToList();
            return true;
        }

        /// <summary>
        /// Возвращает матрицу поворота.
        /// </summary>
        public static bool TryGetRotationMatrix(IAngleJointBranches firstAngle, IAngleJointBranches secondAngle,
            out Matrix3d rotationMatrix)
        {
            rotationMatrix = new Matrix3d();
            // The basis is built from the second joint only; on a mismatch the zero-initialised
            // matrix remains.
            if (IsCompatible(firstAngle, secondAngle))
            {
                rotationMatrix = GetBasis(secondAngle);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Example: dir1 (1,0,0) and dir2 (0,1,0) give X (-1,0,0), Z = X×dir2 = (0,0,-1) and Y =
        /// Z×X = (0,1,0). X×Y equals Z, so the basis is right-handed. The cross product needs dir1
        /// and dir2 to be non-parallel, which IsCompatible checks on this joint before calling.
        /// </summary>
        private static Matrix3d GetBasis(IJointBranches branches)
        {
            //Патрубки.
            var dir1 = branches.Branches[0].Direction;
            var dir2 = branches.Branches[1].Direction;

            //Ось X. Направление на место врезки патрубка.
            var axisX = -dir1;

            //Ось Z. Нормаль к плоскости.
            var axisZ = axisX.CrossProduct(dir2).Normalize();

            //Ось Y.
            var axisY = axisZ.CrossProduct(axisX).Normalize();
            // The origin is passed as the zero point, so the matrix carries only the three axes.
            return new Matrix3d(Point3d.Zero, axisX, axisY, axisZ);
        }

        private static bool IsCompatible(IAngleJointBranches firstAngle, IAngleJointBranches secondAngle)
        {
            Guard.ThrowIf.Argument.IsNull(secondAngle, nameof(secondAngle));
            Guard.ThrowIf.Argument.IsNull(firstAngle, nameof(firstAngle));
            Guard.ThrowIf.Precondition.Failed(firstAngle.Branches.Count == 2, "firstAngle.Branches.Count == 2");
            Guard.ThrowIf.Precondition.Failed(secondAngle.Branches.Count == 2, "secondAngle.Branches.Count == 2");
            var firstAngleInDegrees = firstAngle.GetAngleInDegrees();
            var secondAngleInDegrees = secondAngle.GetAngleInDegrees();

            // The two joints' angles must agree within 0.1 degree.
            if (!firstAngleInDegrees.EqualsWithEpsilon(secondAngleInDegrees, 0.1))
            {
                return false;
            }

            // Only the second joint's directions are checked, because its branches alone feed
            // GetBasis.
            if (!CheckBranchesDirections(secondAngle.Branches))
            {
                return false;
            }

            // Pipes must pair up either in the same order or swapped. For example, a first joint
            // on (A, B) matches a second on (A, B) or (B, A), but not (A, C).
            if (firstAngle.Branches[0].Pipe == secondAngle.Branches[0].Pipe &&
                firstAngle.Branches[1].Pipe == secondAngle.Branches[1].Pipe)
            {
                return true;
            }

            if (firstAngle.Branches[0].Pipe == secondAngle.Branches[1].Pipe &&
                firstAngle.Branches[1].Pipe == secondAngle.Branches[0].Pipe)
            {
                return true;
            }

            return false;
        }

        private static bool CheckBranchesDirections(IReadOnlyList<IPipeBranch> pipeBranches)
        {
            // A zero-length direction has no angle, so it fails first. The indexes below read the
            // first two branches, so at least two are expected.
            if (pipeBranches.Any(b => b.Direction.IsZeroLength))
            {
                return false;
            }

            var direction0 = pipeBranches[0].Direction;
            var direction1 = pipeBranches[1].Direction;
            // For example, directions 90 degrees apart pass, while directions 0.5 or 179.5 degrees
            // apart fail.
            var angleInDegrees = direction0.AngleTo(direction1).ToDegrees();
            //Между входящими в колено трубами не может быть угла прилегания.
            if (angleInDegrees is < 1 or > 179)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Возвращает угол между направлениями.
        /// </summary>
        public static double GetAngleInDegrees(IAngleJointBranches angleBranches)
        {
            // The result is 180 minus the angle between the directions, rounded to whole degrees.
            // Directions 90 degrees apart give 90, 135 apart give 45, and 179.6 apart give 0.
            Guard.ThrowIf.Precondition.Failed(angleBranches.Branches.Count == 2, "Invalid branches count");
            var angle = angleBranches.Branches[0].Direction.AngleTo(angleBranches.Branches[1].Direction);
            angle = 180 - angle.ToDegrees();
            return angle.Round(0);
        }
    }
}
