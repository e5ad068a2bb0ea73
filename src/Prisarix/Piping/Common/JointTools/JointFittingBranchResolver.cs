/*
 * Sends branch resolution to the right resolver by element id. Each injected resolver registered
 * under the requested id is tried in collection order, and the first non-null result is returned.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using System;
    using System.Collections.Generic;
    using ConfigModel;
    using Utils;

    [Component]
    public sealed class JointFittingBranchResolver : IJointBranchResolver
    {
        private readonly IReadOnlyCollection<IJointBranchElementResolver> _elementResolvers;

        public JointFittingBranchResolver(IReadOnlyCollection<IJointBranchElementResolver> elementResolvers)
        {
            Guard.ThrowIf.Argument.IsNull(elementResolvers, "elementResolvers");

            _elementResolvers = elementResolvers;
        }

        public JointBranches TryResolve(Guid elementId, IReadOnlyList<IPipeBranch> branches, IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, "jointModel");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            foreach (var elementResolver in _elementResolvers)
            {
                // Several resolvers share FittingId, so this filter narrows the choice to a group,
                // and within the group the first resolver that accepts the branches wins.
                if (elementId != elementResolver.ResolverElementId)
                    continue;

                var jointBranches = elementResolver.TryResolve(branches, jointModel);

                if (jointBranches != null)
                {
                    return jointBranches;
                }
            }

            // Null is returned when no resolver has the id, or when every matching resolver
            // rejected the branches. An unknown id is not treated as an error.
            return null;
        }
    }
}
