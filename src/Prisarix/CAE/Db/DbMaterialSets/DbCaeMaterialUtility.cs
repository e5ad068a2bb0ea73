/*
 * Defines a material data type with stored fields for sale unit, mass, material group, count per
 * box, dimensions and a 3D graphic reference, plus the attributes that drive storage,
 * property-page display and Evos product publishing. MaterialGroup is the hub: it is combined into
 * Category, it serves as UtilityUnitType, and its setter goes through SetCategoryChangedValue. The
 * empty object handed in through SetEmptyObject is kept in a static property shared by all
 * instances.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Media3D;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.MeasureUnit;
using Prisarix.CAE.Db.Space;
using Prisarix.Common;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.DbMaterialSets
{
    [DataType(Name = "CaeMaterialUtility", Text = CaeDbLocalizationDictionary.Term_Material, Category = CaeDbLocalizationDictionary.Term_Category_Material)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<>))]
    public sealed class DbCaeMaterialUtility : DbAcadDbData, IDbImageProvider, IDbUtilityUnitTypeProvider, IDbUnitOfMeasureProvider, IDbGraphicProvider, IObjectWithDimensions, IDbOpeningElement
    {
        #region Служебный функционал

        /// <summary>
        /// Only DbName is returned, so group and dimensions never appear in the text form.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }

        #endregion // Служебный функционал
        
        /// <summary>
        /// An instance override that writes a static property, so the most recent call sets the
        /// empty object for every DbCaeMaterialUtility.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Null until SetEmptyObject runs, and separate from DbCaeMaterialUtilitySet.EmptyObjRef.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        #region Основные свойства

        /// <summary>
        /// Stored under the name "MeashureUnits" rather than the property name, with
        /// CaeMeasureUnit.DbConstMIM as default; DataOldEnumFieldName maps the older enum field
        /// "MeashureUnit" through CaeMeasureUnitConverter.
        /// </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_DbSaleUnit, Category = DataBaseLocalizationDictionary.Term_Category_General, DefaultValue = CaeMeasureUnit.DbConstMIM, Name = "MeashureUnits", TypeConverter = typeof(MeasureUnitValueListConverter)),
        Property(Text = CaeDbLocalizationDictionary.Term_DbSaleUnit, Category = DataBaseLocalizationDictionary.Term_Category_General),
        EvosProperty(typeof(EvosProductMeasurementUnitPropertySetter)),
        DataOldEnumFieldName("MeashureUnit", typeof(CaeMeasureUnitConverter))]
        [PropertyOrder(109)]
        public string MeasureUnits { get; set; }

        /// <summary>
        /// Initialised to an empty string, so a new object never has a null mass.
        /// </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_Mass, Category = CaeDbLocalizationDictionary.Term_Category_Condition),
         Property(Text = CaeDbLocalizationDictionary.Term_Mass, Category = CaeDbLocalizationDictionary.Term_Category_Condition),
         PropertyOrder(202)]
        public override string Mass { get; set; } = string.Empty;

        /// <summary>
        /// The default group is looked up in the localization dictionary each time an instance is
        /// constructed, so it follows the language active at that moment.
        /// </summary>
        private string _materialGroup = LocalizationManagerExtension.GetLocalizedString(CaeDbLocalizationDictionary.Term_Default_MaterialGroup);

        /// <summary>
        /// DataOldPrimitiveTableFieldName names the older fields "PrevMaterialGroup",
        /// "CurrentMaterialGroup" and "MaterialGroup" that this value is mapped from.
        /// </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_MaterialGroup,
                            Category = DataBaseLocalizationDictionary.Term_Category_General,
                            TypeConverter = typeof(DbCurrentFieldValueListConverter<string>)),
         DataOldPrimitiveTableFieldName("PrevMaterialGroup",  "CurrentMaterialGroup", "MaterialGroup"),
         Property(Text = CaeDbLocalizationDictionary.Term_MaterialGroup, Category = DataBaseLocalizationDictionary.Term_Category_General),
         PropertyOrder(199)]
        public string MaterialGroup
        {
            get => _materialGroup;
            // Category is built from MaterialGroup, so assignments go through
            // SetCategoryChangedValue rather than a plain field write.
            set => SetCategoryChangedValue(ref _materialGroup, value);
        }

        /// <summary> Количество изделий в упаковке </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_CountPerBox, Category = CaeDbLocalizationDictionary.Term_Category_General, DefaultValue = 1d),
        Property(Text = CaeDbLocalizationDictionary.Term_CountPerBox, Category = DataBaseLocalizationDictionary.Term_Category_General),
        PropertyOrder(110)]
        public double CountPerBox { get; set; } = 1;

        #endregion // Основные свойства
        
        #region Реализация интерфейсов

        /// <summary>
        /// MaterialGroup is passed first and base.Category second to StringUtils.CombineCategory,
        /// so any change of the group also changes Category.
        /// </summary>
        public override string Category => StringUtils.CombineCategory(MaterialGroup, base.Category);

        public Enum Image => Images.Material;

        /// <summary>
        /// The unit type is the material group itself, so renaming the group changes the unit type
        /// reported to IDbUtilityUnitTypeProvider users.
        /// </summary>
        public string UtilityUnitType => MaterialGroup;

        #endregion // Реализация интерфейсов

        #region Размеры
        
        /// <summary>
        /// Height, Width and Depth are plain doubles that default to 0, and unlike the main
        /// properties they carry no Property attribute.
        /// </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_protected_Height, Category = DataBaseLocalizationDictionary.Term_Category_Sizes), PropertyOrder(300)]
        public double Height { get; set; }

        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_protected_Width, Category = DataBaseLocalizationDictionary.Term_Category_Sizes), PropertyOrder(310)]
        public double Width { get; set; }

        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_protected_Depth, Category = DataBaseLocalizationDictionary.Term_Category_Sizes), PropertyOrder(320)]
        public double Depth { get; set; }

        /// <summary>
        /// A reference to a separate DbGraphic object, filed under General; Db3dView exposes it for
        /// IDbGraphicProvider.
        /// </summary>
        [DataFieldParent(Text = DataBaseLocalizationDictionary.Term_View3d, Category = DataBaseLocalizationDictionary.Term_Category_General, HasResetMenuItem= true), PropertyOrder(330)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Null whenever no graphic is assigned.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;
        #endregion // Размеры
    }
}
