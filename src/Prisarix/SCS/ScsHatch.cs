/*
 * A hatch device mapped to DbScsHatch, registered with UGO type 2036 and listed in the device
 * category of the specification. It narrows Db to DbScsHatch and supplies the empty database
 * reference. Through EmptyDbRef, that reference also sets ScsDevice.DbIdType. The tooltip is built
 * from the database name, and the icon and utility set type are supplied here. The default graphic
 * is a single box sized from the database object's width, depth and height. With no database
 * object attached, no default graphic is drawn.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbScsDevice;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.Db.DbWpHolder;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Utility;
using Prisarix.Utils;
using System.Diagnostics.CodeAnalysis;
using Prisarix.CAE.Model.BoM.Spec;

namespace Prisarix.SCS
{
    /// <summary>
    /// Узел ICS, соответствующий объекту DbScsHatch
    /// </summary>
    [DbMapType(typeof(DbScsHatch))]
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ScsHatch, Category = WireCommonLocalizationDictionary.Category_Device)]
    [UgoType(2036, Text = ObjectLibScsLocalizationDictionary.ScsHatchUgo, Version = ScsHatch.Version)]
    public sealed class ScsHatch : ScsDevice
    {
        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 15;

        public ScsHatch(IAcadNet net)
            : base(net)
        {
        }

        /// <summary>
        /// Получить объект базы данных
        /// </summary>
        [SpecField(Text = Prisarix.PlatformLocalizationDictionary.DbObject)]
        public DbScsHatch Db => DbRef as DbScsHatch;

        /// <summary>
        /// Получает пустую ссылку на объект БД
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbScsHatch.EmptyObjRef;

        private string BuildLabelNote()
        {
            // Returns the label unchanged; nothing is added to it.
            return Label;
        }

        /// <summary>
        /// Puts the database object's DbName into the localized hatch format string. This needs a
        /// DbScsHatch to be attached.
        /// </summary>
        protected override string GetTooltipString() => string.Format(ObjectLibScsLocalizationDictionary.ScsHatchFormat.GetLocalizedString(), Db.DbName);

        public override System.Enum Image => Prisarix.ObjectLib.SCS.Db.Images.hatch;

        public override System.Type PersonalUtilityType => typeof(ScsHatchUtilitySet);

        /// <summary>
        /// With no DbScsHatch, an empty list is returned. Otherwise one box is returned, placed at
        /// z = DbHeight / 2; a height of 400 places it at 200.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts() => Db == null
            ? new List<IViewPart>()
            : new List<IViewPart>
            {
                new BoxViewPart(new Prisarix.Utils.Point3d.Point3d(0, 0, Db.DbHeight / 2), Db.DbWidth, Db.DbDepth, Db.DbHeight, true)
            };
    }

}
