using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem
{
    /// <summary>
    /// Фильтр контрола отображения TreeControl для навесного оборудования с трубчатыми каналами.
    /// </summary>
    [ShowControlFilter]
    public sealed class DbTbMountSystemShowTreeControlFilter : ShowTreeControlFilter
    {
        /// <summary>
        /// Создает фильтр контрола отображения TreeControl для навесного оборудования с трубчатыми каналами.
        /// </summary>
        public DbTbMountSystemShowTreeControlFilter() : base(typeof(DbTbMountSystem))
        {
        }
    }
}
