/*
 * Lets an object editor pick a cable canal mount system by opening the database proxy's object
 * selection for that type.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.Utils;

namespace Prisarix.SCS;

/// <summary>Селектор систем крепления кабельного канала</summary>
public class CanalMountSystemSelector : ISelectObjectEditorSelector
{
    /// <summary>Запускает выбор объекта</summary>
    public object Select()
    {
        // Yields null whenever the selection is not a DbCanalMountSystem, including a null result.
        return
            CwPlatform
                .ResolveNotNull<IDatabaseProxyComponent>()
                .SelectDbObject(typeof(DbCanalMountSystem)) as DbCanalMountSystem;
    }
}
