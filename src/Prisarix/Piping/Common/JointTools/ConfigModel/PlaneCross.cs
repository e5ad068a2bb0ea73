/*
 * Recognises a flat four-branch cross and matches it against another cross or a database joint.
 * TryGetPipeBranches finds a straight pair with StraightTee and puts the remaining two after it.
 * It accepts only when all four branches lie in one plane with the other two on opposite sides of
 * the run. GetFirstAngleInDegrees and GetSecondAngleInDegrees measure branches 2 and 3 against
 * branch 0. IsAnyCompatible compares pipes and these angles over four branch orderings, and
 * GetBasis then builds a rotation from the second cross.
 */
using Prisarix.WS.DbObjects;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using Prisarix.Extensions;
using System.Linq;
using System;
using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
	public static class PlaneCross
	{

		public static bool TryGetPipeBranches(IReadOnlyList<IPipeBranch> branches, out List<IPipeBranch> sortedBranches)
		{
			Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));
			Guard.ThrowIf.Precondition.Failed(branches.Count == 4, "Invalid Branches count");

			sortedBranches = new();

			if (branches.Any(b => b.Direction.IsZeroLength))
			{
				return false;
			}

			if (StraightTee.TryGetFirstPairOfStraightBranches(branches, out var branches1))
			{
				Guard.ThrowIf.Variable.IsNull(branches1, nameof(branches1));

				// These are the two branches not in the straight pair, kept in their input order.
				var branches2 = branches.Except(branches1).ToList();

				if (!IsOnePlane(branches1, branches2))
				{
					return false;
				}

				SortFirstBranches(ref branches1, ref branches2);

				var dir1 = branches1[0].Direction;
				var dir2 = branches1[1].Direction;

				if (CheckBranchesDirections(dir1, branches2) && CheckBranchesDirections(dir2, branches2))
				{
					sortedBranches.AddRange(branches1);
					sortedBranches.AddRange(branches2);
					return true;
				}
			}

			return false;
		}

		public static bool IsOnePlane(IReadOnlyList<IPipeBranch> branches1, IReadOnlyList<IPipeBranch> branches2)
		{
			var dir1a = branches1[0].Direction;
			var dir2a = branches2[0].Direction;
			var dir2b = branches2[1].Direction;
			// Both cross products are normal to the plane of branch 1a and another branch; they
			// point opposite ways only when the two other branches lie on either side within one
			// plane. For example, 1a = (1,0,0) with (0,1,0) and (0,-1,0) gives (0,0,1) and
			// (0,0,-1), which are 180° apart. Replacing the last branch with (0,0,1) gives a 90°
			// pair, which fails.
			var axe1 = dir1a.CrossProduct(dir2a);
			var axe2 = dir1a.CrossProduct(dir2b);

			if (axe1.IsZeroLength || axe2.IsZeroLength || axe1.AngleTo(axe2).ToDegrees() <= 170)
			{
				return false;
			}
			return true;
		}

		public static void SortFirstBranches(ref List<IPipeBranch> firstBranches, ref List<IPipeBranch> secondBranches)
		{
			// The order of the first pair matters only when the second pair is not itself
			// straight. The branch whose widest angle to the other two is larger then becomes the
			// first one.
			if (!StraightTee.TryGetFirstPairOfStraightBranches(secondBranches, out var _))
			{
				var angle11 = firstBranches[0].Direction.AngleTo(secondBranches[0].Direction).ToDegrees().Round(0);
				var angle12 = firstBranches[0].Direction.AngleTo(secondBranches[1].Direction).ToDegrees().Round(0);
				var angle21 = firstBranches[1].Direction.AngleTo(secondBranches[0].Direction).ToDegrees().Round(0);
				var angle22 = firstBranches[1].Direction.AngleTo(secondBranches[1].Direction).ToDegrees().Round(0);
				if (Math.Max(angle11, angle12) < Math.Max(angle21, angle22))
				{
					firstBranches.Reverse();
				}
			}
		}

		private static bool CheckBranchesDirections(Point3d direction, IReadOnlyList<IPipeBranch> branches2)
		{
			var axe1 = direction.CrossProduct(branches2[0].Direction);
			var axe2 = direction.CrossProduct(branches2[1].Direction);
			if (axe1.IsZeroLength || axe2.IsZeroLength)
			{
				return false;
			}
			// Equal unit axes mean both other branches sit on the same side of this direction,
			// which a cross does not allow.
			if ((axe1.Normalize() - axe2.Normalize()).IsZeroLength)
			{
				return false;
			}
			var angle1 = direction.AngleTo(axe1).ToDegrees();
			var angle2 = direction.AngleTo(axe2).ToDegrees();

			if (angle1.EqualsWithEpsilon(90.0, 1.0) || angle1.EqualsWithEpsilon(180.0, 1.0))
			{
				if (angle2.EqualsWithEpsilon(90.0, 1.0) || angle2.EqualsWithEpsilon(180.0, 1.0))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Первый угол крестовины в градусах
		/// </summary>
		public static double GetFirstAngleInDegrees(ICrossJointBranches cross)
		{
			Guard.ThrowIf.Argument.IsNull(cross, nameof(cross));
			Guard.ThrowIf.Precondition.Failed(cross.Branches.Count == 4, "Invalid Branches count");
	
			var angle = cross.Branches[0].Direction.AngleTo(cross.Branches[2].Direction);

			// Reported as the supplement of the angle between branches 0 and 2: branches 90° apart
			// give 90, and branches 60° apart give 120.
			angle = 180.0 - angle.ToDegrees();

			return angle.Round(0);
		}

		/// <summary>
		/// Второй угол крестовины в градусах
		/// </summary>
		public static double GetSecondAngleInDegrees(ICrossJointBranches cross)
		{
			Guard.ThrowIf.Argument.IsNull(cross, nameof(cross));
			Guard.ThrowIf.Precondition.Failed(cross.Branches.Count == 4, "Invalid Branches count");

			var angle = cross.Branches[0].Direction.AngleTo(cross.Branches[3].Direction);

			angle = 180.0 - angle.ToDegrees();

			return angle.Round(0);
		}

		public static bool TryGetRotationMatrix(ICrossJointBranches firstCross, ICrossJointBranches secondCross, out Matrix3d rotationMatrix)
		{
			Guard.ThrowIf.Argument.IsNull(secondCross, nameof(secondCross));
			Guard.ThrowIf.Argument.IsNull(firstCross, nameof(firstCross));

			var firstPipes = firstCross.Branches.Select(b => b.Pipe).ToList();
			var secondPipes = secondCross.Branches.Select(b => b.Pipe).ToList();

			// The pipe lists keep branch order, and IsAnyCompatible permutes them together with
			// these angles.
			var angle11 = firstCross.GetFirstAngleInDegrees();
			var angle12 = firstCross.GetSecondAngleInDegrees();
			var angle21 = secondCross.GetFirstAngleInDegrees();
			var angle22 = secondCross.GetSecondAngleInDegrees();

			if (!IsAnyCompatible(firstPipes, secondPipes, angle11, angle12, angle21, angle22))
			{
				rotationMatrix = new Matrix3d();
				return false;
			}

			rotationMatrix = GetBasis(secondCross, false);
			return true;
		}

		static Matrix3d GetBasis(IJointBranches tee, bool reversed)
		{
			var start = tee.Branches[0].Direction;
			var reverse = tee.Branches[2].Direction;
			// z runs against branch 0 (along it when reversed), y is normal to the plane of z and
			// branch 2, and x completes the set. For branch 0 = (1,0,0) and branch 2 = (0,1,0): z
			// = (-1,0,0), y = (0,0,-1), x = (0,1,0).
			var z = -start * (reversed ? -1 : 1);
			var y = z.CrossProduct(reverse).Normalize();
			var x = y.CrossProduct(z).Normalize();

			return new(Point3d.Zero, z, x, y);
		}

		public static bool IsCompatible(ICrossJointBranches jointBranches, IDbFittingTubeJoint dbTubeJoint)
		{
			Guard.ThrowIf.Argument.IsNull(dbTubeJoint, nameof(dbTubeJoint));
			Guard.ThrowIf.Argument.IsNull(jointBranches, nameof(jointBranches));

			var dbTubeJointPipes = dbTubeJoint.Branches.Pipes;
			var pipes = jointBranches.Branches.Select(b => b.Pipe).ToList();
			// Both sides must have exactly four pipes, because IsAnyCompatible indexes all four.
			Guard.ThrowIf.Precondition.Failed(dbTubeJointPipes.Count == 4, "dbTubeJointPipes.Count == 4");
			Guard.ThrowIf.Precondition.Failed(pipes.Count == 4, "pipes.Count == 4");

			var angle11 = dbTubeJoint.FirstBranchAngle;
			var angle12 = dbTubeJoint.SecondBranchAngle;
			var angle21 = jointBranches.GetFirstAngleInDegrees();
			var angle22 = jointBranches.GetSecondAngleInDegrees();

			return IsAnyCompatible(dbTubeJointPipes, pipes, angle11, angle12, angle21, angle22);
		}

		private static bool IsAnyCompatible(IReadOnlyList<IDbPipe> firstPipes, IReadOnlyList<IDbPipe> secondPipes, double angle11, double angle12, double angle21, double angle22)
		{
			// Tries four orderings of the second cross. The first is as given. Swapping the
			// straight pair turns each angle A into 180 - A, as when branch 1 is opposite branch
			// 0. Swapping the side pair swaps the two angles, and the last ordering does both. For
			// example, angles 60/80 are also tried as 120/100, 80/60 and 100/120.
			if (IsCompatible(firstPipes, new List<IDbPipe> { secondPipes[0], secondPipes[1], secondPipes[2], secondPipes[3] }, angle11, angle12, angle21, angle22))
			{
				return true;
			}

			if (IsCompatible(firstPipes, new List<IDbPipe> { secondPipes[1], secondPipes[0], secondPipes[2], secondPipes[3] }, angle11, angle12, 180 - angle21, 180 - angle22))
			{
				return true;
			}

			if (IsCompatible(firstPipes, new List<IDbPipe> { secondPipes[0], secondPipes[1], secondPipes[3], secondPipes[2] }, angle11, angle12, angle22, angle21))
			{
				return true;
			}

			if (IsCompatible(firstPipes, new List<IDbPipe> { secondPipes[1], secondPipes[0], secondPipes[3], secondPipes[2] }, angle11, angle12, 180 - angle22, 180 - angle21))
			{
				return true;
			}
			return false;
		}

		private static bool IsCompatible(IReadOnlyList<IDbPipe> pipes1, IReadOnlyList<IDbPipe> pipes2, double angle11, double angle12, double angle21, double angle22)
		{
			if (!pipes1.EqualsCollection(pipes2))
			{
				return false;
			}
			// Angles must agree within 0.00001, so in practice they must be equal.
			if (!angle11.EqualsWithEpsilon(angle21, 0.00001))
			{
				return false;
			}
			if (!angle12.EqualsWithEpsilon(angle22, 0.00001))
			{
				return false;
			}
			return true;
		}
	}
}
