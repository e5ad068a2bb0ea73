/*
 * Recognises a straight tee among three pipe branches and compares two tees for placement.
 * TryGetPipeBranches orders the branches as the run branch with the larger angle to the side, the
 * other run branch, then the side branch. GetBasis, IsAnyTeeCompatible and GetAngleInDegrees index
 * branches 0, 1 and 2 in that layout. Two tees match when their side pipes are the same and either
 * their run pipes and angles match, or their run pipes are swapped and their angles sum to 180.
 * The matrix is then built from the second tee's geometry.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
	/// <summary>
	///     прямой тройник
	/// </summary>
	public static class StraightTee
	{
		public static bool TryGetPipeBranches(IReadOnlyList<IPipeBranch> pipeBranches, out List<IPipeBranch> sortedBranches)
		{
			Guard.ThrowIf.Argument.IsNull(pipeBranches, nameof(pipeBranches));
			//Три патрубка считаем что прямомй Тройник.
			if (!CheckBranchesDirections(pipeBranches))
			{
				sortedBranches = new List<IPipeBranch>();
				return false;
			}

			// The straight run is the first pair of branches more than 179° apart, and the
			// remaining branch is the side.
			if (TryGetFirstPairOfStraightBranches(pipeBranches, out sortedBranches))
			{
				var outBranch = pipeBranches.Except(sortedBranches).FirstOrDefault();
				var angleBase0 = sortedBranches[0].Direction.AngleTo(outBranch.Direction).ToDegrees().Round(0);
				var angleBase1 = sortedBranches[1].Direction.AngleTo(outBranch.Direction).ToDegrees().Round(0);

				// Index 0 gets the run branch with the larger whole-degree angle to the side. For
				// example, runs along +X and -X with the side 45° from +X give angles 45 and 135,
				// so the list is reversed to put -X first.
				if (angleBase0 < angleBase1)
				{
					sortedBranches.Reverse();
				}

				sortedBranches.Add(outBranch);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Indexes the first three branches, so it needs at least three. It fails if any direction
		/// is zero-length or if any two of the three directions are identical.
		/// </summary>
		private static bool CheckBranchesDirections(IReadOnlyList<IPipeBranch> pipeBranches)
		{
			//Считаем что длина направления ноль, если старый формат
			if (pipeBranches.Any(b => b.Direction.IsZeroLength))
			{
				return false;
			}

			if ((pipeBranches[0].Direction - pipeBranches[1].Direction).IsZeroLength)
			{
				return false;
			}

			if ((pipeBranches[0].Direction - pipeBranches[2].Direction).IsZeroLength)
			{
				return false;
			}

			if ((pipeBranches[1].Direction - pipeBranches[2].Direction).IsZeroLength)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Compares every ordered pair, skipping a branch paired with itself (by Equals). It
		/// returns the first pair, in enumeration order, whose directions differ by more than 179°;
		/// on failure the list stays empty.
		/// </summary>
		public static bool TryGetFirstPairOfStraightBranches(IReadOnlyCollection<IPipeBranch> pipeBranches,
			out List<IPipeBranch> resultBranches)
		{
			resultBranches = new List<IPipeBranch>();
			foreach (var pipeBranch1 in pipeBranches)
			{
				foreach (var pipeBranch2 in pipeBranches)
				{
					if (pipeBranch1.Equals(pipeBranch2))
					{
						continue;
					}

					if (pipeBranch1.Direction.AngleTo(pipeBranch2.Direction).ToDegrees() <= 179)
					{
						continue;
					}
					
					resultBranches.Add(pipeBranch1);
					resultBranches.Add(pipeBranch2);
					return true;
				}
			}

			return false;
		}

		public static bool TryGetRotationMatrix(ITeeJointBranches firstTee, ITeeJointBranches secondTee, out Matrix3d rotationMatrix)
		{
			Guard.ThrowIf.Argument.IsNull(secondTee, nameof(secondTee));
			Guard.ThrowIf.Argument.IsNull(firstTee, nameof(firstTee));
			if (!IsAnyTeeCompatible(firstTee, secondTee, out var reversed))
			{
				rotationMatrix = new Matrix3d();
				return false;
			}

			// The basis always comes from the second tee; the first tee only decides compatibility
			// and orientation.
			rotationMatrix = GetBasis(secondTee, reversed);

			return true;
		}

		/// <summary>
		/// The first axis points against branch 0, or along it when reversed. The third axis is the
		/// normal to the plane of branches 0 and 2, and the second lies in that plane. With branch
		/// 0 along +X, branch 2 along +Y and no reversal, the axes are -X, +Y and -Z.
		/// </summary>
		private static Matrix3d GetBasis(IJointBranches tee, bool reversed)
		{
			var direction1 = tee.Branches[0].Direction;
			var direction2 = tee.Branches[2].Direction;
			var sideBranchVector = -direction1.Normalize() * (reversed ? -1 : 1);

			var subtract = sideBranchVector.CrossProduct(direction2).Normalize();

			var resultCross = subtract.CrossProduct(sideBranchVector).Normalize();
			var rotationMatrix = new Matrix3d(Point3d.Zero, sideBranchVector, resultCross, subtract);

			return rotationMatrix;
		}

		private static bool IsAnyTeeCompatible(ITeeJointBranches firstTee, ITeeJointBranches secondTee, out bool reversed)
		{
			//проверяем общий коллектор
			reversed = false;
			// Returns early when the side pipes differ; IsCompatible repeats this check for
			// callers that pass pipe lists directly.
			if (firstTee.Branches[2].Pipe != secondTee.Branches[2].Pipe)
			{
				return false;
			}

			var firstPipes = firstTee.Branches.Select(x => x.Pipe).ToList();
			var secondPipes = secondTee.Branches.Select(x => x.Pipe).ToList();

			var firstAngle = GetAngleInDegrees(firstTee);
			var secondAngle = GetAngleInDegrees(secondTee);

			return IsCompatible(firstPipes, secondPipes, firstAngle, secondAngle, out reversed);
		}

		/// <summary>
		/// Pipes are compared with ==. A swapped match needs complementary angles: a first tee at
		/// 45° with run pipes A,B matches a second tee at 135° with run pipes B,A, and reversed is
		/// set.
		/// </summary>
		public static bool IsCompatible(IReadOnlyList<IDbPipe> firstPipes, IReadOnlyList<IDbPipe> secondPipes,
			double firstAngle, double secondAngle, out bool reversed)
		{
			reversed = false;
			if (firstPipes[2] != secondPipes[2])
			{
				return false;
			}

			if (firstPipes[0] == secondPipes[0]
			    && firstPipes[1] == secondPipes[1]
			    && firstAngle.EqualsWithEpsilon(secondAngle))
			{
				return true;
			}

			if (firstPipes[0] == secondPipes[1]
			    && firstPipes[1] == secondPipes[0]
			    && (180 - firstAngle).EqualsWithEpsilon(secondAngle))
			{
				reversed = true;
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Returns 180 minus the angle between branch 0 and the side branch, rounded to whole
		/// degrees. A side 45° from branch 0's direction gives 135; a perpendicular side gives 90.
		/// </summary>
		public static double GetAngleInDegrees(ITeeJointBranches teeBranches) 
		{
			Guard.ThrowIf.Precondition.Failed(teeBranches.Branches.Count == 3, "Invalid teeBranches count");
			var currentTeeBranches = teeBranches.Branches;
			var angle = currentTeeBranches[0].Direction.AngleTo(currentTeeBranches[2].Direction);
			angle = 180 - angle.ToDegrees();
			return angle.Round(0);
		}
	}
}
