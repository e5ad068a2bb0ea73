using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    /// <summary>
    /// The utility units of a kit item, read from the item itself.
    /// </summary>
    public static class DbUtilityUnitExtensions
    {
        /// <summary>
        /// The entries of every utility unit under <paramref name="kit"/>, scaled by
        /// <paramref name="count"/>; see <see cref="DbUtilityUnit.GetUtilities(DbKitItem, double)"/>.
        /// </summary>
        public static IEnumerable<IDbSpecificationObject> GetUtilities(this DbKitItem kit, double count = 1)
            => DbUtilityUnit.GetUtilities(kit, count);
    }
}
