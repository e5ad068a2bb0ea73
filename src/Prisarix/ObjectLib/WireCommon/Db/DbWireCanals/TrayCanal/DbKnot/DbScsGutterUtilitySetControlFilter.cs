using Prisarix.Data.Forms;
using Prisarix.Data.Forms.WPF;
using Prisarix.Studio.Tree;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Фильтр для компонента просмотра деревом конструктивов
    /// </summary>
    [FilterControl(typeof(DbScsGutterUtilitySet))]
    public sealed class DbScsGutterUtilitySetControlFilter : IFilterControlProvider
    {
        #region
        /// <summary>
        /// Фильтрация дерева.
        /// </summary>
        /// <param name="customControl">Объект специализированного компонента.</param>
        /// <param name="dbObject">Объект базы данных.</param>
        public void Filter(IDbPropertyCustomControl customControl, object dbObject)
        {
            IKitStructViewer ksv = customControl as IKitStructViewer;

            if (ksv != null)
            {
                // Applies only when the control is a kit structure viewer. Utility units and the
                // direct children of a level are not expanded; every other tree item is.
                ksv.TreeControl.ExpandFilter = x => !(x.Parent is DbGcKnotLevel) && !(x is DbUtilityUnit);
            }
        }
        #endregion
    }
}
