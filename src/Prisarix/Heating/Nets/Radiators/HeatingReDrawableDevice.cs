/*
 * An abstract base for radiator-type heating devices in a CAD net. It keeps thermal, marking and
 * piping-connection settings and turns them into drawing, tooltips and building-model data. Bypass
 * settings are read from and written to the first Bypass child. Chokes are the child Choke
 * objects. When a connected trace changes, UpdateChokes orders a pair of chokes, gives each a
 * thread system id, and computes their connection shifts with RecalcOneSideChokes before saving.
 * OnRecalcView writes the stretch size and the 3D centre, then refreshes the connection points and
 * sends a move event. Redraw2D draws the chokes first and the connection point after them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Heating.DB;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Module;
using static Prisarix.Heating.Nets.PropertyReadOnly;
using Prisarix.Heating.Nets.Radiators.PropertyVisible;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using Prisarix.Heating.Nets;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Heating.Nets.Radiators;

/// <summary>
/// Класс нагревательного прибора радиаторного типа.
/// </summary>
public abstract class HeatingReDrawableDevice : Device, IStretchObject, IStructureCompose, IPropertyGridImageProvider,
    IDbSpecificationObject, IBuildingModelObjectProvider, ITraceConnectionUpdatable, IHeatingDevice, ILocalResistanceObject,
    INotConnectedInModel, IHeatingReDrawableDevice, BrineRiaPresentBypassProvider, IObjectWithInternalJointConnection,
    IBuildingInfoMark, ILabeledObject
{
    /// <summary>
    /// Добавлен номер в проекте.
    /// </summary>
    public const int Version = 14;

    /// <summary>
    /// Теплотехническая характеристика.
    /// </summary>
    private double _heat;
    /// <summary>
    /// Поле длины штуцера.
    /// </summary>
    private double _chokeLength = 200;
    /// <summary>
    /// Lower bound, in both axes, for the size reported to IStretchObject. For example, a Length of
    /// 10 gives a stretch width of 20.
    /// </summary>
    private const int DefaultStretchSize = 20;

    #region Свойства

    /// <summary>
    /// Возвращает высоту устройства.
    /// </summary>
    public abstract double Height { get; }

    /// <summary>
    /// Коэффициент местных сопротивлений.
    /// </summary>
    public abstract double LocalResistanceCoefficient { get; set; }

    /// <summary>
    /// Возвращает размер теплового элемента на схеме.
    /// </summary>
    public abstract double HeatSize { get; }

    /// <summary>
    /// Возвращает единицу измерения длины.
    /// </summary>
    public abstract string SizeUnit { get; }

    /// <summary>
    /// Возвращает имя устройства.
    /// </summary>
    public abstract string DeviceName { get; }

    /// <summary>
    /// Возвращает и задает идентификатор трубопровода.
    /// </summary>
    public abstract int PipeId { get; set; }

    /// <summary>
    /// Возвращает объем устройства.
    /// </summary>
    public abstract double Volume { get; }

    /// <summary>
    /// Длина.
    /// </summary>
    public virtual double Length { get; set; }

    /// <summary>
    /// Толщина.
    /// </summary>
    public virtual double Depth { get; set; }

    /// <summary>
    /// Спецификация.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(103)]
    [SpecField(Text = PlatformLocalizationDictionary.Common_Description)]
    [Property(Text = PlatformLocalizationDictionary.Common_Description, Category = PlatformLocalizationDictionary.Common_Marking)]
    public string SpecDescription { get; set; }
    
    /// <summary>
    /// Имя проекта.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(102)]
    [SpecField(Text = HtDbLocalizationDictionary.Поле_ИмяПроекта)]
    [Property(Text = HtDbLocalizationDictionary.Поле_ИмяПроекта, Category = PlatformLocalizationDictionary.Common_Marking, ReadOnly = true)]
    public string ProjectName { get; set; }

    /// <summary>
    /// Код классификатора из БД.
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Common_CodeFromDatabase, Category = PlatformLocalizationDictionary.Common_Database)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    /// <summary>
    /// Требуемая тепловая нагрузка прибора.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(110)]
    [SpecField(Text = HtNetsLocalizationDictionary.ТепловаяНагрузкаПрибораВт)]
    [NoteField(Text = HtNetsLocalizationDictionary.ТребуемаяТепловаяНагрузкаПрибораВт)]
    [Property(Text = HtNetsLocalizationDictionary.ТребуемаяТепловаяНагрузкаПрибораВт, Category = PlatformLocalizationDictionary.Common_Technical)]
    [DynamicPropertyReadOnly(typeof(IsAutomaticCalculateRoomHeat))]
    public double Heat
    {
        // Stays 0 until a positive value is assigned, because the field has no initializer.
        get => _heat;
        // Zero and negative values are ignored, so the previous positive load stays in place.
        set { if (value > 0)_heat = value; }
    }

    /// <summary>
    /// Включен ли авторасчет тепловой мощности прибора по помещению.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(100)]
    [Property(Text = HtNetsLocalizationDictionary.АвтоматическийРасчетТепловойНагрузкиПрибораПоПомещению, Category = PlatformLocalizationDictionary.Common_Technical)]
    public bool IsRoomHeat { get; set; } = true;

    /// <summary>
    /// Расчетная температура теплоносителя в градусах Цельсия.
    /// </summary>
    [UgoProperty(DefValue = 88d)]
    [PropertyOrder(111)]
    [SpecField(Text = HtNetsLocalizationDictionary.РасчетнаяТемператураТеплоносителяС)]
    [NoteField(Text = HtNetsLocalizationDictionary.РасчетнаяТемператураТеплоносителяС)]
    [Property(Text = HtNetsLocalizationDictionary.РасчетнаяТемператураТеплоносителяС, Category = PlatformLocalizationDictionary.Common_Technical)]
    public double CoolantTemperature { get; set; } = 88d;

    /// <summary>
    /// Расчетная температура воздуха в градусах Цельсия.
    /// </summary>
    [UgoProperty(DefValue = 18d)]
    [PropertyOrder(112)]
    [SpecField(Text = HtNetsLocalizationDictionary.ТемператураВоздухаС)]
    [NoteField(Text = HtNetsLocalizationDictionary.ТемператураВоздухаС)]
    [Property(Text = HtNetsLocalizationDictionary.ТемператураВоздухаС, Category = PlatformLocalizationDictionary.Common_Technical)]
    public double AirTemperature { get; set; } = 18d;

    /// <summary>
    /// Расчетная тепловая мощность прибора.
    /// </summary>
    [PropertyOrder(113)]
    [NoteField(Text = HtNetsLocalizationDictionary.РасчетнаяТепловаяНагрузкаПрибораВт)]
    [Property(Text = HtNetsLocalizationDictionary.РасчетнаяТепловаяНагрузкаПрибораВт, Category = PlatformLocalizationDictionary.Common_Technical)]
    public double CalculatedDeviceHeat => Math.Round(GetCalculatedHeatPower(), 2);

    /// <summary>
    /// Длина штуцера.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(110)]
    [Property(Text = HtDbLocalizationDictionary.Поле_ДлинаШтуцера, Category = HtNetsLocalizationDictionary.Обвязка)]
    [HtDeviceNodeProperty]
    public double ChokeLength
    {
        // Starts at 200 from the field initializer.
        get => _chokeLength;
        // Zero is accepted and negative values are ignored, so the length never goes below 0.
        set { if (value >= 0) _chokeLength = value; }
    }

    /// <summary>
    /// Номер в проекте.
    /// </summary>
    [Markable(CaeProjectLocalizationDictionary.НомерПроектуе)]
    public virtual string NumberInProjectMark { get; set; } = string.Empty;

    /// <summary>
    /// Идентификатор трубы ГВС байпаса.
    /// </summary>
    [Property(Text = HtDbLocalizationDictionary.class_Bypass_Properties_ПодбаОбратТруба, Category = PlatformLocalizationDictionary.Common_Relatives,
        HasResetMenuItem = true, EditorType = typeof(DbIdEditorT<DbPipe>))]
    [PropertyOrder(145)]
    [TypeConverter(typeof(DbIdConverter<DbPipe>))]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsPresentBypass))]
    public int BypassPipeId
    {
        // Bypass is looked up among the children on every access, so this accessor needs a Bypass
        // child to exist.
        get => Bypass.PipeId;
        set => Bypass.PipeId = value;
    }
    
    /// <summary>
    /// Признак наличия байпаса.
    /// </summary>
    [Property(Visible = false)]
    public virtual bool IsPresentBypass
    {
        get => Bypass.IsPresent;
        set
        {
            // The flag is stored first, so that the overridable choke update below sees the new
            // bypass state.
            Bypass.IsPresent = value;
            // Does nothing in this class; derived devices override it to show or hide the bypass
            // chokes.
            UpdateBypassChokes();
            // Raises PropertyGridImageChanged, so the property-grid picture is refreshed for the
            // new structure.
            DeviceStructureChanged(EventArgs.Empty);
        }
    }

    /// <summary>
    /// Обновление отображения штуцеров обвязки байпаса.
    /// </summary>
    protected virtual void UpdateBypassChokes()
    { }
    
    /// <summary>
    /// Расстояние до байпаса от прибора.
    /// </summary>
    [PropertyOrder(120)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsPresentBypass))]
    [Property(Text = HtNetsLocalizationDictionary.РасстояниеДоБайпасаОтПрибора_Мм, Category = HtNetsLocalizationDictionary.Обвязка)]
    public double DistanceToBypass
    {
        get => Bypass.LengthToRadiator;
        set
        {
            // Negative distances are ignored and the bypass keeps its previous length to the
            // radiator.
            if (value >= 0)
            {
                Bypass.LengthToRadiator = value;
            }
        }
    }

    /// <summary>
    /// Байпас к прибору.
    /// </summary>
    public Bypass Bypass => GetChildren<Bypass>().FirstOrDefault();

    /// <summary>
    /// Тип отображения штуцеров обвязки на схеме.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(130)]
    [Property(Text = HtNetsLocalizationDictionary.ОтображениеСдвоенныхШтуцеровНаСхеме, Category = HtNetsLocalizationDictionary.Обвязка)]
    public TubeSystemDisplayType ChokeDisplayType { get; set; }

    /// <summary>
    /// Признак балансировочного кольца.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(150)]
    [Property(Text = PipingCommonLocalizationDictionary.BalancingClamp_IsBalancingRingPropertyLabel, Category = PlatformLocalizationDictionary.UI_Presentation,
        Description = PipingCommonLocalizationDictionary.BalancingClamp_IsBalancingRingPropertyLabel)]
    public bool IsBalancingRingProvider { get; set; }
    #endregion Свойства

    /// <summary>
    /// Возвращает дочерний штуцер по идентификатору.
    /// </summary>
    internal Choke GetChoke(ChokeIds id)
    {
        // Returns the first child choke with this id, or null if no child choke has it.
        return GetChildren<Choke>().FirstOrDefault(choke => choke.ChokeId == id);
    }

    [UgoProperty(DefValue = true)]
    [PropertyOrder(101)]
    [Property(Text = PlatformLocalizationDictionary.Common_DoMarking, Category = PlatformLocalizationDictionary.Common_Marking)]
    public bool IsDoMarking { get; set; } = true;

    [Obsolete]
    [UgoProperty(DefValue = true)]
    public bool IsStretchPrp { get; set; } = true;

    #region IBuildingInfoMark

    /// <summary>
    /// Маркировка номер помещения по БИМ
    /// </summary>
    [Markable(CaeProjectLocalizationDictionary.НомерПомещений)]
    public string RoomMark { get; set; } = string.Empty;

    /// <summary>
    /// Маркировка номер этажа по БИМ
    /// </summary>
    [Markable(CaeProjectLocalizationDictionary.НомерЭтажа)]
    public string FloorMark { get; set; } = string.Empty;

    /// <summary>
    /// Маркировка номер здания по БИМ
    /// </summary>
    [Markable(CaeProjectLocalizationDictionary.НомерЗдания)]
    public string BuildingMark { get; set; } = string.Empty;
    
    /// <summary>
    /// Номер в помещении по БИМ
    /// </summary>
    [Markable(CaeProjectLocalizationDictionary.НомерВПомещении)]
    public string NumberInRoomMark { get; set; } = string.Empty;
    
    /// <summary>
    /// Номер в этаже по БИМ
    /// </summary>
    [Markable(CaeProjectLocalizationDictionary.НомерВЭтаже)]
    public virtual string NumberInFloorMark { get; set; } = string.Empty;
    
    /// <summary>
    /// Номер в здании по БИМ
    /// </summary>
    [Markable(CaeProjectLocalizationDictionary.НомерВЗдании)]
    public string NumberInBuildingMark { get; set; } = string.Empty;

    /// <summary>
    /// Помещение, в котором находится прибор.
    /// </summary>
    IRoomContour IBuildingInfoMark.RoomObj { get; set; }

    /// <summary>
    /// Контур этажа, на котором находится прибор.
    /// </summary>
    IBuildingModelFloorContour IBuildingInfoMark.FloorObj { get; set; }

    #endregion

    #region Технические методы

    /// <summary>
    /// Конструктор.
    /// </summary>
    protected HeatingReDrawableDevice(IAcadNet net, IContainer container) : base(net, container)
    {
    }

    /// <summary>
    /// Рассчитывает тепловую мощность прибора по СП 60.13330.2020
    /// </summary>
    protected abstract double GetCalculatedHeatPower();

    /// <summary>
    /// Width is Length, floored at 20. A Length of 1200 gives 1200 and a Length of 0 gives 20.
    /// </summary>
    double IStretchObject.StretchSizeX => Math.Max(Length, DefaultStretchSize);

    /// <summary>
    /// Height is the largest of Depth, the configured minimum symbol width and 20. Depth 0 with a
    /// minimum of 30 gives 30; Depth 100 gives 100.
    /// </summary>
    double IStretchObject.StretchSizeY => Math.Max(Math.Max(Depth, SettingService.Settings.MinimumHeatingElementSymbolWidth), DefaultStretchSize);

    /// <summary>
    /// The stretch size and 3D centre are written inside the data-access scope. That scope is
    /// closed before connection points are recomputed and the move event is sent.
    /// </summary>
    protected override void OnRecalcView()
    {
        using (var objectData = GetDataAccess())
        {
            UpdateStretchSize(objectData);

            // Keeps the 2D centre's X and Y and puts Z at the mounting Level, so the 3D position
            // follows height changes.
            objectData.WoElement.Center3D = new Point3d(objectData.WoElement.Center.X, objectData.WoElement.Center.Y, Level);
        }
        UpdateAllConnectionPoints();

        SendMoveEvent();
    }

    /// <summary>
    /// Рассчитывает высоту штуцера с перепадом высот и, если необходимо устанавливает смещение на 100, когда перепад высот делает
    /// невозможным изображение взаимосвязи штуцера и трубопровода.
    /// </summary>
    private void RecalcOneSideChokes(IThreadContainer trace, Choke lowerChoke, Choke higherChoke, Point3d position)
    {
        // Both shifts start at 0, so returning early because there is no trace or only one choke
        // leaves no stale offset.
        lowerChoke.ConnectionShift = 0;
        higherChoke.ConnectionShift = 0;

        if (trace == null)
            return;

        // Pairs each thread's height at the choke position with its largest diameter. The diameter
        // is null when a thread has no database object.
        var traceHeights = trace.Threads
            .Select(t => (t.GetHeightByPosition(position), t.Db?.BiggestDiameter))
            .ToList();

        // Continues only when both chokes exist and are present. Otherwise the one present choke
        // has already been reset to 0 by IsNeedRecalc.
        if (!IsNeedRecalc(lowerChoke, higherChoke))
            return;

        // Absolute levels are each choke's offset from the device bottom plus the device Level.
        var higherChokeLevel = higherChoke.LengthFromBottom + Level;
        var lowerChokeLevel = lowerChoke.LengthFromBottom + Level;

        // The diameter of the device's own pipe comes from the database by PipeId. It is 0 when
        // the pipe cannot be found.
        var workingChokeDiameter =
            ((DbPipe)Net.DatabaseObjects.GetDataObject(typeof(DbPipe), PipeId)?.Object)?.BiggestDiameter ?? 0;

        // The list is sorted by ascending height, so the first entry is the lowest thread and the
        // last is the highest. The caller guarantees at least one thread.
        var orderedTubes = traceHeights.OrderBy(h => h.Item1).ToList();
        var maxHeightTube = orderedTubes[0];
        var minHeightTube = orderedTubes[orderedTubes.Count - 1];
        // Top edge of the lowest thread and bottom edge of the highest thread; a missing diameter
        // counts as 0. Threads at 300 and 500 with diameter 20 give 310 and 490.
        var minTubeHeight = maxHeightTube.Item1 + maxHeightTube.Item2.GetValueOrDefault() / 2;
        var maxTubeHeight = minHeightTube.Item1 - minHeightTube.Item2.GetValueOrDefault() / 2;

        // Chokes at the same level need no shift, because either could connect straight to the
        // pipe.
        if (higherChokeLevel.EqualsWithEpsilon(lowerChokeLevel))
        {
            lowerChoke.ConnectionShift = 0;
            higherChoke.ConnectionShift = 0;
            return;
        }

        // Определяем выше или ниже рабочий штуцер относительно трубопровода
        // Меняем направление отображения штуцера.
        if (minTubeHeight > higherChokeLevel - workingChokeDiameter / 2d)
        {
            // The lowest pipe edge is above the upper choke's top edge. Example: Level 0, upper
            // choke at 500, working diameter 20 gives a bound of 490; a minTubeHeight of 510
            // exceeds it, so the lower choke is offset by 100. Returning here leaves the upper
            // choke at 0.
            lowerChoke.ConnectionShift = 100;
            return;
        }

        if (maxTubeHeight < lowerChokeLevel + workingChokeDiameter / 2d)
        {
            // The highest pipe edge is below the lower choke's bottom edge, so the upper choke
            // gets the 100 offset instead.
            higherChoke.ConnectionShift = 100;
        }
    }

    /// <summary>
    /// Only the first choke's type decides the rule. For Bottom and Top chokes, the one with the
    /// smaller LengthFromLeft counts as higher. For side chokes, the one with the larger
    /// LengthFromBottom counts as higher. On a tie the second choke is taken as higher.
    /// </summary>
    private static void DefineTubeChokes(Choke firstChoke, Choke secondChoke, out Choke higherChoke, out Choke lowerChoke)
    {
        if (firstChoke.ChokeType == ChokeType.Bottom || firstChoke.ChokeType == ChokeType.Top)
        {
            if (firstChoke.LengthFromLeft < secondChoke.LengthFromLeft)
            {
                higherChoke = firstChoke;
                lowerChoke = secondChoke;
            }
            else
            {
                higherChoke = secondChoke;
                lowerChoke = firstChoke;
            }
        }
        else
        {
            if (firstChoke.LengthFromBottom > secondChoke.LengthFromBottom)
            {
                higherChoke = firstChoke;
                lowerChoke = secondChoke;
            }
            else
            {
                higherChoke = secondChoke;
                lowerChoke = firstChoke;
            }
        }
    }

    /// <summary>
    /// Returns true only when both chokes exist and are present. If exactly one is present, its
    /// ConnectionShift is reset to 0 as a side effect before returning false.
    /// </summary>
    private static bool IsNeedRecalc(Choke firstChoke, Choke secondChoke)
    {
        if (firstChoke == null || !firstChoke.IsPresent)
        {
            if (secondChoke == null || !secondChoke.IsPresent)
                return false;

            secondChoke.ConnectionShift = 0;

            return false;
        }

        if (secondChoke == null || !secondChoke.IsPresent)
        {
            firstChoke.ConnectionShift = 0;

            return false;
        }

        return true;
    }

    /// <summary>
    /// Chokes are drawn before the connection point, so the point is added after the choke lines.
    /// </summary>
    protected override void Redraw2D()
    {
        DrawChokes();
        DrawConnectionPoint();
    }

    /// <summary>
    /// Called by Redraw2D before DrawConnectionPoint.
    /// </summary>
    public abstract void DrawChokes();

    /// <summary>
    /// Рисует точку соединения.
    /// </summary>
    protected abstract void DrawConnectionPoint();

    /// <summary>
    /// Обновляет все точки соединения прибора.
    /// </summary>
    protected abstract void UpdateAllConnectionPoints();

    /// <summary>
    /// Возвращает точку соединения для штуцера заданного типа.
    /// </summary>
    /// <param name="chokeType">Тип штуцера.</param>
    /// <param name="cpPoint">Координата точки соединения.</param>
    /// <param name="cpIndex">Индекс точки соединения.</param>
    /// <returns>Признак того, что точка соединения найдена.</returns>
    public abstract bool GetConnectionPoint(ChokeType chokeType, out Point3d cpPoint, out int cpIndex);

    /// <summary>
    /// Рисует одну или две трубы в зависимости от выбранного режима отображения.
    /// </summary>
    /// <param name="x1">Координата Х начала линий трубы.</param>
    /// <param name="x2">Координата Х конца линий трубы.</param>
    /// <param name="threadIds">Идентификаторы веток трубпровода.</param>
    /// <param name="isLastPointConnected">Признак подключения последней точки графика.</param>
    /// <param name="cpIndex">Индекс точки соединения.</param>
    protected void DrawSingleOrTwinTube(double x1, double x2, List<string> threadIds, bool isLastPointConnected, int cpIndex)
    {
        // SingleTube draws one line per thread id, all on y = 0, so they overlap. TwinTube draws
        // two offset lines. Any other display type draws nothing.
        switch (ChokeDisplayType)
        {
            case TubeSystemDisplayType.SingleTube:
                foreach (var threadId in threadIds)
                {
                    DrawSingleTube(x1, x2, threadId, isLastPointConnected, cpIndex);
                }
                break;
            case TubeSystemDisplayType.TwinTube:
                DrawTwinTube(x1, x2, threadIds, isLastPointConnected, cpIndex);
                break;
        }
    }

    /// <summary>
    /// Рисует двухтрубный штуцер.
    /// </summary>
    private void DrawTwinTube(double x1, double x2, IList<string> threadIds, bool isLastPointConnected, int cpIndex)
    {
        // At least two thread ids are required and only the first two are drawn; the first goes
        // above the axis and the second below it.
        Guard.ThrowIf.Precondition.Failed(threadIds.Count >= 2, $"{nameof(threadIds)} is less than 2: {threadIds.Count}");
        // dy is half the configured spacing between pipes on the schema, converted for the paper
        // space. The two lines are therefore the full spacing apart, at +dy and -dy.
        var dy = CwPlatform.ResolveNotNull<IPaperSizeService>().GetPaperSize(SettingService.Settings.DistanceBetweenPipesOnSchema / 2, AcId.paperId);
        WoGraphicContext.WoGraphicsAddLine(new Point3d(x1, dy, 0), new Point3d(x2, dy, 0), LayerName, threadIds[0], isLastPointConnected, cpIndex, true);
        WoGraphicContext.WoGraphicsAddLine(new Point3d(x1, -dy, 0), new Point3d(x2, -dy, 0), LayerName, threadIds[1], isLastPointConnected, cpIndex, true);
    }

    /// <summary>
    /// Рисует одинарный штуцер.
    /// </summary>
    /// <param name="x1">Координата Х начала линий трубы.</param>
    /// <param name="x2">Координата Х конца линий трубы.</param>
    /// <param name="threadId">Идентификатор ветки трубпровода.</param>
    /// <param name="isLastPointConnected">Признак подключения последней точки графика.</param>
    /// <param name="cpIndex">Индекс точки соединения.</param>
    protected void DrawSingleTube(double x1, double x2, string threadId, bool isLastPointConnected, int cpIndex)
    {
        // A single line on the device's local X axis from x1 to x2, tagged with the thread id and
        // connection-point index.
        WoGraphicContext.WoGraphicsAddLine(new Point3d(x1, 0, 0), new Point3d(x2, 0, 0), LayerName, threadId, isLastPointConnected, cpIndex, true);
    }

    #endregion

    #region Implementation

    /// <inheritdoc />
    public bool IsCanAddToObj => false;

    /// <inheritdoc />
    public bool IsCanRemoveObj => false;

    /// <inheritdoc />
    public bool IsCanUpObj => false;

    /// <inheritdoc />
    public bool IsCanDownObj => false;

    /// <summary>
    /// Raised by DeviceStructureChanged, including when the bypass flag changes.
    /// </summary>
    public event EventHandler PropertyGridImageChanged;

    /// <inheritdoc />
    public virtual void DeviceStructureChanged(EventArgs e)
    {
        // The null-conditional call makes a change with no subscribers a no-op.
        PropertyGridImageChanged?.Invoke(this, e);
    }

    public abstract IImageSource PropertyGridImage { get; }

    /// <inheritdoc />
    public override bool Show2DUgo => false;

    /// <inheritdoc />
    protected override void OnMountingHeightChanged()
    {
        // Guard throws if the node list is null. An empty list ends the update, and null node ids
        // are skipped in the loop below.
        Net.WoHlGraphIterator.GetConnectionNodes(out var nodeIds, AcId);
        Guard.ThrowIf.Variable.IsNull(nodeIds, "nodeIds");

        if (nodeIds.IsEmpty())
        {
            return;
        }

        foreach (var nodeId in nodeIds)
        {
            if (!nodeId.IsNull)
            {
                UpdateHeightForConnectionPoint(nodeId);
            }
        }
    }

    private void UpdateHeightForConnectionPoint(GlobalId nodeId)
    {
        Net.WoHlGraphIterator.GetNodeObjects(out var objIds, out _, nodeId);
        // Only a node that carries exactly one object, and that object opens as a TbTrace, is
        // updated. Nodes shared by several objects are left as they are.
        if (objIds == null || objIds.Length != 1
                           || !Net.TryOpenObjectAs<TbTrace>(objIds[0], out var trace))
        {
            return;
        }

        // The connection-point index on this device for the node tells the derived class which
        // choke to update.
        var cpInd = Net.WoHlGraphIterator.GetCpIndexByNode(nodeId, AcId);
        UpdateTraceConnection(trace, cpInd);
    }

    /// <inheritdoc />
    protected override string GetTooltipString()
    {
        // Places the UGO type text, the title and the mounting Level in the localized template,
        // and ends with a newline so more lines can follow.
        return string.Format(HtNetsLocalizationDictionary._0___1__ВысотаУстановки_Мм_2_0.GetLocalizedString(),
                   UgoTypeAttribute.GetText(this), TitleName, Level) + "\n";
    }

    /// <summary>
    /// Возвращает подсказку с перечнем арматуры.
    /// </summary>
    /// <returns>Подсказка с перечнем арматуры.</returns>
    protected string CollectFixturesTooltip()
    {
        // The header is added only when at least one fixture line was collected. A device with
        // nothing to list returns an empty string.
        var header = HtNetsLocalizationDictionary.ПереченьАрматуры_.GetLocalizedString() + "\n";
        var result = GetChildren<Choke>().Where(choke => choke.IsPresent)
            .Aggregate(string.Empty, (current, choke) => current + CollectDeviceFixtureTooltip(choke));
        var bypass = Bypass;
        if (bypass != null && bypass.IsPresent)
        {
            // For a present bypass, its three-way tap line, if a tap is chosen, is listed before
            // the bypass's own fixtures.
            if (Bypass.TapFixtureDb != null)
            {
                result += HtNetsLocalizationDictionary.КранКлапанТрехходовой.GetLocalizedString() + " " +
                         Bypass.TapFixtureDb.ShortName + "\n";
            }
            result += CollectDeviceFixtureTooltip(Bypass);
        }
        if (!string.IsNullOrEmpty(result))
        {
            result = header + result;
        }
        return result;
    }

    private string CollectDeviceFixtureTooltip(IAcadObject device)
    {
        var result = string.Empty;
        foreach (var fixture in device.GetChildren<HtRadiatorFixtures>())
        {
            // A fixture whose database object is not a DbAcadDevice is listed with the localized
            // "not selected" text instead of a short name.
            var acadDevice = fixture.Db as DbAcadDevice;
            result += fixture.FixtureTypePrp + " " +
                      (acadDevice == null
                          ? CaeProjectLocalizationDictionary.НеВыбрано.GetLocalizedString()
                          : acadDevice.ShortName) + "\n";
        }

        return result;
    }

    #endregion IStructureCompose

    #region Экспорт объектов в НИ и МС

    internal static AcadSystemLayer GetObjectLayer()
    {
        // The layer is looked up in settings under this class name. A new default layer is
        // returned when the settings have none.
        return CwPlatform.ResolveNotNull<ISettingsService>().LayerSettings.GetLayer(nameof(HeatingReDrawableDevice)) ?? new AcadSystemLayer();
    }

    /// <summary>
    /// Поворачивает точку в зависимости от поворота объекта.
    /// </summary>
    /// <param name="heatingDevice">Объект, по повороту которого поворачивается точка.</param>
    /// <param name="pos">Поворачиваемая точка.</param>
    /// <returns>Повернутая точка.</returns>
    internal static Point3d GetRotatedPos(HeatingReDrawableDevice heatingDevice, Point3d pos)
    {
        // A null device returns the point unchanged.
        if (heatingDevice == null)
            return pos;

        // An up axis equal to the X axis counts as no rotation, so the point is returned as given.
        var axeUp = heatingDevice.GetUgoRotation();
        if (axeUp != Point3d.AxeX)
        {
            // The up axis is projected onto the XY plane. Yaw is the angle from X to that
            // projection, measured against the -Z reference, and the point is rotated about Z by
            // it.
            var rotVertAxe = new Point3d(axeUp.X, axeUp.Y, 0);
            const double gorAngle = Math.PI / 2;
            var yaw = MathUtils.AngleBetweenVectors(rotVertAxe, Point3d.AxeX, new Point3d(0, 0, -1));
            pos = pos.RotateBy(yaw, Point3d.AxeZ);
            // Pitch is the angle between the full up axis and its horizontal projection. The
            // rotation axis is that projection turned 90 degrees about Z, which is horizontal and
            // perpendicular to it.
            var pitch = MathUtils.AngleBetweenVectors(new Point3d(axeUp.X, axeUp.Y, axeUp.Z), rotVertAxe);
            pos = pos.RotateBy(pitch, rotVertAxe.GetRotated(Point3d.AxeZ, gorAngle));
        }

        return pos;
    }

    #endregion Экспорт объектов в НИ и МС

    #region IDbSpecificationObject

    /// <summary>
    /// Получить объекты из спецификации    
    /// </summary>
    /// <param name="specFiltersInfo">Информация о настройках фильтров спецификации.</param>
    /// <returns>Список дочерних объектов из спецификации.</returns>
    public virtual List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        // Returns every direct child that implements IDbSpecificationObject, in child order.
        return GetChildren<IDbSpecificationObject>().ToList();
    }

    #endregion IDbSpecificationObject

    #region IBuildingModelObjectProvider

    /// <summary>
    /// Генерация моделей ТЗА.
    /// </summary>
    /// <returns>Список созданных моделей.</returns>
    public abstract List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context);

    /// <summary>
    /// Добавляет в модель ТЗА точки подключения присутствующих штуцеров.
    /// </summary>
    /// <param name="elementModel">Модель элемента ТЗА.</param>
    protected virtual void GenerateModelConnectionPoints(ElementModel elementModel)
    {
        // Present chokes get consecutive indices from 0 in child order, so the model's
        // connection-point indices skip absent chokes.
        var chokes = GetChildren<Choke>().Where(choke => choke.IsPresent).ToList();

        var i = 0;
        foreach (var choke in chokes)
        {
            var pos = GetChokeConnectionPoint(choke);
            elementModel.AddConnectionPoint(i, new Point3d(pos.X, pos.Y, pos.Z));
            elementModel.ExistWay = false;
            i++;
        }
    }

    /// <summary>
    /// Получить пары штуцеров
    /// </summary>
    /// <param name="chokes">Список штуцеров</param>
    /// <returns>Список пар штуцеров<Point3d, Point3d></returns>
    protected List<Tuple<Point3d, Point3d>> GetChokePairs(IList<Choke> chokes)
    {
        // Fewer than two chokes give no pair, and exactly two give one pair in list order.
        var chokeCount = chokes.Count;
        if (chokeCount < 2)
        {
            return new List<Tuple<Point3d, Point3d>>();
        }

        if (chokeCount == 2)
        {
            return new List<Tuple<Point3d, Point3d>>
                { new Tuple<Point3d, Point3d>(GetChokeConnectionPoint(chokes[0]), GetChokeConnectionPoint(chokes[1])) };
        }

        if (chokeCount == 3)
        {
            // With three chokes, the two that share a type are paired. GroupBy keeps the order of
            // first appearance, so the first type with exactly two chokes wins. If no type has
            // two, the first two chokes are paired.
            var twoChokeGroup = chokes.GroupBy(choke => choke.ChokeType).FirstOrDefault(group => group.Count() == 2);

            if (twoChokeGroup == null)
            {
                return new List<Tuple<Point3d, Point3d>>
                    { new Tuple<Point3d, Point3d>(GetChokeConnectionPoint(chokes[0]), GetChokeConnectionPoint(chokes[1])) };
            }

            return new List<Tuple<Point3d, Point3d>>
            {
                new Tuple<Point3d, Point3d>(GetChokeConnectionPoint(twoChokeGroup.ElementAt(0)), GetChokeConnectionPoint(twoChokeGroup.ElementAt(1)))
            };
        }

        var result = new List<Tuple<Point3d, Point3d>>();

        // With four or more chokes, a type with exactly two chokes must exist, or First throws.
        // The remaining chokes form the other group, and only the first two of them are used
        // below.
        var chokesGroup = chokes.GroupBy(choke => choke.ChokeType).First(group => group.Count() == 2)
            .ToList();
        var secondGroup = chokes.Where(choke => !chokesGroup.Contains(choke))
            .Select(GetChokeConnectionPoint).ToList();
        var firstGroup = chokesGroup.Select(GetChokeConnectionPoint).ToList();

        // The pairing with the smaller total distance is chosen. Example: A(-500,0,100) and
        // B(-500,0,400) against C(500,0,100) and D(500,0,400) give straight 2000 and crossed about
        // 2088, so A-C and B-D are kept. A tie keeps the straight pairing.
        var straightConnectionLength =
            (firstGroup[0] - secondGroup[0]).Length() + (firstGroup[1] - secondGroup[1]).Length();
        var crossedConnectionLength =
            (firstGroup[0] - secondGroup[1]).Length() + (firstGroup[1] - secondGroup[0]).Length();

        if (straightConnectionLength <= crossedConnectionLength)
        {
            result.Add(new Tuple<Point3d, Point3d>(firstGroup[0], secondGroup[0]));
            result.Add(new Tuple<Point3d, Point3d>(firstGroup[1], secondGroup[1]));
        }
        else
        {
            result.Add(new Tuple<Point3d, Point3d>(firstGroup[0], secondGroup[1]));
            result.Add(new Tuple<Point3d, Point3d>(firstGroup[1], secondGroup[0]));
        }

        return result;
    }

    /// <summary>
    /// Получить точку для штуцера
    /// </summary>
    /// <param name="choke">Штуцер</param>
    /// <returns>Координата точки штуцера</returns>
    private Point3d GetChokeConnectionPoint(Choke choke)
    {
        // X is measured from the device centre, Z from its bottom, and Y is the choke's depth
        // shift. With Length 1000, a Left choke at 50 gives (-500, shift, 50), and a Bottom choke
        // at LengthFromLeft 100 gives (-400, shift, 0). Top uses Z = Height, and any other type
        // gives the origin.
        switch (choke.ChokeType)
        {
            case ChokeType.Left: return new Point3d(-Length / 2, choke.DepthShift, choke.LengthFromBottom);
            case ChokeType.Right: return new Point3d(Length / 2, choke.DepthShift, choke.LengthFromBottom);
            case ChokeType.Bottom: return new Point3d(choke.LengthFromLeft - Length / 2, choke.DepthShift, 0);
            case ChokeType.Top: return new Point3d(choke.LengthFromLeft - Length / 2, choke.DepthShift, Height);
            default: return new Point3d();
        }
    }

    #endregion IBuildingModelObjectProvider

    #region ITraceConnectionUpdatable

    /// <summary>
    /// Обновляет подключение штуцера к трубопроводу.
    /// </summary>
    /// <param name="trace">Трубопровод.</param>
    /// <param name="cpInd">Индекс связи штуцера с соединением.</param>
    protected abstract void UpdateTraceConnection(TbTrace trace, int cpInd);

    /// <summary>
    /// Обновляет отображения штуцера.
    /// </summary>
    /// <param name="cadTrace">Трубопровод.</param>
    /// <param name="nodeId">Узел соединения обновляемого штуцера.</param>
    public void UpdateConnection(IAcadTrace cadTrace, GlobalId nodeId)
    {
        // A null node, or a trace that is not a TbTrace, is ignored without changing any choke.
        if (nodeId.IsNull)
            return;

        if (!(cadTrace is TbTrace trace))
            return;

        var cpInd = Net.WoHlGraphIterator.GetCpIndexByNode(nodeId, AcId);

        UpdateTraceConnection(trace, cpInd);
    }

    /// <summary>
    /// Обновляет отображения штуцера.
    /// </summary>
    /// <param name="cpInd">Индекс связи штуцера с соединением.</param>
    public void UpdateConnection(int cpInd)
    {
        // Finds the node attached at the given connection-point index. Only the first object on
        // that node is tried, and it must be a TbTrace.
        Net.WoHlGraphIterator.GetNode(out var nodeId, AcId, cpInd);
        if (nodeId.IsNull)
            return;

        Net.WoHlGraphIterator.GetNodeObjects(out var objIds, out _, nodeId);
        if (objIds.Length == 0)
            return;

        if (!(Net.OpenObject(objIds[0]) is TbTrace trace))
            return;

        UpdateTraceConnection(trace, cpInd);
    }

    /// <summary>
    /// Добавляет штуцерам параметры трубопроводов к которым они подключены, для рисования под углом,
    /// и обновляет рисунок.
    /// </summary>
    protected void UpdateChokes(TbTrace trace, Choke firstChoke, Choke secondChoke, Point3d position)
    {
        // The chokes are ordered first, so the lower choke takes the lowest thread's system and
        // the higher choke takes the next thread up. Threads beyond the second are ignored. With
        // one thread, both chokes share its system.
        DefineTubeChokes(firstChoke, secondChoke, out var higherChoke, out var lowerChoke);
        if (trace.Threads.Count > 1)
        {
            var threads = trace.Threads.OrderBy(t => t.GetHeightByPosition(position)).ToList();
            lowerChoke.SystemId = threads[0].SystemId;
            higherChoke.SystemId = threads[1].SystemId;
        }
        else if (trace.Threads.Count > 0)
        {
            lowerChoke.SystemId = trace.Threads[0].SystemId;
            higherChoke.SystemId = trace.Threads[0].SystemId;
        }
        // Only the first choke's IsUpDownChoke flag is checked. Up/down chokes, or a trace with no
        // threads, get zero shifts instead of being recalculated.
        if (!firstChoke.IsUpDownChoke && trace.Threads.Count > 0)
        {
            RecalcOneSideChokes(trace, lowerChoke, higherChoke, position);
        }
        else
        {
            lowerChoke.ConnectionShift = 0;
            higherChoke.ConnectionShift = 0;    
        }

        // Saves the system ids and shifts just assigned to the chokes.
        Save();
    }

    #endregion ITraceConnectionUpdatable
    
    #region обвязка
    
    /// <summary>
    /// Возвращает объекты обвязки, подключенные к устройству. 
    /// </summary>
    /// <param name="inputJoint">Обвязка, к которой подключено устройство.</param>
    /// <returns>
    /// Обвязка, подключенная к устройству.
    /// </returns>
    public IReadOnlyList<IJointObject> GetNextJoints(IJointObject inputJoint) =>
        Nodes.OfType<IJointObject>().Where(joint => joint != inputJoint).ToList();
    #endregion обвязка

    #region ILabeledObject

    /// <summary>
    /// Комментарий, совпадающий с подписью объекта.
    /// </summary>
    public virtual string Comment
    {
        // Always reports the label, and assignments are discarded; the label is changed through
        // ILabeledObject.Marking.
        get => Label;
        set { }
    }

    /// <summary>
    /// Маркировка объекта.
    /// </summary>
    string ILabeledObject.Marking
    {
        // Reads and writes the same Label that Comment returns.
        get => Label;
        set => Label = value;
    }

    #endregion ILabeledObject
}
