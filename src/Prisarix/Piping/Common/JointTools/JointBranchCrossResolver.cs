/*
 * Recognises a four-branch plane cross. PlaneCross.TryGetPipeBranches must accept and sort the
 * branches, and the sorted list is used both to pick the system item and to build
 * CrossJointBranches.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Prisarix.Piping.Common.Ifaces;
    using System;
    using System.Collections.Generic;
    using ConfigModel;
    using Utils;

    [Component]
    public sealed class JointBranchCrossResolver : JointBranchBaseResolver, IJointBranchElementResolver
    {
        public JointBranchCrossResolver(IWaterSystemService systemService) 
            : base(systemService)
        {
        }

        public Guid ResolverElementId => ElementBuilderIds.FittingId;

        public JointBranches TryResolve(IReadOnlyList<IPipeBranch> branches, IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, "jointModel");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            // Any count other than four returns null before any geometry check runs.
            if (branches.Count != 4)
                return null;

            if (!PlaneCross.TryGetPipeBranches(branches, out var sortedPipeBranches))
                return null;

            // A successful sort must produce a list. A null list fails here instead of reaching
            // GetSystem.
            Guard.ThrowIf.Variable.IsNull(sortedPipeBranches, "sortedPipeBranches");

            var system = GetSystem(sortedPipeBranches, jointModel);

            return new CrossJointBranches(sortedPipeBranches, system);
        }
    }
}
