/*
 * Adapts a DbGcKnotStand to the editor's new-object filter interface. Select casts each candidate
 * to DbScsGutterBolting and returns whatever the stand's BoltingFilter gives for it. The
 * constructor rejects a null stand, so Select always has a stand to call.
 */
using Guard;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    public class BoltingFilterSelector : IDbEditorNewObjectFiltred
    {
        #region Переменные

        private readonly DbGcKnotStand _dbGc;

        #endregion

        #region Init

        public BoltingFilterSelector(DbGcKnotStand dbGc)
        {
            Guard.ThrowIf.Argument.IsNull(dbGc, nameof(dbGc));

            _dbGc = dbGc;
        }

        #endregion

        #region IDbEditorNewObjectFiltred Members

        public object Select(object obj)
        {
            return _dbGc.BoltingFilter(obj as DbScsGutterBolting);
        }

        #endregion
    }
}
