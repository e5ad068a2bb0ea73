/*
 * Models a heating collector as a box with a configurable number of child outputs on an AutoCAD
 * net, and produces its building-model objects for 3D export. Setting OutputCount or
 * DistanceBetweenOutputs, or switching AutoResize on, calls DeviceStructureChanged, which
 * recalculates Length, adds or removes CollectorOutput children and resets the content list.
 * OnRecalcView refreshes the stretch size, the Z of the centre and the connection points from the
 * same geometry. GenerateModelObjects collects thread extensions, the box element, virtual
 * connectors from the traces at connection points 0 and 1 to each output, and child provider
 * objects moved to world position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.EBimTools.Attributes;
using Prisarix.Extensions;
using Prisarix.Heating.DB.Localization;
using static Prisarix.Heating.Nets.Calc.Dwg.PropertyVisible.PropertyVisible;
using Prisarix.Heating.Nets.Collector.PropertyReadOnly;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Settings;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Heating.Nets.Calc.Dwg.PropertyVisible;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;

namespace Prisarix.Heating.Nets.Collector;

/// <summary>
/// Коллектор отопления
/// </summary>
[EBimCombinedElementPart]
[CategoryOrders(
                PlatformLocalizationDictionary.Геометрия, 1,
                PlatformLocalizationDictionary.Настройки, 2,
                HtNetsLocalizationDictionary.ГеометрияКоллектора, 3,
                HtNetsLocalizationDictionary.Обвязка, 4,
                PlatformLocalizationDictionary.Размеры, 5,
                PlatformLocalizationDictionary.Дополнительно, 6
                )]
[UgoType(ObjectUgoTypeId.Коллектор, Text = HtNetsLocalizationDictionary.Коллектор, Version = Collector.Version)]
[SpecTable(Text = HtNetsLocalizationDictionary.Коллекторы,Category = HtNetsLocalizationDictionary.ОтопительныеПриборы)]
[EvosProductInstance(typeof(CollectorProductInstancePublisher))]
public sealed class Collector : Device, IStretchObject, IDbSpecificationObject, IDbIdProvider, IStructureCompose, IBuildingModelObjectProvider, INeedableUpdate, ILocalResistanceObject, INotConnectedInModel, ICollector
{
   /// <summary>
   /// Resolved from the platform in the constructor and read only by
   /// ShiftInputsToDisableAcsoGeneratorForSubNet during model generation.
   /// </summary>
   private readonly IHtSettingService _htSettingService;
   private readonly IBuildingModelService _buildingModelService;

   /// <summary>
   /// Connection points 0 and 1 are the inputs read by GenerateModelCollectorParts, so output i
   /// sits at graph connection point 2 + i, as GetTraceJointForOutput computes.
   /// </summary>
   private const int FirstOutputIndex = 2;
   /// <summary>
   /// Lower bound for both stretch sizes, so a zero-length collector still stretches over 20 units.
   /// </summary>
   private const int DefaultStretchSize = 20;
   public const int Version = 13;

   /// <summary>
   /// Resolves the container from the platform and delegates to the two-argument constructor.
   /// </summary>
   public Collector(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
   {
   }

   #region UgoFields

   /// <summary>
   /// These defaults set the starting geometry, for example 8 outputs 100 apart.
   /// </summary>
   private int _outputCount = 8;
   private double _distanceBetweenOutPuts = 100.0;
   private double _lengthOutPuts = 100.0;
   private double _distanceBetweenPipes = 75.0;
   private bool _autoResize = true;
   private double _localResistanceCoefficient;
   private double _depth = 100.0;
   private double _height = 100;

   #endregion

   /// <summary>
   /// The services are resolved from CwPlatform, not from the container passed to the base class.
   /// </summary>
   public Collector(IAcadNet net, IContainer container) : base(net, container)
   {
      _htSettingService = CwPlatform.ResolveNotNull<IHtSettingService>();
      _buildingModelService = CwPlatform.ResolveNotNull<IBuildingModelService>();
   }

   [EBimAdditionalName]
   [PropertyOrder(110)]
   [UgoProperty]
   [Reflection.Property(Text = HtNetsLocalizationDictionary._N_ЧислоОтводов, Category = HtNetsLocalizationDictionary.ГеометрияКоллектора)]
   public int OutputCount
   {
      get => _outputCount;
      set
      {
         // Negative counts are silently ignored, but zero is accepted and removes every output on
         // the next rebuild.
         if (value < 0)
         {
            return;
         }

         // An unchanged count skips the rebuild; during deserialization only the field is stored,
         // so loading does not recreate children.
         if (value != _outputCount)
         {
            _outputCount = value;
            if (!SerializationInProgress)
            {
               DeviceStructureChanged();
            }
         }
      }
   }

   [PropertyOrder(111)]
   [UgoProperty]
   [Reflection.Property(Text = HtNetsLocalizationDictionary._D_РасстояниеМеждуОтводами_Мм, Category = HtNetsLocalizationDictionary.ГеометрияКоллектора)]
   public double DistanceBetweenOutputs
   {
      get => _distanceBetweenOutPuts;
      set
      {
         // Unlike OutputCount, this setter rebuilds even when the value is unchanged, though with
         // an unchanged count UpdateChildOutputs adds or removes nothing.
         if (value < 0)
         {
            return;
         }

         _distanceBetweenOutPuts = value;
         if (!SerializationInProgress)
         {
            DeviceStructureChanged();
         }
      }
   }

   [PropertyOrder(112)]
   [UgoProperty]
   [Reflection.Property(Text = HtNetsLocalizationDictionary._D1_ДлинаОтводов_Мм, Category = HtNetsLocalizationDictionary.ГеометрияКоллектора)]
   public double LengthOutputs
   {
      get => _lengthOutPuts;
      set
      {
         // Does not trigger a rebuild; the value is read only when CreateConnectors sizes the
         // vertical drop.
         if (value >= 0)
         {
            _lengthOutPuts = value;
         }
      }
   }

   [PropertyOrder(113)]
   [UgoProperty]
   [Reflection.Property(Text = HtNetsLocalizationDictionary._D2_РасстояниеМеждуОсямиТруб_Мм, Category = HtNetsLocalizationDictionary.ГеометрияКоллектора)]
   public double DistanceBetweenPipes
   {
      get => _distanceBetweenPipes;
      set
      {
         // Does not trigger a rebuild; half of this value is the Y offset used by the 2D
         // rectangles and the connectors.
         if (value >= 0)
         {
            _distanceBetweenPipes = value;
         }
      }
   }

   [PropertyOrder(114)]
   [UgoProperty]
   [Reflection.Property(Text = HtNetsLocalizationDictionary.ПодстраиватьДлинуПодКоличествоОтводов, Category = HtNetsLocalizationDictionary.ГеометрияКоллектора)]
   public bool AutoResize
   {
      get => _autoResize;
      set
      {
         // Switching off keeps the current Length; switching on recalculates it at once through
         // DeviceStructureChanged.
         _autoResize = value;
         if (value && !SerializationInProgress)
         {
            DeviceStructureChanged();
         }
      }
   }

   #region LengthDepthHeight

   [PropertyOrder(129)]
   [UgoProperty]
   [Reflection.Property(Text = HtDbLocalizationDictionary.Length, Category = PlatformLocalizationDictionary.Размеры)]
   [DynamicPropertyReadOnly(typeof(IsAutomaticResize))]
   public double Length
   {
      // Written by RecalcLength when AutoResize is on; it sets the box size, the stretch X and the
      // input point at -Length / 2.
      get;
      set;
   }

   [PropertyOrder(130)]
   [UgoProperty]
   [Reflection.Property(Text = PlatformLocalizationDictionary.Ширина, Category = PlatformLocalizationDictionary.Размеры)]
   public double Depth
   {
      // A stored depth of zero, within epsilon, reads back as 100, so the box and stretch Y never
      // see a zero depth. Negative values are returned as stored.
      get => _depth.EqualsWithEpsilon(0d) ? 100 : _depth;
      set => _depth = value;
   }

   [PropertyOrder(131)]
   [UgoProperty]
   [Reflection.Property(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Размеры)]
   public double Height
   {
      get => _height;
      set
      {
         // Values below 100 are ignored, so the height never drops under its default of 100.
         if (value >= 100)
         {
            _height = value;
         }
      }
   }

   #endregion

   [PropertyOrder(112)]
   [UgoProperty]
   [Reflection.Property(Text = HtNetsLocalizationDictionary.ВыводитьПодсетьВАксонометрию, Category = HtNetsLocalizationDictionary.Аксонометрия)]
   [DynamicPropertyFilter(typeof(CollectorAcsoSubNetFieldIsActive))]
   public bool IsAcsoSchemaForSubNet
   {
      // When false, and the 3D model for the net is generated with the after-collector system
      // hidden, connectors start below the outputs.
      get;
      set;
   }

   [UgoProperty(DefValue = true)]
   [Obsolete]
   public bool IsStretchPrp { get; set; } = true;

   #region DbObject

   /// <summary>
   /// No database reference or id is provided: the reference is null and GetDbId returns -1, while
   /// DbId keeps whatever is assigned.
   /// </summary>
   protected override IDbObject EmptyDbRef()
   {
      return null;
   }

   public override int DbId
   {
      get;
      set;
   }

   protected override int GetDbId()
   {
      return -1;
   }

   #endregion

   #region IStretchObject Members

   /// <summary>
   /// Example: with Length 0 the stretch size is 20; with Length 1000 it is 1000.
   /// </summary>
   double IStretchObject.StretchSizeX =>
      Length < DefaultStretchSize ? DefaultStretchSize : Length;

   double IStretchObject.StretchSizeY
   {
      get
      {
         var paperSizeService = CwPlatform.ResolveNotNull<IPaperSizeService>();
         // Takes the larger of Depth and the paper size of 1.2 times the schema pipe spacing, then
         // applies the same minimum of 20.
         var stretchSizeY = Math.Max(Depth, paperSizeService.GetPaperSize(SettingService.Settings.DistanceBetweenPipesOnSchema * 1.2, AcId.paperId));
         return stretchSizeY < DefaultStretchSize ? DefaultStretchSize : stretchSizeY;
      }
   }

   #endregion

   #region ILocalResistanceObject Members

   /// <summary>
   /// Коэффициент местных сопротивлений коллектора
   /// </summary>
   [UgoProperty]
   [PropertyOrder(140)]
   [Reflection.Property(Text = PipingDBLocalizationDictionary.КоэффициентМестныхСопротивлений, Category = PlatformLocalizationDictionary.Дополнительно)]
   public double LocalResistanceCoefficient
   {
      get => _localResistanceCoefficient;
      set
      {
         if (value >= 0)
         {
            _localResistanceCoefficient = value;
         }
      }
   }

   #endregion

   private CollectorOutput GetOutByIndex(int index)
   {
      // Returns null when no child carries the index; if several do, the first one wins.
      return GetChildren<CollectorOutput>().FirstOrDefault(child => child.IndexInCollector == index);
   }

   private void AddNewOutput(int index, double x)
   {
      // x is the local position along the collector axis, measured from its centre.
      AddChild(CollectorOutput.CreateInstance(index, x, Net, AcId.paperId));
   }

   private void RemoveOutput(int index)
   {
      // A missing index is a no-op. The output is detached from the children before its connection
      // data is dropped.
      var output = GetOutByIndex(index);
      if (output != null)
      {
         RemoveChild(output);
         output.DropConnectionData();
      }
   }

   #region Refresh commands

   protected override void OnRecalcView()
   {

      // The accessor is disposed before connection points are updated. Only Z of the centre
      // changes, to Level; X and Y are kept.
      using (var accessor = GetDataAccess())
      {
         UpdateStretchSize(accessor);
         accessor.WoElement.Center3D = new Point3d(
                                                   accessor.WoElement.Center.X,
                                                   accessor.WoElement.Center.Y, Level);
      }

      // Runs after the stretch update so the points use the current Length and spacing, then
      // notifies listeners of the move.
      UpdateConnectionPoints();
      SendMoveEvent();
   }

   private void UpdateConnectionPoints()
   {
      // Passes the children, spacing, count, first output index, input position at the left end
      // and the offset of the first output.
      var updaterParams = new ConnectionPointsUpdaterParams(GetChildren<CollectorOutput>(), GetDistanceBetweenOutputOnPlan(), OutputCount, FirstOutputIndex, GetCpInputPosition(), GetFirstOutputPosition());
      var updater = new ConnectionPointsUpdater(updaterParams, Net.ObjectLinker);
      updater.UpdateConnectionPoints(this);
   }

   protected override void Redraw2D()
   {
      DrawDirection();
      RedrawConnectionPoints();
   }

   private void RedrawConnectionPoints()
   {
      // Loops over OutputCount rather than over the existing children, so it draws the intended
      // positions.
      for (var i = 0; i < OutputCount; i++)
      {
         DrawConnectionPoint(i * GetDistanceBetweenOutputOnPlan() + GetFirstOutputPosition());
      }
   }

   private double GetCpInputPosition()
   {
      // The input connection point sits at the left end of the box.
      return -Length / 2;
   }

   private double GetDistanceBetweenOutputOnPlan()
   {
      return DistanceBetweenOutputs;
   }

   private double GetFirstOutputPosition()
   {
      // Centres the outputs on the origin: with 8 outputs 100 apart the first is at -350 and the
      // last at 350; a single output sits at 0.
      return -1d * GetDistanceBetweenOutputOnPlan() * (OutputCount - 1) / 2;
   }

   public override bool Show2DUgo => false;

   #endregion

   #region 3D

   /// <summary>
   /// The default graphic is the box alone; outputs add their own parts through
   /// GetSubObjectGraphics.
   /// </summary>
   protected override List<IViewPart> GetGraphicDefaultViewParts()
   {
      return new List<IViewPart>
      {
         GetBoxView()
      };
   }

   protected override List<IViewPart> GetSubObjectGraphics()
   {
      var viewParts = new List<IViewPart>();

      // Each child output contributes its own 3D view parts.
      foreach (var output in GetChildren<CollectorOutput>())
      {
         viewParts.AddRange(output.Get3DView());
      }

      return viewParts;
   }

   public TbJoint GetTraceJointForOutput(int outputIndex)
   {
      GlobalId node = default;
      // Looks up the graph node at connection point 2 + outputIndex; returns null if there is no
      // node or the object there is not a TbJoint.
      Net.WoHlGraphIterator.GetNode(out node, AcId, FirstOutputIndex + outputIndex);
      if (!node.IsNull)
      {
         return Net.OpenObject(node) as TbJoint;
      }

      return null;
   }

   private IViewPart GetBoxView()
   {
      // The box is centred on the origin in X and Y, with its base at Z = 0 because its centre Z
      // is Height / 2.
      return new BoxViewPart(new Point3d(0, 0, Height / 2), Length, Depth, Height, true);
   }

   #endregion

   public override AcadSystemLayer GetDeviceLayer()
   {
      // The layer is looked up by the runtime type name in the layer settings.
      return CwPlatform.ResolveNotNull<ISettingsService>().LayerSettings.GetLayer(GetType().Name);
   }

   #region IConnect

   /// <summary>
   /// All four flags are false, so the collector takes no add, remove, up or down operations.
   /// </summary>
   public bool IsCanAddToObj => false;

   public bool IsCanRemoveObj => false;

   public bool IsCanUpObj => false;

   public bool IsCanDownObj => false;

   #endregion

   #region OutputMethods

   public void DeviceStructureChanged()
   {

      // Length is recalculated before outputs are added, and new outputs are positioned from the
      // spacing and count alone.
      if (AutoResize)
      {
         RecalcLength();
      }

      UpdateChildOutputs();
      OnUpdateTreeStructure();
   }

   private void RecalcLength()
   {
      // Leaves room for two extra spacings. Example: 8 outputs 100 apart give 1000, so the ends
      // are at ±500 and the outermost outputs at ±350.
      Length = 1 * (OutputCount + 2) * DistanceBetweenOutputs;
   }

   private void UpdateChildOutputs()
   {
      // Example: 3 children and OutputCount 5 give min 3 and delta 2, so outputs 3 and 4 are
      // added. 5 children and OutputCount 3 remove indexes 3 and 4. Existing outputs are not moved
      // here, and removal finds outputs by index, so a missing index is skipped.
      var childCount = GetChildren<CollectorOutput>().Count;
      var delta = OutputCount - childCount;
      var min = Math.Min(childCount, OutputCount);

      for (var i = min; i < min + Math.Abs(delta); i++)
      {
         if (delta > 0)
         {
            AddNewOutput(i, GetFirstOutputPosition() + i * GetDistanceBetweenOutputOnPlan());
         }
         else
         {
            RemoveOutput(i);
         }
      }
   }

   private void OnUpdateTreeStructure()
   {
      // Resetting the content list tells its listeners that the child set changed.
      ContentList.OnCollectionReset();
   }

   #endregion

   public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
   {
      // Every child implementing IDbSpecificationObject goes into the report.
      return GetChildren<IDbSpecificationObject>().ToList();
   }

   #region Tooltips

   protected override string GetTooltipString()
   {
      // Formats the UGO type text, title and mounting level, then appends a newline.
      return string.Format(HtNetsLocalizationDictionary._0___1__ВысотаУстановки_Мм_2_.GetLocalizedString(), UgoTypeAttribute.GetText(this), TitleName, Level) + "\n";
   }

   #endregion

   #region База моделей

   /// <inheritdoc />
   public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
   {
      // Thread extensions come first, then the box element and the connectors, then objects from
      // child providers.
      var res = new List<IBuildingModelObject>();
      AppendThreadExtensionObjects(res);

      res.Add(GetCollectorModelObject());
      res.AddRange(GenerateModelCollectorParts());

      foreach (var acadObject in ContentList)
      {
         if (acadObject is IBuildingModelObjectProvider provider)
         {
            foreach (var point in provider.GenerateModelObjects(context))
            {
               // Child objects are in collector-local coordinates and are moved to the area
               // position raised by Level, with the UGO rotation.
               point.MoveToPosition(((IAreaObject)this).AreaPosition + new Point3d(0, 0, Level), GetUgoRotation());
               res.Add(point);
            }
         }
      }

      return res;
   }

   private IBuildingModelObject GetCollectorModelObject()
   {
      // The element is centred at AreaPosition and shifted down by Level with zero rotation; the
      // axes come from the device coordinate system.
      var dwgCreator = new TbElementModelDwgViewCreator();
      var collectorElementModel = new ElementModel(this, dwgCreator)
      {
         Center = AreaPosition
      };

      collectorElementModel.ViewParts.Add(GetBoxView());

      // The 2D graphics are drawn later through this callback when the DWG view is redrawn.
      dwgCreator.Redraw2DAction = FillModel2DGraphics;

      collectorElementModel.MoveToRealPosition(new Point3d(0, 0, -Level), 0);
      collectorElementModel.Layer = GetDeviceLayer();

      Point3d axisX = default, axisY = default, axisZ = default, origin = default;
      GetCoordSystem(out origin, out axisX, out axisY, out axisZ);
      collectorElementModel.AxisX = axisX;
      collectorElementModel.AxisY = axisY;
      collectorElementModel.AxisZ = axisZ;

      return collectorElementModel;
   }

   private void FillModel2DGraphics(ElementModelDwgView elementModelDwgView)
   {
      elementModelDwgView.WoGraphicContext.IsWoGraphicsVisible = true;
      // Draws two Length by Height outlines in vertical planes, at half the pipe spacing either
      // side, for example ±37.5 for a spacing of 75.
      var y = DistanceBetweenPipes / 2;
      DrawCollectorRectangle(elementModelDwgView, y);
      DrawCollectorRectangle(elementModelDwgView, -y);
   }

   private void DrawCollectorRectangle(ElementModelDwgView elementModelDwgView, double yCoord)
   {
      // Four lines close the outline: left edge up, top, right edge down, bottom.
      elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(new Point3d(-Length / 2, yCoord, 0), new Point3d(-Length / 2, yCoord, Height), LayerName, true);
      elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(new Point3d(-Length / 2, yCoord, Height), new Point3d(Length / 2, yCoord, Height), LayerName, true);
      elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(new Point3d(Length / 2, yCoord, Height), new Point3d(Length / 2, yCoord, 0), LayerName, true);
      elementModelDwgView.WoGraphicContext.WoGraphicsAddLine(new Point3d(Length / 2, yCoord, 0), new Point3d(-Length / 2, yCoord, 0), LayerName, true);
   }

   private IEnumerable<CollectorModel> GenerateModelCollectorParts()
   {

      // Inputs from connection points 0 and 1 are merged, then split by the FeadSystem flag of
      // each thread's system.
      var inputPoints = GetInputConnectionPoints(0);
      inputPoints.AddRange(GetInputConnectionPoints(1));

      var result = new List<CollectorModel>();

      var inputFeadPoints = inputPoints.Where(inputInfo => inputInfo.Item1.System.FeadSystem).ToList();
      var inputReturnPoints = inputPoints.Where(inputInfo => inputInfo.Item1.System.FeadSystem == false).ToList();

      var childOutputs = GetChildren<CollectorOutput>();
      // The layers come from the first feed and the first return system; when none exists the
      // layer is null and connectors keep their default layer.
      var feadSetting = CwPlatform.ResolveNotNull<IWaterSystemService>().GetFeadSystems().FirstOrDefault();
      var returnSetting = CwPlatform.ResolveNotNull<IWaterSystemService>().GetReturnSystems().FirstOrDefault();
      var feadLayer = feadSetting != null ? CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(feadSetting.Id)?.GetLayer() : null;
      var returnLayer = returnSetting != null ? CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(returnSetting.Id)?.GetLayer() : null;

      // Each output gets one connector per feed input and one per return input. Example: 8 outputs
      // with 2 feed and 2 return threads give 32 connectors.
      for (var i = 0; i < childOutputs.Count; i++)
      {
         var y = DistanceBetweenPipes / 2;

         // Right orientation puts the feed at -y and the return at +y; any other orientation swaps
         // them.
         var direction = OutputOrientation == Orientation.Right ? 1 : -1;

         var feadInputPoint = new Point3d(i * GetDistanceBetweenOutputOnPlan() + GetFirstOutputPosition(), -y * direction, 0);
         var returnInputPoint = new Point3d(i * GetDistanceBetweenOutputOnPlan() + GetFirstOutputPosition(), y * direction, 0);

         result.AddRange(CreateConnectors(inputFeadPoints, feadInputPoint, feadLayer));
         result.AddRange(CreateConnectors(inputReturnPoints, returnInputPoint, returnLayer));
      }

      return result;
   }

   private IEnumerable<CollectorModel> CreateConnectors(IEnumerable<Tuple<TbTraceThread, Point3d>> inputs, Point3d outputPoint, AcadSystemLayer layer)
   {
      var result = new List<CollectorModel>();
      // Example: LengthOutputs 100 gives a drop of 90; LengthOutputs 1 gives 0.9, which falls back
      // to 100.
      var length = LengthOutputs * 0.9;

      if (Math.Abs(length) <= 1)
      {
         length = 100;
      }

      foreach (var inputInfo in inputs)
      {
         var connectorModel = new CollectorModel(AcId, new VirtualConnectorModelDwgViewCreator(true))
         {
            LocalResistanceCoefficient = LocalResistanceCoefficient,
            Virtual = true
         };

         if (layer != null)
         {
            connectorModel.Layer = layer;
         }

         // When shifted, the path starts one drop length below the output instead of at the output
         // itself.
         if (ShiftInputsToDisableAcsoGeneratorForSubNet())
         {
            connectorModel.AddPoint(new Point3d(outputPoint.X, outputPoint.Y, outputPoint.Z - length));
         }
         else
         {
            connectorModel.AddPoint(outputPoint);
         }

         // The path runs vertically to the input height, then along X to the input X, then along Y
         // to the input. Coinciding points are skipped, so consecutive points always differ.
         var pointFirst = new Point3d(outputPoint.X, outputPoint.Y, inputInfo.Item2.Z);
         if (pointFirst != outputPoint)
         {
            connectorModel.AddPoint(pointFirst);
         }

         var pointSecond = new Point3d(inputInfo.Item2.X, outputPoint.Y, inputInfo.Item2.Z);
         if (pointSecond != pointFirst)
         {
            connectorModel.AddPoint(pointSecond);
         }

         if (pointSecond != inputInfo.Item2)
         {
            connectorModel.AddPoint(inputInfo.Item2);
         }

         // Connectors are built in collector-local coordinates and moved to world position like
         // the child objects.
         connectorModel.MoveToPosition(((IAreaObject)this).AreaPosition + new Point3d(0, 0, Level), GetUgoRotation());
         result.Add(connectorModel);
      }

      return result;
   }

   private bool ShiftInputsToDisableAcsoGeneratorForSubNet()
   {
      // Returns true only when the 3D model for the net is being generated, the after-collector
      // system is hidden in 3D, and the subnet is not shown in the axonometry.
      if (!_buildingModelService.IsGenerating3DModelForNet())
      {
         return false;
      }

      if (_htSettingService.Settings.AfterCollectorSystemVisibleIn3D)
      {
         return false;
      }

      return !IsAcsoSchemaForSubNet;
   }

   /// <summary>
   /// Получить точки присоединения трасс к коллектору, по cp индексам коллектора, находящиеся на его выходах.
   /// </summary>
   /// <param name="cpInd">Индекс cp коллектора.</param>
   /// <returns>Список входных точек.</returns>
   private List<Tuple<TbTraceThread, Point3d>> GetInputConnectionPoints(int cpInd)
   {
      GlobalId node = default;
      // Only the first object at the node is inspected; if it is not a TbTrace, or the node is
      // missing, an empty list is returned.
      Net.WoHlGraphIterator.GetNode(out node, AcId, cpInd);
      if (!node.IsNull)
      {
         GlobalId[] ids;
         GlobalId[] tids;
         Net.WoHlGraphIterator.GetNodeObjects(out ids, out tids, node);
         if (ids.Length != 0)
         {
            var trace = Net.OpenObject(ids[0]) as TbTrace;
            if (trace != null)
            {
               var cpIndexByPosition = trace.GetCpIndexByPosition(GetCpPosition(cpInd));
               var res = new List<Tuple<TbTraceThread, Point3d>>();
               foreach (var traceThread in trace.Threads)
               {
                  // Each thread's end point at the trace connection point nearest the collector
                  // gets that thread's height there, and is then converted into collector-local
                  // coordinates.
                  var traceEndPoint = trace.GetThreadEndPoint(traceThread.ThreadId, cpIndexByPosition, true);
                  var connectPoint = new Point3d(traceEndPoint.X, traceEndPoint.Y, traceThread.GetHeightByCpIndex(cpIndexByPosition));
                  var moveToCollectorCoordSystem = MoveToCollectorCoordSystem(connectPoint);
                  res.Add(new Tuple<TbTraceThread, Point3d>(traceThread, moveToCollectorCoordSystem));
               }

               return res;
            }
         }
      }

      return new List<Tuple<TbTraceThread, Point3d>>();
   }

   private Point3d MoveToCollectorCoordSystem(Point3d point)
   {
      // Subtracts the area position and Level, then applies the UGO rotation.
      return RotatePointAsUgo(point - AreaPosition - new Point3d(0, 0, Level));
   }

   private Point3d RotatePointAsUgo(Point3d point)
   {
      var ugoRotation = GetUgoRotation();
      // The angle to the X axis gives the size of the rotation; the angle to the Y axis picks +Z
      // when it exceeds 90 degrees and -Z otherwise.
      var angle = MathUtils.AngleBetweenVectors(Point3d.AxeX, ugoRotation);
      var angle1 = MathUtils.AngleBetweenVectors(Point3d.AxeY, ugoRotation);
      return point.RotateBy(angle, angle1 > Math.PI / 2 ? Point3d.AxeZ : Point3d.AxeZ * -1d);
   }

   #endregion

   private void AppendThreadExtensionObjects(List<IBuildingModelObject> res)
   {
      foreach (var output in GetChildren<CollectorOutput>())
      {
         // Only connected outputs get tube extensions: one for the first system and one for the
         // second, each with its own DbId.
         if (output.IsConnected)
         {
            var threadIdHelper = new ThreadIdHelper();

            var index = output.GetCpIndex();
            res.AddRange(GetBuildingModelTubeExtensions(this, index, threadIdHelper.GetThreadId(CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(output.OutputSystemId).Name), output.DbId, AutoSelect, output.OutputSystemId));
            res.AddRange(GetBuildingModelTubeExtensions(this, index, threadIdHelper.GetThreadId(CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(output.SecondOutputSystemId).Name), output.SecondDbId, AutoSelect, output.SecondOutputSystemId));
         }
      }
   }



    #region Branch

    /// <summary>
    /// Read by GenerateModelCollectorParts to decide which side of the axis carries feed and which
    /// carries return.
    /// </summary>
    [UgoProperty]
    public Orientation OutputOrientation
    {
        get;
        set;
    }

    #endregion

    #region Implementation of IJointObjectContainerOwner

    public IReadOnlyList<IJointObject> GetNextJoints(IJointObject inputJoint)
    {
        // Returns every node that is a joint, except the input joint itself, compared by
        // reference.
        return Nodes.OfType<IJointObject>().Where(joint => joint != inputJoint).ToList();
    }

    #endregion
}
