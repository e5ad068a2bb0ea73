/*
 * Recognises a two-branch angle connection. If PipeAngle accepts the branches it returns them
 * sorted, and they are wrapped with the system item found from their water system. It is
 * registered under FittingId next to the other fitting resolvers.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Prisarix.Piping.Common.Ifaces;
    using System;
    using System.Collections.Generic;
    using ConfigModel;
    using Utils;

    [Component]
    public sealed class JointBranchAngleResolver : JointBranchBaseResolver, IJointBranchElementResolver
    {
        public JointBranchAngleResolver(IWaterSystemService systemService) 
            : base(systemService)
        {
        }

        public Guid ResolverElementId => ElementBuilderIds.FittingId;

        public JointBranches TryResolve(IReadOnlyList<IPipeBranch> branches, IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, "jointModel");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            // Any other count is not an angle. Returning null lets JointFittingBranchResolver try
            // the next resolver with the same id.
            if (branches.Count != 2)
                return null;

            if (!PipeAngle.TryGetPipeBranches(branches, out var sortedBranches))
                return null;

            Guard.ThrowIf.Variable.IsNull(sortedBranches, "sortedBranches");

            var system = GetSystem(sortedBranches, jointModel);

            return new AngleJointBranches(sortedBranches, system);
        }
    }
}
