/*
 * A service column device mapped to DbScsServiceColumn, registered with UGO type 2037 and listed
 * in the device category of the specification. It follows the same pattern as the hatch. Db is
 * narrowed to DbScsServiceColumn, and EmptyDbRef supplies the empty reference that
 * ScsDevice.DbIdType and the DbId selector depend on. The tooltip uses the column format string
 * with the database name. The default graphic is a single box taken from the database dimensions,
 * or nothing when no database object is attached.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbWpHolder;
using Prisarix.ObjectLib.SCS.Db.DbScsDevice;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Utility;
using Prisarix.Utils;
using System.Diagnostics.CodeAnalysis;
using Prisarix.CAE.Model.BoM.Spec;

namespace Prisarix.SCS
{
    /// <summary>
    /// Узел ICS, соответствующий объекту DbScsServiceColumn
    /// </summary>
    [DbMapType(typeof(DbScsServiceColumn))]
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ScsServiceColumnSpec, Category = WireCommonLocalizationDictionary.Category_Device)]
    [UgoType(2037, Text = ObjectLibScsLocalizationDictionary.ScsServiceColumn, Version = ScsServiceColumn.Version)]
    public sealed class ScsServiceColumn : ScsDevice
    {
        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 15;

        public ScsServiceColumn(IAcadNet net)
            : base(net)
        {
        }

        /// <summary>
        /// Получить объект базы данных
        /// </summary>
        [SpecField(Text = Prisarix.PlatformLocalizationDictionary.DbObject)]
        public DbScsServiceColumn Db => DbRef as DbScsServiceColumn;

        /// <summary>
        /// Получает пустую ссылку на объект БД
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbScsServiceColumn.EmptyObjRef;

        private string BuildLabelNote()
        {
            // Returns the label as it is, with no extra text.
            return Label;
        }

        protected override string GetTooltipString()

        {
            // Puts the database object's DbName into the localized service column format. This
            // needs a DbScsServiceColumn to be attached.
            return string.Format(ObjectLibScsLocalizationDictionary.ScsServiceColumnFormat.GetLocalizedString(), Db.DbName);
        }

        public override System.Enum Image => Prisarix.ObjectLib.SCS.Db.Images.ServiceColumn;

        public override System.Type PersonalUtilityType => typeof(ScsServiceColumnUtilitySet);

        /// <summary>
        /// No database object gives an empty list. Otherwise one box of DbWidth × DbDepth ×
        /// DbHeight is placed at z = DbHeight / 2; a height of 1200 places it at 600.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts() => Db == null
            ? new List<IViewPart>()
            : new List<IViewPart>
            {
                new BoxViewPart(new Prisarix.Utils.Point3d.Point3d(0, 0, Db.DbHeight / 2), Db.DbWidth, Db.DbDepth, Db.DbHeight, true)
            };
    }

}
