/*
 * Adds a fixed joint kind to JointBranches for fittings. The kind name is that kind's enum string
 * value, and the joint object argument is ignored.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Objects;
using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Траектории соединения.
    /// </summary>
    public abstract class JointFittingBranches : JointBranches
    {
        /// <inheritdoc />
        protected JointFittingBranches(IReadOnlyList<IPipeBranch> branches,
            IPipeJointsSystemItem pipeJointsSystemItem) : base(branches, pipeJointsSystemItem)
        {
        }

        /// <inheritdoc />
        public override string GetKindName(IAutoOrientedObject jointObject)
        {
            // Falls back to an empty string when the enum value has no string form.
            return Reflection.EnumManager.GetStringValue(PipeJointKind) ?? String.Empty;
        }

        /// <summary>
        /// Вид соединения.
        /// </summary>
        public abstract PipeJointType PipeJointKind { get; }
    }
}
