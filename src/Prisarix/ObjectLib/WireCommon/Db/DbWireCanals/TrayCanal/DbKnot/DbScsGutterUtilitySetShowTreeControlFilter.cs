using Prisarix.Data.Forms.CustomControlServices;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Фильтр для компонента просмотра элементов дерева.
    /// </summary>
    [ShowControlFilter]
    public sealed class DbScsGutterUtilitySetShowTreeControlFilter : ShowTreeControlFilter
    {
        /// <summary>
        /// Конструктор класса <see cref="DbScsGutterUtilitySetShowTreeControlFilter"/>.
        /// </summary>
        public DbScsGutterUtilitySetShowTreeControlFilter()
            : base(typeof(DbScsGutterUtilitySet))
        {
        }
    }
}
