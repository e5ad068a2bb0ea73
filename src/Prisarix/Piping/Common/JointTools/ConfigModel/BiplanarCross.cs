/*
 * Provides geometry helpers for a four-branch cross whose branches do not all lie in one plane.
 * TryGetPipeBranches orders the raw branches as a straight pair at indices 0 and 1, followed by a
 * second pair at 2 and 3. The angle getters, the compatibility checks and the rotation basis all
 * read branches by those indices, so they depend on that ordering. Compatibility compares the four
 * pipes in order plus three whole-degree angles, either against another cross or against a
 * database fitting. After a match, TryGetRotationMatrix builds a basis from the second cross.
 */
namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Extensions;

    using PipingDB.Fittings.Joints;

    using Utils;
    using Utils.Point3d;

    using WS.DbObjects;

    /// <summary>
    ///     Схема операций вычислений для крестовин на разных плоскостях.
    /// </summary>
    public static class BiplanarCross
    {
        /// <summary>
        ///     Пытается получить ветви, сгруппированные по плоскостям.
        /// </summary>
        public static bool TryGetPipeBranches(IReadOnlyList<IPipeBranch> branches, out List<IPipeBranch> sortedBranches)
        {
            Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));
            Guard.ThrowIf.Precondition.Failed(branches.Count == 4, "Invalid Branches count");
            sortedBranches = new List<IPipeBranch>();
            // A zero-length direction yields no usable cross products or angles, so such input is
            // rejected before any geometry is done.
            if (branches.Any(b => b.Direction.IsZeroLength))
            {
                return false;
            }

            // The first pair comes from StraightTee, and the remaining two branches form the
            // second pair.
            if (StraightTee.TryGetFirstPairOfStraightBranches(branches, out var branches1))
            {
                Guard.ThrowIf.Variable.IsNull(branches1, nameof(branches1));
                var branches2 = branches.Except(branches1).ToList();
                // Four branches lying in one plane are a plain cross, not a biplanar one, so they
                // fail here.
                if (PlaneCross.IsOnePlane(branches1, branches2))
                {
                    return false;
                }

                // Both pairs are put into a fixed order so that indices 0, 2 and 3 mean the same
                // thing on every cross the angle getters and rotation code receive.
                PlaneCross.SortFirstBranches(ref branches1, ref branches2);
                SortSecondBranches(branches1, ref branches2);
                var direction = branches1[0].Direction;
                var direction2 = branches1[1].Direction;
                // The second pair is accepted only if it passes the check against each of the two
                // straight directions.
                if (CheckBranchesDirections(direction, branches2)
                    && CheckBranchesDirections(direction2, branches2))
                {
                    // The result order is the straight pair first, then the second pair.
                    sortedBranches.AddRange(branches1);
                    sortedBranches.AddRange(branches2);
                    return true;
                }
            }

            return false;
        }

        private static void SortSecondBranches(
            IReadOnlyList<IPipeBranch> firstBranches,
            ref List<IPipeBranch> secondBranches)
        {
            // normal1 and normal2 are both perpendicular to firstBranches[0], so normal3 points
            // along it, against it, or is zero. Its sign tells which way the second pair winds
            // around the straight axis.
            var normal1 = firstBranches[0].Direction.CrossProduct(secondBranches[0].Direction);
            var normal2 = firstBranches[0].Direction.CrossProduct(secondBranches[1].Direction);
            var normal3 = normal1.CrossProduct(normal2);
            // The result is zero when both second branches lie in one plane through the straight
            // axis; the order is then left unchanged.
            if (normal3.IsInvalid || normal3.IsZeroLength)
            {
                return;
            }

            // Reverses the pair only when the normals' cross product points along the first
            // straight branch, fixing a consistent winding.
            if (normal3.AngleTo(firstBranches[0].Direction).ToDegrees() < 90d)
            {
                secondBranches.Reverse();
            }
        }

        private static bool CheckBranchesDirections(Point3d direction, IReadOnlyList<IPipeBranch> branches2)
        {
            // Each normal is the normal of the plane spanned by the straight direction and one
            // second-pair branch.
            var normal1 = direction.CrossProduct(branches2[0].Direction);
            var normal2 = direction.CrossProduct(branches2[1].Direction);
            // A zero normal means the straight direction is parallel to a second-pair branch.
            if (normal1.IsZeroLength || normal2.IsZeroLength)
            {
                return false;
            }

            // Equal unit normals mean both second-pair branches lie in the same half-plane bounded
            // by the straight line, which is rejected.
            if ((normal1.Normalize() - normal2.Normalize()).IsZeroLength)
            {
                return false;
            }

            // The angles are accepted within 1 degree of 90 or 180.
            var angle1 = direction.AngleTo(normal1).ToDegrees();
            var angle2 = direction.AngleTo(normal2).ToDegrees();
            if ((angle1.EqualsWithEpsilon(90, 1) || angle1.EqualsWithEpsilon(180, 1))
                && (angle2.EqualsWithEpsilon(90, 1) || angle2.EqualsWithEpsilon(180, 1)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Возвращает первый угол в градусах.
        /// </summary>
        public static double GetFirstAngleInDegrees(IBiplanarCrossJointBranches cross)
        {
            Guard.ThrowIf.Argument.IsNull(cross, nameof(cross));
            Guard.ThrowIf.Precondition.Failed(cross.Branches.Count == 4, "Invalid Branches count");
            // The value is 180 minus the angle between straight branch 0 and second-pair branch 2:
            // directions 120 degrees apart give 60. Rounding to whole degrees lets the
            // compatibility checks compare with a tiny epsilon.
            var angle = cross.Branches[0].Direction.AngleTo(cross.Branches[2].Direction);
            angle = 180d - angle.ToDegrees();
            return angle.Round(0);
        }

        /// <summary>
        ///     Возвращает второй угол в градусах.
        /// </summary>
        public static double GetSecondAngleInDegrees(IBiplanarCrossJointBranches cross)
        {
            Guard.ThrowIf.Argument.IsNull(cross, nameof(cross));
            Guard.ThrowIf.Precondition.Failed(cross.Branches.Count == 4, "Invalid Branches count");
            // The same rule is applied to branch 3: directions 150 degrees apart give 30.
            var angle = cross.Branches[0].Direction.AngleTo(cross.Branches[3].Direction);
            angle = 180d - angle.ToDegrees();
            return angle.Round(0);
        }

        /// <summary>
        ///     Возвращает третий угол в градусах.
        /// </summary>
        public static double GetThirdAngleInDegrees(IBiplanarCrossJointBranches cross)
        {
            Guard.ThrowIf.Argument.IsNull(cross, nameof(cross));
            Guard.ThrowIf.Precondition.Failed(cross.Branches.Count == 4, "Invalid Branches count");
            // The angle between the two second-pair branches is not taken from 180, so a 90-degree
            // spread stays 90.
            var angle = cross.Branches[2].Direction.AngleTo(cross.Branches[3].Direction);
            return angle.ToDegrees().Round(0);
        }

        /// <summary>
        ///     Вычисляет матрицу поворота от <paramref name="firstCross" /> к <paramref name="secondCross" />.
        /// </summary>
        public static bool TryGetRotationMatrix(
            IBiplanarCrossJointBranches firstCross,
            IBiplanarCrossJointBranches secondCross,
            out Matrix3d rotationMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(secondCross, nameof(secondCross));
            Guard.ThrowIf.Argument.IsNull(firstCross, nameof(firstCross));
            // Pipes are compared position by position, so both crosses must already be in the
            // order TryGetPipeBranches produces.
            var firstPipes = firstCross.Branches.Select(b => b.Pipe).ToList();
            var secondPipes = secondCross.Branches.Select(b => b.Pipe).ToList();
            var angle11 = firstCross.GetFirstAngleInDegrees();
            var angle12 = firstCross.GetSecondAngleInDegrees();
            var angle13 = firstCross.GetThirdAngleInDegrees();
            var angle21 = secondCross.GetFirstAngleInDegrees();
            var angle22 = secondCross.GetSecondAngleInDegrees();
            var angle23 = secondCross.GetThirdAngleInDegrees();
            // On a pipe or angle mismatch the method reports false with an empty matrix.
            if (!IsAnyCompatible(firstPipes, secondPipes, angle11, angle12, angle13, angle21, angle22, angle23))
            {
                rotationMatrix = new Matrix3d();
                return false;
            }

            // These are rounded angles from branch 2 to branch 3, measured with branch 0 as the
            // reference axis. A different value on the second cross means its second pair winds
            // the other way, so the basis is mirrored.
            var normal = firstCross.Branches[2].Direction.AngleTo(firstCross.Branches[3].Direction, firstCross.Branches[0].Direction).ToDegrees().Round(0);
            var normal2 = secondCross.Branches[2].Direction.AngleTo(secondCross.Branches[3].Direction, secondCross.Branches[0].Direction).ToDegrees().Round(0);
            var reversed = !normal.EqualsWithEpsilon(normal2, 0.00001);
            rotationMatrix = GetBasis(secondCross, reversed);
            return true;
        }

        /// <summary>
        /// Builds an orthonormal frame at the origin. The X axis is the negated branch 0 (branch 0
        /// itself when reversed), Z is X cross branch 3 normalized, and Y is Z cross X. Example:
        /// branch 0 (1,0,0) and branch 3 (0,1,0), not reversed, give X (-1,0,0), Z (0,0,-1) and Y
        /// (0,1,0).
        /// </summary>
        private static Matrix3d GetBasis(IJointBranches tee, bool reversed)
        {
            var axis1 = tee.Branches[0].Direction;
            var axis3 = tee.Branches[3].Direction;
            var axis0 = -axis1 * (reversed ? -1 : 1);
            var axis2 = axis0.CrossProduct(axis3).Normalize();
            var axis3_ = axis2.CrossProduct(axis0).Normalize();
            return new Matrix3d(Point3d.Zero, axis0, axis3_, axis2);
        }

        /// <summary>
        ///     Проверяет соответствие <paramref name="jointBranches" /> стороннему фитингу.
        /// </summary>
        public static bool IsCompatible(
            IBiplanarCrossJointBranches jointBranches,
            IDbFittingTubeJoint dbTubeJoint)
        {
            Guard.ThrowIf.Argument.IsNull(dbTubeJoint, nameof(dbTubeJoint));
            Guard.ThrowIf.Argument.IsNull(jointBranches, nameof(jointBranches));
            // The fitting's stored pipes and angles are matched against this cross's computed
            // ones, in branch order.
            var dbTubeJointPipes = dbTubeJoint.Branches.Pipes;
            var pipes = jointBranches.Branches.Select(b => b.Pipe).ToList();
            Guard.ThrowIf.Precondition.Failed(dbTubeJointPipes.Count == 4, "dbTubeJointPipes.Count == 4");
            Guard.ThrowIf.Precondition.Failed(pipes.Count == 4, "pipes.Count == 4");
            var angle1 = dbTubeJoint.FirstBranchAngle;
            var angle2 = dbTubeJoint.SecondBranchAngle;
            var angle3 = dbTubeJoint.ThirdBranchAngle;
            var newAngle1 = jointBranches.GetFirstAngleInDegrees();
            var newAngle2 = jointBranches.GetSecondAngleInDegrees();
            var newAngle3 = jointBranches.GetThirdAngleInDegrees();
            return IsAnyCompatible(dbTubeJointPipes, pipes, angle1, angle2, angle3, newAngle1, newAngle2, newAngle3);
        }

        private static bool IsAnyCompatible(
            IReadOnlyList<IDbPipe> firstPipes,
            IReadOnlyList<IDbPipe> secondPipes,
            double angle11,
            double angle12,
            double angle13,
            double angle21,
            double angle22,
            double angle23)
        {
            // Only the given branch order is tried; the new list holds secondPipes in their
            // original order.
            if (IsCompatible(firstPipes, new List<IDbPipe> { secondPipes[0], secondPipes[1], secondPipes[2], secondPipes[3] }, angle11, angle12, angle21, angle22, angle13, angle23))
            {
                return true;
            }

            return false;
        }

        private static bool IsCompatible(
            IReadOnlyList<IDbPipe> pipes1,
            IReadOnlyList<IDbPipe> pipes2,
            double angle11,
            double angle12,
            double angle21,
            double angle22,
            double angle13,
            double angle23)
        {
            // The pipes must match first, then each of the three angle pairs.
            if (!pipes1.EqualsCollection(pipes2))
            {
                return false;
            }

            // Computed angles are whole degrees, so a tolerance of 0.00001 amounts to exact
            // equality.
            if (!angle11.EqualsWithEpsilon(angle21, 0.00001))
            {
                return false;
            }

            if (!angle12.EqualsWithEpsilon(angle22, 0.00001))
            {
                return false;
            }

            if (!angle13.EqualsWithEpsilon(angle23, 0.00001))
            {
                return false;
            }

            return true;
        }
    }
}
