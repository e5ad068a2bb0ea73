/*
 * Models a shielding unit: a consumer drawn as a box that also acts as a fider shell whose child
 * ElFider objects are its ports. Catalogue data such as phase count, voltage, power, series and
 * dimensions are read through Db, the typed view of the database reference chosen with DbId. Load
 * calculation gets one consumer record from GetConsumerData, the spec report adds wire rows for
 * the child fiders, and the renumbering entry points all number those fiders by type. Most members
 * read Db without a null check, so they expect a catalogue record of the right type to be set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.SP130;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.SP130;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Kit;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using System.Linq;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
    ///<summary>
    ///ElShieldingUnit.
    ///</summary>
    [CategoryOrders(PlatformLocalizationDictionary.UgoPropCategoryDefault, 1,
        PlatformLocalizationDictionary.Prp, 2,
        ElsLocalizationDictionary.UgoCategoryHardware, 3,
        PlatformLocalizationDictionary.UgoPropCategoryOther, 4)]
    [DbMapType(typeof(DbElShieldingUnit))]
    [SpecTable(Text = ElsLocalizationDictionary.ElShieldingUnitBasic, Category = ElsLocalizationDictionary.Power)]
    [SpecTableSb(Text = ElsLocalizationDictionary.ElShieldingUnitBasic, Category = ElsLocalizationDictionary.Power)]
    [UgoType((int)ElDevices.ShieldingUnit, Text = ElsLocalizationDictionary.ShieldingUnit, Version = Version)]
    [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
    public sealed class ElShieldingUnit : ElConsumer, IFidersShell, ILightingConsumerInfo, ICustomVoltage
    {
        /// <summary>
        ///Narrow typed database references of db-kit project
        /// </summary>
        ///<remarks>
        ///Version check
        ///ver. 19 ElConsumer
        ///ver. 20 + EvosProductInstance
        ///</remarks>
        [SpecField(Text = PlatformLocalizationDictionary.DbName)]
        public new DbElShieldingUnit Db
        {
            // Null when DbRef is not a DbElShieldingUnit; members below that dereference it then
            // throw.
            get { return DbRef as DbElShieldingUnit; }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbElShieldingUnit.EmptyObjRef;
        }

        /// <summary>
        /// Constant OBJ schema name of the type.
        /// </summary>
        public const string SchemaUgoName = "SCHEMA_BOXT_CONSUMER";

        /// <summary>
        /// Constant of the object version.
        /// </summary>
        public new const int Version = 20;

       
        /// <summary>
        /// Unlike the control stations, this flag is stored and can be switched off; it starts
        /// true.
        /// </summary>
        [PropertyOrder(190)]
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Spec, Category = PlatformLocalizationDictionary.Prp)]
        public override bool IsSpec { get; set; } = true;

        public ElShieldingUnit(IAcadNet net, Prisarix.Platform.Platform.IContainer container) : base(net, container)
        {
            // Label and Comment both start as the same localized default name; Comment has no
            // initializer, so this is its only default.
            Label = ElsLocalizationDictionary.DbName155.GetLocalizedString();
            Comment = ElsLocalizationDictionary.DbName155.GetLocalizedString();
        }

        /// <summary>
        /// Resolves the platform container and defers to the main constructor.
        /// </summary>
        public ElShieldingUnit(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<Prisarix.Platform.Platform.IContainer>())
        {
        }
        public string ShellDbName
        {
            get { return Db.DbName; }
        }


        [PropertyOrder(120)]
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Comment, Category = PlatformLocalizationDictionary.UgoPropCategoryDefault)]
        [SpecField(Text = PlatformLocalizationDictionary.Comment)]
        public override string Comment { get; set; }
        public override DbFider.PhaseCountEnum ActualPoleCount()
        {
            return Db.PhaseCount;
        }

        protected override string GetTooltipString()
        {
            StringBuilder tipString = new StringBuilder();
            tipString.Append(TitleName + "\n");
            // Tooltip lines: title, catalogue name, mounting height, then whatever the master
            // object contributes.
            tipString.AppendFormat(WireCommonLocalizationDictionary.TipDbName.GetLocalizedString(), Db.DbName);
            tipString.AppendLine();
            tipString.AppendFormat(WireCommonLocalizationDictionary.TipMountingHeight.GetLocalizedString(), MountingHeightMm);
            tipString.Append(GetMasterTooltip());
            return tipString.ToString();
        }

        public override Enum Image
        {
            get { return ElectricaImages.MeasureDevice; }
        }




        //-------------------------------------------------------------------------
        public override List<IConsumerData> GetConsumerData()
        {
            // The group and RTM state must be refreshed first, because GxlGroup and GxlSetter are
            // read right after.
            UpdateConsumerGxAndRtm();
            var consumerDataList = new List<IConsumerData>();

            // With no group the unit contributes no load and an empty list is returned.
            if (GxlGroup == null) return consumerDataList;

            // Power comes from the catalogue record.
            var consumerData = InitConsumerData(Db.NominalPower, 1);

            consumerData.Text = Label;
            // During an RTM calculation the category is forced to UNKNOWN; otherwise the group's
            // category is used, and the work mode is derived from whichever category was chosen.
            consumerData.ObjCategory = GxlSetter.IsRtmCalculation  ? ElObjCategory.UNKNOWN : GxlGroup.GxCategory;
            consumerData.WorkMode = ElWorkModeConvertor.Convert(consumerData.ObjCategory);

            // A lighting work mode of emergency or repair replaces the derived mode with
            // EMERGENCY_MODE; normal mode keeps it.
            if (WorkMode == ElLtWorkMode.EMERGENCY_MODE)
                consumerData.WorkMode = ElWorkMode.EMERGENCY_MODE;

            if (WorkMode == ElLtWorkMode.REPAIR_MODE)
                consumerData.WorkMode = ElWorkMode.EMERGENCY_MODE;

            consumerDataList.Add(consumerData);
            return consumerDataList;
        }

        /// <summary>
        /// Numbers child fiders in GetChildren order with one counter per fider type, and sets each
        /// fider's group name by type. For children Ln, Rtm, Ln, C the numbers become 1, 1, 2, 1. A
        /// fider of any other type throws ArgumentOutOfRangeException, leaving the fiders before it
        /// already renumbered.
        /// </summary>
        public void RenumberStructureElements()
        {
            int rtmNum = 0;
            int cNum = 0;
            int lnNum = 0;

            foreach (var fider in GetChildren<ElFider>())
            {
                switch (fider.FiderType)
                {
                    case DbFider.FiderTypeEnum.Rtm:
                        fider.GroupDefName = ElsLocalizationDictionary.ElRtmComplex.GetLocalizedString();
                        cNum++;
                        fider.GroupNumber = cNum.ToString();
                        break;

                    case DbFider.FiderTypeEnum.C:
                        fider.GroupDefName = ElsLocalizationDictionary.ColumnLine.GetLocalizedString();
                        rtmNum++;
                        fider.GroupNumber = rtmNum.ToString();
                        break;

                    case DbFider.FiderTypeEnum.Ln:
                        fider.GroupDefName = ElsLocalizationDictionary.Line.GetLocalizedString();
                        lnNum++;
                        fider.GroupNumber = lnNum.ToString();
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        //----------------------------------------------------------------------------------------------------------------------
        // выдача колонки SPEC
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var allInnerFiders = GetChildren<ElFider>();

            // The base rows come first; then each child fider that the filter shows is handed to
            // ElCableSpecCollector together with this same list, which is returned.
            var specData = base.GetChildReportObjects(specFiltersInfo);
            var enumeratorFider = allInnerFiders.Where(specFiltersInfo.ShowObject);

            foreach (var fider in enumeratorFider)
                ElCableSpecCollector.CreateWireData(fider, specData);

            return specData;
        }

        /// <summary>
        /// The catalogue selector uses ShieldingUnitDbIdSelector, so the editor offers
        /// DbElShieldingUnit records; RefreshProperties.All makes the grid reload every property
        /// after a change, since many of them come from Db.
        /// </summary>
        [PropertyOrder(110)]
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.DbName, Category = PlatformLocalizationDictionary.Prp, HasResetMenuItem = true, ReadOnly = false)]
        [PropPageButton(Text = PlatformLocalizationDictionary.DbName,
            Icon = Images.CAE_IMAGE_REPLACE, HandlerType = typeof(BusTypeDbIdChangerButtonHandler))]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<ShieldingUnitDbIdSelector>))]
        public override int DbId { get

                ; set; }
        public Type DbIdType
        {
            // The runtime type of the empty reference, which is the DbElShieldingUnit empty
            // object's type.
            get { return EmptyDbRef().GetType(); }
        }

        protected override int GetDbId()
        {
            // Hands the stored DbId to the base class.
            return DbId;
        }
        #region EsLibrary

        /// <summary>
        /// Only the emergency and repair values change the mode reported by GetConsumerData.
        /// </summary>
        [UgoProperty(DefValue = ElLtWorkMode.NORMAL_MODE)]
        [PropertyOrder(191)]
        [Prisarix.Reflection.Property(Text = ElsLocalizationDictionary.LcPropWorkMode,
            Category = PlatformLocalizationDictionary.Prp,
            Description = ElsLocalizationDictionary.LcPropWorkModeDescription)]
        public ElLtWorkMode WorkMode { get; set; }



        public override bool IsCanAddToObj
        {
            get { return true; }
        }

        #endregion EsLibrary
        #region Slave/Master logic

        
        List<Prisarix.CAE.IPort> IPortMaster.PortList
        {
            // A new list is built on each access from the current child fiders, so callers get a
            // snapshot.
            get { return new List<Prisarix.CAE.IPort>(GetChildren<ElFider>().ToArray()); }
        }

        bool IPortMaster.IsDictate
        {
            get { return true; }
        }

        bool IPortMaster.IsPortExpandable
        {
            get { return true; }
        }

        #endregion Slave/Master logic

       
        #region Fider Board Implementation
        /// <summary>
        /// The unit is never a main shell or a sub-board.
        /// </summary>
        public bool IsMainShell
        {
            get { return false; }
        }

        bool IFidersShell.IsSubBoard
        {
            get { return false; }
        }

        public void RenumberGroups(string prefix)
        {
            // The prefix is ignored; numbering depends only on fider type.
            RenumberStructureElements();
        }

        public List<Prisarix.CAE.IPort> ShellFilling
        {
            // This, InputFiders and OutFiders return a new empty list on every access.
            get { return new List<Prisarix.CAE.IPort>(); }
        }

        public List<ICaeFider> InputFiders
        {
            get { return new List<ICaeFider>(); }
        }

        public List<ICaeFider> AllFiders
        {
            // Gathered by FiderShellsExtension starting from this shell.
            get { return FiderShellsExtension.GetAllFidersRecursive(this); }
        }
        [NoteField(Text = ElsLocalizationDictionary.DevOutputsPower)]
        public List<ICaeFider> OutFiders
        {
            get { return new List<ICaeFider>(); }
        }

        public double GetUpWireDeltaU(ICaeFider inFider)
        {
            // No upstream voltage drop is reported, whatever fider is passed.
            return 0;
        }

        public UpperSystemRResult GetUpperSystemR()
        {
            // Returns the default value of UpperSystemRResult.
            return default(UpperSystemRResult);
        }

        public DbFider.PhaseCountEnum PhaseCount
        {
            get { return Db.PhaseCount; }
        }

        public double DownVoltage
        {
            get { return Db.VoltageDownValue; }
        }



        #endregion Fider Board Implementation

        public override string SchemaName
        {
            get { return SchemaUgoName; }
        }

        public override string ConsumerSeries
        {
            get { return Db.DbSeries; }
        }

        public override string ToString()
        {
            return TitleName;
        }

        public void RenumberShellGroups()
        {
            RenumberStructureElements();
        }

        double ICustomVoltage.VoltageValue
        {
            // Same value as DownVoltage, exposed for ICustomVoltage.
            get { return Db.VoltageDownValue; }
        }
        /// <summary>
        /// Builds the default 3D view from catalogue dimensions, giving nothing when Db is null or
        /// any of width, height or depth is zero. Otherwise a single box is centred at height / 2
        /// so its base lies at z = 0; for height 1800 the centre is at 900 and the box spans 0 to
        /// 1800.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            var parts = new List<IViewPart>();
            if (Db == null)
                return parts;
            var width = Db.DbWidth;
            var height = Db.DbHeight;
            var depth = Db.DbDepth;
            if (Math.Abs(width) < double.Epsilon || Math.Abs(height) < double.Epsilon || Math.Abs(depth) < double.Epsilon)
                return parts;
            parts.Add(new BoxViewPart(new Point3d(0, 0, height / 2d), width, depth, height, true, 0, 0, 0));
            return parts;
        }
    }
}
