/*
 * Declares two reference-data objects for mounting boxes: a single board utility and a set of
 * them. ElBoardUtility exposes its reference data through Db, which casts DbRef with "as". If the
 * reference is of another type, Db is null rather than throwing. Both classes override EmptyDbRef
 * to give the empty reference object of their own data type. ElBoardUtilitySet names itself from a
 * localized string when constructed and declares the four utility types it works with: material
 * entries before box contents, singles before sets. GetChildReportObjects returns a new empty list
 * on every call whatever filters are passed, so the set contributes no child specification
 * objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Дополнительные методы для монтажных коробок (св-ва, вывода информации и т.д.)
    /// </summary>
    [DbMapType(typeof(DbElBoardUtility)), UgoType(3085, Version = ElBoardUtility.Version, Text = ElsLocalizationDictionary.SpecNameBoardUtility)]
    [SpecTable(Text = ElsLocalizationDictionary.SpecNameBoardUtility, Category = ElsLocalizationDictionary.SpecCategoryBoardUtility)]
    [SpecTableSb(Text = ElsLocalizationDictionary.SpecNameBoardUtility, Category = ElsLocalizationDictionary.SpecCategoryBoardUtility)]
    public sealed class ElBoardUtility : AcadDbData
    {
        #region Константы

        /// <summary>
        /// Версия объекта
        /// </summary>
        public const int Version = 3;

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">Представитель нативного объекта AutoCAD</param>
        public ElBoardUtility(IAcadNet net) : base(net) { }

        #endregion

        #region Требуется переопределить объект справочных данных

        /// <summary>
        /// Справочная информация
        /// </summary>
        [SpecField(Text = Prisarix.PlatformLocalizationDictionary.Manufacturer)]
        public DbElBoardUtility Db => DbRef as DbElBoardUtility;

        #endregion

        #region Работа со справочником

        /// <summary>
        /// Пустой объект справочника
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbElBoardUtility.EmptyObjRef;

        #endregion
    }

    #region AcadUtilitySet

    /// <summary>
    /// The UgoType text here is a plain literal, while the other classes use localization
    /// dictionary keys.
    /// </summary>
    [DbMapType(typeof(DbElBoardUtilitySet)), UgoType(3086, Version = ElBoardUtilitySet.Version, Text = "ElBoardUtilitySet")]
    public sealed class ElBoardUtilitySet : AcadUtilitySet
    {
        #region Constants

        /// <summary>
        /// Versione
        /// </summary>
        public const int Version = 3;

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">Соединитель с AutoCAD</param>
        public ElBoardUtilitySet(IAcadNet net) : base(net) =>
            Name = ElsLocalizationDictionary.ElectricalBoardUtilityName.GetLocalizedString();

        #endregion

        #region Работа со справочником

        /// <summary>
        /// Пустой объект справочника
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbElBoardUtilitySet.EmptyObjRef;

        #endregion

        /// <summary>
        /// Список утилит. Сперва материалы, потом содержимое коробки
        /// </summary>
        public override List<Type> GetUtilityTypes() => new List<Type>()
        {
            typeof(DbCaeMaterialUtility),
            typeof(DbElBoardUtility),
            typeof(DbCaeMaterialUtilitySet),
            typeof(DbElBoardUtilitySet)
        };

        /// <summary>
        /// Получить иерархию детей
        /// </summary>
        /// <param name="specFiltersInfo">Фильтры, заданыне на маркере спецификации</param>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new List<IDbSpecificationObject>();

        /// <summary>
        /// Returns the same type named in DbMapType and used by EmptyDbRef, so these three must be
        /// changed together.
        /// </summary>
        public override Type GetDbUtilitySetType() => typeof(DbElBoardUtilitySet);
    }

    #endregion
}
