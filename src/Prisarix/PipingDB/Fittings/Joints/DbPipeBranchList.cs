using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Studio.Reflection;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// The branches of a joint record, in the order of the joint's branches.
    /// </summary>
    [ItemSerializable]
    public sealed class DbPipeBranchList : DbKitItem
    {
        /// <summary>The branches in order.</summary>
        public IReadOnlyList<DbPipeBranch> DbPipeBranches => GetChildren<DbPipeBranch>();

        /// <summary>The pipe of each branch in order; a branch without a pipe gives null.</summary>
        public IReadOnlyList<IDbPipe> Pipes => GetChildren<DbPipeBranch>().Select(branch => branch.UtilityObject).ToList();

        /// <summary>
        /// Adds or removes branches at the end so that exactly <paramref name="count"/> remain; the branches
        /// kept keep their pipes and shifts.
        /// </summary>
        public void Resize(int count)
        {
            var branches = GetChildren<DbPipeBranch>();
            for (var index = branches.Count - 1; index >= count; index--)
                Children.Remove(branches[index]);

            for (var index = branches.Count; index < count; index++)
                Children.Add(new DbPipeBranch());
        }
    }
}
