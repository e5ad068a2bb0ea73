/*
 * Models a heating radiator in the CAD net whose length, depth, height, power, mass and volume
 * come from a catalogue record (Db). For section radiators these values scale with SectionCount.
 * Its piping consists of a first and a second choke on each of the left, right, top and bottom
 * sides, a bypass and an optional Maevski tap. Changing presence flags, the tap or RadiatorFilling
 * calls DeviceStructureChanged, which resets the device tree. Assigning DbId outside serialization
 * moves the chokes to the record's axis positions. The same choke and tap state then drives the
 * 2D/3D graphics, the CAD connection points kept per side, the specification rows and the
 * building-model objects built by GenerateModelObjects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.ViewParts;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using static Prisarix.CAE.Module.PropertyGrid;
using Prisarix.CAE.Objects;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.EBimTools.Attributes;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Heating.DB;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.GUI;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Module;
using static Prisarix.Heating.Nets.PropertyReadOnly;
using Prisarix.Heating.Nets.Radiators.ObjectEditor;
using static Prisarix.Heating.Nets.Radiators.PropertyVisible.PropertyVisible;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Heating.Nets;
using Prisarix.Heating.Nets.Radiators.PropertyVisible;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// The numbers paired with each category name set the order of the property-grid groups.
    /// UgoType takes its version from the Version constant below, so both change together.
    /// </summary>
    [CategoryOrders(
        CategoryConstants.Defining, 1,
        CategoryConstants.Displaying, 2,
        HtNetsLocalizationDictionary.Обвязка, 3,
        CategoryConstants.Position, 4,
        HtNetsLocalizationDictionary.КранМаевского, 5,
        CategoryConstants.Position, 6,
        CategoryConstants.Misc, 7)]
    [NoteTable(Text = HtNetsLocalizationDictionary.Радиатор_Отопление_)]
    [SpecTableRoot]
    [SpecTable(
        Text = Heating.DB.Localization.HtDbLocalizationDictionary.Радиатор,
        Category = HtNetsLocalizationDictionary.ОтопительныеПриборы)]
    [UgoType(6500, Text = HtNetsLocalizationDictionary.Радиатор_Отопление_, Version = Radiator.Version)]
    [PropertyGridMenuProvider(typeof(RadiatorMenu))]
    [EvosProductInstance(typeof(RadiatorProductInstancePublisher))]
    public sealed class Radiator : HeatingReDrawableDevice, IContainerMenuItemsProvider, ICustomDbIdSetter,
        IRadiator, IAutoSelectProvider
    {
        #region Константы

        /// <summary>
        /// These fallback sizes, in the same units as the record's Length, Depth and Height, are
        /// used whenever the record is the empty one or reports a non-positive value. DefaultLength
        /// also sets the section length in the fallback 3D view.
        /// </summary>
        public const double DefaultLength = 800d;
        public const double DefaultDepth = 100d;
        public const double DefaultHeight = 500d;
        /// <summary>
        /// Read by the UgoType attribute on this class.
        /// </summary>
        public const int Version = 24;
        /// <summary>
        /// Only this fraction of each section's length is drawn in the fallback view, which leaves
        /// visible gaps between sections. GetRadiatorView spreads the shortened sections so the
        /// first starts and the last ends exactly at the radiator ends.
        /// </summary>
        public const double ViewLengthCoef = 0.9d;

        #endregion

        #region Поля

        /// <summary>
        /// The default selector used by AutoSelectByHeatArea. AutoSelectByHeatAreaAndType can be
        /// given a different one.
        /// </summary>
        private readonly IRadiatorsAutoSelector _autoSelector = new RadiatorsAutoSelector();

        /// <summary>
        /// All of these services are resolved from the container in the constructor and are never
        /// reassigned.
        /// </summary>
        private readonly IUgoBaseComponent _ugoComponent;
        private readonly IUgoTypes _ugoTypes;
        private readonly IFixtureUgoSettingsService _fixtureUgoSettingsService;
        private readonly ISettingsService _settingsService;
        private readonly IFixtureViewGenerator _fixtureViewGenerator;
        private readonly IRadiatorSettingsService _radiatorSettingsService;

        /// <summary> ДБ ИД </summary>
        private int _dbId;

        /// <summary>
        /// Starts at 6. The SectionCount setter keeps it between 1 and 50, except while
        /// serialization is in progress.
        /// </summary>
        private int _sectionCount = 6;

        /// <summary>
        /// Zero or a negative value means no tap. IsPresentMaevskiTap also requires the id to
        /// resolve to a DbTap record in the net database.
        /// </summary>
        private int _maevskiTapId;
        /// <summary>
        /// A null or empty value here makes MaevskiSchemeUgoName fall back to the UGO name
        /// configured for the Maevski valve.
        /// </summary>
        private string _maevskiSchemeUgoName;

        #endregion

        /// <summary>
        /// This is null when DbRef holds an object of another type. After an empty assignment it is
        /// the shared empty record, which the code below compares against by reference.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DBName)]
        public Heating.DbObjects.DbRadiator Db => DbRef as Heating.DbObjects.DbRadiator;

        /// <summary> КБД. Свойство отображается на панели инструментов. </summary>
        [HtDeviceNodeProperty]
        public DbRadiator DbRadiator
        {
            // Assigning null stores -1 through the DbId setter, so the choke update in that setter
            // still runs for the new id.
            get { return Db; }
            set
            {
                if (value == null)
                {
                    DbId = -1;

                    return;
                }
                DbId = value.DbId;
            }
        }

        #region Конструкторы

        /// <summary> ctor </summary>
        public Radiator(IAcadNet net) :
            this(net, CwPlatform.ResolveNotNull<IContainer>())
        { }

        /// <summary> Конструктор специально для Radiator. Для других случаев параметр должен быть удалён. </summary>
        public Radiator(IAcadNet net, IContainer container) : base(net, container)
        {
            // The services are resolved before PersistentDataStorage is created. ResolveNotNull is
            // expected to fail at construction rather than leave a null service for later calls.
            _fixtureViewGenerator = container.ResolveNotNull<IFixtureViewGenerator>();
            _fixtureUgoSettingsService = container.ResolveNotNull<IFixtureUgoSettingsService>();
            _settingsService = container.ResolveNotNull<ISettingsService>();
            _radiatorSettingsService = container.ResolveNotNull<IRadiatorSettingsService>();
            _ugoComponent = container.ResolveNotNull<IUgoBaseComponent>();
            _ugoTypes = container.ResolveNotNull<IUgoTypes>();
            // This collection belongs to this radiator and holds the persisted tap fixture created
            // by GetMaevskiTapFixtureForModel.
            PersistentDataStorage = new ObservableCollectionAcadObject(this);
        }

        /// <summary> Static ctor </summary>
        static Radiator()
        {
            // The filter is installed once, when the type is first used. It is a single static
            // hook that applies to every item shown in the property grid tree, not only to
            // radiators.
            Prisarix.CAE.Module.PropertyGrid.RedundantFilter = TreeFilter;
        }

        #endregion

        /// <summary>
        /// Returns the shared empty record. IsSectionRadiator, Length, Depth, Height and the choke
        /// update compare Db with it by reference to detect an unbound radiator.
        /// </summary>
        protected override Data.IDbObject EmptyDbRef()
        { return Heating.DbObjects.DbRadiator.EmptyObjRef; }

        protected override string GetTooltipString()
        {
            // Each block below appends one localized line ending in a newline to the base tooltip.
            string result = base.GetTooltipString();

            if (IsSectionRadiator)
            {
                // Section radiators show the record's short name together with SectionCount. The
                // Склад text replaces the name when no record is bound.
                result +=
                    string.Format(HtNetsLocalizationDictionary.ПривязкаКБДСекций_0_X_1_.GetLocalizedString() + "\n",
                                  Db == null ? CaeProjectLocalizationDictionary.Склад.GetLocalizedString() : Db.ShortName,
                                  SectionCount);
            }
            else
            {
                result +=
                    string.Format(HtNetsLocalizationDictionary.ПривязкаКБД_0_.GetLocalizedString() + "\n",
                                  Db == null ? CaeProjectLocalizationDictionary.Склад.GetLocalizedString() : Db.ShortName);
            }

            // The bypass line is added only when a Bypass object exists. It reports whether the
            // bypass is present.
            if (Bypass != null)
            {
                result +=
                    string.Format(HtNetsLocalizationDictionary.Байпас__0_.GetLocalizedString() + "\n",
                                  IsPresentBypass ? PlatformLocalizationDictionary.Да.GetLocalizedString()
                                      : PlatformLocalizationDictionary.Нет.GetLocalizedString());
            }

            result += CollectFixturesTooltip();

            // The tap line uses the resolved record, so a tap id that no longer resolves adds no
            // line.
            if (MaevskiTapFixtureDb != null)
            {
                result +=
                    PipingDBLocalizationDictionary.КранМаевского.GetLocalizedString() + " " + MaevskiTapFixtureDb.ShortName +
                    "\n";
            }


            return result;
        }
        #region Секционные радиаторы
        [PropertyOrder(120)]
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary.Радиатор_Секция_Конвектор,
                  Category = CategoryConstants.Displaying)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<RadiatorMenu.RadiatorDbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<AcadDeviceDbIdSelector>))]
        public override int DbId
        {
            get { return _dbId; }
            set
            {
                // The id is stored first. While serialization is in progress the choke positions
                // are left as loaded, because a normal assignment would overwrite positions that
                // were saved with the drawing.
                _dbId = (value);

                if (!SerializationInProgress)
                {
					UpdateChokePositionsFromDb();
                }
            }
        }

        internal void UpdateChokePositionsFromDb()
        {
            // With no record bound, or with the empty record, the choke positions are left
            // untouched.
            if (Db == null || Db == EmptyDbRef())
            {
                return;
            }

            // Every choke is zeroed first, so chokes that the chosen strategy does not position
            // end up at 0 rather than keeping values from a previous record.
            ResetChokePositions();

            // With the OptionalVertical strategy only the top and bottom chokes get positions; the
            // left and right chokes stay at the zeros set above.
            if (Db.HorizontalChokePositionStrategy == ChokePositionStrategy.OptionalVertical)
            {
                UpdateVerticalChokePositionsFromDb();

                return;
            }

			UpdateHorizontalChokePositionsFromDb();
            UpdateVerticalChokePositionsFromDb();
        }

        private void ResetChokePositions()
        {
            foreach (ChokeIds chokeId in Enum.GetValues<ChokeIds>())
            {
                Choke choke = GetChoke(chokeId);

                if (choke != null)
                {
                    choke.LengthFromBottom = 0;
                    choke.LengthFromLeft = 0;
                }
            }
        }

        private void UpdateHorizontalChokePositionsFromDb()
        {
            if (FirstLeftChoke != null)
            {
                // The first choke on a side sits on the record's upper axis and the second on its
                // lower axis.
                FirstLeftChoke.LengthFromBottom = Db.UpperAxisPosition;
            }

            if (SecondLeftChoke != null)
            {
                SecondLeftChoke.LengthFromBottom = Db.LowerAxisPosition;
            }

            if (FirstLeftChoke != null && SecondLeftChoke != null)
            {
                //В таблице на техническом плане нет информации про вынос по глубине для опционных штуцеров. Для обычных задали половину расстояния между штуцерами и осями.
                if (Math.Abs(FirstLeftChoke.LengthFromBottom - SecondLeftChoke.LengthFromBottom) < 1E-5)
                {
                    // When both chokes are at the same height (within 1e-5), they are split in
                    // depth by half the wheelbase each. For example, WheelbaseDepth 60 gives +30
                    // and -30.
                    FirstLeftChoke.DepthShift = Db.WheelbaseDepth / 2;
                    SecondLeftChoke.DepthShift = -Db.WheelbaseDepth / 2;
                }
                else
                {
                    // At different heights the chokes share the radiator's middle plane, so any
                    // earlier depth shift is cleared.
                    FirstLeftChoke.DepthShift = 0;
                    SecondLeftChoke.DepthShift = 0;
                }
            }

            if (FirstRightChoke != null)
            {
                FirstRightChoke.LengthFromBottom = Db.UpperAxisPosition;
            }

            if (SecondRightChoke != null)
            {
                SecondRightChoke.LengthFromBottom = Db.LowerAxisPosition;
            }

            if (FirstRightChoke != null && SecondRightChoke != null)
            {
                //В таблице на техническом плане нет информации про вынос по глубине для опционных штуцеров. Для обычных задали половину расстояния между штуцерами и осями.
                if (Math.Abs(FirstRightChoke.LengthFromBottom - SecondRightChoke.LengthFromBottom) < 1E-5)
                {
                    FirstRightChoke.DepthShift = Db.WheelbaseDepth / 2;
                    SecondRightChoke.DepthShift = -Db.WheelbaseDepth / 2;
                }
                else
                {
                    FirstRightChoke.DepthShift = 0;
                    SecondRightChoke.DepthShift = 0;
                }
            }
        }

        /// <summary>
        /// Top and bottom chokes are measured from the left end: the first choke goes to the
        /// record's left axis and the second to its right axis.
        /// </summary>
        private void UpdateVerticalChokePositionsFromDb()
        {
            if (FirstBottomChoke != null)
            {
                FirstBottomChoke.LengthFromLeft = Db.LeftAxisPosition;
            }

            if (SecondBottomChoke != null)
            {
                SecondBottomChoke.LengthFromLeft = Db.RightAxisPosition;
            }

            if (FirstTopChoke != null)
            {
                FirstTopChoke.LengthFromLeft = Db.LeftAxisPosition;
            }

            if (SecondTopChoke != null)
            {
                SecondTopChoke.LengthFromLeft = Db.RightAxisPosition;
            }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        protected override bool TryGetCustomGraphic(out List<IViewPart> viewParts)
        {
            // The list is created before any return, so callers always receive a list even when
            // nothing is added to it.
            viewParts = new List<IViewPart>();

            // In the default representation this returns true with an empty list. Returning false,
            // for no record or a non-section type, leaves the graphics to the other code paths.
            if (IsDefaultRepresentation) 
				return true;
			
            DbRadiator db = Db;

            if (db == null || db.RadiatorType != RadiatorType.Section) 
				return false;
			
            IDbGraphicProvider graphicsProvider = DbGraphicProvider;
            IDbGraphic dbGraphic = graphicsProvider?.Db3dView;

            // A record without 3D entities also yields true with no parts.
            if (dbGraphic?.GraphicView == null || dbGraphic.GraphicView.Entities.IsEmpty())
            {
                return true;
            }
            
            ICadObjectTransformMatrix transformMatrix = this;
            // This is the width of one section. It falls back to DefaultLength when the record's
            // length is not positive.
            double sectionWidth = Db == null || Db.Length <= 0 ? DefaultLength : Db.Length;

            for (int sectionIndex = 0; sectionIndex < SectionCount; sectionIndex++)
            {
                // Sections are laid side by side from the left end. For example, with a record
                // length of 80 and 3 sections, Length is 240 and the centres fall at -80, 0 and
                // 80.
                var currentPosition = new Point3d(-Length / 2 + sectionWidth * sectionIndex + sectionWidth / 2, 0, 0);
                var sectionPart = new GraphicsViewPart(
                    rotate3DByUgo: transformMatrix.Get3DBindAlphaToUgoOrientation(),
                    alphaRot: transformMatrix.Get3DAlphaRotation(),
                    betaRot: transformMatrix.Get3DBetaRotation(),
                    gammaRot: transformMatrix.Get3DGammaRotation());

                string graphicsNameId = graphicsProvider.GetViewBlockName();
                sectionPart.GraphicsNameId = graphicsNameId;
                sectionPart.Center = currentPosition;
				// When the record asks for automatic sizing, a view scaled by the graphics
				// provider is used instead of the raw entities.
				sectionPart.GraphicsEntities = dbGraphic.AutoSelectSize
                    ? dbGraphic.GraphicView.GetScaledView3D(graphicsProvider).Entities
					: dbGraphic.GraphicView.Entities;

                // The 3D layer is set only when one is configured; otherwise the part keeps its
                // default layer.
                string layer = Get3DObjectLayer();
                
                if (!string.IsNullOrEmpty(layer))
                {
                    sectionPart.LayerName = layer;
                }

                viewParts.Add(sectionPart);
            }

            return true;
        }
        #endregion

        [PropertyOrder(140)]
        [UgoProperty(DefValue = true)]
        [Property(Text = Heating.DB.Localization.HtDbLocalizationDictionary.ВидСоСправочногоМатериала, Category = CategoryConstants.Displaying)]
        public bool IsDefaultRepresentation { get; set; }

        [PropertyOrder(150)]
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary.АвтоподборПрибора, Category = CategoryConstants.Displaying)]
        public bool IsAutoSelectDevice { get; set; } = true;

        /// <summary>
        /// Non-section radiators count as 1 in the specification. This value also multiplies Power
        /// and Mass.
        /// </summary>
        [SpecField(Text = Heating.DB.Localization.HtDbLocalizationDictionary.Количество)]
        [EBimAdditionalName]
        public int SpecSectionCount => IsSectionRadiator ? SectionCount : 1;

        /// <summary> Количество секций. Свойство отображается на панели инструментов. </summary>
        [PropertyOrder(130)]
        [UgoProperty]
        [Property(Text = Heating.DB.Localization.HtDbLocalizationDictionary.Количество,
                  Category = CategoryConstants.Displaying,
                  Description = HtNetsLocalizationDictionary.ЗначениеОт1До50)]
        [DynamicPropertyFilter(typeof(IsSectionRadiator))]
        [HtDeviceNodeProperty]
        public int SectionCount
        {
            get { return _sectionCount; }
            set
            {
                // Values outside 1..50 are ignored without error, so assigning 0 or 51 keeps the
                // old count. During serialization any stored value is accepted.
                if (SerializationInProgress || value <= 50 && value >= 1)
                {
                    _sectionCount = value;
                }
            }
        }

        [Property(Text = nameof(IsSectionRadiator), Visible = false)]
        public bool IsSectionRadiator
        {
            get
            {
                // The empty record counts as not sectional, so Length, SpecSectionCount and the
                // tooltip treat it as a single body.
                if (Db == EmptyDbRef())
                {
                    return false;
                }

                return Db.RadiatorType == RadiatorType.Section;
            }
        }

        /// <summary> Тепловая мощность полная, кВт </summary>
        [SpecField(Text = HtNetsLocalizationDictionary.Мощность_КВт)]
        public double Power => Math.Round(SpecSectionCount * Db.DbPower / 1000.0, 2);

        /// <summary> Масса прибора </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Масса)]
        public string Mass
        {
            get
            {
                // The record stores mass as text. An unparseable value yields an empty string;
                // otherwise the per-unit mass times the count is rounded to 3 places, so "1.25"
                // with 8 sections gives "10".
                if (DoubleParser.TryParse(Db.Mass, out double mass))
                {
                    return Math.Round(mass * SpecSectionCount, 3).ToInvariantString();
                }

                return string.Empty;
            }
        }

        [UgoProperty]
        [PropertyOrder(140)]
        [TypeConverter(typeof(DbIdConverter<DbPipe>))]
        [Property(Text = PipingDBLocalizationDictionary.ДБ_трубы_подводки,
            Category = CategoryConstants.Displaying,
            ReadOnly = false,
            HasResetMenuItem = true,
            EditorType = typeof(DbIdEditorT<DbPipe>))]
        public override int PipeId { get; set; }

        [HtDeviceNodeProperty]
        public DbPipe DbPipe
        {
            get
            {
                // Looked up in the net's database by PipeId. The result is null when no pipe
                // record has that id.
                DbPipe dbPipe = (Net.DatabaseObjects.GetDataObject(typeof(DbPipe), PipeId))?.Object as DbPipe;

                return dbPipe;
            }
            set
            {
                // Null is ignored, so the pipe cannot be cleared through this property.
                if (value == null)
                {
                    return;
                }

                PipeId = value.DbId;
            }
        }

        [HtDeviceNodeProperty]
        public DbPipe BypassDbPipe
        {
            // Байпас может быть не инициализирован
            get
            {
                // When the bypass id has no record in the database, the radiator's own supply pipe
                // is returned instead.
                IDataObject dataObject = Net.DatabaseObjects.GetDataObject(typeof(DbPipe), Bypass.DbId);

                if (dataObject == null)
                {
                    return DbPipe;
                }

                return dataObject.Object as DbPipe;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                Bypass.PipeId = value.DbId;
            }
        }

        protected internal override BoundBox3d GetBoundBox()
        {
            return new BoundBox3d();
        }

        [PropertyOrder(120)]
        [Property(Text = Heating.DB.Localization.HtDbLocalizationDictionary.Длина, Category = CategoryConstants.Position, ReadOnly = true)]
        public override double Length
        {
            get
            {
                // For sectional records the length is per section and is multiplied by
                // SectionCount, so 80 with 10 sections gives 800. Without a usable record the
                // length is DefaultLength.
                if (Db != EmptyDbRef() && Db.Length > 0)
                {
                    if (Db.RadiatorType == RadiatorType.Section)
                    {
                        return Db.Length * SectionCount;
                    }
                    return Db.Length;
                }
                return DefaultLength;
            }
        }
        
        [PropertyOrder(130)]
        [Property(Text = PlatformLocalizationDictionary.Глубина, Category = CategoryConstants.Position, ReadOnly = true)]
        public override double Depth
        {
            get
            {
                // The non-positive-size fallback works the same way as for Length and Height, but
                // depth and height never scale with sections.
                if (Db != EmptyDbRef() && Db.Depth > 0)
                {
                    return Db.Depth;
                }
                return DefaultDepth;
            }
        }

        [PropertyOrder(140)]
        [Property(Text = PlatformLocalizationDictionary.Высота, Category = CategoryConstants.Position, ReadOnly = true)]
        public override double Height
        {
            get
            {
                if (Db != EmptyDbRef() && Db.Height > 0)
                {
                    return Db.Height;
                }
                return DefaultHeight;
            }
        }

        #region Обвязка

        /// <summary>
        /// Stored with the drawing and carried through RadiatorFilling as the configuration name.
        /// </summary>
        [UgoProperty]
        [SpecField(Text = HtNetsLocalizationDictionary.ТипОбвязки)]
        public string RadiatorFillingConfigName { get; set; }

        [PropertyOrder(90)]
        [Property(Text = HtNetsLocalizationDictionary.ТипОбвязки,
                  Category = HtNetsLocalizationDictionary.Обвязка,
                  EditorType = typeof(RadiatorFillingEditor),
                  ChildrenReadOnly = true)]
        public RadiatorFillingConfig RadiatorFilling
        {
            get
            {
                // Each read builds a new snapshot. Changing the returned object has no effect
                // until it is assigned back to this property.
                return new RadiatorFillingConfig
                {
                    IsPresentFirstTopChoke = IsPresentFirstTopChoke,
                    IsPresentSecondTopChoke = IsPresentSecondTopChoke,
                    IsPresentFirstBottomChoke = IsPresentFirstBottomChoke,
                    IsPresentFirstLeftChoke = IsPresentFirstLeftChoke,
                    IsPresentFirstRightChoke = IsPresentFirstRightChoke,
                    IsPresentSecondBottomChoke = IsPresentSecondBottomChoke,
                    IsPresentSecondLeftChoke = IsPresentSecondLeftChoke,
                    IsPresentSecondRightChoke = IsPresentSecondRightChoke,
                    IsPresentBypass = IsPresentBypass,
                    IsPresentMaevskiTap = IsPresentMaevskiTap,
                    MaevskiTapSide = MaevskiTapSidePrp,
                    FirstChokeId = Bypass.FirstChokeId,
                    SecondChokeId = Bypass.SecondChokeId,
                    ConfigName = RadiatorFillingConfigName
                };
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Only the choke and bypass flags, the bypass choke ids and the name are taken
                // from the value; its tap fields are not read. Each presence setter raises
                // DeviceStructureChanged on its own, and a final call follows the name.
                IsPresentFirstTopChoke = value.IsPresentFirstTopChoke;
                IsPresentSecondTopChoke = value.IsPresentSecondTopChoke;
                IsPresentFirstBottomChoke = value.IsPresentFirstBottomChoke;
                IsPresentFirstLeftChoke = value.IsPresentFirstLeftChoke;
                IsPresentFirstRightChoke = value.IsPresentFirstRightChoke;
                IsPresentSecondBottomChoke = value.IsPresentSecondBottomChoke;
                IsPresentSecondLeftChoke = value.IsPresentSecondLeftChoke;
                IsPresentSecondRightChoke = value.IsPresentSecondRightChoke;
                IsPresentBypass = value.IsPresentBypass;
                Bypass.FirstChokeId = value.FirstChokeId;
                Bypass.SecondChokeId = value.SecondChokeId;
                RadiatorFillingConfigName = value.ConfigName;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        public bool IsPresentMaevskiTap
        {
            get
            {
                // A positive id alone is not enough; the id must also resolve to a DbTap in the
                // net database.
                return MaevskiTapId > 0 && DbMaevskiTap != null;
            }
        }

        [UgoProperty]
        [PropertyOrder(159)]
        [TypeConverter(typeof(DbIdConverter<DbTap>))]
        [Property(Text = PlatformLocalizationDictionary.DBName,
           Category = PipingDBLocalizationDictionary.КранМаевского,
           ReadOnly = false,
		   HasResetMenuItem = true,
           EditorType = typeof(DbIdEditorT<DbTap>))]
        public int MaevskiTapId
        {
            // Every assignment raises DeviceStructureChanged, even when the value is unchanged.
            get => _maevskiTapId;
            set
            {
                _maevskiTapId = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        [UgoProperty]
        [PropertyOrder(160)]
        [Property(Text = Piping.Common.Localization.PipingCommonLocalizationDictionary.УГО_крана,
                  Category = PipingDBLocalizationDictionary.КранМаевского)]
        [DynamicPropertyFilter(typeof(IsPresentMaevskiTap))]
        [EditorAttribute(typeof(SelectObjectEditor<MaevskiSchemeUgoNameSelector>), typeof(UITypeEditor))]
        public string MaevskiSchemeUgoName
        {
            // The stored name wins when set; otherwise the default is looked up on each read.
            get => string.IsNullOrEmpty(_maevskiSchemeUgoName)
                ? DefaultMaevskiSchemeUgoName()
                : _maevskiSchemeUgoName;
            set => _maevskiSchemeUgoName = value;
        }

        private string DefaultMaevskiSchemeUgoName()
        {
            // Returns an empty string when the fixture UGO settings have no entry for the Maevski
            // valve.
            return _fixtureUgoSettingsService.GetUgoData(UgoFixtures.MaevskiValve, out var ugoData)
                ? ugoData.UgoName
                : string.Empty;
        }

        public string SelectMaevskiSchemeUgoName()
        {
            // The guard throws when no UGO type is registered for the tap fixture type. An unknown
            // type id of -1 falls back to the default name.
            var tapType = TbFixtures.GetUgoTypeByEnum(TbFixtureType.TapMaevski);
            Guard.ThrowIf.Postcondition.Failed(tapType != null, ()=>"tapType != null");
            int ugoTypeId = _ugoTypes.GetTypeId(tapType);
            if (ugoTypeId == -1) return DefaultMaevskiSchemeUgoName();

            // Shows the UGO base dialog. When it returns false, the current name is kept.
            return _ugoComponent.ShowUgoBase(out WoUgoData data, ugoTypeId, false, true)
                ? data.UgoName
                : MaevskiSchemeUgoName;
        }
        
        [HtDeviceNodeProperty]
        public DbTap DbMaevskiTap
        {
            get => MaevskiTapFixtureDb;
            set
            {
                // Null is ignored. Clearing the tap therefore has to go through MaevskiTapId.
                if (value == null)
                {
                    return;
                }

                MaevskiTapId = value.DbId;
            }
        }

        private DbTap MaevskiTapFixtureDb
        {
            get
            {
                // Null when the id is not positive or has no DbTap record. Many tap members depend
                // on this lookup.
                var dataObject = (Net.DatabaseObjects.GetDataObject(typeof(DbTap), MaevskiTapId))?.Object as DbTap;
                
                return dataObject;
            }
        }

        private HtRadiatorFixtures MaevskiTapFixture 
        {
            // Each read builds a new, unsaved fixture. It is used only for the specification rows.
            get => GetMaevskiTap(() => new HtRadiatorFixtures(Net));
        }

        [UgoProperty(PrpType = PropertyType.ObjectsList)]
        public ObservableCollectionAcadObject PersistentDataStorage { get; private set; }

        private HtRadiatorFixtures GetMaevskiTapFixtureForModel() 
		{
            // The first fixture stored in PersistentDataStorage is reused. If there is none, one
            // is created on the paper space, added to the collection and saved, and the radiator
            // is saved as well so the collection keeps the new fixture.
            HtRadiatorFixtures maevskiTap = PersistentDataStorage.OfType<HtRadiatorFixtures>().FirstOrDefault();

            if (maevskiTap == null)
            {
                maevskiTap = Net.ObjectFactory.CreateDo<HtRadiatorFixtures>(AcId.paperId);
                PersistentDataStorage.Add(maevskiTap);
                this.SaveMe();
                maevskiTap.Save();
            }

            return GetMaevskiTap(() => maevskiTap);
        }

        private HtRadiatorFixtures GetMaevskiTap(Func<HtRadiatorFixtures> createFunc)
        {
            // Returns null when the id does not resolve to a DbTap. In that case createFunc is
            // never invoked, so MaevskiTapFixture builds nothing.
            var dataObject = Net.DatabaseObjects.GetDataObject(typeof(DbTap), MaevskiTapId);

            if (dataObject == null || !(dataObject.Object is DbTap))
            {
                return null;
            }

            var maevskiTap = createFunc.Invoke();
            // The fixture type is derived from the data type name of the database object.
            var fixtureType = TbFixtures.GetEnumByTypeName(dataObject.DataType.Text);

            // The fixture is copied from the record and marked disabled. Its spec flag follows
            // MaevskiIsSpec.
            maevskiTap.IsEnable = false;
            maevskiTap.FixtureType = fixtureType;
            maevskiTap.DbId = dataObject.Id;
            maevskiTap.IsSpec = MaevskiIsSpec;

            return maevskiTap;
        }
        
        /// <summary>
        /// True only when both left chokes are present and every other choke is absent.
        /// ChokesOnlyAtRightSide mirrors this for the right side.
        /// </summary>
        public bool ChokesOnlyAtLeftSide =>
		  !IsPresentFirstTopChoke &&
		  !IsPresentSecondTopChoke &&
		  IsPresentFirstLeftChoke &&
		  IsPresentSecondLeftChoke &&
		  !IsPresentFirstBottomChoke &&
		  !IsPresentSecondBottomChoke &&
		  !IsPresentFirstRightChoke &&
		  !IsPresentSecondRightChoke;

        public bool ChokesOnlyAtRightSide =>
			!IsPresentFirstTopChoke &&
			!IsPresentSecondTopChoke &&
			!IsPresentFirstLeftChoke &&
			!IsPresentSecondLeftChoke &&
			!IsPresentFirstBottomChoke &&
			!IsPresentSecondBottomChoke &&
			IsPresentFirstRightChoke &&
			IsPresentSecondRightChoke;

        /// <summary>
        /// Drives the read-only state of MaevskiTapSidePrp through
        /// RadiatorIsMaevskiPositionReadOnly.
        /// </summary>
        [Property(Visible = false)]
        public bool IsMaevskiPositionSelectReadonly => ChokesOnlyAtLeftSide ||
                                                              ChokesOnlyAtRightSide;
        
        /// <summary>
        /// This is the stored side. MaevskiTapSidePrp may override it when reading.
        /// </summary>
        [UgoProperty]
        public MaevskiTapSide MaevskiTapSide { get; set; } = MaevskiTapSide.Left;
        
        [PropertyOrder(161)]
        [Property(Text = HtNetsLocalizationDictionary.Расположение,
                Category = PipingDBLocalizationDictionary.КранМаевского)]
        [DynamicPropertyFilter(typeof(IsPresentMaevskiTap))]
        [HtDeviceNodeProperty]
        [DynamicPropertyReadOnlyAttribute(typeof(RadiatorIsMaevskiPositionReadOnly))]
        public MaevskiTapSide MaevskiTapSidePrp 
        { 
            // When the chokes occupy only one side, the tap is reported on the opposite side
            // whatever is stored. For example, chokes only on the left give Right. Otherwise the
            // stored side is returned.
            get => !IsMaevskiPositionSelectReadonly ? MaevskiTapSide
                        : ChokesOnlyAtLeftSide ? MaevskiTapSide.Right
                        : MaevskiTapSide.Left;
            set
            {
                // The stored side is updated even when the getter currently ignores it, so it
                // takes effect once the choke layout allows a choice.
                MaevskiTapSide = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }
        
        [UgoProperty]
        [PropertyOrder(162)]
        [DynamicPropertyFilter(typeof(IsPresentMaevskiTap))]
        [Property(Text = PlatformLocalizationDictionary.Спецификация,
                Category = PipingDBLocalizationDictionary.КранМаевского)]
        [HtDeviceNodeProperty]
        public bool MaevskiIsSpec { get; set; } = true;

        /// <summary>
        /// GetChoke may return null for these. The IsPresent wrappers below read the choke without
        /// a null check.
        /// </summary>
        public Choke FirstLeftChoke => GetChoke(ChokeIds.FirstLeft);

        public Choke SecondLeftChoke => GetChoke(ChokeIds.SecondLeft);

        public bool IsPresentFirstLeftChoke
        {
            get => FirstLeftChoke.IsPresent;
            set
            {
                FirstLeftChoke.IsPresent = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        public bool IsPresentSecondLeftChoke
        {
            get => SecondLeftChoke.IsPresent;
            set
            {
                SecondLeftChoke.IsPresent = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        public double LengthFirstLeftChokeFromBottom
        {
            get => FirstLeftChoke.LengthFromBottom;
            set => FirstLeftChoke.LengthFromBottom = value;
        }

        public double LengthSecondLeftChokeFromBottom
        {
            get => SecondLeftChoke.LengthFromBottom;
            set => SecondLeftChoke.LengthFromBottom = value;
        }

        public Choke FirstRightChoke => GetChoke(ChokeIds.FirstRight);

        public Choke SecondRightChoke => GetChoke(ChokeIds.SecondRight);

        public bool IsPresentFirstRightChoke
        {
            get => FirstRightChoke.IsPresent;
            set
            {
                FirstRightChoke.IsPresent = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        public bool IsPresentSecondRightChoke
        {
            get => SecondRightChoke.IsPresent;
            set
            {
                SecondRightChoke.IsPresent = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reading a missing top choke asks the radiator settings service to add one at the
        /// record's left or right axis position. Even reading IsPresentFirstTopChoke can therefore
        /// add a child choke.
        /// </summary>
        public Choke FirstTopChoke => GetChoke(ChokeIds.FirstTop) ?? _radiatorSettingsService.AddFirstTopChokes(this, Db.LeftAxisPosition);

        public Choke SecondTopChoke => GetChoke(ChokeIds.SecondTop) ?? _radiatorSettingsService.AddSecondTopChokes(this, Db.RightAxisPosition);

        public bool IsPresentFirstTopChoke
        {
            get => FirstTopChoke.IsPresent;
            set
            {
                FirstTopChoke.IsPresent = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        public bool IsPresentSecondTopChoke
        {
            get => SecondTopChoke.IsPresent;
            set
            {
                SecondTopChoke.IsPresent = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        public double LengthFirstTopChokeFromLeft
        {
            get => FirstTopChoke.LengthFromLeft;
            set => FirstTopChoke.LengthFromLeft = value;
        }

        public double LengthSecondTopChokeFromLeft
        {
            get => SecondTopChoke.LengthFromLeft;
            set => SecondTopChoke.LengthFromLeft = value;
        }

        public Choke FirstBottomChoke => GetChoke(ChokeIds.FirstBottom);

        public Choke SecondBottomChoke => GetChoke(ChokeIds.SecondBottom);

        public bool IsPresentFirstBottomChoke
        {
            get => FirstBottomChoke.IsPresent;
            set
            {
                FirstBottomChoke.IsPresent = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        public bool IsPresentSecondBottomChoke
        {
            get => SecondBottomChoke.IsPresent;
            set
            {
                SecondBottomChoke.IsPresent = value;
                DeviceStructureChanged(EventArgs.Empty);
            }
        }

        [PropertyOrder(180)]
        [Property(Text = PipingDBLocalizationDictionary.ГабаритныйОбъём_куб_м, Category = CategoryConstants.Misc)]
        public override double Volume
        {
            get
            {
                // Without a record the volume is 0. Sectional volume is per section, so 12
                // sections of 0.0015 round to 0.018.
                if (Db == null)
                {
                    return 0;
                }
                if (Db.RadiatorType == RadiatorType.Section)
                {
                    return Math.Round(SectionCount * Db.Volume, 3);
                }
                return Db.Volume;
            }
        }

        #region Работа с Байпасом
        protected override void UpdateBypassChokes()
        {
            // Chokes are visited in ChokeIds enum order. The first present choke becomes the
            // bypass's first choke and the second present one its second, then the loop stops.
            // With one present choke, SecondChokeId keeps its earlier value; with none, neither id
            // changes.
            bool isExistBypassFirstChoke = false;
            
            foreach (ChokeIds chokeId in Enum.GetValues(typeof(ChokeIds)))
            {
                Choke choke = GetChoke(chokeId);

                if (choke == null || !choke.IsPresent) continue;

                if (!isExistBypassFirstChoke)
                {
                    Bypass.FirstChokeId = chokeId;
                    isExistBypassFirstChoke = true;
                    continue;
                }

                Bypass.SecondChokeId = chokeId;

                break;
            }
        }
        #endregion
        #endregion

        #region Реализация IRadiatorProps

        /// <summary>
        /// These fall back to 0 without a record. The same values are copied into each virtual
        /// heating-device model.
        /// </summary>
        public double BetaCoefficient1 => Db?.BetaCoefficient1 ?? 0;

        public double BetaCoefficient2 => Db?.BetaCoefficient2 ?? 0;

        public override double LocalResistanceCoefficient
        {
            get
            {
                return Db?.LocalResistanceCoefficient ?? 0;
            }
            set
            {

            }
        }
        
        public double NominalHeatFlowDensity => Db?.NominalHeatFlowDensity ?? 0;

        public bool AutoSelectByHeatArea(double area)
        {
            // Returns false without changing anything when no record is bound or the area is zero
            // or negative.
            if (Db == null || area.NegativeOrZero())
            {
                return false;
            }

            return AutoSelectByHeatAreaAndType(area, Db.RadiatorType, _autoSelector);
        }

        /// <summary>
        /// Panel radiators report the record's heat area, while sectional ones report their section
        /// count. SizeUnit returns the matching unit text.
        /// </summary>
        public override double HeatSize => Db.RadiatorType != RadiatorType.Section ? Db.HeatArea : SectionCount;

        public override string SizeUnit => Db.RadiatorType != RadiatorType.Section ? HtNetsLocalizationDictionary._М_2_.GetLocalizedString()
                                                                                   : HtNetsLocalizationDictionary._Шт.GetLocalizedString();

        public bool AutoSelectByHeatAreaAndType(double area, RadiatorType radiatorType, IRadiatorsAutoSelector autoSelector)
        {
            if (area.NegativeOrZero())
            {
                return false;
            }

            bool wasChanged;

            // For section radiators the selector picks a count from the area, the current count
            // and the per-section heat area (0 without a record). The count goes through the
            // SectionCount setter and its 1..50 range.
            if (radiatorType == RadiatorType.Section)
            {
                int selectedSectionCount = autoSelector.AutoSelectSectionCount(area, SectionCount, Db?.HeatArea ?? 0);
                wasChanged = SectionCount != selectedSectionCount;
                SectionCount = selectedSectionCount;
            }
            else
            {
                // Other types switch the record instead. Assigning DbId also moves the chokes to
                // the new record's axis positions.
                int selectedId = autoSelector.AutoSelectRadiatorFromDb(area, Db);
                wasChanged = DbId != selectedId;
                DbId = selectedId;
            }

            // Reports whether the selected value differed from the current count or id before the
            // assignment.
            return wasChanged;
        }

        public double N => Db?.N ?? 0;


        public double P => Db?.P ?? 0;

        public override string DeviceName => Db != null ? Db.DbName : string.Empty;

        public double FlowingFactor => 1;
        
        #endregion

        protected override void DrawConnectionPoint()
        {
            // A point is drawn on a side only when both of its chokes are present. It is placed at
            // the outer end of the choke stub: right at Length/2 + ChokeLength, left at its
            // mirror.
            if (IsPresentFirstRightChoke && IsPresentSecondRightChoke)
            {
                DrawConnectionPoint(GetRightTubeX2());
            }

            if (IsPresentFirstLeftChoke && IsPresentSecondLeftChoke)
            {
                DrawConnectionPoint(GetLeftTubeX1());
            }
        }

        public override void DrawChokes()
        {
            DrawTubeRight();
            DrawTubeLeft();
        }

        #region Отрисовка штуцеров справа
        private void DrawTubeRight()
        {
            // Nothing is drawn when neither right choke is present.
            if (!IsPresentFirstRightChoke && !IsPresentSecondRightChoke)
            {
                return;
            }

            // The stub runs from the radiator end outward. For example, Length 800 and ChokeLength
            // 50 give X 400 to 450.
            double firstX = GetRightTubeX1();
            double secondX = GetRightTubeX2();
            // Only the connection point index is needed here. It is -1 when the right point is
            // missing.
            GetConnectionPoint(ChokeType.Right, out _, out int cpInd);

            IWsSystemBaseSettings firstPipeSettings = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(FirstRightChoke.SystemId);
            IWsSystemBaseSettings secondPipeSettings = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SecondRightChoke.SystemId);

            if (IsPresentFirstRightChoke && IsPresentSecondRightChoke)
            {
                // A new helper is made per side, so thread ids are numbered within this side only.
                // The id is empty for a choke whose system is not found.
                var idHelper = new ThreadIdHelper();

                var threadId = new List<string>
                {
                    firstPipeSettings != null ? idHelper.GetThreadId(firstPipeSettings.Name) : string.Empty,
                    secondPipeSettings != null ? idHelper.GetThreadId(secondPipeSettings.Name) : string.Empty
                };

                DrawSingleOrTwinTube(firstX, secondX, threadId, true, cpInd);
            }
            else
            {
                // With one choke, the drawn stub is named after the present choke's system. The
                // trailing true marks the right side.
                DrawSingleTube(firstX, secondX, IsPresentFirstRightChoke ? firstPipeSettings != null ? firstPipeSettings.Name : string.Empty :
                    secondPipeSettings != null ? secondPipeSettings.Name : string.Empty, true, cpInd);
            }
        }

        ///<summary> Возвращает координату X. </summary>
        private double GetRightTubeX1()
        {
            return Length / 2;
        }

        ///<summary> Возвращает координату X. </summary>
        private double GetRightTubeX2()
        {
            return Length / 2 + ChokeLength;
        }
        #endregion

        #region Отрисовка штуцеров слева
        private void DrawTubeLeft()
        {
            if (!IsPresentFirstLeftChoke && !IsPresentSecondLeftChoke)
            {
                return;
            }

            // The left stub mirrors the right one. For example, Length 800 and ChokeLength 50 give
            // X -450 to -400.
            double firstX = GetLeftTubeX1();
            double secondX = GetLeftTubeX2();
            GetConnectionPoint(ChokeType.Left, out _, out int cpInd);

            IWsSystemBaseSettings firstPipeSettings = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(FirstLeftChoke.SystemId);
            IWsSystemBaseSettings secondPipeSettings = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SecondLeftChoke.SystemId);

            if (IsPresentFirstLeftChoke && IsPresentSecondLeftChoke)
            {
                var idHelper = new ThreadIdHelper();

                var threadId = new List<string>
                {
                    firstPipeSettings != null ? idHelper.GetThreadId(firstPipeSettings.Name) : string.Empty,
                    secondPipeSettings != null ? idHelper.GetThreadId(secondPipeSettings.Name) : string.Empty
                };

                DrawSingleOrTwinTube(firstX, secondX, threadId, false, cpInd);
            }
            else
            {
                // The left side passes false here, as the twin-tube branch does.
                DrawSingleTube(firstX, secondX, IsPresentFirstLeftChoke ? firstPipeSettings != null ? firstPipeSettings.Name : string.Empty :
                    secondPipeSettings != null ? secondPipeSettings.Name : string.Empty, false, cpInd);
            }
        }

        ///<summary> Возвращает координату X. </summary>
        private double GetLeftTubeX1()
        {
            return -Length / 2 - ChokeLength;
        }

        ///<summary> Возвращает координату X. </summary>
        private double GetLeftTubeX2()
        {
            return -Length / 2;
        }
        #endregion

        #region Координаты и точки подключения штуцеров снизу и сверху
        private double GetBottomTubePosition()
        {
            // LengthFromLeft is measured from the radiator's left end, while the result is
            // relative to its centre. With two chokes the result is their midpoint: Length 800
            // with chokes at 100 and 700 gives 0.
            if (FirstBottomChoke.IsPresent && SecondBottomChoke.IsPresent)
            {
                return -(Length - (FirstBottomChoke.LengthFromLeft + SecondBottomChoke.LengthFromLeft)) / 2;
            }

            if (FirstBottomChoke.IsPresent)
            {
                //y = -(h - a) / 2
                //где y - Координата точки подключения, кот. нужно найти
                //h - Длина прибора
                //a - Кот-ый взят из опции прибора.

                //Т.к единственный штуцер (IsPresentFirstBottomChoke) смещен от оси OY влево, то его половина Длины прибора = a / 2
                //Следовательно, умножаем на 2
                return -(Length - FirstBottomChoke.LengthFromLeft * 2) / 2;
            }

            // A lone second choke is handled like a lone first choke, for example -(800 - 2·700)/2
            // = 300. With no bottom choke the result is 0.
            if (SecondBottomChoke.IsPresent)
            {
                return -(Length - SecondBottomChoke.LengthFromLeft * 2) / 2;
            }

            return 0;
        }

        private double GetTopTubePosition()
        {
            // Same conversion as GetBottomTubePosition, applied to the top chokes.
            if (FirstTopChoke.IsPresent && SecondTopChoke.IsPresent)
            {
                return -(Length - (FirstTopChoke.LengthFromLeft + SecondTopChoke.LengthFromLeft)) / 2;
            }

            if (FirstTopChoke.IsPresent)
            {
                return -(Length - FirstTopChoke.LengthFromLeft * 2) / 2;
            }

            if (SecondTopChoke.IsPresent)
            {
                return -(Length - SecondTopChoke.LengthFromLeft * 2) / 2;
            }

            return 0;
        }
        #endregion

        public override void DeviceStructureChanged(EventArgs e)
        {
            // The base handling runs first, then the device tree is rebuilt so the tree filter
            // sees the new presence flags.
            base.DeviceStructureChanged(e);

            OnUpdateTreeStructure();
        }

        /// <summary>
        /// Rebuilt from a fresh RadiatorFilling snapshot on every read.
        /// </summary>
        public override IImageSource PropertyGridImage => RadiatorFillingImageBuilder.GetImage(RadiatorFilling, true);

        #region Реализация IContainerMenuItemsProvider, OnClick
        public List<ContextMenuCommandItem> GetMenuItems()
        {
            var menuItems = new List<ContextMenuCommandItem>();
            // The menu has a single text item that toggles whether absent chokes and bypasses are
            // listed in the tree.
            var item = new ContextMenuCommandItem("_showUnusedBypass",
                                                  HtNetsLocalizationDictionary.ОтображатьНеиспользуемыеШтуцера_байпас.GetLocalizedString(),
                                                  OnShowExistenceItems)
            {
                DisplayStyle = ItemDisplayStyle.Text,
                ToolTip = HtNetsLocalizationDictionary.ОтображатьНеиспользуемыеШтуцера_байпас.GetLocalizedString(),
                Image = Prisarix.Platform.Images.Unused_chokes
            };

            menuItems.Add(item);

            return menuItems;
        }

        private void OnShowExistenceItems(MenuItemClickEventArgs eventArgs)
        {
            // The flag is static, so the toggle affects every radiator's tree. Only this
            // radiator's tree is reset right away.
            _isShowNotExItems = !_isShowNotExItems;
            OnUpdateTreeStructure();
        }

        private void OnUpdateTreeStructure()
        {
            ContentList.OnCollectionReset();
        }

        /// <summary>
        /// Shared by all instances and read by the static TreeFilter.
        /// </summary>
        private static bool _isShowNotExItems = false;

        /// <summary> Event handler для фильтрации объектов дерева устройства, которые не существуют </summary>
        /// <param name="item"> Объект, на основании которго происходит решение о показе </param>
        /// <returns> true - если объект можно показывать </returns>
        [UsedImplicitly]
        public static bool TreeFilter(IItem item)
        {
            // Items that are not containers, and containers owned by a radiator, are always shown.
            // Chokes and bypasses are shown when present or when the toggle is on; any other owner
            // is shown.
            if (!(item is ItemContainer itemContainer))
            {
                return true;
            }

            object containerOwner = itemContainer.ContainerOwner;

            if (containerOwner is Radiator)
            {
                return true;
            }

            if (containerOwner is Choke choke)
            {
                return choke.IsPresent || _isShowNotExItems;
            }

            if (containerOwner is Bypass bypass)
            {
                return bypass.IsPresent || _isShowNotExItems;
            }

            return true;
        }
        #endregion

        #region Отображение в 3D
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            // This is the box-based fallback built by GetRadiatorView.
            var result = new List<IViewPart>();
            GetRadiatorView(result);
            return result;
        }

        protected override List<IViewPart> GetAdditionalGraphics()
        {
            var resultList = new List<IViewPart>();
            var idHelper = new Dictionary<ChokeType, ThreadIdHelper>();
            var chokesDict = new Dictionary<ChokeType, List<Choke>>();

            // Present chokes are grouped by side, with one thread-id helper per side, so numbering
            // restarts on each side.
            foreach (ChokeIds chokeId in Enum.GetValues(typeof(ChokeIds)))
            {
                var currentChoke = GetChoke(chokeId);

                if (currentChoke == null || !currentChoke.IsPresent) 
					continue;
				
                if (!idHelper.TryGetValue(currentChoke.ChokeType, out ThreadIdHelper helper))
                {
                    helper = new ThreadIdHelper();
                    idHelper[currentChoke.ChokeType] = helper;
                }

                if (!chokesDict.TryGetValue(currentChoke.ChokeType, out List<Choke> choksWithSameType))
                {
                    chokesDict[currentChoke.ChokeType] = choksWithSameType = new List<Choke>();
                }

                choksWithSameType.Add(currentChoke);
            }

            foreach (ChokeType chokeType in chokesDict.Keys)
            {
                // Within a side, chokes are drawn from the lowest to the highest LengthFromBottom,
                // so thread ids follow height.
                foreach (Choke currentChoke in chokesDict[chokeType].OrderBy(c=>c.LengthFromBottom))
                {
                    resultList.AddRange(currentChoke.Get3DViews(idHelper[chokeType]));
                }
            }

            if (Bypass.IsPresent)
            {
                resultList.AddRange(Bypass.Get3DView());
            }

            if (IsPresentMaevskiTap)
            {
                resultList.AddRange(DrawMaevskiTap());
            }

            AcadSystemLayer layer = GetObjectLayer();
            // Parts that still have no layer, such as the bypass or tap tube, receive the device's
            // object layer. Parts that already have a layer keep it.
            resultList.Where(vp => string.IsNullOrEmpty(vp.LayerName)).ForEach(vp => vp.LayerName = layer.LayerName);

            return resultList;
        }

        /// <summary> Получить список графических представлений прибора.
        ///         Испольуется в случае, когда не удалось получить представление из элемента БД. </summary>
        private void GetRadiatorView(List<IViewPart> res)
        {
            double flatRadiatorLength = DefaultLength;
            // A single section is drawn like a panel radiator.
            bool isSectionRadiator = IsSectionRadiator && SectionCount > 1;

            if (isSectionRadiator)
            {
                // Without a usable record, the default length is split among the sections, so 5
                // sections get 160 each.
                flatRadiatorLength /= SectionCount;
            }

            double sectionLength = Db == null || Db.Length <= 0 ? flatRadiatorLength : Db.Length;

            // One full-length body is drawn whose left end sits at -Length/2.
            if (Db == null || !isSectionRadiator || SectionCount == 0 || SectionCount == 1)
            {
                res.AddRange(GetSectionView(new Point3d(-Length / 2 + 0.5 * sectionLength, 0, 0),
                                            1,
                                            sectionLength));
                return;
            }

            // The spacing makes the shortened sections fill the whole length. For example, 5
            // sections of 160 give an offset of 160·4.1/4 = 164; the first spans -400..-256 and
            // the last 256..400.
            double viewLengthOffset = sectionLength * (SectionCount - ViewLengthCoef) / (SectionCount - 1);

            for (int i = 0; i < SectionCount; i++)
            {
                res.AddRange(GetSectionView(new Point3d(-Length / 2 + viewLengthOffset * i + sectionLength * ViewLengthCoef / 2, 0, 0),
                                            ViewLengthCoef,
                                            sectionLength));
            }

            // Each tube's height and depth shift are taken from the right choke when present,
            // otherwise from the left choke.
            double firstChokeZ = FirstRightChoke.IsPresent ? FirstRightChoke.LengthFromBottom : FirstLeftChoke.LengthFromBottom;
            double secondChokeZ = SecondRightChoke.IsPresent ? SecondRightChoke.LengthFromBottom : SecondLeftChoke.LengthFromBottom;

            double firstChokeY = FirstRightChoke.IsPresent ? FirstRightChoke.DepthShift : FirstLeftChoke.DepthShift;
            double secondChokeY = SecondRightChoke.IsPresent ? SecondRightChoke.DepthShift : SecondLeftChoke.DepthShift;

            // Both tubes use the supply pipe's radius and run the full Length, centred at X 0, so
            // the tubes join all sections.
            double tubeRadius = Prisarix.PipingDB.PipeProjectDatabase.DbPipe.GetRadius(PipeId);
            double tubeLength = Length;

            var firstTube = new ConeViewPart(
                new Point3d(0, firstChokeY, firstChokeZ),
                tubeRadius, tubeRadius,
                tubeLength,
                true,
                0, Math.PI / 2, 0);
            var secondTube = new ConeViewPart(
                new Point3d(0, secondChokeY, secondChokeZ),
                tubeRadius, tubeRadius,
                tubeLength,
                true,
                0, Math.PI / 2, 0);

            res.Add(firstTube);
            res.Add(secondTube);
        }

        /// <summary> Получить список графических представлений секции радиатора.
        /// 		Испольуется в случае, когда не удалось получить представление из элемента БД. </summary>
        /// <param name="center"> Координаты центра секции </param>
        /// <param name="viewLengthCoef"> Коэффициент длины представленя секции </param>
        /// <param name="length"> Длина секции </param>
        private List<IViewPart> GetSectionView(Point3d center, double viewLengthCoef, double length)
        {
            var res = new List<IViewPart>();
            // The drawn length is the section length times the coefficient, for example 160 × 0.9
            // = 144.
            length *= viewLengthCoef;
            double depth = Db == null || Db.Depth <= 0 ? DefaultDepth : Db.Depth;
            double height = Db == null || Db.Height <= 0 ? DefaultHeight : Db.Height;

            var trace = new SectionTraceViewPart();

            var sectionPath = new PolyLineSectionItem();

            // A low, deep profile becomes a height × depth rectangle in the section plane.
            if (height <= depth)
            {
                sectionPath.Points.Add(new Point3d(-height, -depth / 2, 0));
                sectionPath.Points.Add(new Point3d(0, -depth / 2, 0));
                sectionPath.Points.Add(new Point3d(0, depth / 2, 0));
                sectionPath.Points.Add(new Point3d(-height, depth / 2, 0));
            }
            else
            {
                // Otherwise the outline has one corner cut. With height 500 and depth 100 it runs
                // from (-500, -25) to (-450, -50) before the square part.
                sectionPath.Points.Add(new Point3d(-height, -depth / 4, 0));
                sectionPath.Points.Add(new Point3d(-height + depth / 2, -depth / 2, 0));
                sectionPath.Points.Add(new Point3d(0, -depth / 2, 0));
                sectionPath.Points.Add(new Point3d(0, depth / 2, 0));
                sectionPath.Points.Add(new Point3d(-height, depth / 2, 0));
            }

            trace.SectionItem = sectionPath;
            // The profile is swept along X from center - length/2 to center + length/2.
            trace.CurvePoints.Add(center + new Point3d(-length / 2, 0, 0));
            trace.CurvePoints.Add(center + new Point3d(length / 2, 0, 0));
            res.Add(trace);
            return res;
        }

        /// <summary>
        /// Заполненеие списка объектов отображения крана Маевского с отводом.
        /// </summary>
        private List<IViewPart> DrawMaevskiTap()
        {
            // The tap parts are shifted by the offset and then moved to the radiator end on the
            // tap's side. A circular tube is added from that end to the shifted tap.
            var offset = GetMaevskiTapOffset();
            var res = GetMaevskiTapViews(offset);
            var position = GetMaevskiTapPosition();

            foreach (var item in res)
            {
                item.Move(position.X, position.Y, position.Z);
            }

            var trace = new SectionTraceViewPart();
            trace.UseConnectorHeight = false;
            trace.SectionItem = new CircleSectionItem(GetMaevskiTapLowRadius());
            trace.CurvePoints.AddRange(GetMaevskiTapTubePoints(offset));
            res.Add(trace);

            return res;
        }

        private List<IViewPart> GetMaevskiTapViews(double offset)
        {
            // A temporary Tap bound to the tap id supplies the 3D parts. Each part is shifted
            // along X and placed on the fixture layer.
            var maevskiTap = new Tap(Net);
            maevskiTap.DbId = MaevskiTapId;
            var res = ((AcadObject)maevskiTap).Get3DView();
            var layer = _fixtureViewGenerator.GetFixtureLayerName(AcId.paperId);
            foreach (var item in res)
            {
                item.Move(offset, 0, 0);

                item.LayerName = layer;
            }
            
            return res;
        }

        /// <summary>
        /// Получить смещение крана маевского вдоль оси X
        /// </summary>
        /// <returns>Смещение вдоль оси X</returns>
        private double GetMaevskiTapOffset()
        {
            double branchOffset;
            
            var tap = DbMaevskiTap;
            // Falls back to 82.5 / 2 = 41.25 when there is no tap record or its length is not
            // positive.
            if (tap != null && tap.LengthDb > 0)
            {
                branchOffset = DbMaevskiTap.LengthDb;
            }
            else
            {
                branchOffset = 82.5 / 2.0;
            }

            // Half the branch length is used, negative on the left. For example, LengthDb 60 gives
            // +30 on the right and -30 on the left.
            if(MaevskiTapSidePrp != MaevskiTapSide.Left)
            {
                return branchOffset / 2.0;
            }
            else
            {
                return -branchOffset / 2.0;
            }
            
        }

        /// <summary> Получить радиус сечения трубы отвода от крана Маевского </summary>
        private double GetMaevskiTapLowRadius()
        {
            var tap = DbMaevskiTap;
            double diameter;

            if (tap != null && tap.Diameter > 0)
            {
                diameter = DbMaevskiTap.Diameter;
            }
            else
            {
                diameter = 25;
            }

            // Half the diameter enlarged by 1.1, so 15 gives 8.25. The fallback diameter of 25
            // gives 13.75.
            return diameter / 2 * 1.1;
        }

        /// <summary> Получить высоту отвода от крана Маевского. 
        /// Высота одинакова с верхним или нижним штуцером, в зависимости от расположения отвода</summary>
        private double GetMaevskiTapHeight()
        {
            // The tap sits at the higher of the two chokes on its side.
            if (MaevskiTapSidePrp != MaevskiTapSide.Left)
            {
                return Math.Max(FirstRightChoke.LengthFromBottom, SecondRightChoke.LengthFromBottom);
            }
            else
            {
                return Math.Max(FirstLeftChoke.LengthFromBottom, SecondLeftChoke.LengthFromBottom);
            }
        }

        private Point3d GetMaevskiTapPosition()
        {
            // The tap is placed at the radiator end, at centre depth.
            if (MaevskiTapSidePrp == MaevskiTapSide.Left)
            {
                return new Point3d(-Length / 2, 0, GetMaevskiTapHeight());
            }
            else
            {
                return new Point3d(Length / 2, 0, GetMaevskiTapHeight());
            }
        }
        #endregion

        #region Реализация IBuildingModelObjectProvider

        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var modelObjects = new List<IBuildingModelObject>();
            // Thread extensions come first, then the element itself. The virtual device models
            // reference that element and are added next.
            AppendThreadExtensionObjects(modelObjects);

            IBuildingModelObject radiatorModel = GetRadiatorModelObject();

            modelObjects.Add(radiatorModel);

            modelObjects.AddRange(GenerateHeatingDeviceModelObjects(radiatorModel));

            var childrenModelObjects = GetChildren<IBuildingModelObjectProvider>();

            foreach (var children in childrenModelObjects)
            {
                var childrenObjects = children.GenerateModelObjects(context);

                foreach (var childrenModelObject in childrenObjects)
                {
                    // Child models are moved into place using the radiator's area position raised
                    // by Level and the UGO rotation.
                    childrenModelObject.MoveToPosition(AreaPosition + new Point3d(0, 0, Level), GetUgoRotation());

                    modelObjects.Add(childrenModelObject);
                }
            }

            if (IsPresentMaevskiTap)
            {
                // This may create and save a fixture in PersistentDataStorage.
                GenerateMaevskiTapModel(modelObjects);
            }

            return modelObjects;
        }

        private IEnumerable<RadiatorDeviceModel> GenerateHeatingDeviceModelObjects(IBuildingModelObject deviceModel)
        {
            var chokes = GetChildren<Choke>().Where(choke => choke.IsPresent).ToList();

            // GetChokePairs turns the present chokes into point pairs. Each pair becomes one
            // virtual heating-device model linked to the element model.
            List<Tuple<Point3d, Point3d>> pairs = GetChokePairs(chokes);
            
            var resultModels = new List<RadiatorDeviceModel>();
            foreach (Tuple<Point3d, Point3d> pair in pairs)
            {
                var heatingDeviceModel = new RadiatorDeviceModel(AcId,
                                                                 new VirtualConnectorModelDwgViewCreator(),
                                                                 deviceModel,
                                                                 IsBalancingRingProvider)
                                         {
                                             Virtual = true
                                         };
                heatingDeviceModel.AddPoint(pair.Item1);
                heatingDeviceModel.AddPoint(pair.Item2);

                // HeatingDeviceElementModel specific PARAMS
                heatingDeviceModel.BetaCoefficient1 = BetaCoefficient1;
                heatingDeviceModel.BetaCoefficient2 = BetaCoefficient2;
                // Heat is split evenly between the pairs, so 1200 over 2 pairs gives 600 each.
                // Volume and the coefficients are copied whole.
                heatingDeviceModel.Heat = Heat / pairs.Count;
                heatingDeviceModel.Volume = Volume;
                heatingDeviceModel.LocalResistanceCoefficient = LocalResistanceCoefficient;
                heatingDeviceModel.NominalHeatFlowDensity = NominalHeatFlowDensity;
                heatingDeviceModel.N = N;
                heatingDeviceModel.P = P;
                heatingDeviceModel.DeviceName = DeviceName;
                heatingDeviceModel.FlowingFactor = FlowingFactor;
                RoomContour room = this.GetContour<RoomContour>();
                // The room name stays empty when the radiator lies in no room contour.
                heatingDeviceModel.RoomName = room != null ? room.RoomName : string.Empty;
                heatingDeviceModel.MoveToPosition(AreaPosition + new Point3d(0, 0, Level), GetUgoRotation());

                // IElementModel specific props
                heatingDeviceModel.Label = Label;


                resultModels.Add(heatingDeviceModel);
            }

            return resultModels;
        }

        private IBuildingModelObject GetRadiatorModelObject()
        {
            // The 2D drawing for the element is produced by FillModel2DGraphics, which is attached
            // after the connection points are generated.
            var heatingDeviceModelDwgViewCreator = new HeatingDeviceModelDwgViewCreator(new WoUgoData());
            var elementModel = new ElementModel(this, heatingDeviceModelDwgViewCreator)
                               {
                                   Center = AreaPosition
                               };
			elementModel.Rotate(0, new Point3d(0, 0, 1));
			elementModel.Layer = GetDeviceLayer();
			elementModel.ViewParts.AddRange(GetGraphic3DView());
			elementModel.MoveToRealPosition(new Point3d(0,0,-Level), 0);

            GenerateModelConnectionPoints(elementModel);

            heatingDeviceModelDwgViewCreator.Redraw2DAction = FillModel2DGraphics;
            Point3d center, axisX, axisY, axisZ;
            // The element's axes are copied from the device's coordinate system.
            GetCoordSystem(out center, out axisX, out axisY, out axisZ);
            elementModel.AxisX = axisX;
            elementModel.AxisY = axisY;
            elementModel.AxisZ = axisZ;

            return elementModel;
        }

        private void AppendThreadExtensionObjects(List<IBuildingModelObject> res)
        {
            var threadIdHelperDict = new Dictionary<ChokeType, ThreadIdHelper>();

            var chokesWithExistsPipes = ((ChokeIds[])Enum.GetValues(typeof(ChokeIds)))
                .Select(GetChoke)
                .Where(choke => choke != null && choke.IsPresent);

            foreach (var radiatorChoke in chokesWithExistsPipes)
            {
                ThreadIdHelper threadIdHelper;

                // One helper per side, matching GetAdditionalGraphics, so extension thread ids
                // agree with the drawn chokes.
                if (!threadIdHelperDict.TryGetValue(radiatorChoke.ChokeType, out threadIdHelper))
                {
                    threadIdHelper = new ThreadIdHelper();
                    threadIdHelperDict[radiatorChoke.ChokeType] = threadIdHelper;
                }

                // Each choke uses its side's connection point index, which is -1 when that point
                // is missing.
                GetConnectionPoint(radiatorChoke.ChokeType, out _, out int cpInd);

                var chokeConnection = CwPlatform.ResolveNotNull<IWaterSystemService>()
                    .GetSystem(radiatorChoke.SystemId);

                var extensions = GetBuildingModelTubeExtensions(this, cpInd,
                                                                chokeConnection != null ? threadIdHelper.GetThreadId(chokeConnection.Name) : string.Empty,
                                                                radiatorChoke.DbId,
                                                                AutoSelect);

                foreach (var item in extensions)
                {
                    res.Add(item);
                }
            }
        }

        private void GenerateMaevskiTapModel(List<IBuildingModelObject> res)
        {
            var tapOffset = GetMaevskiTapOffset();
            // The stored fixture is created and saved on first use. The tap model and the tube
            // then share the same offset.
            var tapDataObject = GetMaevskiTapFixtureForModel();
            GetTapModel(res, tapOffset, tapDataObject);
            GetTapTube(res, tapOffset, tapDataObject);
        }

        private List<Point3d> GetMaevskiTapTubePoints(double offset)
        {
            var position = GetMaevskiTapPosition();

            // The tube runs from the radiator end to the shifted tap. For example, on the right
            // with Length 800 and offset 30 it goes from X 400 to 430, and on the left with offset
            // -30 from -400 to -430.
            return new List<Point3d>
            {
                new Point3d(position.X, 0, position.Z),
                MaevskiTapSidePrp == MaevskiTapSide.Right ? new Point3d(Length / 2 + offset, 0, position.Z) : new Point3d(-Length / 2 + offset, 0, position.Z)
            };
        }

        private void GetTapTube(List<IBuildingModelObject> res, double offset, HtRadiatorFixtures tap)
        { 
			// The tube is assigned the first return system, or -1 when there is none.
			var settings = CwPlatform.ResolveNotNull<IWaterSystemService>().GetReturnSystems().FirstOrDefault();

            var viewCreator = new TubeModelDwgViewCreator()
            {
                IsFixture = true
            };

            var tubeModel = new TubeModel(new GlobalId(),
                                          viewCreator,
                                          settings != null ? settings.Id : -1)
            {
                Layer = GetDeviceLayer()
            };

            tubeModel.Points.AddRange(GetMaevskiTapTubePoints(offset));

            var sectionViewPart = new SectionTraceViewPart { UseConnectorHeight = false, SectionItem = new CircleSectionItem(GetMaevskiTapLowRadius()) };
            tubeModel.ViewParts.Add(sectionViewPart);
            
            tubeModel.MoveToPosition(AreaPosition + new Point3d(0, 0, Level), GetUgoRotation());

            res.Add(tubeModel);
        }

        private void GetTapModel(List<IBuildingModelObject> res, double offset, HtRadiatorFixtures tap)
        {
            // Nothing is added when the UGO name is unknown, but GenerateMaevskiTapModel still
            // adds the tube.
            if (!_fixtureUgoSettingsService.GetUgoDataByName(MaevskiSchemeUgoName, out var maevskiUgoData)) return;

            var viewCreator = new TbFixtureModelDwgViewCreator(maevskiUgoData) { IsFixture = true };
            var elementModel = new TbFixtureElementModel(tap, viewCreator) { ExistWay = false };
            elementModel.LocalResistanceCoefficient = MaevskiTapFixtureDb?.LocalResistanceCoefficientForCalculation ?? 0;
            var tapModel = elementModel;

            var position = GetMaevskiTapPosition();

            // The local tap position is rotated with the device and raised by Level before the
            // offset is applied.
            position = GetRotatedPos(this, position);
            position = new Point3d(position.X, position.Y, position.Z + Level);
            var ugoRotation = GetUgoRotation();
            ugoRotation = new Point3d(ugoRotation.X, ugoRotation.Y, 0);
            var offsetPoint = new Point3d(offset, 0, 0);
            // The UGO direction is flattened to the XY plane. The offset is rotated about Z by the
            // absolute value of its angle to the X axis; both branches rotate by a non-negative
            // angle.
            offsetPoint = MathUtils.AngleBetweenVectors(ugoRotation, Point3d.AxeX, Point3d.AxeZ).Sign() == 1 ? offsetPoint.RotateBy(MathUtils.AngleBetweenVectors(ugoRotation, Point3d.AxeX, Point3d.AxeZ), Point3d.AxeZ)
                            : offsetPoint.RotateBy(-MathUtils.AngleBetweenVectors(ugoRotation, Point3d.AxeX, Point3d.AxeZ), Point3d.AxeZ);
            tapModel.MoveToPosition(position + offsetPoint + AreaPosition, GetUgoRotation());
            // The parts are built with zero offset because the offset is already in the model
            // position.
            tapModel.ViewParts.AddRange(GetMaevskiTapViews(0));
            tapModel.Layer = _fixtureViewGenerator.GetFixtureLayer(AcId.paperId);
            var tapData = MaevskiTapFixtureDb;
            // Without a tap record, the catalogue fields stay unset and only the type is assigned.
            if (tapData != null)
            {
                tapModel.CodeOrShortName = tapData.CodeOrShortName;
                tapModel.Diameter = tapData.Diameter;
                tapModel.ConventionalPressure = tapData.ConventionalPressure;
                tapModel.OperatingPressure = tapData.OperatingPressure;
                tapModel.DbId = tapData.DbId;
            }
            
            tapModel.DbDbIdType = typeof(DbTap);

            res.Add(tapModel);
        }

        private void FillModel2DGraphics(ElementModelDwgView elementModelDwgView)
        {
            // Draws the outline of the front face in the XZ plane: a Length × Height rectangle
            // from Z 0, on the device layer.
            elementModelDwgView.WoGraphicContext.IsWoGraphicsVisible = true;

            elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(new Point3d(-Length / 2, 0, 0),
                                                                   new Point3d(-Length / 2, 0, Height),
                                                                   LayerName,
                                                                   true);

            elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(new Point3d(-Length / 2, 0, Height),
                                                                   new Point3d(Length / 2, 0, Height),
                                                                   LayerName,
                                                                   true);

            elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(new Point3d(Length / 2, 0, Height),
                                                                   new Point3d(Length / 2, 0, 0),
                                                                   LayerName,
                                                                   true);

            elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(new Point3d(Length / 2, 0, 0),
                                                                   new Point3d(-Length / 2, 0, 0),
                                                                   LayerName,
                                                                   true);
        }

        protected override void GenerateModelConnectionPoints(ElementModel elementModel)
        {
            base.GenerateModelConnectionPoints(elementModel);

            if (!IsPresentMaevskiTap)
            {
                return;
            }

            // The tap point takes the number of child chokes as its index.
            int connNumber = GetChildren<Choke>().Count;

            var tapPos = GetMaevskiTapPosition();

            elementModel.AddConnectionPoint(connNumber, new Point3d(tapPos.X, tapPos.Y, tapPos.Z));
        }

        /// <summary> Обновление всех точек подключения </summary>
        protected override void UpdateAllConnectionPoints()
        {
            // Each side's point is added, moved or removed according to its chokes' presence.
            UpdateLeftConnectionPoints();
            UpdateRightConnectionPoints();
            UpdateBottomConnectionPoints();
            UpdateTopConnectionPoints();
        }

        /// <summary> Найти точку подключения с указанным типом. </summary>
        /// <param name="userIndex"> Тип искомой точки </param>
        /// <returns> Индекс точки подключения. </returns>
        private int GetConnectionPointInByUserId(ConnectionPointsUserIndex userIndex, IObjectData cadObjectAccess)
        {
            // Only start-type points are searched, by the user index stored on them. The result is
            // -1 when none matches.
            foreach (var item in cadObjectAccess.WoLinks.GetConnPointList(ConnectionType.Start))
            {
                if (cadObjectAccess.WoLinks.GetUserIndexByCpIndex(item) == (int)userIndex)
                {
                    return item;
                }
            }

            return -1;
        }

        /// <summary> Создание точки подключения в указанном месте. 
        /// 		Если она уже существует, она будет перемещена. 
        /// 		Если штуцеров нет, то точка удаляется. </summary>
        /// <param name="isChokesPresent"> есть ли штуцера в текущем положении </param>
        /// <param name="conType"> Тип точки создания системы </param>
        /// <param name="x"> Координата X, на которой должна появиться точка. </param>
        private void ModifyConnectionPoint(bool isChokesPresent, ConnectionPointsUserIndex conType, double x)
        {
            using (IObjectData cadObjectAccess = GetDataAccess())
            {
                int cpInd = GetConnectionPointInByUserId(conType, cadObjectAccess);

                if (isChokesPresent)
                {
                    // A missing point is added at (x, 0, 0) with the side's user index.
                    if (cpInd == -1)
                    {
                        cadObjectAccess.WoLinks.AddConnectionPoint(new Point3d(x, 0, 0),
                                                                   ConnectionType.Start,
                                                                   (int)conType, 3);
                    }
                    else
                    {
                        Point3d testPoint = cadObjectAccess.WoLinks.GetCpPosition(cpInd);

                        // A point is moved only when X differs exactly. After the move, the
                        // element centre is set to the origin and then restored.
                        if (!x.Equals(testPoint.X))
                        {
                            cadObjectAccess.WoLinks.SetCpPosition(cpInd, new Point3d(x, 0, 0));
                            Point3d center = cadObjectAccess.WoElement.Center;
                            cadObjectAccess.WoElement.Center = new Point3d();
                            cadObjectAccess.WoElement.Center = center;
                        }
                    }
                }
                else if (cpInd != -1)
                {
                    // Before the point is removed, the wrapper is closed so the object can be
                    // unlinked from the net, then reopened.
                    cadObjectAccess.Wrapper.Close();
                    Net.ObjectLinker.UnlinkObject(AcId);
                    cadObjectAccess.Wrapper.Open();
                    cadObjectAccess.WoLinks.RemConnectionPoint(cpInd);
                }
            }
        }

        /// <summary> Получить рассчётное положение точки подключения для указанного типа штуцера. </summary>
        /// <param name="chokeType"> Тип штуцера для которого ищется тип точки подключения. </param>
        /// <param name="cpPoint"> Координаты точки подключения. </param>
        /// <param name="cpIndex"> Индекс точки подключения; -1: если искомая точка не существует. </param>
        public override bool GetConnectionPoint(ChokeType chokeType, out Point3d cpPoint, out int cpIndex)
        {
            // Choke types outside the four sides map to the left point.
            ConnectionPointsUserIndex cpIndUserIndex = ConnectionPointsUserIndex.Left;

            switch (chokeType)
            {
                case ChokeType.Left: cpIndUserIndex = ConnectionPointsUserIndex.Left; break;
                case ChokeType.Right: cpIndUserIndex = ConnectionPointsUserIndex.Right; break;
                case ChokeType.Bottom: cpIndUserIndex = ConnectionPointsUserIndex.Bottom; break;
                case ChokeType.Top: cpIndUserIndex = ConnectionPointsUserIndex.Top; break;
            }

            using (IObjectData cadObjectAccess = GetDataAccess())
            {
                int cpInd = -1;
                Point3d position = default(Point3d);

                try
                {
                    // Any exception while finding or reading the point makes the method return
                    // false. When no point matches, -1 is passed on to GetCpPosition.
                    cpInd = GetConnectionPointInByUserId(cpIndUserIndex, cadObjectAccess);
                    position = cadObjectAccess.WoLinks.GetCpPosition(cpInd);
                }
                catch
                {
                    return false;
                }
                finally
                {
                    // The finally block fills the out values on both paths, so a failed call still
                    // reports the index found so far and the default point.
                    cpIndex = cpInd;
                    cpPoint = position;
                }
            }

            return true;
        }

        private void UpdateLeftConnectionPoints()
        {
            // Left and right points sit at the outer ends of the choke stubs. Bottom and top
            // points use the centre-relative positions computed above.
            ModifyConnectionPoint(IsPresentFirstLeftChoke ||
                                  IsPresentSecondLeftChoke,
                                  ConnectionPointsUserIndex.Left,
                                  GetLeftTubeX1());
        }

        private void UpdateRightConnectionPoints()
        {
            ModifyConnectionPoint(IsPresentFirstRightChoke ||
                                  IsPresentSecondRightChoke,
                                  ConnectionPointsUserIndex.Right,
                                  GetRightTubeX2());
        }

        private void UpdateBottomConnectionPoints()
        {
            ModifyConnectionPoint(IsPresentFirstBottomChoke ||
                                  IsPresentSecondBottomChoke,
                                  ConnectionPointsUserIndex.Bottom,
                                  GetBottomTubePosition());
        }

        private void UpdateTopConnectionPoints()
        {
            ModifyConnectionPoint(IsPresentFirstTopChoke ||
                                  IsPresentSecondTopChoke,
                                  ConnectionPointsUserIndex.Top,
                                  GetTopTubePosition());
        }

        /// <summary>
        /// These values are stored in the CAD object as user indexes and cast back in
        /// UpdateTraceConnection, so they must keep their numbers.
        /// </summary>
        private enum ConnectionPointsUserIndex
        {
            /// <summary> Точка подключения снизу </summary>
            Bottom = 0,

            /// <summary> Точка подключения слева </summary>
            Left = 1,

            /// <summary> Точка подключения справа </summary>
            Right = 2,

            /// <summary> Точка подключения сверху </summary>
            Top = 3,
        }
        #endregion

        #region Работа со спецификацией
        [SpecField(Text = PlatformLocalizationDictionary.Количество_объектов_)]
        public override double SpecCount => base.SpecCount;

        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            List<IDbSpecificationObject> res = base.GetChildReportObjects(specFiltersInfo);
            //В родительском классе от текущего устройства берутся только штуцера.
            // Нужно добавить туда еще кран маевского

            if (IsPresentMaevskiTap && MaevskiIsSpec && specFiltersInfo.ShowObject(this))
            {
                // A new, unsaved fixture is built for each call.
                res.Add(MaevskiTapFixture);
            }

            return res;
        }
        #endregion

        public override Enum Image => Prisarix.Heating.DB.Images.Heating_device;

        protected override void Redraw2D()
        {
            base.Redraw2D();

            // The base redraw runs first, then the direction mark is drawn.
            DrawDirection();
        }
        
        public override AcadSystemLayer GetDeviceLayer()
        {
            // The layer is looked up under the base class name, so every heating device with this
            // setting shares it.
            return _settingsService.LayerSettings.GetLayer(nameof(HeatingReDrawableDevice));
        }

        protected override void UpdateTraceConnection(TbTrace trace, int cpInd)
        {
            ConnectionPointsUserIndex cpUserIndex;
            Point3d cpPosition;

            using (IObjectData wo = GetDataAccess())
            { 
                // The user index and position are read inside the using block, and the chokes are
                // updated after it is disposed.
                cpUserIndex = (ConnectionPointsUserIndex)wo.WoLinks.GetUserIndexByCpIndex(cpInd);
                cpPosition = wo.WoLinks.GetCpPosition(cpInd);
            }

            switch (cpUserIndex)
            {
                // The trace is matched to the two chokes of the side the point belongs to. An
                // unknown index updates nothing.
                case ConnectionPointsUserIndex.Bottom:
                    UpdateChokes(trace, FirstBottomChoke, SecondBottomChoke, cpPosition);
                    break;
                case ConnectionPointsUserIndex.Left:
                    UpdateChokes(trace, FirstLeftChoke, SecondLeftChoke, cpPosition);
                    break;
                case ConnectionPointsUserIndex.Right:
                    UpdateChokes(trace, FirstRightChoke, SecondRightChoke, cpPosition);
                    break;
                case ConnectionPointsUserIndex.Top:
                    UpdateChokes(trace, FirstTopChoke, SecondTopChoke, cpPosition);
                    break;
            }
        }

        protected override double GetCalculatedHeatPower()
        {
            // Power is converted from kW back to W and passed with the coolant and air
            // temperatures and the record's N, which is 0 without a record.
            return Calc.CalcHelpers.RadiatorHeatCalculator.CalcHeat(Power * 1000, CoolantTemperature, AirTemperature, Db?.N ?? 0);
        }
    }
}
