/*
 * Describes a gag joint on a single branch. The constructor enforces exactly one branch, and fixed
 * answers give the kind, image and order index. The label names the one pipe. Rotation matching
 * uses PipeOpenAngleOrDeadEnd with its flag set to false, and CreateJointItem returns a
 * PipeJointGagItem.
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
    /// Заглушка.
    /// </summary>
    public sealed class GagJointBranches : JointFittingBranches, IReducerJointBranches, IStraightFixtureJointBranches
    {
        /// <inheritdoc />
        public GagJointBranches(IReadOnlyList<IPipeBranch> branches,
            IPipeJointsSystemItem pipeJointsSystemItem) : base(branches, pipeJointsSystemItem)
        {
            // Exactly one branch is required, so PipesDescription can read Branches[0] without
            // consulting IsSamePipe.
            Guard.ThrowIf.Precondition.Failed(Branches.Count == 1, "Invalid branches count");
        }

        /// <inheritdoc />
        public override PipeJointType PipeJointKind => PipeJointType.Gag;

        /// <inheritdoc />
        public override Enum GetKindImage(IAutoOrientedObject jointObject)
        {
            return Images.Gag;
        }

        /// <inheritdoc />
        public override int GetKindOrderIndex(IAutoOrientedObject jointObject)
        {
            return 100;
        }

        /// <inheritdoc />
        public override string PipesDescription
        {
            get
            {
                var pipe1 = Branches[0].Pipe;
                // For example, a pipe of diameter 25 named A gives "Ду 25: [A]".
                return $"Ду {pipe1.Diameter}: [{pipe1.ShortName}]";
            }
        }

        /// <inheritdoc />
        public override bool TryGetRotationMatrix(JointBranches jointBranches, out Matrix3d rotationMatrix)
        {
            rotationMatrix = new Matrix3d();
            // Any argument that is not a gag joint leaves the zero-initialised matrix and returns
            // false.
            if (!(jointBranches is GagJointBranches gagJointBranches))
            {
                return false;
            }

            if (PipeOpenAngleOrDeadEnd.TryGetRotationMatrix(this, gagJointBranches, false, out rotationMatrix))
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public override IPipeJointBaseItem CreateJointItem(bool isAutoOriented)
        {
            return new PipeJointGagItem(this, isAutoOriented);
        }
    }
}
