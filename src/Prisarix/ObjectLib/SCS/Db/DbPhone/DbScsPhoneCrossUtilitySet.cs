/*
 * Defines a utility set that accepts two unit types, a tree-control filter bound to that set type,
 * and the unit type itself. The set gets a localized default name when it is constructed. The unit
 * keeps its empty object in a static property. It builds its catalog category by appending either
 * its own other-name or a localized default to the base category.
 */
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.SCS.Db.Localization;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SCS.Db.DbPhone
{
    /// <summary>Комплектации телефонных кроссов</summary>
    [DataType(Text = ObjectLibScsLocalizationDictionary.КомплектацииТелефонныхКроссов, Category = PlatformLocalizationDictionary.GroupFormDataBase)]
    [ItemSerializable]
    public sealed class DbScsPhoneCrossUtilitySet : DbUtilitySet
    {
        public DbScsPhoneCrossUtilitySet()
        {
            // The name is localized when the object is constructed, so it follows the language
            // active at that moment.
            Name = ObjectLibScsLocalizationDictionary.КомплектацияТелефонногоКросса.GetLocalizedString();
        }

        public override List<Type> GetUtilityTypes()
        {
            // A new list is built on each call, so a caller that changes the returned list does
            // not affect later results.
            return new List<Type>() { typeof(DbScsPhoneCrossUtilityUnit), typeof(DbCaeMaterialUtility) };
        }
    }

    [ShowControlFilter]
    public sealed class DbScsPhoneCrossUtilitySetShowTreeControlFilter : ShowTreeControlFilter
    {
        /// <summary>
        /// Binds the filter to DbScsPhoneCrossUtilitySet through the base constructor and
        /// configures nothing else.
        /// </summary>
        public DbScsPhoneCrossUtilitySetShowTreeControlFilter()
            : base(typeof(DbScsPhoneCrossUtilitySet))
        {
        }
    }

    /// <summary>
    /// Класс с логикой и свойствами для объекта БД
    /// Комплектации телефонных кроссов
    /// </summary>
    [DataType(Name = nameof(DbScsPhoneCrossUtilityUnit), Text = ObjectLibScsLocalizationDictionary.АксессуарыТелефонногоКросса, Category = ObjectLibScsLocalizationDictionary.Устройства_Телефония)]
    public sealed class DbScsPhoneCrossUtilityUnit : DbAcadDbData
    {
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The value is static, so it is shared by all units and each call overwrites it.
            DbScsPhoneCrossUtilityUnit.EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        [PropertyOrder(203), DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ДругоеНаименование, Category = PlatformLocalizationDictionary.Общие)]
        public string DbOtherName
        {
            get { return _dbOtherName; }
            set { SetCategoryChangedValue(ref _dbOtherName, value); }
        }
        /// <summary>
        /// Starts empty rather than null, so Category uses the localized default until a name is
        /// set.
        /// </summary>
        private string _dbOtherName = string.Empty;

        [PropertyOrder(204), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.Общие)]
        public override string Mass { get; set; } = string.Empty;

        public override string Category
        {
            get
            {
                // Null and empty count as unset. Example: with base category "A" and no other
                // name, the result is "A\" followed by the localized default. With DbOtherName
                // "X", it is "A\X".
                return base.Category + @"\" + (string.IsNullOrEmpty(DbOtherName) ? ObjectLibScsLocalizationDictionary.КомплектацияТелефонногоКросса.GetLocalizedString() : DbOtherName);
            }
        }
    }
}
