/*
 * Defines a material set whose allowed item types are DbCaeMaterialUtility and DbElFiderUtilities.
 * Each new instance takes its Name from a localized string, and SetEmptyObject stores a static
 * reference shared by the whole class.
 */
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using System;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [DataType(Text = ElsLocalizationDictionary.КомплектацииКА, Category = ElsLocalizationDictionary.Комплектации)]
    [ItemSerializable()]
    public sealed class DbElFiderUtilitySet : DbUtilitySet
    {
        public DbElFiderUtilitySet()
        {
            // The localized text is resolved once, when the object is constructed, and then stored
            // in Name.
            Name = LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(ElsLocalizationDictionary.КомплектацияКА);
        }

        #region Методы.

        public override List<Type> GetUtilityTypes()
        {
            // Builds a new list on each call, so a caller that changes the returned list does not
            // affect the list other callers receive.
            return new List<Type>() { typeof(DbCaeMaterialUtility), typeof(DbElFiderUtilities) };
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        #endregion

        #region Поля.
        public static IDbObject EmptyObjRef { get; private set; }
        #endregion
    }
}
