/*
 * Registers a data type derived from DbScsDevice whose only added behavior is keeping, in a static
 * property, the empty object passed to SetEmptyObject.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbScsDevice;
using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.ObjectLib.SCS.Db.DbPhone
{
    [DataType(Name = "ScsAtc", Text = ObjectLibScsLocalizationDictionary.АТС, Category = ObjectLibScsLocalizationDictionary.Устройства_Телефония, Icon = Images.connector)]
    [DataTypeOldName("АТС СКС")]
    public sealed class DbScsAtc : DbScsDevice.DbScsDevice
    {
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The value is stored statically, so a call on any instance replaces it for every
            // instance.
            DbScsAtc.EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }
    }
}
