/*
 * Recognises a two-branch connection to a branching pipe, registered under BranchPipeId.
 * PipeOpenAngleOrDeadEnd checks and sorts the branches, which are then wrapped with their system
 * item. The reducer resolver runs the same two-branch check under ReducerId, so only the requested
 * id separates the two.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Prisarix.Piping.Common.Ifaces;
    using System;
    using System.Collections.Generic;
    using ConfigModel;
    using Utils;

    [Component]
    public sealed class JointBranchBranchPipeResolver : JointBranchBaseResolver, IJointBranchElementResolver
    {
        public JointBranchBranchPipeResolver(IWaterSystemService systemService) 
            : base(systemService)
        {
        }

        public Guid ResolverElementId => ElementBuilderIds.BranchPipeId;

        public JointBranches TryResolve(IReadOnlyList<IPipeBranch> branches, IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, "jointModel");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            if (branches.Count != 2)
                return null;

            // A false result means the branches do not form this shape. It is reported as null,
            // not as an error.
            if (!PipeOpenAngleOrDeadEnd.TryGetPipeBranches(branches, out var sortedBranches))
                return null;

            Guard.ThrowIf.Variable.IsNull(sortedBranches, "sortedBranches");

            var system = GetSystem(sortedBranches, jointModel);

            return new BranchPipeJointBranches(sortedBranches, system);
        }
    }
}
