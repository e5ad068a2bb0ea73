/*
 * Tries to resolve pipe branches into a branch set for a given element id and model.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.JointTools
{
    public interface IJointBranchResolver
    {
        Piping.Common.JointTools.ConfigModel.JointBranches TryResolve(Guid elementId, IReadOnlyList<Piping.Common.JointTools.ConfigModel.IPipeBranch> branches, IJointModel jointModel);
    }
}
