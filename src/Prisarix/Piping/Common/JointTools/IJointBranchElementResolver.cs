/*
 * Tries to turn pipe branches into a typed branch set for a model; ResolverElementId identifies
 * the resolver.
 */
using Prisarix.Piping.Common.JointTools.ConfigModel;
using System;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.JointTools
{
    public interface IJointBranchElementResolver
    {
        Guid ResolverElementId { get; }

        JointBranches TryResolve(IReadOnlyList<IPipeBranch> branches, IJointModel jointModel);
    }
}
