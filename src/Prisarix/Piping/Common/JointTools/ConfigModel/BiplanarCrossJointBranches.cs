/*
 * Models a four-branch cross whose branches lie in two planes. The constructor requires four
 * branches, and the kind, picture and order index are constants. The angle getters and rotation
 * matching forward to the static BiplanarCross helpers, which read branches by index. The angles
 * therefore depend on the branch order that BiplanarCross.TryGetPipeBranches fixes.
 */
namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    using System;
    using System.Collections.Generic;

    using Acad.Objects;

    using PipingDB.Fittings.Joints;

    using Utils;
    using Utils.Point3d;

    /// <summary>
    ///     Класс превычислений крестовины на разных плоскостях для точек вставки в трубопровод.
    /// </summary>
    public sealed class BiplanarCrossJointBranches : JointFittingBranches, IBiplanarCrossJointBranches
    {
        /// <summary>
        ///     Создаёт экземпляр класса <see cref="BiplanarCrossJointBranches" />.
        /// </summary>
        /// <param name="branches">Направления ветвей.</param>
        /// <param name="pipeJointsSystemItem">Представление нембора трубопроводов для введения стыков.</param>
        public BiplanarCrossJointBranches(
            IReadOnlyList<IPipeBranch> branches,
            IPipeJointsSystemItem pipeJointsSystemItem) : base(branches, pipeJointsSystemItem)
        {
            // The helpers index Branches[0] through Branches[3], so any other count is rejected at
            // construction.
            Guard.ThrowIf.Precondition.Failed(Branches.Count == 4, "Invalid branches count");
        }

        /// <inheritdoc />
        public override PipeJointType PipeJointKind => PipeJointType.BiplanarCross;

        /// <inheritdoc />
        public override Enum GetKindImage(IAutoOrientedObject jointObject)
        {
            return PipingDB.Images.BiplanarCross;
        }

        public override int GetKindOrderIndex(IAutoOrientedObject jointObject)
        {
            // The sort key is a constant that ignores jointObject; the angle joint uses 200.
            return 401;
        }

        /// <inheritdoc />
        public override string PipesDescription
        {
            get
            {
                var pipe0_ = Branches[0].Pipe;
                // When IsSamePipe holds, a single diameter and pipe name describe the joint.
                if (IsSamePipe)
                {
                    return $"Ду {pipe0_.Diameter}: [{pipe0_.ShortName}]";
                }

                var pipe1_ = Branches[1].Pipe;
                var pipe2_ = Branches[2].Pipe;
                var pipe3_ = Branches[3].Pipe;
                // Unlike the angle joint, all four diameters are printed even when they are equal,
                // as in "Ду 50-50-40-40: [a] - [b] - [c] - [d]".
                return $"Ду {pipe0_.Diameter}-{pipe1_.Diameter}-{pipe2_.Diameter}-{pipe3_.Diameter}:" +
                       $" [{pipe0_.ShortName}] - [{pipe1_.ShortName}] - [{pipe2_.ShortName}] - [{pipe3_.ShortName}]";
            }
        }

        public override bool TryGetRotationMatrix(JointBranches jointBranches, out Matrix3d rotationMatrix)
        {
            // Only another biplanar cross can be matched. Any other kind yields false with an
            // empty matrix.
            if (jointBranches is not BiplanarCrossJointBranches tee)
            {
                rotationMatrix = new Matrix3d();
                return false;
            }

            // The helper checks compatibility first, then builds the matrix from the other cross's
            // branches.
            return BiplanarCross.TryGetRotationMatrix(this, tee, out rotationMatrix);
        }

        /// <inheritdoc />
        public override IPipeJointBaseItem CreateJointItem(bool isAutoOriented) =>
            new PipeJointBiplanarCrossItem(this, isAutoOriented);

        /// <inheritdoc />
        public double GetFirstAngleInDegrees()
        {
            // The helper returns the value rounded to whole degrees.
            return BiplanarCross.GetFirstAngleInDegrees(this);
        }

        /// <inheritdoc />
        public double GetSecondAngleInDegrees()
        {
            return BiplanarCross.GetSecondAngleInDegrees(this);
        }

        /// <inheritdoc />
        public double GetThirdAngleInDegrees()
        {
            return BiplanarCross.GetThirdAngleInDegrees(this);
        }
    }
}
