/*
 * Describes a two-branch reducer joint. The constructor rejects any branch count other than two.
 * The overrides supply the joint kind, its image and order index, a pipe label, rotation matching
 * against another reducer, and the joint item built from these branches. Branch 0 is the main pipe
 * and branch 1 the output.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
	public sealed class ReducerJointBranches : JointFittingBranches, IReducerJointBranches, IStraightFixtureJointBranches
	{
		/// <summary>
		///подключения, начиная с бокового(либо входного при одинаковых патрубках) 
		/// </summary>
		public ReducerJointBranches
		(
			IReadOnlyList<IPipeBranch> branches,
			IPipeJointsSystemItem pipeJointsSystemItem
		)
			: base(branches, pipeJointsSystemItem)
		{
			//подключения, начиная с бокового(либо входного при одинаковых патрубках)
			Guard.ThrowIf.Precondition.Failed(Branches.Count == 2, "Invalid branches count");
		}

		public override PipeJointType PipeJointKind => PipeJointType.Reducer;

		public override Enum GetKindImage(IAutoOrientedObject jointObject) => PipingDB.Images.PipeReducer2;

		public override int GetKindOrderIndex(IAutoOrientedObject jointObject) => 101;

		public override string PipesDescription
		{
			get
			{
				// If both ends use the same pipe, only one name is printed. Otherwise diameters
				// within 0.01 are shown once: 50 and 50.005 give "Ду 50: [A] - [B]", while 50 and
				// 40 give "Ду 50-40: [A] - [B]".
				var main = Branches[0].Pipe;
				if (IsSamePipe)
				{
					return $"Ду {main.Diameter}: [{main.ShortName}]";
				}

				var output = Branches[1].Pipe;
				if (main.Diameter.EqualsWithEpsilon(output.Diameter, 0.01))
				{
					return $"Ду {main.Diameter}: [{main.ShortName}] - [{output.ShortName}]";
				}

				return $"Ду {main.Diameter}-{output.Diameter}: [{main.ShortName}] - [{output.ShortName}]";
			}
		}

		public override bool TryGetRotationMatrix(JointBranches jointBranches, out Matrix3d rotationMatrix)
		{
			rotationMatrix = new Matrix3d();
			// Only another reducer can match; any other kind keeps the zero-initialized matrix and
			// returns false.
			if (!(jointBranches is ReducerJointBranches branchesForCompare))
			{
				return false;
			}

			// The false argument is passed to the shared two-branch matcher, which must assign
			// rotationMatrix whether or not it succeeds.
			if (PipeOpenAngleOrDeadEnd.TryGetRotationMatrix(this, branchesForCompare, false, out rotationMatrix))
			{
				return true;
			}

			return false;
		}

		public override IPipeJointBaseItem CreateJointItem(bool isAutoOriented)
		{
			return new PipeJointReducerItem(this, isAutoOriented);
		}
	}
}
