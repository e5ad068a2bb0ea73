/*
 * Represents a digital automatic telephone exchange as a scheme device backed by a DbScsAtc
 * record. It exposes that record as a typed Db property, supplies the DbScsAtc empty reference as
 * its default, and builds its tooltip from the record's name.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.ObjectLib.SCS.Db.Localization;
using System;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
    /// <summary>
    /// Атс - Автоматическа телефонная станция, цифровая.
    /// </summary>
    [UgoType(2035, Text = ObjectLibScsLocalizationDictionary.UgoNameAtc, Version=Version)]
    [DbMapType(typeof(DbScsAtc))]
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.UgoHeadNameAtc, Category = ObjectLibScsLocalizationDictionary.SchemeFormatCategoryDevice)]
    public sealed class ScsAtc : ScsDevice
    {
        #region Constructors

        public ScsAtc(IAcadNet net) : base(net)
        {
        }

        #endregion

        #region Специфические свойства

        /// <summary>
        /// The cast uses as, so this returns null when DbRef holds a different record type.
        /// </summary>
        [SpecField(Text = DbLocalizationDictionary.DescriptionExtended)]
        public DbScsAtc Db => DbRef as DbScsAtc;

        #endregion

        #region Переопределенные методы

        /// <summary>
        /// Supplies the DbScsAtc empty reference, so an unassigned exchange still carries a
        /// reference of the right type.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbScsAtc.EmptyObjRef;
        }

        private string BuildLabelNote()
        {
            return Label;
        }
        #endregion

        protected override string GetTooltipString()
        {
            // Inserts Db.DbName into a localized template. This relies on DbRef being a DbScsAtc;
            // otherwise Db is null at this point.
            return String.Format(LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.UgoTypeNameSchemeElement), Db.DbName);
        }

        public const int Version = 15;
    }
}
