/*
 * Defines the DbElSocketUtility catalog item, a set type that groups such items with
 * DbCaeMaterialUtility items, and a tree control filter bound to that set. DbElSocketUtility
 * builds its Category from its type, or from the user-entered OtherType, followed by the base
 * category. For that reason the two fields feeding Category are written through
 * SetCategoryChangedValue. DbElSocketUtilitySet gives itself a localized name when created and
 * reports the item types it lists.
 */
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using PlatformLocalizationDictionary = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{

    [DataType(Name = "ElSocketUtility", Text = ElsLocalizationDictionary.Доп_ОборудованиеЭУИ, Category = WireCommonLocalizationDictionary.Category_Fider)]
    public sealed class DbElSocketUtility : DbAcadDbData, IDbElSocketUtility
    {
        /// <summary>
        /// Stores the object in the static EmptyObjRef, which is shared by all DbElSocketUtility
        /// instances; each call overwrites the previous reference.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Type, Category = PlatformLocalizationDictionary.Category_Catalog, DefaultValue = ElSocketUtilityTypeEnum.INSTALL_CASE)]
        public ElSocketUtilityTypeEnum SocketUtilityType
        {
            get => _socketUtilityType;
            // Routed through SetCategoryChangedValue because the type decides the first part of
            // Category.
            set => SetCategoryChangedValue(ref _socketUtilityType, value);
        }
        private ElSocketUtilityTypeEnum _socketUtilityType;

        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Польз_ТипУстройства, Category = PlatformLocalizationDictionary.Category_Catalog)]
        [DynamicPropertyFilter(typeof(SocketUtilityTypeOther))]
        public string OtherType
        {
            get => _otherType;
            // Routed through SetCategoryChangedValue because this text becomes the first part of
            // Category when the type is OTHER.
            set => SetCategoryChangedValue(ref _otherType, value);
        }

        /// <summary>
        /// DbInstType, DbSafeDegree and DbClimate carry the SocketUtilityTypeInstallCase filter, so
        /// their grid visibility depends on that filter rather than being fixed.
        /// </summary>
        [PropertyOrder(197)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.InstWallType, Category = PlatformLocalizationDictionary.Category_KeyParams, DefaultValue = InstWallEnum.INST_OPEN)]
        [DynamicPropertyFilter(typeof(SocketUtilityTypeInstallCase))]
        public InstWallEnum DbInstType { get; set; }

        [PropertyOrder(198)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоПостов, Category = PlatformLocalizationDictionary.Category_KeyParams, DefaultValue = 1)]
        public int PostCount { get; set; } = 1;

        [PropertyOrder(199)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbSafeDegreeIP, Category = PlatformLocalizationDictionary.Category_KeyParams)]
        [DynamicPropertyFilter(typeof(SocketUtilityTypeInstallCase))]
        public SafeDegree DbSafeDegree { get; set; }

        [PropertyOrder(200)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbClimate, Category = PlatformLocalizationDictionary.Category_KeyParams)]
        [DynamicPropertyFilter(typeof(SocketUtilityTypeInstallCase))]
        public ClimateTable DbClimate { get; set; }

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.Category_KeyParams)]
        public override string Mass { get; set; } = string.Empty;

        public override string Category
        {
            // For OTHER the user text is used as it stands, even when empty; any other type uses
            // EnumManager's string for the enum value. A non-empty base category is appended after
            // a backslash: OTHER with OtherType 'Box' and base category 'Main' gives 'Box\Main',
            // and an empty base category leaves just 'Box'.
            get
            {
                string res = string.Empty;
                if (SocketUtilityType == ElSocketUtilityTypeEnum.OTHER)
                    res += OtherType;
                else
                    res += EnumManager.GetStringValue(typeof(ElSocketUtilityTypeEnum), SocketUtilityType);

                if (!string.IsNullOrEmpty(base.Category))
                    res += @"\" + base.Category;

                return res;
            }
        }
        private string _otherType = string.Empty;
    }


    [ItemSerializable]
    [DataType(Text = ElsLocalizationDictionary.КомплектацииЭУИ, Category = ElsLocalizationDictionary.Комплектации)]
    public sealed class DbElSocketUtilitySet : DbUtilitySet
    {
        public DbElSocketUtilitySet()
        {
            // Sets Name from the localized КомплектацияЭУИ text as soon as the set is created.
            Name = ElsLocalizationDictionary.КомплектацияЭУИ.GetLocalizedString();
        }

        /// <summary>
        /// Builds a new list on each call, so callers may change the returned list without
        /// affecting later calls.
        /// </summary>
        public override List<Type> GetUtilityTypes()
        {
            return new List<Type>
            {
                typeof(DbCaeMaterialUtility),
                typeof(DbElSocketUtility)
            };
        }
    }

    [Prisarix.Data.Forms.CustomControlServices.ShowControlFilter]
    public sealed class DbElSocketUtilitySetShowTreeControlFilter : Prisarix.Data.Forms.CustomControlServices.ShowTreeControlFilter
    {
        /// <summary>
        /// Binds the tree filter to DbElSocketUtilitySet by passing that type to the base
        /// constructor.
        /// </summary>
        public DbElSocketUtilitySetShowTreeControlFilter() : base(typeof(DbElSocketUtilitySet))
        {

        }
    }


}
