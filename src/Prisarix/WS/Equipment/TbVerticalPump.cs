/*
 * Models a pump placed on a vertical pipe, bound to a DbPump record through UserDbId and DbId. It
 * reports Pump as its UGO type and carries the same head, flow and safety-coefficient members as
 * Pump. Its label starts as the pump fixture type name. Every label change rebuilds TitleName from
 * the label, the bound pump's short name and the height. The record is looked up in the net's
 * database objects by DbPump type and DbId, and BindFittingToDb refuses every record.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Calc;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.WS.DbObjects;

namespace Prisarix.WS.Equipment
{
    /// <summary>
    /// Насос
    /// </summary>
    [UgoType(
        Code = 6056,
        Text = PipingDBLocalizationDictionary.Насос,
        Version = TbVerticalPump.Version
        )]
    public sealed class TbVerticalPump : TbVerticalPipeFixtureBase, IPump
    {
        public const int Version = 17;
        /// <summary>
        /// Метод инициализации
        /// </summary>
        public TbVerticalPump(IAcadNet net)
            : base(net)
        {
        }

        /// <summary>
        /// Initialised from the pump fixture type name, so a new pump has a label before any is
        /// assigned.
        /// </summary>
        private string _label = TbFixtures.GetTypeNameByEnum(TbFixtureType.Pump);

        [PropertyOrder(100)]
        [UgoProperty]
        [NoteField(Text = PlatformLocalizationDictionary.Обозначение)]
        [Property(
            Text = PlatformLocalizationDictionary.Обозначение,
            Category = PlatformLocalizationDictionary.Главная)]
        [SpecField(Text = PlatformLocalizationDictionary.Тип)]
        public override string Label
        {
            get { return _label; }
            set
            {
                // Setting the label rebuilds the title at once, so the title reflects the new
                // label immediately.
                _label = value;
                UpdateTitleName();
            }
        }

        protected override bool BindFittingToDb(IDbObject dbObject)
        {
            // Returns false for any record passed in, whatever its type.
            return false;
        }

        public override string CustomTypeDefinition
        {
            // Yields null, not an exception, when DbRef, its data object or its data type is
            // missing.
            get { return DbRef?.DataObject?.DataType?.Text; }
        }

        public override void UpdateTitleName()
        {
            string caption = PipingCommonLocalizationDictionary._0___1___2_мм_.GetLocalizedString<PipingCommonLocalizationDictionary>();
            // Three values fill the localized caption: the label, the pump's short name, and the
            // height via ToInvariantString. The short name is empty when EmptyDbRef() gives null
            // or no DbPump is bound.
            TitleName = string.Format(
                caption,
                Label,
                EmptyDbRef() == null || Db == null
                    ? string.Empty
                    : Db.ShortName,
                Height.ToInvariantString());
        }

        public override Enum Image
        {
            get { return Piping.Common.Images.Fixture; }
        }

        #region Database

		[PropertyOrder(100)]
        [Property(
            Text = PlatformLocalizationDictionary.Оборудование,
            Category = PlatformLocalizationDictionary.Оборудование,
            HasResetMenuItem = true
        )]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(Data.UI.DbIdEditorModal), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(Data.UI.DbIdConverterWithSelector<PumpUserDbIdSelector>))]
        public int UserDbId
        {
            get { return DbId; }
            // Same value as DbId; the grid converter takes DbPump as the record type through
            // PumpUserDbIdSelector.
            set { DbId = value; }
        }

        #region IDbIdProvider
        public Type DbIdType
        {
            get { return UserDbIdType; }
        }

        public Type UserDbIdType
        {
            // Fixed to DbPump, which matches GetDataObject, Db and PumpUserDbIdSelector.
            get { return typeof(DbPump); }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbPump.EmptyObjRef;
        }

        public DbPump Db
        {
            get { return DbRef as DbPump; }
        }

        #endregion
        #endregion

        #region ITbRenderModel

        protected override Type GetUgoType()
        {
            // Reports the Pump type as its UGO type rather than a type of its own.
            return typeof(Pump);
        }

        public override TbFixtureType FixtureType
        {
            // Always Pump; the setter drops any assigned value.
            get { return TbFixtureType.Pump; }
            set { }
        }

        protected override string DeviceNameForLayer
        {
            get { return "Pump"; }
        }

        #endregion

        #region IPump
        protected override IDataObject GetDataObject()
        {
            // Looks the record up anew on each call, by DbPump type and the current DbId.
            return Net.DatabaseObjects.GetDataObject(typeof(DbPump), DbId);
        }

        [UgoProperty(DefValue = 0.0)]
        [PropertyOrder(305)]
        [Property(
            Text = PipingCommonLocalizationDictionary.РасчетныйНапор_М,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double SystemHead { get; set; }

        [UgoProperty(DefValue = 0.0)]
        [PropertyOrder(306)]
        [Property(
            Text = PipingCommonLocalizationDictionary.ГарантированныйНапор_М,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double GivenHead { get; set; }

        private double _safeCoefficient;
        [UgoProperty(DefValue = 0.0)]
        [PropertyOrder(307)]
        [Property(
            Text = PipingCommonLocalizationDictionary.Коэффициет_запаса_напора_насоса,
            Category = PlatformLocalizationDictionary.Состояние)]
        public double SafeCoefficient
        {
            get { return _safeCoefficient; }
            // Negative values are ignored and the old coefficient is kept: setting -1 after 1.15
            // leaves 1.15, while 0 is accepted.
            set { if (value >= 0) _safeCoefficient = value; }
        }

        /// <summary>
        /// PumpHeadCalculator recomputes this on each read from SystemHead, GivenHead and
        /// SafeCoefficient; it has no UgoProperty mark.
        /// </summary>
        [PropertyOrder(308)]
        [Property(
            Text = PipingCommonLocalizationDictionary.ТребуемыйДополнительныйНапор_М,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double RequiredPumpHead => PumpHeadCalculator.Calculate(SystemHead, GivenHead, SafeCoefficient);

        /// <summary>
        /// Reads 0 when no DbPump is bound; ActualPumpFlow below falls back the same way.
        /// </summary>
        [PropertyOrder(309)]
        [Property(
            Text = PipingCommonLocalizationDictionary.НасосныйНапор_М,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double ActualPumpHead => Db?.Head ?? 0;

        [UgoProperty(DefValue = 0.0)]
        [PropertyOrder(310)]
        [Property(
            Text = PipingCommonLocalizationDictionary.Расход_М_ч,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double RequiredFlow { get; set; }

        [PropertyOrder(311)]
        [Property(
            Text = PipingCommonLocalizationDictionary.РасходНасоса_М_ч,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double ActualPumpFlow => Db?.Feed ?? 0;

        public bool IsClosed
        {
            // Fixed values shared with Pump: this pump is never closed, and its resistance factor
            // is always read-only.
            get { return false; }
        }

        public bool IsResistenceFactorReadonly
        {
            get { return true; }
        }

        #endregion
    }
}
