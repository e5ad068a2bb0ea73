/*
 * Recognises a single-branch connection under GagId. Exactly one branch, accepted by
 * PipeOpenAngleOrDeadEnd, is wrapped with its system item in GagJointBranches.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Prisarix.Piping.Common.Ifaces;
    using System;
    using System.Collections.Generic;
    using ConfigModel;
    using Utils;

    [Component]
    public sealed class JointBranchGagResolver : JointBranchBaseResolver, IJointBranchElementResolver
    {
        public JointBranchGagResolver(IWaterSystemService systemService) 
            : base(systemService)
        {
        }

        public Guid ResolverElementId => ElementBuilderIds.GagId;

        public JointBranches TryResolve(IReadOnlyList<IPipeBranch> branches, IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, "jointModel");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            // With only one branch, GetSystem can find the system only from that branch, or it
            // falls back to "-".
            if (branches.Count != 1)
                return null;

            if (!PipeOpenAngleOrDeadEnd.TryGetPipeBranches(branches, out var sortedBranches))
                return null;

            Guard.ThrowIf.Variable.IsNull(sortedBranches, "sortedBranches");

            var system = GetSystem(sortedBranches, jointModel);

            return new GagJointBranches(sortedBranches, system);
        }
    }
}
