/*
 * Describes a joint formed by a fixture or valve on one or two branches. It derives directly from
 * JointBranches rather than from the fitting base. Its kind name and order index therefore come
 * from the joint object's fixture record, mapped through PipeFixtureTypeHelper, instead of from a
 * fixed joint kind. Rotation matching goes through PipeOpenAngleOrDeadEnd with its flag set to
 * true, and CreateJointItem yields a PipeJointFixtureItem.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Соединение с фитингом или арматурой.
    /// </summary>
    public sealed class FixtureJointBranches : JointBranches, IStraightFixtureJointBranches
    {
        /// <inheritdoc />
        public FixtureJointBranches(IReadOnlyList<IPipeBranch> branches, IPipeJointsSystemItem pipeJointsSystemItem) :
            base(branches, pipeJointsSystemItem)
        {
            Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));
            var count = branches.Count;
            // Only one or two branches are allowed. Any other count throws
            // ArgumentOutOfRangeException, carrying the count text as its parameter name.
            if (count < 1 || count > 2)
            {
                count = branches.Count;
                throw new ArgumentOutOfRangeException(count.ToString());
            }
        }

        /// <inheritdoc />
        public override string GetKindName(IAutoOrientedObject jointObject)
        {
            // The joint object must be an IFixturePipeObject with a Db record. Otherwise dbElement
            // is null and the guard throws.
            var dbElement = (jointObject as IFixturePipeObject)?.Db;
            Guard.ThrowIf.Variable.IsNull(dbElement, nameof(dbElement));
            // The record's runtime type is mapped to a fixture type enum. That enum's string value
            // becomes the name, or an empty string when it has none.
            var enumValue = PipeFixtureTypeHelper.Convert(dbElement.GetType());
            return EnumManager.GetStringValue(enumValue) ?? string.Empty;
        }

        /// <inheritdoc />
        public override Enum GetKindImage(IAutoOrientedObject jointObject)
        {
            return Images.DnComponent;
        }

        /// <inheritdoc />
        public override int GetKindOrderIndex(IAutoOrientedObject jointObject)
        {
            var dbElement = (jointObject as IFixturePipeObject)?.Db;
            Guard.ThrowIf.Variable.IsNull(dbElement, nameof(dbElement));
            // The order index is 500 plus the enum's integer value; an enum value of 3 gives 503.
            // Fixtures therefore follow the order of their type enum from 500 upward.
            var index = (int)PipeFixtureTypeHelper.Convert(dbElement.GetType());
            return 500 + index;
        }

        /// <inheritdoc />
        public override string PipesDescription
        {
            get
            {
                var pipe1 = Branches[0].Pipe;
                // With a single branch, IsSamePipe is trivially true, so Branches[1] below is read
                // only when there are two branches.
                if (IsSamePipe)
                {
                    return $"Ду {pipe1.Diameter}: [{pipe1.ShortName}]";
                }

                var pipe2 = Branches[1].Pipe;
                // Diameters within 0.01 print once. For example, 50 and 50.005 give "Ду 50: [A] -
                // [B]", while 50 and 32 give "Ду 50-32: [A] - [B]".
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
            // Only another fixture joint can match. For any other kind, false is returned with the
            // zero-initialised matrix.
            if (!(jointBranches is FixtureJointBranches angleBranchesCompare))
            {
                return false;
            }

            if (PipeOpenAngleOrDeadEnd.TryGetRotationMatrix(this, angleBranchesCompare, true, out rotationMatrix))
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public override IPipeJointBaseItem CreateJointItem(bool isAutoOriented)
        {
            return new PipeJointFixtureItem(this, isAutoOriented);
        }
    }
}
