/*
 * Recognises a two-branch reducer under ReducerId. PipeOpenAngleOrDeadEnd checks and sorts the
 * branches, and they are wrapped with their system item in ReducerJointBranches.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Prisarix.Piping.Common.Ifaces;
    using System;
    using System.Collections.Generic;
    using ConfigModel;
    using Utils;

    [Component]
    public sealed class JointBranchReducerResolver : JointBranchBaseResolver, IJointBranchElementResolver
    {
        public JointBranchReducerResolver(IWaterSystemService systemService) 
            : base(systemService)
        {
        }

        public Guid ResolverElementId => ElementBuilderIds.ReducerId;

        public JointBranches TryResolve(IReadOnlyList<IPipeBranch> branches, IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, "jointModel");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            // Any count other than two returns null, so the caller can try another resolver.
            if (branches.Count != 2)
                return null;

            if (!PipeOpenAngleOrDeadEnd.TryGetPipeBranches(branches, out var sortedBranches))
                return null;

            // A successful sort must produce a list. A null list fails here instead of reaching
            // GetSystem.
            Guard.ThrowIf.Variable.IsNull(sortedBranches, "sortedBranches");

            var system = GetSystem(sortedBranches, jointModel);

            return new ReducerJointBranches(sortedBranches, system);
        }
    }
}
