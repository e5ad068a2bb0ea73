/*
 * Models a heating register made of parallel smooth pipes: it stores the geometry and the pipe
 * database ids, and derives the overall Length, Height and Depth from them.
 * GetRegisterPipesFragments lays out the pipe rows in local coordinates. Those fragments become 3D
 * view parts for the default graphic view and for the building model. FillModel2DGraphics redraws
 * the same layout as 2D lines and rectangles. GenerateModelObjects collects thread extensions, the
 * element model, one virtual device model per pair of present chokes, and the objects from child
 * providers. Heat power comes from a calculator resolved in the constructor.
 * UpdateAllConnectionPoints keeps connection point 0 at the outer end of the left choke.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.Heating.DB;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.GUI;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Module;
using Prisarix.Kit.ImageContainer;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Studio.DocCore;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Heating.Nets.Devices;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using TypeConverterAttribute = System.ComponentModel.TypeConverterAttribute;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Регистр из гладких труб
    /// </summary>
    [CategoryOrders(
        CategoryConstants.Common,
        1,
        CategoryConstants.Main,
        2,
        HtNetsLocalizationDictionary.ГеометрияРегистра,
        3,
        HtNetsLocalizationDictionary.Обвязка,
        4,
        CategoryConstants.Radiator,
        5,
        HtNetsLocalizationDictionary.КранМаевского,
        6,
        CategoryConstants.Radiator,
        7,
        CategoryConstants.Other,
        8)]
    [UgoType(6504,
        Text = HtNetsLocalizationDictionary.РегистрИзГладкихТруб,
        Version = Version)]
    [NoteTable(Text = HtNetsLocalizationDictionary.РегистрИзГладкихТруб)]
    [SpecTableRoot]
    [EvosProductInstance(typeof(SmoothPipesCaseInstancePublisher))]
    public sealed class SmoothPipesCase : HeatingReDrawableDevice, ISmoothPipesCase
    {
        /// <summary>
        /// Resolved once in the constructor and used only by GetCalculatedHeatPower.
        /// </summary>
        private readonly ISmoothPipeCaseHeatCalculator _smoothPipeCaseHeatCalculator;
        /// <summary>
        /// Starts at 1, and the PipesCount setter accepts only positive values, so the count never
        /// drops below 1.
        /// </summary>
        private int _pipesCount = 1;
        private int _primaryPipeId;
        private double _primaryPipeLength = 500;
        private double _distanceBetweenPipes = 100;
        private double _dischargePipeLength = 50;
        /// <summary>
        /// Refreshed from the primary pipe's outer diameter whenever PrimaryPipeId is set. The
        /// Depth getter substitutes 100 while it is zero.
        /// </summary>
        private double _depth;
        private double _localResistanceCoefficient;

        /// <summary>
        /// Fallback radii for view geometry when the pipe database returns a zero outer diameter
        /// for the chosen pipe id.
        /// </summary>
        private const double Default3DViewMainPipeRadius = 20;
        private const double Default3DViewDischargePipeRadius = 10;
        /// <summary>
        /// Fed into the UgoType attribute above the class as its Version value.
        /// </summary>
        public const int Version = 20;

        [PropertyOrder(170)]
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary.АвтоподборПрибора, Category = HtNetsLocalizationDictionary.ГеометрияРегистра)]
        public bool IsAutoSelectDevice { get; set; } = true;

        /// <summary>
        /// Takes the container from the platform and defers to the two-argument constructor.
        /// </summary>
        public SmoothPipesCase(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        { }

        public SmoothPipesCase(IAcadNet net, IContainer container) : base(net, container)
        {
            // The container must be able to resolve the heat calculator, because
            // GetCalculatedHeatPower calls it unconditionally.
            _smoothPipeCaseHeatCalculator = container.Resolve<ISmoothPipeCaseHeatCalculator>();
        }

        [PropertyOrder(100)]
        [UgoProperty]
        [HtDeviceNodeProperty]
        [SpecField(Text = HtNetsLocalizationDictionary._N_ЧислоТруб)]
        [Property(Text = HtNetsLocalizationDictionary._N_ЧислоТруб, Category = HtNetsLocalizationDictionary.ГеометрияРегистра)]
        public int PipesCount
        {
            get => _pipesCount;
            set
            {
                // Zero, negative and unchanged values are ignored, so a structure-change
                // notification fires only on a real change of count.
                if (_pipesCount != value && value > 0)
                {
                    _pipesCount = value;
                    // The override below also resets ContentList, so anything bound to it rebuilds
                    // after the count changes.
                    DeviceStructureChanged(EventArgs.Empty);
                }
            }
        }

        [UgoProperty]
        [PropertyOrder(100)]
        [HtDeviceNodeProperty]
        [TypeConverter(typeof(DbIdConverter<DbPipe>))]
        [Property(Text = HtNetsLocalizationDictionary.ТрубаОсновная,
            Category = CategoryConstants.Main,
            ReadOnly = false,
            HasResetMenuItem = true,
            EditorType = typeof(DbIdEditorT<DbPipe>))]
        public int PrimaryPipeId
        {
            get => _primaryPipeId;
            set
            {
                // The id is stored without a range check.
                _primaryPipeId = value;
                // Depth follows the new pipe: a 57 mm outer diameter gives Depth 57, while a
                // lookup returning 0 makes Depth report 100.
                _depth = PipeProjectDatabase.DbPipe.GetOutDiameter(_primaryPipeId);
            }
        }

        [PropertyOrder(110)]
        [UgoProperty]
        [HtDeviceNodeProperty]
        [SpecField(Text = HtNetsLocalizationDictionary._L_ДлинаОсновнойТрубы_Мм)]
        [Property(Text = HtNetsLocalizationDictionary._L_ДлинаОсновнойТрубы_Мм, Category = HtNetsLocalizationDictionary.ГеометрияРегистра)]
        public double PrimaryPipeLength
        {
            get => _primaryPipeLength;
            set
            {
                // Negative values are silently dropped and the previous length is kept; zero is
                // accepted.
                if (value >= 0)
                {
                    _primaryPipeLength = value;
                }
            }
        }

        [PropertyOrder(120)]
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary._D_РасстояниеМеждуОсямиТруб_Мм, Category = HtNetsLocalizationDictionary.ГеометрияРегистра)]
        public double DistanceBetweenPipes
        {
            get => _distanceBetweenPipes;
            set
            {
                // Same rule as the other lengths: negatives are ignored and zero is allowed. Zero
                // collapses Height to 0 and stacks every row at the same Z.
                if (value >= 0)
                {
                    _distanceBetweenPipes = value;
                }
            }
        }

        [PropertyOrder(160)]
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary.ТипПодбораРегистра, Category = CategoryConstants.Selection)]
        public SmoothPipesCaseSelectType SelectType { get; set; }

        /// <summary>
        /// Unlike PrimaryPipeId, setting this id has no side effects. The PipeId override reads and
        /// writes it.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(110)]
        [TypeConverter(typeof(DbIdConverter<DbPipe>))]
        [Property(Text = HtNetsLocalizationDictionary.ТрубаОбвязки,
            Category = CategoryConstants.Main,
            ReadOnly = false,
            HasResetMenuItem = true,
            EditorType = typeof(DbIdEditorT<DbPipe>))]
        public int DischargePipeId { get; set; }

        [PropertyOrder(130)]
        [UgoProperty]
        [Property(Text = HtNetsLocalizationDictionary._L1_ДлинаОтводаОбвязки_Мм, Category = HtNetsLocalizationDictionary.ГеометрияРегистра)]
        public double DischargePipeLength
        {
            get => _dischargePipeLength;
            set
            {
                // Negative lengths are ignored. The value counts twice in Length because a stub
                // sits at each end of every row.
                if (value >= 0)
                {
                    _dischargePipeLength = value;
                }
            }
        }

        [UgoProperty]
        [PropertyOrder(190)]
        [SpecField(Text = RegionConstants.Mass)]
        [Property(Text = RegionConstants.Mass, Category = CategoryConstants.Common)]
        public string Mass { get; set; }


        [SpecField(Text = HtNetsLocalizationDictionary.ТрубаОсновная)]
        public DbPipe DbPrimaryPipe
        {
            // Yields null when the net has no data object for the id or when that object is not a
            // DbPipe.
            get => Net.DatabaseObjects.GetDataObject(typeof(DbPipe), PrimaryPipeId)?.Object as DbPipe;
            set
            {
                // A null assignment is a no-op, so the primary pipe id cannot be cleared through
                // this property.
                if (value is null)
                {
                    return;
                }

                PrimaryPipeId = value.DbId;
            }
        }

        [SpecField(Text = PlatformLocalizationDictionary.Indicators)]
        public override double SpecCount => base.SpecCount;

        [PropertyOrder(129)]
        [Property(
            Text = HtDbLocalizationDictionary.Length,
            Category = CategoryConstants.Radiator,
            ReadOnly = true)]
        public override double Length => PrimaryPipeLength + 2.0 * DischargePipeLength;

        [PropertyOrder(130)]
        [Property(
            Text = PlatformLocalizationDictionary.Depth,
            Category = CategoryConstants.Radiator,
            ReadOnly = true)]
        public override double Depth
        {
            get
            {
                // A zero depth is treated as unset and reported as 100. Any nonzero depth,
                // including one set directly, is returned as is.
                return _depth.EqualsWithEpsilon(0, 0.00001)
                    ? 100
                    : _depth;
            }
            set => _depth = value;
        }

        [PropertyOrder(131)]
        [Property(
            Text = RegionConstants.Height,
            Category = CategoryConstants.Radiator,
            ReadOnly = true)]
        public override double Height => DistanceBetweenPipes * (PipesCount % 2 != 0 ? PipesCount : PipesCount - 1);

        [PropertyOrder(115)]
        [Property(
            Text = HtNetsLocalizationDictionary.НаличиеБайпаса,
            Category = HtNetsLocalizationDictionary.Обвязка,
            Visible = true)]
        public override bool IsPresentBypass { get => base.IsPresentBypass; set => base.IsPresentBypass = value; }

        [PropertyOrder(230)]
        [UgoProperty]
        [Property(
            Text = PipingDBLocalizationDictionary.LocalResistanceCoefficient,
            Category = CategoryConstants.General)]
        public override double LocalResistanceCoefficient
        {
            get => _localResistanceCoefficient;
            set
            {
                // Negative coefficients are ignored. The value is copied to every device model
                // built in GenerateHeatingDeviceModelObjects.
                if (value >= 0)
                {
                    _localResistanceCoefficient = value;
                }
            }
        }

        [PropertyOrder(190)]
        [Property(Text = PipingDBLocalizationDictionary.ExternalVolume,
            Category = CategoryConstants.General)]
        public override double Volume =>
            Math.Round(new SmoothPipesCaseParamsCalculator().Volume(this), 3);

        /// <summary>
        /// Heat size is expressed as a pipe count, which SizeUnit labels accordingly.
        /// </summary>
        public override double HeatSize => PipesCount;

        public override string SizeUnit => HtNetsLocalizationDictionary._N_ЧислоТруб.GetLocalizedString();

        public override string DeviceName => HtNetsLocalizationDictionary.РегистрИзГладкихТруб.GetLocalizedString();

        /// <summary>
        /// The generic pipe id of the device is the discharge pipe id, not the primary pipe id.
        /// </summary>
        public override int PipeId
        {
            get => DischargePipeId;
            set => DischargePipeId = value;
        }

        protected override void DrawConnectionPoint()
        {
            // The connection point marker is drawn at the left choke's outer X.
            DrawConnectionPoint(GetChokeX1());
        }

        public override void DrawChokes()
        {
            // X1 is the outer end of the left choke and X2 is the register's left edge, so the
            // choke spans ChokeLength to the left of the body.
            var x1 = GetChokeX1();
            var x2 = GetChokeX2();

            var threadIdHelper = new ThreadIdHelper();
            var chokes = GetChildren<Choke>();
            var threadIdLines = new List<string>();
            foreach (var choke in chokes)
            {
                // Chokes whose system cannot be resolved are skipped, so the list may hold fewer
                // thread ids than there are chokes.
                var system = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(choke.SystemId);
                if (system is null)
                {
                    continue;
                }

                threadIdLines.Add(threadIdHelper.GetThreadId(system.Name));
            }

            // Only the index is used. GetConnectionPoint reports index 0 whatever choke type is
            // passed.
            GetConnectionPoint(ChokeType.Right, out _, out var cpRightIndex);
            DrawSingleOrTwinTube(x1, x2, threadIdLines, false, cpRightIndex);
        }

        /// <summary>
        /// With Length 600 and ChokeLength 100, X1 = −300 − 100 = −400 and X2 = −300.
        /// </summary>
        private double GetChokeX1() => -Length / 2.0 - ChokeLength;
        private double GetChokeX2() => -Length / 2.0;

        public override bool GetConnectionPoint(ChokeType chokeType, out Point3d cpPoint, out int cpIndex)
        {
            // The data access is disposed when the method returns, on both the success and failure
            // paths.
            using var data = GetDataAccess();
            cpPoint = new Point3d();
            try
            {
                // Reads connection point 0 regardless of chokeType. If the read throws, cpPoint
                // stays the default point and the method returns false.
                cpPoint = data.WoLinks.GetCpPosition(0);
            }
            catch
            {
                return false;
            }
            finally
            {
                // The out index must be assigned on every exit path, so it is set to 0 in finally,
                // covering both the true and the false return.
                cpIndex = 0;
            }

            return true;
        }

        public override void DeviceStructureChanged(EventArgs e)
        {
            base.DeviceStructureChanged(e);
            // Resetting the collection after the base handling lets views bound to ContentList
            // rebuild from the new structure.
            ContentList.OnCollectionReset();
        }

        public override IImageSource PropertyGridImage => SmoothPipeCaseImageBuilder.GetImage(this);

        public override bool Show2DUgo => false;

        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            var defaultView = new List<IViewPart>();
            // The register pipes come first, followed by the bypass and the chokes.
            defaultView.AddRange(GetRegisterPipesViewParts(isModel: false));

            if (Bypass.IsPresent)
            {
                defaultView.AddRange(Bypass.Get3DView());
            }

            var threadHelper = new ThreadIdHelper();
            // Chokes are drawn bottom-up by LengthFromBottom and share one ThreadIdHelper across
            // all of them.
            var chokes = GetChildren<Choke>().OrderBy(c => c.LengthFromBottom);
            foreach (var choke in chokes)
            {
                defaultView.AddRange(choke.Get3DViews(threadHelper));
            }

            var layer = GetObjectLayer();
            // Parts that already carry a layer keep it; only parts with a null or empty layer name
            // get the object's layer.
            defaultView
                .Where(vp => string.IsNullOrEmpty(vp.LayerName))
                .ForEach(vp => vp.LayerName = layer.LayerName);

            return defaultView;
        }

        private bool IsEven(int value)
        {
            return value % 2 == 0;
        }

        /// <summary>
        /// Each row contributes a primary pipe, two end stubs and usually a vertical connector to
        /// the next row down. An odd count adds one full-length pipe at Z 0. With 3 pipes, spacing
        /// 100, primary 500 and stubs 50, the rows sit at Z 300, 200 and 100, and the bottom pipe
        /// at Z 0 spans 600.
        /// </summary>
        public IEnumerable<PipeFragment> GetRegisterPipesFragments(bool isModel)
        {
            var fragments = new List<PipeFragment>();

            // Either pipe may resolve to null. The fragments then carry a null DbPipe but still
            // get geometry from the fallback radii.
            var primaryPipe = Net.DatabaseObjects.GetDataObject(typeof(DbPipe), PrimaryPipeId)?.Object as DbPipe;
            var dischargePipe = Net.DatabaseObjects.GetDataObject(typeof(DbPipe), DischargePipeId)?.Object as DbPipe;
            var height = Height;
            // Pieces laid along X use BetaRot π/2. The vertical connectors between rows use 0, so
            // their length runs along Z.
            var alphaRotation = Math.PI / 2;
            var betaRotation = 0.0;
            var primaryPipeRadius = PipeProjectDatabase.DbPipe.GetOutDiameter(PrimaryPipeId) / 2.0;
            // A zero outer diameter, for example for an unset id, falls back to radius 20. The
            // discharge radius below falls back to 10.
            primaryPipeRadius = !primaryPipeRadius.EqualsWithEpsilon(0, 0.00001) ? primaryPipeRadius : Default3DViewMainPipeRadius;
            var dischargePipeRadius = PipeProjectDatabase.DbPipe.GetOutDiameter(DischargePipeId) / 2.0;
            dischargePipeRadius = !dischargePipeRadius.EqualsWithEpsilon(0, 0.00001) ? dischargePipeRadius : Default3DViewDischargePipeRadius;

            // Center of each stub: a stub runs from P/2 to P/2 + D, so its midpoint is (P + D)/2.
            // With P 500 and D 50 this gives 275, for a stub spanning 250 to 300.
            var halfSumOfLenghts = (PrimaryPipeLength + DischargePipeLength) / 2;

            var halfPrimaryPipeLength = PrimaryPipeLength / 2;
            // X of the connector axis, one discharge radius inside the outer stub end. With 250 +
            // 50 − 10 this is 290.
            var analogX = halfPrimaryPipeLength + DischargePipeLength - dischargePipeRadius;

            for (var i = 1; i <= PipesCount; i++)
            {
                // Row 1 sits at Height, and each following row is one spacing lower.
                var positionByZ = height - (i - 1) * DistanceBetweenPipes;
                var centerPoint = new Point3d(0, 0, positionByZ);
                fragments.Add(new PipeFragment
                {
                    Center = centerPoint,
                    Radius = primaryPipeRadius,
                    Length = PrimaryPipeLength,
                    AlphaRot = 0,
                    BetaRot = alphaRotation,
                    GammaRot = 0,
                    DbPipe = primaryPipe
                });

                var rightPoint = new Point3d(halfSumOfLenghts, 0, positionByZ);
                fragments.Add(new PipeFragment
                {
                    Center = rightPoint,
                    Radius = dischargePipeRadius,
                    Length = DischargePipeLength,
                    AlphaRot = 0,
                    BetaRot = alphaRotation,
                    GammaRot = 0,
                    DbPipe = dischargePipe
                });

                var letftPoint = new Point3d(-halfSumOfLenghts, 0, positionByZ);
                fragments.Add(new PipeFragment
                {
                    Center = letftPoint,
                    Radius = dischargePipeRadius,
                    Length = DischargePipeLength,
                    AlphaRot = 0,
                    BetaRot = alphaRotation,
                    GammaRot = 0,
                    DbPipe = dischargePipe
                });

                // Odd rows connect downward on the right (+analogX) and even rows on the left,
                // giving a serpentine. Each connector is centered half a spacing below its row and
                // is one spacing long.
                if (IsEven(i))
                {
                    // An even row gets a connector unless it is the last row. With an even count,
                    // the last row is already at Z 0 and has nothing below it.
                    if (i != PipesCount || !IsEven(PipesCount))
                    {
                        var analogPoint = new Point3d(-analogX, 0, positionByZ - DistanceBetweenPipes / 2);
                        fragments.Add(new PipeFragment
                        {
                            Center = analogPoint,
                            Radius = dischargePipeRadius,
                            Length = DistanceBetweenPipes,
                            AlphaRot = 0,
                            BetaRot = betaRotation,
                            GammaRot = 0,
                            DbPipe = dischargePipe
                        });
                    }
                }
                else
                {
                    // With an odd count, the last row's right connector reaches down to Z 0, where
                    // the bottom pipe added after the loop closes the circuit.
                    var analogPoint = new Point3d(analogX, 0, positionByZ - DistanceBetweenPipes / 2);
                    fragments.Add(new PipeFragment
                    {
                        Center = analogPoint,
                        Radius = dischargePipeRadius,
                        Length = DistanceBetweenPipes,
                        AlphaRot = 0,
                        BetaRot = betaRotation,
                        GammaRot = 0,
                        DbPipe = dischargePipe
                    });
                }
            }

            //Тройник на входе, если число труб нечетное
            if (!IsEven(PipesCount))
            {
                // Bottom pipe at the origin, spanning the full Length, stubs included, and drawn
                // with the discharge radius.
                fragments.Add(new PipeFragment
                {
                    Center = new Point3d(0, 0, 0),
                    Radius = dischargePipeRadius,
                    Length = Length,
                    AlphaRot = 0,
                    BetaRot = alphaRotation,
                    GammaRot = 0,
                    DbPipe = dischargePipe
                });
            }

            return fragments;
        }

        private List<IViewPart> GetRegisterPipesViewParts(bool isModel)
        {
            var viewParts = new List<IViewPart>();

            var fragments = GetRegisterPipesFragments(isModel);
            foreach (var fragment in fragments)
            {
                // Throws if a fragment is null.
                Guard.ThrowIf.Variable.IsNull(fragment, "frag");

                // Equal start and end radii make each cone a cylinder of the fragment's length and
                // orientation.
                viewParts.Add(new ConeViewPart(fragment.Center, fragment.Radius, fragment.Radius,
                    fragment.Length, true,
                    fragment.AlphaRot, fragment.BetaRot, fragment.GammaRot));
            }

            return viewParts;
        }

        protected override IDbObject EmptyDbRef() => null;

        public override int DbId { get; set; }

        /// <summary>
        /// Returns −1 regardless of the DbId auto-property above, which stores its own value
        /// independently.
        /// </summary>
        protected override int GetDbId() => -1;

        protected override string GetTooltipString()
        {
            // Each appended line ends in a newline. Lengths are formatted through DoubleParser
            // with a null format argument.
            var tooltip = base.GetTooltipString();
            tooltip += string.Format(HtNetsLocalizationDictionary.ЧислоТрубРегистра_0_.GetLocalizedString() + "\n",
                PipesCount);

            tooltip += string.Format(HtNetsLocalizationDictionary.ДлинаОсновнойТрубы_Мм_0_.GetLocalizedString() + "\n",
                DoubleParser.ToString(PrimaryPipeLength, null));

            tooltip += string.Format(HtNetsLocalizationDictionary.РасстояниеМеждуОсямиТруб_Мм_0_.GetLocalizedString()
                + "\n", DoubleParser.ToString(DistanceBetweenPipes, null));

            tooltip += string.Format(HtNetsLocalizationDictionary.ДлинаОтводаОбвязки_Мм_0_.GetLocalizedString() + "\n",
                DoubleParser.ToString(DischargePipeLength, null));

            // The bypass line appears only when a Bypass object exists, and reports its presence
            // as yes or no.
            if (Bypass != null)
            {
                tooltip += string.Format(HtNetsLocalizationDictionary.Байпас__0_.GetLocalizedString() + "\n",
                    IsPresentBypass ?
                    PlatformLocalizationDictionary.Yes.GetLocalizedString() :
                    PlatformLocalizationDictionary.No.GetLocalizedString());
            }

            tooltip += CollectFixturesTooltip();

            return tooltip;
        }

        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var buildingModelObjects = new List<IBuildingModelObject>();
            // Thread extensions are added before the element model, so they come first in the
            // result list.
            AppendThreadExtensionObjects(buildingModelObjects);

            // The 2D redraw callback is attached further down, once the model is built.
            var regionTeplicModel = new HeatingDeviceModelDwgViewCreator(default);
            var smoothPipesCaseModel = new ElementModel(this, regionTeplicModel)
            {
                Center = AreaPosition
            };
            smoothPipesCaseModel.Rotate(0, new Point3d(0, 0, 1));
            smoothPipesCaseModel.ViewParts.AddRange(GetRegisterPipesViewParts(isModel: true));
            GenerateModelConnectionPoints(smoothPipesCaseModel);
            // The per-choke-pair virtual models reference the element model and are added ahead of
            // it.
            buildingModelObjects.AddRange(GenerateHeatingDeviceModelObjects(smoothPipesCaseModel));

            regionTeplicModel.Redraw2DAction = FillModel2DGraphics;
            // The element is shifted by −Level on Z. The child objects below are placed at
            // AreaPosition raised by +Level.
            smoothPipesCaseModel.MoveToRealPosition(new Point3d(0, 0, -Level), 0);
            smoothPipesCaseModel.Layer = GetObjectLayer();
            Point3d ugoPosition = default, axisX = default, axisY = default, axisZ = default;
            // Only the three axes are copied onto the model; the returned UGO position is not
            // applied here.
            GetCoordSystem(out ugoPosition, out axisX, out axisY, out axisZ);
            smoothPipesCaseModel.AxisX = axisX;
            smoothPipesCaseModel.AxisY = axisY;
            smoothPipesCaseModel.AxisZ = axisZ;

            buildingModelObjects.Add(smoothPipesCaseModel);

            // Objects from child providers are placed at AreaPosition + Level using the device's
            // UGO rotation.
            foreach (var buildingModelObjectsProvider in GetChildren<IBuildingModelObjectProvider>())
            {
                foreach (var buildingModelObject in buildingModelObjectsProvider.GenerateModelObjects(context))
                {
                    buildingModelObject.MoveToPosition(AreaPosition + new Point3d(0, 0, Level), GetUgoRotation());
                    buildingModelObjects.Add(buildingModelObject);
                }
            }

            return buildingModelObjects;
        }

        private IEnumerable<SmoothPipeCaseDeviceModel> GenerateHeatingDeviceModelObjects(IBuildingModelObject deviceModel)
        {
            // Оборудование обвязки не должно быть выключено по логике платформы
            var chokes = GetChildren<Choke>()
                .Where(choke => choke.IsPresent).ToList();

            // Список связок из двух табло
            var connectionBoards = GetChokePairs(chokes);

            // One virtual model is built per choke pair, with the pair's two chokes added as its
            // points.
            var result = new List<SmoothPipeCaseDeviceModel>();

            foreach (var device in connectionBoards)
            {
                var smoothegPipesCaseDeviceModel =
                    new SmoothPipeCaseDeviceModel(AcId, new VirtualConnectorModelDwgViewCreator(), deviceModel, IsBalancingRingProvider)
                    { Virtual = true };

                smoothegPipesCaseDeviceModel.AddPoint(device.Item1);
                smoothegPipesCaseDeviceModel.AddPoint(device.Item2);
                // Heat is split evenly across the pairs: 1200 W over 2 pairs gives 600 W each.
                // With no pairs the loop never runs, so no division happens.
                smoothegPipesCaseDeviceModel.Heat = Heat / connectionBoards.Count;
                // Volume and resistance coefficient are copied whole to every pair model rather
                // than divided.
                smoothegPipesCaseDeviceModel.Volume = Volume;
                smoothegPipesCaseDeviceModel.LocalResistanceCoefficient = LocalResistanceCoefficient;
                smoothegPipesCaseDeviceModel.DeviceName = DeviceName;
                var roomContour = this.GetContour<RoomContour>();
                // The room name falls back to an empty string when the device lies in no room
                // contour.
                smoothegPipesCaseDeviceModel.RoomName = roomContour is not null ? roomContour.RoomName : string.Empty;
                smoothegPipesCaseDeviceModel.MoveToPosition(AreaPosition + new Point3d(0, 0, Level), GetUgoRotation());
                smoothegPipesCaseDeviceModel.Label = Label;

                result.Add(smoothegPipesCaseDeviceModel);
            }
            return result;
        }

        private void AppendThreadExtensionObjects(List<IBuildingModelObject> res)
        {
            var threadIdHelper = new ThreadIdHelper();
            // Only the index is used, and it is always 0.
            GetConnectionPoint(ChokeType.Left, out _, out var cpIndex);
            // Each choke with a resolvable water system contributes the tube extensions for its
            // thread id; chokes without a system are dropped.
            res.AddRange(GetChildren<Choke>()
                .Select(choke => (choke, system: CwPlatform.Resolve<IWaterSystemService>().GetSystem(choke.SystemId)))
                .Where(pair => pair.system is not null)
                .SelectMany(pair => GetBuildingModelTubeExtensions(
                this,
                cpIndex,
                threadIdHelper.GetThreadId(pair.system.Name),
                pair.choke.DbId,
                AutoSelect)));
        }

        private void FillModel2DGraphics(ElementModelDwgView elementModelDwgView)
        {
            // Rows start at Height/2 and every Z later gets +Height/2 added, so row i lands at
            // Height − (i − 1) × spacing, matching the 3D fragment layout.
            var halfModelHeight = Height / 2.0;
            var modelPrimaryPipeRadius = PipeProjectDatabase.DbPipe.GetOutDiameter(PrimaryPipeId) / 2.0;
            modelPrimaryPipeRadius = !modelPrimaryPipeRadius.EqualsWithEpsilon(0, 0.00001) ? modelPrimaryPipeRadius : Default3DViewMainPipeRadius;
            var modelDischargePipeRadius = PipeProjectDatabase.DbPipe.GetOutDiameter(DischargePipeId) / 2.0;
            modelDischargePipeRadius = !modelDischargePipeRadius.EqualsWithEpsilon(0, 0.00001) ? modelDischargePipeRadius : Default3DViewDischargePipeRadius;

            var halfModelLength = Length / 2.0;
            var halfSumOfLenghts = (PrimaryPipeLength + DischargePipeLength) / 2;

            var halfPrimaryPipeLength = PrimaryPipeLength / 2;
            // Same connector X as in the 3D layout. The lines below are pushed out by one radius,
            // reaching the outer stub end: with 290 + 10 this is 300.
            var analogX = halfPrimaryPipeLength + DischargePipeLength - modelDischargePipeRadius;
            elementModelDwgView.WoGraphicContext.IsWoGraphicsVisible = true;
            for (var i = 1; i <= PipesCount; i++)

            {
                var positionByZ = halfModelHeight - (i - 1) * DistanceBetweenPipes;
                var centerPoint = new Point3d(0, 0, positionByZ);
                
                // The primary pipe is drawn as a rectangle one outer diameter tall, centered on
                // the row height.
                elementModelDwgView.WoGraphicContext.WoGraphicsAddRectangle(
                    -PrimaryPipeLength / 2,
                    centerPoint.Z - modelPrimaryPipeRadius + Height / 2,
                    PrimaryPipeLength / 2,
                    centerPoint.Z + modelPrimaryPipeRadius + Height / 2,
                    LayerName,
                    true);
                
                var rightPoint = new Point3d(halfSumOfLenghts, 0, positionByZ);
                elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(
                    rightPoint + new Point3d(-DischargePipeLength / 2, 0, Height / 2),
                    rightPoint + new Point3d(DischargePipeLength / 2, 0, Height / 2),
                    LayerName,
                    true);
                
                var leftPoint = new Point3d(-halfSumOfLenghts, 0, positionByZ);
                elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(
                    leftPoint + new Point3d(-DischargePipeLength / 2, 0, Height / 2),
                    leftPoint + new Point3d(DischargePipeLength / 2, 0, Height / 2),
                    LayerName,
                    true);


                if (IsEven(i))
                {
                    if (i != PipesCount || !IsEven(PipesCount))
                    {
                        var analogPoint = new Point3d(-analogX, 0, positionByZ - DistanceBetweenPipes / 2);
                        // The connector runs from one spacing below the row up to the row itself.
                        // On even rows it sits on the left; on odd rows, in the else branch, it
                        // sits on the right.
                        elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(
                            analogPoint + new Point3d(-modelDischargePipeRadius, 0, Height/2 - DistanceBetweenPipes / 2),
                            analogPoint + new Point3d(-modelDischargePipeRadius, 0, Height/2 + DistanceBetweenPipes / 2),
                            LayerName,
                            true);
                    }
                }
                else
                {
                    var analogPoint = new Point3d(analogX, 0, positionByZ - DistanceBetweenPipes / 2);
                    elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(
                    analogPoint + new Point3d(modelDischargePipeRadius, 0, Height/2 - DistanceBetweenPipes / 2),
                    analogPoint + new Point3d(modelDischargePipeRadius, 0, Height/2 + DistanceBetweenPipes / 2),
                        LayerName,
                        true);
                }
            }

            //Тройник на входе, если число труб нечетное
            if (!IsEven(PipesCount))
            {
                // The bottom pipe for an odd count ends up at Z 0 after the +Height/2 shift and
                // spans the full Length.
                var centerPoint = new Point3d(0, 0, -halfModelHeight);
                elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(
                        centerPoint + new Point3d(-halfModelLength, 0, Height/2),
                        centerPoint + new Point3d(halfModelLength, 0, Height/2),
                        LayerName,
                        true);
            }

        }

        protected override void UpdateAllConnectionPoints()
        {
            // Keeps coolant connection point 0 at the left choke's outer X.
            using var data = GetDataAccess();

            var maxChokeX1 = GetChokeX1();

            var cpList = data.WoLinks.GetConnPointList(ConnectionType.Coolant);

            // Creates the point on the first call, when the device has no coolant connection
            // points yet.
            if (cpList.Length == 0)
            {
                data.WoLinks.AddConnectionPoint(new Point3d(maxChokeX1, 0, 0), ConnectionType.Coolant, 0, 1);
            }
            else
            {
                var cp = data.WoLinks.GetCpPosition(0);

                // An exact comparison. If the point already sits at X1, nothing is written.
                if (maxChokeX1.Equals(cp.X))
                {
                    return;
                }

                data.WoLinks.SetCpPosition(0, new Point3d(maxChokeX1, 0, 0));
                // After the point moves, the element center is set to the origin and then back to
                // its old value, so the Center setter runs with a changed value while the final
                // position stays the same.
                var refPoint = data.WoElement.Center;
                data.WoElement.Center = new Point3d();
                data.WoElement.Center = refPoint;
            }
        }

        protected override void UpdateTraceConnection(TbTrace trace, int cpInd)
        {
            Point3d pos;
            using (var data = GetDataAccess())
            {
                // The position is read inside the data scope, which is disposed before the chokes
                // are updated.
                pos = data.WoLinks.GetCpPosition(cpInd);
            }

            // The inlet and return chokes are both positioned from that single connection point.
            UpdateChokes(trace, GetChoke(ChokeIds.InletChoke), GetChoke(ChokeIds.ReturnChoke), pos);
        }

        /// <summary>
        /// Heat output depends on the register geometry and on the coolant and air temperatures,
        /// all passed to the resolved calculator.
        /// </summary>
        protected override double GetCalculatedHeatPower() =>
            _smoothPipeCaseHeatCalculator.CalculateHeat(this, CoolantTemperature, AirTemperature);

        public override Enum Image => Images.StairHeater;
    }
}
