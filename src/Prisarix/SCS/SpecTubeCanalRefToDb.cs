using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Acad.Net;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.CAE.Localization;
using JetBrains.Annotations;

namespace Prisarix.SCS
{
    /// <summary>
    /// Представляет элемент спецификации на трубные каналы, полученный из канальной трассы.
    /// </summary>
    [DbMapType(typeof(DbScsTubeCanal))]
    [UgoType(2106, Text = WireCommonLocalizationDictionary.UgoTubeCanal, Version = Version, IsVisibleInUgoEditor = false)]
    [SpecTable(Text = WireCommonLocalizationDictionary.TubeCanal, Category = WireCommonLocalizationDictionary.CanalsTubesPacks)]
    [SpecTableSb(Text = WireCommonLocalizationDictionary.TubeCanal, Category = WireCommonLocalizationDictionary.CanalsTubesPacks)]
    public sealed class SpecTubeCanalRefToDb : AcadData, ICanalRefToDb
    {
        /// <summary>
        /// Номер текущей версии элемента.
        /// </summary>
        public const int Version = 3;

        /// <inheritdoc />
        [SpecField(Text = PlatformLocalizationDictionary.CountAdd)]
        public double SpecCount { get; set; } = 1d;

        /// <inheritdoc />
        public string SpecificationId { get; set; } = string.Empty;

        /// <summary>
        /// Создает экземпляр элемента спецификации на трубные каналы, полученный из канальной трассы.
        /// </summary>
        /// <param name="net">Объект, представляющий плагин AutoCAD.Net.</param>
        public SpecTubeCanalRefToDb(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Создает объект, представляющий пустую ссылку на объект в бд.
        /// </summary>
        /// <returns>Пустой объект.</returns>
        protected override IDbObject EmptyDbRef()
        {
            // Shares the tube canal's empty reference with the naked item, so both item kinds
            // resolve the same empty database object.
            return DbScsTubeCanal.EmptyObjRef;
        }

        /// <summary>
        /// Возвращает ссылку на объект в базе данных.
        /// </summary>
        [CanBeNull]
        [SpecField(Text = PlatformLocalizationDictionary.DbObject)]
        public new DbScsTubeCanal Db => DbRef as DbScsTubeCanal;

        #region Реализация IDbSpecificationObject

        /// <inheritdoc />
        public bool IsSpec
        {
            // Always true; assignments are dropped, so this item cannot be excluded from the
            // specification through this flag.
            get { return true; }
            set { }
        }

        #endregion

        #region Реализация IDbIdProvider

        /// <inheritdoc />
        public int DbId { get; set; }

        /// <inheritdoc />
        protected override int GetDbId()
        {
            // Returns whatever was assigned to DbId; zero until the builder copies the tube
            // canal's id.
            return DbId;
        }

        #endregion

        #region Реализация IChildReportObjectsProvider

        /// <inheritdoc />
        [NotNull]
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // No child report objects; callers get a fresh empty list each time.
            return new List<IDbSpecificationObject>();
        }

        #endregion

        #region Реализация ICanalRefToDb
        
        /// <inheritdoc />
        [SpecField(Text = PlatformLocalizationDictionary.UpSize)]
        public double UpHeightInMm { get; set; }

        /// <inheritdoc />   
        [SpecField(Text = PlatformLocalizationDictionary.DownSize)]
        public double DownHeightInMm { get; set; }

        /// <summary>
        /// Коэффициент запаса, учитываемый при подсчёте количества.
        /// </summary>
        [SpecField(Text = CaeProjectLocalizationDictionary.BomCountSafeCoef)]
        public double SafeCoef
        {
            // Backed by a static field, so the coefficient is shared by all tube canal items;
            // changing it on one changes it for all.
            get { return _safeCoef; }
            set { _safeCoef = value; }
        }

        #endregion

        /// <summary>Коэффициент запаса.</summary>
        private static double _safeCoef = 1d;
    }
}
