/*
 * Declares a tree show-control filter bound to DbSpace by passing that type to the
 * ShowTreeControlFilter base; it adds no logic.
 */
using Prisarix.Data.Forms.CustomControlServices;

#nullable enable

namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Фильтр для отображения пространство.
    /// </summary>
    [ShowControlFilter]
    public sealed class DbFixtureJointShowTreeControlFilter : ShowTreeControlFilter
    {

        public DbFixtureJointShowTreeControlFilter()
            : base(typeof(DbSpace)) { }

    }
}
