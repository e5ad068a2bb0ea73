/*
 * Reports the runtime type of DbElSocket's empty object reference as the type to select.
 */
using System;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.Electrica
{
    public class SocketDbIdSelector: IObjectTypeSelector
    {
        public Type SelectType()
        {
            return DbElSocket.EmptyObjRef.GetType();
        }
    }
}
