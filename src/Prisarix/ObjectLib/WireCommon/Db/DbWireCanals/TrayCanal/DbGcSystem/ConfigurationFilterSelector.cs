/*
 * Adapts a configuration object to the gutter's filtering: the selector holds one non-null
 * DbGcSystemGutter and hands each selected object to its ConfigurationFilter, returning whatever
 * that yields.
 */
using Guard;
using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem
{
    public class ConfigurationFilterSelector : IDbEditorNewObjectFiltred
    {
        #region Public: Constructor

        public ConfigurationFilterSelector(DbGcSystemGutter dbGc)
        {
            Guard.ThrowIf.Argument.IsNull(dbGc, nameof(dbGc));
            _dbGc = dbGc;
        }

        #endregion

        public object Select(object obj)
        {
            // An object that is not a DbScsGcSeriaConfigiration reaches ConfigurationFilter as
            // null rather than raising a cast error.
            return _dbGc.ConfigurationFilter(obj as DbScsGcSeriaConfigiration);
        }

        #region Private: Instance variables

        private readonly DbGcSystemGutter _dbGc;

        #endregion
    }
}
