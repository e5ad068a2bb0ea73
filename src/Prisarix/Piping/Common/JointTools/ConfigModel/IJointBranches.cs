/*
 * Exposes the pipe branches that meet at a joint as a read-only list.
 */
using System.Collections.Generic;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public interface IJointBranches
    {
        /// <summary>
        /// Ветви трубопроводов
        /// </summary>
        IReadOnlyList<IPipeBranch> Branches { get; }
    }

    
}
