using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.Platform.UI;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Селектор фильтрации профиля.
    /// </summary>
    public class ProfileFilterSelector : IDbEditorNewObjectFiltred
    {
        /// <summary>
        /// Плоскость узла лоткового заузла.
        /// </summary>
        private readonly DbGcKnotPlain _dbGc;     

        /// <summary>
        /// Конструктор класса <see cref="ProfileFilterSelector"/>.
        /// </summary>
        /// <param name="dbGc"> Плоскость узла лоткового заузла.</param>
        public ProfileFilterSelector(DbGcKnotPlain dbGc)
        { _dbGc = dbGc;
        }

        /// <summary>
        /// Выбор по фильтрации 
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <returns>Тип профиля</returns>
        public object Select(object obj)
        {
            // There is no null check in the constructor, so a missing plain fails only here. An
            // object that is not a bolting record is passed on as null.
            return _dbGc.ProfileFilter(obj as DbScsGutterBolting);
        }
    }
}
