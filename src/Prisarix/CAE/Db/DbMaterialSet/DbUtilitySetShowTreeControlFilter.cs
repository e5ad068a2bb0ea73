/*
 * Registers a tree control filter for the DbUtilitySet type by passing that type to the base
 * ShowTreeControlFilter.
 */
using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    [ShowControlFilter]
    public sealed class DbUtilitySetShowTreeControlFilter : ShowTreeControlFilter
    {
        public DbUtilitySetShowTreeControlFilter() : base(typeof(DbUtilitySet))
        {
        }
    }
}
