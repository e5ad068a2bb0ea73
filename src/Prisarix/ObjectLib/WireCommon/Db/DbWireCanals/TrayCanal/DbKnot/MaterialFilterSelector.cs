using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data.Forms.Design;
using Prisarix.Graphic;
using Prisarix.Platform.UI;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Селектор фильтрации материалов.
    /// </summary>
    public class MaterialFilterSelector : IDbEditorNewObjectFiltred
    {

        /// <summary>
        /// Стенд
        /// </summary>
        private readonly DbGcKnotStand _dbGc;
        /// <summary>
        /// Конструктор класса <see cref="MaterialFilterSelector"/>.
        /// </summary>
        /// <param name="dbGc">Стенд</param>
        public MaterialFilterSelector(DbGcKnotStand dbGc)
        {
            // A stand is required here, so Select never runs against a missing stand.
            Guard.ThrowIf.Argument.IsNull(dbGc, nameof(dbGc));
            _dbGc = dbGc;
        }

        /// <summary>
        /// Выбор по фильтрации 
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <returns>Тип материала</returns>
        public object Select(object obj)
        {
            // An object that is not a material utility reaches MaterialFilter as null. What is
            // shown is decided by the stand.
            return _dbGc.MaterialFilter(obj as DbCaeMaterialUtility);
        }
    }
}
