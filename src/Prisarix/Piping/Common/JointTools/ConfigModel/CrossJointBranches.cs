/*
 * Describes a cross joint on exactly four branches. The constructor enforces the count, and fixed
 * answers give the kind, image and order index. The label lists every pipe. Rotation matching and
 * both angle queries delegate to PlaneCross with this instance, and CreateJointItem wraps it in a
 * PipeJointCrossItem.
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
    /// Крест.
    /// </summary>
    public sealed class CrossJointBranches : JointFittingBranches, ICrossJointBranches
    {       
        /// <inheritdoc />
        public CrossJointBranches(IReadOnlyList<IPipeBranch> branches,
            IPipeJointsSystemItem pipeJointsSystemItem)
            : base(branches, pipeJointsSystemItem)
        {
            // Four branches are required, which keeps the indexes 0 to 3 read by PipesDescription
            // in range.
            Guard.ThrowIf.Precondition.Failed(Branches.Count == 4, "Invalid branches count");
        }

        /// <inheritdoc />
        public override PipeJointType PipeJointKind => PipeJointType.Cross;

        /// <inheritdoc />
        public override Enum GetKindImage(IAutoOrientedObject jointObject)
        {
            return Images.CrossPipeJoint;
        }

        /// <inheritdoc />
        public override int GetKindOrderIndex(IAutoOrientedObject jointObject)
        {
            return 400;
        }

        /// <inheritdoc />
        public override string PipesDescription
        {
            get
            {
                var pipe1 = Branches[0].Pipe;
                // IsSamePipe holds only when all four branches share one pipe; in that case a
                // single diameter and name are shown.
                if (IsSamePipe)
                {
                    return $"Ду {pipe1.Diameter}: [{pipe1.ShortName}]";
                }

                var pipe2 = Branches[1].Pipe;
                var pipe3 = Branches[2].Pipe;
                var pipe4 = Branches[3].Pipe;
                // Unlike the two-branch kinds, there is no tolerance merge of equal diameters
                // here. Four pipes of 50, 50, 32 and 25 print as "Ду 50-50-32-25: [A] - [B] - [C]
                // - [D]", in branch order.
                return
                    $"Ду {pipe1.Diameter}-{pipe2.Diameter}-{pipe3.Diameter}-{pipe4.Diameter}: [{pipe1.ShortName}] - [{pipe2.ShortName}] - [{pipe3.ShortName}] - [{pipe4.ShortName}]";
            }
        }

        /// <inheritdoc />
        public override bool TryGetRotationMatrix(JointBranches jointBranches, out Matrix3d rotationMatrix)
        {
            // A non-cross argument yields a zero-initialised matrix and false. Otherwise
            // PlaneCross decides both the result and the matrix.
            if (!(jointBranches is CrossJointBranches crossJointBranches))
            {
                rotationMatrix = new Matrix3d();
                return false;
            }

            return PlaneCross.TryGetRotationMatrix(this, crossJointBranches, out rotationMatrix);
        }

        /// <inheritdoc />
        public override IPipeJointBaseItem CreateJointItem(bool isAutoOriented)
        {
            return new PipeJointCrossItem(this, isAutoOriented);
        }

        /// <inheritdoc />
        public double GetFirstAngleInDegrees()
        {
            // Both angle queries pass this whole joint to PlaneCross and return its answer
            // unchanged.
            return PlaneCross.GetFirstAngleInDegrees(this);
        }

        /// <inheritdoc />
        public double GetSecondAngleInDegrees()
        {
            return PlaneCross.GetSecondAngleInDegrees(this);
        }
    }
}
