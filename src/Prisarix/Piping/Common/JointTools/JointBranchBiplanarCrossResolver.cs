/*
 * Recognises a four-branch biplanar cross. BiplanarCross.TryGetPipeBranches must accept and sort
 * the branches, which are then wrapped with their system item. The plane cross resolver shares
 * FittingId and also takes four branches, so if both accept the same branches, resolver order
 * decides which one answers.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Prisarix.Piping.Common.Ifaces;
    using System;
    using System.Collections.Generic;
    using ConfigModel;
    using Utils;

    [Component]
    public sealed class JointBranchBiplanarCrossResolver : JointBranchBaseResolver, IJointBranchElementResolver
    {
        public JointBranchBiplanarCrossResolver(IWaterSystemService systemService) 
            : base(systemService)
        {
        }

        public Guid ResolverElementId => ElementBuilderIds.FittingId;

        public JointBranches TryResolve(IReadOnlyList<IPipeBranch> branches, IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, "jointModel");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            // Returning null rather than throwing lets JointFittingBranchResolver move on to the
            // next resolver.
            if (branches.Count != 4)
                return null;

            if (!BiplanarCross.TryGetPipeBranches(branches, out var sortedBranches))
                return null;

            Guard.ThrowIf.Variable.IsNull(sortedBranches, "sortedPipeBranches");

            var system = GetSystem(sortedBranches, jointModel);

            return new BiplanarCrossJointBranches(sortedBranches, system);
        }
    }
}
