/*
 * Recognises a three-branch straight tee under FittingId. StraightTee sorts the branches, and they
 * are wrapped in TeeJointBranches with their system item.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Prisarix.Piping.Common.Ifaces;
    using System;
    using System.Collections.Generic;
    using ConfigModel;
    using Utils;

    [Component]
    public sealed class JointBranchTeeResolver : JointBranchBaseResolver, IJointBranchElementResolver
    {
        public JointBranchTeeResolver(IWaterSystemService systemService) 
            : base(systemService)
        {
        }

        public Guid ResolverElementId => ElementBuilderIds.FittingId;

        public JointBranches TryResolve(IReadOnlyList<IPipeBranch> branches, IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, "jointModel");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            // Only three branches can form a tee. Any other count returns null before StraightTee
            // is called.
            if (branches.Count != 3)
                return null;

            if (!StraightTee.TryGetPipeBranches(branches, out var sortedPipeBranches))
                return null;

            Guard.ThrowIf.Variable.IsNull(sortedPipeBranches, "sortedPipeBranches");

            // The system is looked up on the incoming branch order, not the sorted list. If the
            // branches belong to different systems, the first incoming branch with a known system
            // decides.
            var system = GetSystem(branches, jointModel);

            return new TeeJointBranches(sortedPipeBranches, system);
        }
    }
}
