/*
 * Wraps the database record for an additional tray kit item so it can go into the specification,
 * and reports the tray canal type as its count category.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
	/// <summary>
	/// Данные классификации для объекта "Лоток кабельный.Доп. комплектация".
	/// </summary>
	[DbMapType(typeof(DbScsGutterSupplement))]
	public sealed class ScsGutterSupplement : AcadDbData, ISpecEquipCountProvider
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public ScsGutterSupplement(IAcadNet net)
            : base(net)
        {
        }

        /// <summary>
        /// DB-данные, относящиеся к конкретному профилю данного объекта.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.CnvDbDataTitle)]
        public DbScsGutterSupplement Db => DbRef as DbScsGutterSupplement;

        /// <summary>
        /// Returned when no real record is bound, so DbRef always has a supplement type to map to.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbScsGutterSupplement.EmptyObjRef;
        }

        #region ISpecEquipCountProvider Members

        /// <summary>
        /// Implemented explicitly, so the count type is reachable only through the
        /// ISpecEquipCountProvider interface; the localized tray canal type string is resolved on
        /// every read.
        /// </summary>
        string ISpecEquipCountProvider.CountType =>
            WireCommonLocalizationDictionary.TrayCanalType.GetLocalizedString();

        #endregion
	}
}
