/*
 * Declares an SCS panel data type whose SetEmptyObject override stores the given object in one
 * static reference shared by all instances.
 */
using Prisarix.Data;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    /// <summary>
    /// Registered only for the SCS application; the old-name attribute keeps the earlier type name
    /// tied to this type.
    /// </summary>
    [DataType(Name = "ScsOrganaizerPanel",
              Text = WireCommonLocalizationDictionary.КабельныеОрганизаторы,

              Category    = PlatformLocalizationDictionary.ProductCategory,
              Application = new[] { ApplicationTypeEnum.SCS },
              Icon        = Prisarix.ObjectLib.WireCommon.Db.Images.connector
             )]
    [DataTypeOldName("Кабельные органайзеры")]
    [ItemSerializable]
    public sealed class DbScsOrganaizerPanel : DbScsPanel
    {
        // The private setter leaves SetEmptyObject as the only way to change it, so it stays null
        // until that is first called.
        public static IDbObject EmptyObjRef { get; private set; }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Static property, so the last call sets it for every instance.
            EmptyObjRef = emptyObject;
        }
    }
}
