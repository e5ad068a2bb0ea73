/*
 * Models a fitting placed on a vertical pipe, such as a valve, gag, muff or branch pipe.
 * FixtureType chooses which database record type (DbIdType) the DbId refers to, so changing the
 * type resets the id. The title is rebuilt from the type name, label, height and model name
 * whenever those inputs change. Besides its calculation settings, the class exposes optional
 * pressure-regulation values and reports at most one specification entry. It can also adopt a
 * database id from a matching pipe joint in BindFittingToDb.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Report.Specification;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Equipment.PropertyReadOnly;
using Prisarix.Piping.Common.Equipment.PropertyVisible;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Piping.Common.Equipment
{
    [UgoType(6027, Text = PipingDBLocalizationDictionary.Задвижка, Version = 16)]
    public class TbVerticalPipeFixture : TbVerticalPipeFixtureBase, ITbObject, IDbIdTypeProvider, IDbSpecificationObject,
                                         IPressureRegulationFixture, IPropertyGridImageProvider,
                                         IResistanceTypeAndIsEnableProvider, IStructureCompose
    {
        /// <summary>
        /// When false, GetChildReportObjects returns an empty list and the fitting is left out of
        /// specifications.
        /// </summary>
        [UgoProperty, PropertyOrder(202),
         Property(Text     = PlatformLocalizationDictionary.Учет_в_спецификации,
                  Category = PlatformLocalizationDictionary.Прочие)]
        public bool IsSpec { get; set; } = true;

        private Fixture.TbFixtureType _fixtureType;

        /// <summary>
        /// Backing value for ResistenceFactor. It is returned only while LocalResistanceCoefficient
        /// is not positive.
        /// </summary>
        private double _resistenceFactor;
        public const int Version = 16;

        [UgoProperty, PropertyOrder(300), Property(
            Text = PipingCommonLocalizationDictionary.ПодбиратьДиаметр,
            Category = PlatformLocalizationDictionary.Параметры_расчета)]
        public override bool AutoSelect { get; set; } = true;

        public TbVerticalPipeFixture(
            [NotNull] IAcadNet net)
            : base(net)
        {
            // -1 means no database record is selected yet.
            DbId = -1;
            TitleName = LocalizationManagerExtension.GetLocalizedString(PipingDBLocalizationDictionary.Задвижка);
        }

        [UgoProperty]
        [NoteField(Text = PlatformLocalizationDictionary.Характеристика)]
        [PropertyOrder(100)]
        [Property(Text     = PlatformLocalizationDictionary.Характеристика,
                  Category = PlatformLocalizationDictionary.Параметры_расчета)]
        public override string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                // While SerializationInProgress is set, only the value is stored and the title
                // refresh is skipped.
                if (SerializationInProgress)
                    return;
                UpdateTitleName();
            }
        }

        private string _label = "-";

        bool IStructureCompose.IsCanAddToObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanRemoveObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return false; }
        }

        public override Enum Image
        {
            get
            {
                // A gag's icon depends on its position on the owning vertical trace. For example,
                // with DownHeight 0, UpHeight 3000 and Height 200, d1 is 200 and d2 is 2800, so
                // the result is UpDownGag. Equal distances give DownUpGag, and an owner that is
                // not a vertical trace gives UpGag.
                if (FixtureType == TbFixtureType.Gag)
                {
                    if (MainAcadNodeOwner is IAcadVerticalTrace trace)
                    {
                        var d1 = Math.Abs(trace.DownHeight - Height);
                        var d2 = Math.Abs(trace.UpHeight - Height);

                        return d1 < d2 ? Images.UpDownGag : Images.DownUpGag;
                    }

                    return Images.UpGag;
                }

                return Images.Fixture;
            }
        }

        public override void UpdateTitleName()
        {
            // The model name stays empty when the fixture type has no database type (EmptyDbRef
            // returns null) or no device is resolved. Note that EmptyDbRef builds a fresh instance
            // on every call.
            string modelName = EmptyDbRef() == null || DbDevice == null ? string.Empty : DbDevice!.ShortName;
            var    name      = LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary._0___1___2_мм_3);
            // Format arguments in order: {0} type name, {1} label, {2} height as an
            // invariant-culture string, {3} model name.
            TitleName = string.Format(name, FixtureTypePrp, Label, Height.ToInvariantString(), modelName);
        }

        [UgoProperty]
        public override TbFixtureType FixtureType
        {
            get { return _fixtureType; }
            set
            {
                // Values that TbFixtures does not treat as vertical fixtures are silently ignored,
                // and the previous type stays.
                if (TbFixtures.IsVerticalFixture(value))
                    _fixtureType = value;
            }
        }

        [Property(Text     = PipingCommonLocalizationDictionary.ТипАрматуры,
                  Category = PlatformLocalizationDictionary.Прочие,
                  TypeConverter = typeof (FixtureTypeValuesConverter),
                  ReadOnly = true), PropertyOrder(200)]
        public string FixtureTypePrp
        {
            get { return TbFixtures.GetTypeNameByEnum(FixtureType); }
            set
            {
                // The id and scheme symbol are cleared because DbIdType follows FixtureType, so an
                // old id would point into another type's records. The reset happens even when
                // FixtureType rejects the new value and stays unchanged.
                FixtureType    = TbFixtures.GetEnumByTypeName(value);
                DbId           = -1;
                SchemeUgoName  = string.Empty;
                UpdateTitleName();
            }
        }

        [PropertyOrder(201), Property(
            Text               = PlatformLocalizationDictionary.Прочие,
            Category           = PlatformLocalizationDictionary.Прочие,
            HasResetMenuItem   = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof (DbIdEditorModal), typeof (UITypeEditor))]
        [TypeConverter(typeof (DbIdConverterWithSelector<VerticalFixtureSelector>))]
        public int UserDbId
        {
            get { return DbId; }
            set
            {
                // A new record can change the title's model name, the regulation diagram shown in
                // the grid, and whether ResistenceFactor reports the database coefficient. All
                // three are refreshed here.
                DbId = value;
                UpdateTitleName();
                InvokePropertyGridImageChanged();
                NotifyPropertyChanged(nameof(ResistenceFactor));
            }
        }

        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // The result holds at most one object. It needs IsSpec, a spec object from
            // SpecTableCache for this type and id with quantity 1, and acceptance by the filters.
            var result = new List<IDbSpecificationObject>();
            if (!IsSpec)
                return result;

            var specObject = SpecTableCache.GetRealSpecObject(Net, DbIdType, DbId, 1);
            if (specObject != null && specFiltersInfo.ShowObject(this))
                result.Add(specObject);

            return result;
        }

        double IDbSpecificationObject.SpecCount
        {
            // Each fitting counts as exactly one unit, and assignments are discarded.
            get { return 1; }
            set { }
        }

        protected override int    GetDbId()      => DbId;
        /// <summary>
        /// Creates a blank record of the current database type through its parameterless
        /// constructor, or returns null when the fixture type maps to no type.
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbIdType == null ? null : Activator.CreateInstance(DbIdType) as IDbObject;
        public Type DbIdType => UserDbIdType;

        public Type UserDbIdType
        {
            get { return TbFixtures.GetTypeByEnum(FixtureType); }
        }

        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.FixtureIsResistenceFactorReadonly))]
        [Property(Text = PipingDBLocalizationDictionary.КоэфПопрРежимов,
                  Category     = PlatformLocalizationDictionary.Параметры_расчета,
                  Application  = new[] {ApplicationTypeEnum.Pneumatic})]
        [UgoProperty, PropertyOrder(301)]
        public double ResistenceFactor
        {
            // While the database supplies a positive LocalResistanceCoefficient, that value is
            // returned instead of the stored one. Negative assignments are ignored, and the stored
            // value survives so it reappears if the coefficient drops to 0.
            get { return IsResistenceFactorReadonly ? LocalResistanceCoefficient : _resistenceFactor; }
            set { if (value >= 0) _resistenceFactor = value; }
        }

        [UgoProperty(DefValue = false)]
        public bool IsClosed { get; set; }

        [Property(Text = PipingCommonLocalizationDictionary.ПоложениеЗадвижки,
                  Category = PlatformLocalizationDictionary.Параметры_расчета),
         PropertyOrder(302)]
        public FixtureState State
        {
            // State is a view over IsClosed, and only IsClosed is marked for persistence.
            get { return IsClosed ? FixtureState.Closed : FixtureState.Opened; }
            set { IsClosed = (value == FixtureState.Closed); }
        }

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ResistanceTypeIsVariable))]
        [UgoProperty, PropertyOrder(310)]
        [Property(Text            = PipingCommonLocalizationDictionary.НаличиеРегулировки,
                  Category        = PlatformLocalizationDictionary.Параметры_расчета,
                  Application     = new [] {ApplicationTypeEnum.Water})]
        public bool IsEnable { get; set; }

        private double _pressureLoss;

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ResistanceTypeIsVariableAndIsEnable))]
        [UgoProperty, PropertyOrder(320)]
        [Property(Text        = PipingCommonLocalizationDictionary.РегулировочноеСопротивление,
                  Category    = PlatformLocalizationDictionary.Параметры_расчета,
                  Application = new [] { ApplicationTypeEnum.Water}, 
                  ReadOnly    = true)]
        public double PressureLoss
        {
            get { return _pressureLoss; }
            set
            {
                // Negative losses are ignored and the previous value is kept, the same rule as for
                // Kv below.
                if (value < 0) return;
                _pressureLoss = value;
            }
        }

        private double _kv;

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ResistanceTypeIsVariableAndIsEnable))]
        [UgoProperty, PropertyOrder(325)]
        [Property(Text        = PipingCommonLocalizationDictionary.ХарактеристикаПропускнойСпособностиКлапана_Kv,
                  Category    = PlatformLocalizationDictionary.Параметры_расчета,
                  Application = new[] { ApplicationTypeEnum.Water},
                  ReadOnly    = true)]
        public double Kv
        {
            get { return _kv; }
            set
            {
                if (value < 0) return;
                _kv = value;
            }
        }

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ResistanceTypeIsVariableAndIsEnable))]
        [UgoProperty, PropertyOrder(330)]
        [Property(Text        = PipingCommonLocalizationDictionary.ПримечаниеРегулировки,
                  Category    = PlatformLocalizationDictionary.Параметры_расчета,
                  Application = new[] { ApplicationTypeEnum.Water})]
        public string PressureRegulationComment { get; set; }

        protected override IDataObject GetDataObject()
        {
            var dbObjectType = TbFixtures.GetTypeByEnum(FixtureType);
            // Returns null when the fixture type has no database type. Otherwise it looks up DbId
            // in the net's database objects.
            return dbObjectType != null ? Net.DatabaseObjects.GetDataObject(dbObjectType, DbId) : null;
        }

        [Property(Visible = false)]
        public LocalResistanceType ResistanceType => Db?.LocalResistanceType ?? LocalResistanceType.Fixed;

        public IImageSource PropertyGridImage => Db?.PressureRegulationDiagramm?.Image;

        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }


        public bool IsResistenceFactorReadonly => LocalResistanceCoefficient > 0;

        /// <summary>
        /// Tries to take the database id from a joint object and returns true when this fitting
        /// accepts the joint. A fixture joint is accepted only if its fixture has the same runtime
        /// type as the current Db, so a null Db never matches. A tube joint is accepted only for
        /// muff, tee or gag joints whose kind matches FixtureType, and every other joint returns
        /// false.
        /// </summary>
        protected override bool BindFittingToDb(IDbObject dbObject)
        {
            switch (dbObject)
            {
                case DbFixtureJoint jointFixture when jointFixture.Fixture is { } dbFixture:
                {
                    if (Db?.GetType() != dbFixture.GetType()) return false;
                    if (DbId == dbFixture.DbId) return true;
                    DbId = dbFixture.DbId;
                    return true;
                }
                case DbTubeJoint tubeFixture:
                {
                    switch (tubeFixture.JointType)
                    {
                        case PipeJointType.BaseTubeMuff when FixtureType == TbFixtureType.Muff:
                            // Because ?: binds looser than ??, a BaseMuff join gives -1, and
                            // otherwise the reducer's id is used, or -1 when there is no reducer.
                            // The gag case below follows the same rule.
                            DbId = tubeFixture.JoinMethod == JoinMethodType.BaseMuff ? -1 : tubeFixture.Reducer?.DbId ?? -1;
                            return true;
                        case PipeJointType.Tee when FixtureType == TbFixtureType.BranchPipe:
                            DbId = tubeFixture.BranchPipe?.DbId ?? -1;
                            return true;
                        case PipeJointType.Gag when FixtureType == TbFixtureType.Gag:
                            DbId = tubeFixture.JoinMethod == JoinMethodType.BaseMuff ? -1 : tubeFixture.Gag?.DbId ?? -1;
                            return true;
                    }

                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// Both the custom type definition and the marking variant id are the localized fixture
        /// type name.
        /// </summary>
        public override string CustomTypeDefinition => FixtureTypePrp;

        public virtual string MarkVariantId => FixtureTypePrp;
    }
}
