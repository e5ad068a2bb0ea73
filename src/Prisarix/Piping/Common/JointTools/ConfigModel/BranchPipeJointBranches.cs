/*
 * Describes a joint where a pipe branches off, on exactly two branches. The constructor enforces
 * the branch count, and fixed answers give the joint's kind, image and order index.
 * PipesDescription builds a label from the two pipes. Rotation matching is handed to
 * PipeOpenAngleOrDeadEnd, and CreateJointItem wraps the instance in a PipeJointBranchPipeItem.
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
    /// <summary>
    /// Ответвление трубопровода.
    /// </summary>
    public sealed class BranchPipeJointBranches : JointFittingBranches, IReducerJointBranches,
        IStraightFixtureJointBranches
    {
        /// <inheritdoc />
        public BranchPipeJointBranches(IReadOnlyList<IPipeBranch> branches,
            IPipeJointsSystemItem pipeJointsSystemItem) : base(branches, pipeJointsSystemItem)
        {
            // Branches was set and null-checked by the base constructor. Any count other than two
            // fails here, which keeps the Branches[0] and Branches[1] reads below in range.
            Guard.ThrowIf.Precondition.Failed(Branches.Count == 2, "Invalid branches count");
        }

        /// <inheritdoc />
        public override PipeJointType PipeJointKind => PipeJointType.Branch;

        /// <inheritdoc />
        public override Enum GetKindImage(IAutoOrientedObject jointObject)
        {
            return Images.BranchPipeJoint;
        }

        /// <inheritdoc />
        public override int GetKindOrderIndex(IAutoOrientedObject jointObject)
        {
            return 102;
        }

        /// <inheritdoc />
        public override string PipesDescription
        {
            get
            {
                var pipe1 = Branches[0].Pipe;
                // When both branches run on one pipe, the label names it once, e.g. "Ду 50: [A]".
                if (IsSamePipe)
                {
                    return $"Ду {pipe1.Diameter}: [{pipe1.ShortName}]";
                }

                var pipe2 = Branches[1].Pipe;
                // Diameters closer than 0.01 count as equal and are printed once. For example, 50
                // and 50.005 give "Ду 50: [A] - [B]", while 50 and 32 fall through to "Ду 50-32:
                // [A] - [B]".
                if (pipe1.Diameter.EqualsWithEpsilon(pipe2.Diameter, 0.01))
                {
                    return $"Ду {pipe1.Diameter}: [{pipe1.ShortName}] - [{pipe2.ShortName}]";
                }

                return $"Ду {pipe1.Diameter}-{pipe2.Diameter}: [{pipe1.ShortName}] - [{pipe2.ShortName}]";
            }
        }

        /// <inheritdoc />
        public override bool TryGetRotationMatrix(JointBranches jointBranches, out Matrix3d rotationMatrix)
        {
            rotationMatrix = new Matrix3d();
            // Only another joint of this class can match. Any other kind returns false and leaves
            // the zero-initialised matrix.
            if (!(jointBranches is BranchPipeJointBranches branchJoint))
            {
                return false;
            }

            // The flag passed here is false, whereas FixtureJointBranches calls the same helper
            // with true.
            if (PipeOpenAngleOrDeadEnd.TryGetRotationMatrix(this, branchJoint, false, out rotationMatrix))
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public override IPipeJointBaseItem CreateJointItem(bool isAutoOriented)
        {
            return new PipeJointBranchPipeItem(this, isAutoOriented);
        }
    }
}
