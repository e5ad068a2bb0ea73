/*
 * Registers a tree-control show filter tied to DbScsShellUtilitySet by passing that type to the
 * base filter.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    [ShowControlFilter]
    public sealed class DbScsShellUtilitySetShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbScsShellUtilitySetShowTreeControlFilter() : base(typeof(DbScsShellUtilitySet))
        {
        }
    }
}
