/*
 * Static checks and basis building for joints with one branch (a dead end) or two nearly opposite
 * branches. CheckBranchesDirections is the shared gate: no direction may be zero-length, and with
 * two or more branches the first two must be more than 179° apart. TryGetPipeBranches applies that
 * gate and orders branches by diameter, largest first. TryGetRotationMatrix applies IsCompatible
 * and then builds a basis from the second fixture's first branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
	public static class PipeOpenAngleOrDeadEnd
	{

		public static bool TryGetPipeBranches(IReadOnlyList<IPipeBranch> pipeBranches, out List<IPipeBranch> sortedBranches)
		{
			Guard.ThrowIf.Argument.IsNull(pipeBranches, nameof(pipeBranches));
			if (!CheckBranchesDirections(pipeBranches))
			{
				sortedBranches = new();
				return false;
			}
			sortedBranches = pipeBranches.OrderByDescending(b => b.Pipe.Diameter).ToList();
			return true;
		}

		public static bool TryGetRotationMatrix(IStraightFixtureJointBranches firstFixture, IStraightFixtureJointBranches secondFixture, bool directOnlyUp, out Matrix3d rotationMatrix)
        {
			rotationMatrix = new();
			if (IsCompatible(firstFixture, secondFixture))
			{
				rotationMatrix = GetBasis(secondFixture,  directOnlyUp);				
				return true;
			}
			return false;
		}

		static Matrix3d GetBasis(IJointBranches branches, bool directOnlyUp)
		{			
			var start = branches.Branches[0].Direction;
			// z points against the first branch, and x and y complete a right-handed set. For
			// direction (1,0,0): z = (-1,0,0), x = (0,-1,0), y = (0,0,1).
			Point3d z = -start.Normalize(), x, y;
            var globalZ = Point3d.AxeZ;
            x = globalZ.CrossProduct(z);
			y = z.CrossProduct(x);
			// A vertical branch makes z parallel to global Z, so the cross products vanish and
			// fixed axes are used instead. z becomes +Z if directOnlyUp is set or IsCodirectional
			// reports z along AxeZ; otherwise z becomes -Z.
			if (y.IsZeroLength || x.IsZeroLength)
			{
				if (directOnlyUp || MathUtils.IsCodirectional(Point3d.AxeZ, z))
				{
					(z, x, y) = (Point3d.AxeZ, Point3d.AxeY, -Point3d.AxeX) ;
				}
				else
				{
					(z, x, y) = (-Point3d.AxeZ, Point3d.AxeY, Point3d.AxeX);
				}
			}
			return new(Point3d.Zero, z, x, y);
		}

		static bool IsCompatible(IStraightFixtureJointBranches firstFixture, IStraightFixtureJointBranches secondFixture)
		{
			Guard.ThrowIf.Argument.IsNull(secondFixture, nameof(secondFixture));
			Guard.ThrowIf.Argument.IsNull(firstFixture, nameof(firstFixture));
			
			if(firstFixture.Branches.Count != secondFixture.Branches.Count)
            {
				return false;
            }
			if(!CheckBranchesDirections(secondFixture.Branches))
            {
				return false;
            }
			// A single branch needs the same pipe, two branches match in either order, and any
			// other count is incompatible.
			if (firstFixture.Branches.Count == 1)
			{
				return firstFixture.Branches[0].Pipe == secondFixture.Branches[0].Pipe;
			}
			else if (firstFixture.Branches.Count == 2)
			{
				if (firstFixture.Branches[0].Pipe == secondFixture.Branches[0].Pipe && firstFixture.Branches[1].Pipe == secondFixture.Branches[1].Pipe)
				{
					return true;
				}
				if (firstFixture.Branches[0].Pipe == secondFixture.Branches[1].Pipe && firstFixture.Branches[1].Pipe == secondFixture.Branches[0].Pipe)
				{
					return true;
				}
			}
			return false;
		}

		static bool CheckBranchesDirections(IReadOnlyList<IPipeBranch> pipeBranches)
        {
			if(pipeBranches.Any(b => b.Direction.IsZeroLength))
            {
				return false;
            }
			var count = pipeBranches.Count;
			if(count == 1)
            {
				return true;
			}
			// Only the first two directions are compared. Exactly opposite is 180°, so any angle
			// up to 179° fails.
			if(pipeBranches[0].Direction.AngleTo(pipeBranches[1].Direction).ToDegrees() <= 179.0)
            {
				return false;
            }
			return true;
		}

	}
}
