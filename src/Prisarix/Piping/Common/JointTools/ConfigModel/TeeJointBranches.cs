/*
 * Describes a three-branch tee joint; the constructor rejects any other branch count. The
 * overrides give the joint kind, image, order index and pipe label. Rotation matching accepts only
 * another tee and defers to StraightTee for compatibility and the basis, and GetAngleInDegrees
 * also defers to StraightTee.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Objects;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
	/// <summary>
	///     описывает подключения к тройнику, начиная с входа
	///     0 - выход входного направления
	///     1 - выход проходного направления
	///     2 - выход бокового направления
	/// </summary>
	public sealed class TeeJointBranches : JointFittingBranches, ITeeJointBranches
	{
		public TeeJointBranches
		(
			IReadOnlyList<IPipeBranch> branches,
			IPipeJointsSystemItem pipeJointsSystemItem
		) : base(
			branches, pipeJointsSystemItem)
		{
			Guard.ThrowIf.Precondition.Failed(Branches.Count == 3, "Invalid branches count");
		}

		public override PipeJointType PipeJointKind => PipeJointType.Tee;

		public override Enum GetKindImage(IAutoOrientedObject jointObject) => PipingDB.Images.fitDnDnDn;

		public override int GetKindOrderIndex(IAutoOrientedObject jointObject) => 300;

		public override string PipesDescription
		{
			get
			{
				// When the pipes differ, the label lists branches 0, 2 and 1 (inlet, side, then
				// run outlet), so diameters 50, 25 and 40 read "Ду 50-25-40: ...".
				var main = Branches[0].Pipe;
				if (IsSamePipe)
				{
					return $"Ду {main.Diameter}: [{main.ShortName}]";
				}

				var output = Branches[1].Pipe;
				var side = Branches[2].Pipe;
				return $"Ду {main.Diameter}-{side.Diameter}-{output.Diameter}: [{main.ShortName}] - [{side.ShortName}] - [{output.ShortName}]";
			}
		}

		public override bool TryGetRotationMatrix(JointBranches jointBranches, out Matrix3d rotationMatrix)
		{
			// Any other joint kind cannot match and gets a zero-initialized matrix.
			if (!(jointBranches is TeeJointBranches jointsGroupForCompare))
			{
				rotationMatrix = new Matrix3d();
				return false;
			}

			return StraightTee.TryGetRotationMatrix(this, jointsGroupForCompare, out rotationMatrix);
		}

		public override IPipeJointBaseItem CreateJointItem(bool isAutoOriented)
		{
			return new PipeJointTeeItem(this, isAutoOriented);
		}

		public double GetAngleInDegrees()
		{
			return StraightTee.GetAngleInDegrees(this);
		}
	}
}
