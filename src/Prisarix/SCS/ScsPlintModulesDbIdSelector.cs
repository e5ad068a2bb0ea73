/*
 * Tells DbId type converters which entry type to offer: the runtime type of the empty
 * DbScsPlintModule reference.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.SCS.Db.DbPhone;

namespace Prisarix.SCS
{
    [UsedImplicitly]
    public class ScsPlintModulesDbIdSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return DbScsPlintModule.EmptyObjRef.GetType();
        }
    }
}
