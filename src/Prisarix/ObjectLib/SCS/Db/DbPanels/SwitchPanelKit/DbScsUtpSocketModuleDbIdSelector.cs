/*
 * Selects the object type from the runtime type of the socket's static empty object, giving null
 * while that reference is unset.
 */
using System;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.SCS.Db.DbPorts;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit
{
    /// <summary>
    /// Выбиратор пустого объекта розетки
    /// </summary>
    public sealed class DbScsUtpSocketModuleDbIdSelector : IObjectTypeSelector
    {
        #region Реализация IObjectTypeSelector

        public Type SelectType ()
        {
            return DbScsUtpSocket.EmptyObjRef?.GetType ();
        }

        #endregion
    }
}
