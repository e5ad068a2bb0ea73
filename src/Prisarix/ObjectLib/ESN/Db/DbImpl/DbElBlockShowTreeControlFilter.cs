/*
 * Registers a tree-control filter for DbElBlock by passing that type to the ShowTreeControlFilter
 * base.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [ShowControlFilter]
    public sealed class DbElBlockShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbElBlockShowTreeControlFilter()
            : base(typeof(DbElBlock))
        {
        }
    }
}
