/*
 * Models a two-branch angle joint fitting. The constructor enforces exactly two branches, and the
 * overrides supply the joint kind, picture, sort position, pipe summary text, joint item and
 * rotation towards another angle joint. Angle measurement and rotation matching are delegated to
 * PipeAngle, and a rotation is only sought when the other joint is also an AngleJointBranches.
 */
namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    using System;
    using System.Collections.Generic;

    using Acad.Objects;

    using Extensions;
    using PipingDB=Prisarix.PipingDB;
    using PipingDB.Fittings.Joints;

    using Utils;
    using Utils.Point3d;

    using WS.DbObjects;

    /// <summary>
    /// Класс превычислений углового фитинга для точек вставки в трубопровод.
    /// </summary>
    public sealed class AngleJointBranches : JointFittingBranches, IAngleJointBranches
    {
        /// <summary>
        /// Класс превычислений углового фитинга для точек вставки в трубопровод.
        /// </summary>
        public AngleJointBranches(
            IReadOnlyList<IPipeBranch> branches,
            IPipeJointsSystemItem pipeJointsSystemItem) : base(branches, pipeJointsSystemItem)
        {
            // Every member below reads Branches[0] and Branches[1], so any other count is rejected
            // at construction.
            Guard.ThrowIf.Precondition.Failed(Branches.Count == 2, "Invalid branches count");
        }

        /// <inheritdoc />
        public override PipeJointType PipeJointKind => PipeJointType.Angle;

        /// <inheritdoc />
        public override Enum GetKindImage(IAutoOrientedObject jointObject)
        {
            return PipingDB.Images.Angle;
        }

        public override int GetKindOrderIndex(IAutoOrientedObject jointObject)
        {
            // The sort key is a constant that ignores jointObject; the biplanar cross uses 401.
            return 200;
        }

        /// <inheritdoc />
        public override string PipesDescription
        {
            get
            {
                var dbPipe1 = Branches[0].Pipe;
                // When IsSamePipe holds, only the first branch's pipe is described, as in "Ду 50:
                // [name]".
                if (IsSamePipe)
                {
                    return $"Ду {dbPipe1.Diameter}: [{dbPipe1.ShortName}]";
                }

                var dbPipe2 = Branches[1].Pipe;
                // Diameters within 0.01 of each other are printed once: 50 and 50.005 give "Ду 50:
                // [a] - [b]", while 50 and 40 give "Ду 50-40: [a] - [b]". Both pipe names are
                // listed either way.
                return dbPipe1.Diameter.EqualsWithEpsilon(dbPipe2.Diameter, 0.01)
                    ? $"Ду {dbPipe1.Diameter}: [{dbPipe1.ShortName}] - [{dbPipe2.ShortName}]"
                    : $"Ду {dbPipe1.Diameter}-{dbPipe2.Diameter}: [{dbPipe1.ShortName}] - [{dbPipe2.ShortName}]";
            }
        }

        public override bool TryGetRotationMatrix(JointBranches jointBranches, out Matrix3d rotationMatrix)
        {
            // The out parameter needs a value on every path, so an empty matrix is assigned before
            // the early return.
            rotationMatrix = new Matrix3d();
            if (jointBranches is not AngleJointBranches angleBranch)
            {
                return false;
            }

            // A failure in PipeAngle is passed on as false, and rotationMatrix keeps whatever
            // PipeAngle wrote to it.
            if (PipeAngle.TryGetRotationMatrix(this, angleBranch, out rotationMatrix))
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public override IPipeJointBaseItem CreateJointItem(bool isAutoOriented) => new PipeJointAngleItem(this, isAutoOriented);

        /// <summary>
        ///     Возвращает угол в градусах.
        /// </summary>
        public double GetAngleInDegrees()
        {
            return PipeAngle.GetAngleInDegrees(this);
        }
    }
}
