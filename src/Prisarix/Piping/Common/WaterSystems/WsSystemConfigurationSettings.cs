/*
 * Describes one pipe configuration: a water system, a default pipe from the database, and an
 * insulation choice with its thickness. It is shown and edited in a property grid through its
 * attributes. Most properties are computed on each read from the services and databases rather
 * than stored. Name is built from the system's short name, the pipe text and the insulation text.
 * InsulationThickness and InsulationRef depend on InsulationPresence, which is derived from the
 * current pipe and insulation id. Setters for DbId, InsulationDbId, InsulationThickness and
 * SystemPrp raise PropertyChanged for Name so a bound view refreshes the caption.
 */
using System;
using System.ComponentModel;
using System.Text;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using DbPipe = Prisarix.WS.DbObjects.DbPipe;
using InsulationRef = Prisarix.PipingDB.InsulationRef;

namespace Prisarix.Piping.Common.WaterSystems;

/// <summary> Настройки системы конфигурации трубопровода. </summary>
[CategoryOrders(PlatformLocalizationDictionary.ИнформацияОбОбъекте, 1, PlatformLocalizationDictionary.ОсноныеПараметры, 2)]
public sealed class WsSystemConfigurationSettings : IWaterTubeConfiguration, INotifyPropertyChanged
{
    private readonly IWaterSystemService _waterSystemService;
    private readonly IDbPipeUtils _dbPipeUtils;
    private readonly IDatabaseProxyComponent _databaseProxyComponent;

    private int _dbId;
    private int _insulationDbId;
    private double _insulationThickness;
    private InsulationRef? _insulation;

    /// <inheritdoc cref="WsSystemConfigurationSettings" />
    public WsSystemConfigurationSettings() : this(CwPlatform.ResolveNotNull<IWaterSystemService>(),
                                                  CwPlatform.ResolveNotNull<IDbPipeUtils>(),
                                                  CwPlatform.ResolveNotNull<IDatabaseProxyComponent>()) { }

    /// <inheritdoc cref="WsSystemConfigurationSettings" />
    public WsSystemConfigurationSettings(IWaterSystemService waterSystemService,
                                         IDbPipeUtils dbPipeUtils,
                                         IDatabaseProxyComponent dbProxyComponent)
    {
        ThrowIf.Argument.IsNull(waterSystemService);
        ThrowIf.Argument.IsNull(dbPipeUtils);
        ThrowIf.Argument.IsNull(dbProxyComponent);
        _waterSystemService = waterSystemService;
        _dbPipeUtils = dbPipeUtils;
        _databaseProxyComponent = dbProxyComponent;
        // A new configuration starts on the service's default system rather than on id 0.
        SystemId = waterSystemService.GetDefaultSystemId();
    }

    /// <inheritdoc cref="IWaterTubeConfiguration.Id" />
    [ColumnInfo(Name = "Id")]
    public int Id { get; set; }

    /// <inheritdoc cref="IWaterTubeConfiguration.Name" />
    [PropertyOrder(101)]
    [Property(Text = PipingCommonLocalizationDictionary.НазваниеКонфигурации,
              Category = PlatformLocalizationDictionary.ИнформацияОбОбъекте,
              ReadOnly = true)]
    public string Name
    {
        get
        {
            // Parts are joined with single spaces, and " |" separates the pipe and insulation
            // parts only when both are present. For example, a short name "V1", pipe text "P" and
            // insulation text "I" give "V1 P | I". With no insulation the result is "V1 P".
            var name = new StringBuilder();
            if (System != null) { name.Append(System.ShortSystemName); }
            var tubeName = CreatePipeName();
            var insulationName = CreateInsulationName();
            if (tubeName.Length > 0) { name.Append($" {tubeName}"); }
            if (tubeName.Length > 0 && insulationName.Length > 0) { name.Append(" |"); }
            if (insulationName.Length > 0) { name.Append($" {insulationName}"); }
            return name.ToString();
        }
    }

    private StringBuilder CreatePipeName()
    {
        var tubeName = new StringBuilder();
        // An unknown DbId leaves the pipe part empty, so Name shows just the system.
        var pipe = _dbPipeUtils.GetPipe(DbId);
        if (pipe == null) { return tubeName; }
        var fmt = PipingCommonLocalizationDictionary._Ду_0__1_;
        var diameter = pipe.Diameter.ToInvariantString();
        var thickness = pipe.WallThickness.ToInvariantString();
        var shortName = pipe.ShortName;
        tubeName.AppendFormat(fmt.GetLocalizedString(), diameter, thickness, shortName);
        // The manufacturer is added in parentheses only when it is not null or empty.
        if (!string.IsNullOrEmpty(pipe.Manufacturer)) { tubeName.Append($" ({pipe.Manufacturer})"); }
        return tubeName;
    }

    private StringBuilder CreateInsulationName()
    {
        var insulationName = new StringBuilder();
        if (InsulationPresence == PipeInsulation.Insulated)
        {
            // The insulation is looked up by InsulationDbId. If the database, the source or the
            // object is missing, the insulation text stays empty.
            var insulation = _databaseProxyComponent.GetDb(typeof(Insulation))
                                                    ?.DataTypedSources[typeof(Insulation)]
                                                    .GetDataObject(InsulationDbId)?.Object as Insulation;
            if (insulation != null)
            {
                insulationName.AppendFormat(PipingCommonLocalizationDictionary._изоляцияБд_мм.GetLocalizedString(),
                                            insulation.DbName,
                                            InsulationThickness.ToInvariantString());
            }
        }

        // Built-in insulation needs no database lookup. Only the thickness, which the
        // InsulationThickness getter takes from the pipe, is shown.
        if (InsulationPresence == PipeInsulation.StructureInsulated)
        {
            insulationName.AppendFormat(PipingDBLocalizationDictionary.ВстроеннаяИзоляцияМм_0_.GetLocalizedString(),
                                        InsulationThickness.ToInvariantString());
        }

        return insulationName;
    }

    /// <inheritdoc cref="IWaterTubeConfiguration.SystemId" />
    public int SystemId { get; set; }

    /// <summary>
    /// Looked up again on every access, so it follows any change to SystemId.
    /// </summary>
    private IWsSystemBaseSettings? System => _waterSystemService.GetSystem(SystemId);

    /// <inheritdoc cref="IWaterTubeConfiguration.SystemPrp" />
    [PropertyOrder(102)]
    [Property(Text = PipingCommonLocalizationDictionary.СистемаТрубопровода,
              Category = PlatformLocalizationDictionary.ИнформацияОбОбъекте)]
    [TypeConverter(typeof(SystemValuesProvider))]
    [ColumnInfo(Name = "SystemPrp")]
    public string? SystemPrp
    {
        // Assumes SystemId resolves to an existing system. An unresolved id makes this getter
        // throw on the null system.
        get => System!.Name;
        set
        {
            // Setting SystemPrp changes SystemId, so the caption and the system image both change.
            SystemId = _waterSystemService.GetSystemIdByName(value!);
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(Image));
        }
    }

    /// <inheritdoc cref="IWaterTubeConfiguration.TubeColor" />
    [PropertyOrder(103)]
    [Property(Text = PipingCommonLocalizationDictionary.ЦветТрубы,
              Category = PlatformLocalizationDictionary.ИнформацияОбОбъекте)]
    [ColumnInfo(Name = "TubeColor")]
    public CwColor TubeColor { get; set; }

    /// <inheritdoc cref="IWaterTubeConfiguration.DbId" />
    [PropertyOrder(201)]
    [Property(Text = PipingCommonLocalizationDictionary.ТрубаПоУмолчанию,
              Category = PlatformLocalizationDictionary.ОсноныеПараметры,
              EditorType = typeof(DbIdEditorT<DbPipe>))]
    [TypeConverter(typeof(DbIdConverter<DbPipe>))]
    [ColumnInfo(Name = "DbId")]
    public int DbId
    {
        get => _dbId;
        set
        {
            _dbId = value;
            OnPropertyChanged(nameof(Name));
        }
    }

    /// <inheritdoc cref="IWaterTubeConfiguration.Sort" />
    [PropertyOrder(202)]
    [Property(Text = PlatformLocalizationDictionary.Сортамент, Category = PlatformLocalizationDictionary.ОсноныеПараметры, ReadOnly = true)]
    public string Sort
    {
        get
        {
            // Uses PipeProjectDatabase directly rather than the injected pipe utilities. An
            // unknown DbId gives an empty string.
            var pipe = PipeProjectDatabase.DbPipe.GetPipe(DbId);
            if (pipe == null) { return string.Empty; }
            return pipe.DbSort;
        }
    }

    /// <inheritdoc cref="IWaterTubeConfiguration.InsulationDbId" />
    [PropertyOrder(301)]
    [Property(Text = PipingCommonLocalizationDictionary.ПривязкаКБД_Изоляция_,
              Category = PipingDBLocalizationDictionary.ИзоляцияТрубопровода,
              EditorType = typeof(DbIdEditorT<Insulation>),
              HasResetMenuItem = true)]
    [TypeConverter(typeof(DbIdConverter<Insulation>))]
    [ColumnInfo(Name = "InsulationDbId")]
    public int InsulationDbId
    {
        get => _insulationDbId;
        set
        {
            _insulationDbId = value;
            OnPropertyChanged(nameof(Name));
        }
    }

    /// <inheritdoc cref="IWaterTubeConfiguration.InsulationThickness" />
    [PropertyOrder(302)]
    [Property(Text = PipingCommonLocalizationDictionary.ТолщинаИзоляционногоСлоя_Мм,
              Category = PipingDBLocalizationDictionary.ИзоляцияТрубопровода)]
    [ColumnInfo(Name = "InsulationThickness")]
    public double InsulationThickness
    {
        get
        {
            // Thickness comes from three places, in priority order. Built-in pipe insulation comes
            // first, then the thickness fixed by the insulation database entry when
            // IsInsulationThickness is set, and finally the value stored by the setter.
            if (InsulationPresence == PipeInsulation.StructureInsulated)
            {
                // StructureInsulated is reported only when DbPipe was found with HasInsulation, so
                // the invariant is expected to hold. If it doesn't, the getter falls back to 0.0.
                ThrowIf.Invariant.Failed(DbPipe is not null);
                return DbPipe?.InsulationThickness ?? 0.0;
            }

            var ins = InsulationRef;
            if (ins is { IsInsulationThickness: true }) { return ins.Db.InsulationThickness; }

            return _insulationThickness;
        }
        set
        {
            // Negative values are dropped silently. So is any value while the pipe has built-in
            // insulation, because the getter would ignore the stored value anyway.
            if (value < 0.0 ||
                InsulationPresence == PipeInsulation.StructureInsulated)
            {
                return;
            }

            _insulationThickness = value;
            OnPropertyChanged(nameof(Name));
        }
    }

    private InsulationRef? InsulationRef
    {
        get
        {
            // There is no insulation reference without separate insulation, or when the pipe
            // carries its own.
            if (InsulationPresence is PipeInsulation.None or PipeInsulation.StructureInsulated) { return null; }
            // The outer diameter is taken only when the reference is first built. On later reads
            // only DbId is refreshed from InsulationDbId.
            _insulation ??= new InsulationRef(DbPipe?.OutDiameter ?? 0.0);
            _insulation.DbId = InsulationDbId;
            return _insulation;
        }
    }

    private PipeInsulation InsulationPresence
    {
        get
        {
            // Built-in insulation on the pipe wins over any InsulationDbId. A negative id means no
            // separate insulation, and any id of zero or more counts as insulated.
            if (DbPipe?.HasInsulation == true) { return PipeInsulation.StructureInsulated; }
            if (InsulationDbId < 0) { return PipeInsulation.None; }
            return PipeInsulation.Insulated;
        }
        set
        {
            // Only the change to None from Insulated has an effect, and it clears the insulation
            // by setting InsulationDbId to -1. Other assignments are ignored.
            if (value == PipeInsulation.None && InsulationPresence == PipeInsulation.Insulated)
            {
                InsulationDbId = -1;
            }
        }
    }

    private DbPipe? DbPipe
    {
        get
        {
            // The database proxy is resolved from the platform on each read, not taken from the
            // injected field. If resolution fails, DbPipe is null.
            CwPlatform.TryResolve<IDatabaseProxyComponent>(out var dbProxyService);
            return dbProxyService?.GetDataObject(typeof(DbPipe), DbId)?.Object as DbPipe;
        }
    }

    /// <inheritdoc cref="IWaterTubeConfiguration.Image" />
    public Enum Image
    {
        get
        {
            // With no resolvable system, the generic pipe image is used.
            var waterSystemType = System?.WaterSystemType ?? TbNetType.None;
            return ImageBySystem(waterSystemType);
        }
    }

    /// <summary> Получить картинку системы исходя из ее типа. </summary>
    public static Enum ImageBySystem(TbNetType waterSystemType)
    {
        switch (waterSystemType)
        {
            case TbNetType.ColdPotable:
                return Images.TubeSky;
            case TbNetType.HotCirc:
                return Images.TubeOrange;
            case TbNetType.HotFeed:
            case TbNetType.HeatFead:
            case TbNetType.HeatFeedTech:
            case TbNetType.SteamFead:
                return Images.TubeRed;
            case TbNetType.SewerDomestic:
                return Images.TubeGreen;
            case TbNetType.SewerStorm:
                return Images.TubeYellow;
            case TbNetType.ColdFire:
            case TbNetType.Heat:
            case TbNetType.HeatReturn:
            case TbNetType.HeatReturnTech:
            case TbNetType.SteamReturn:
                return Images.TubeBlue;
            case TbNetType.None:
                return Images.Pipe;
            default:
                // Any TbNetType not listed above makes the method throw instead of picking an
                // image.
                throw new ArgumentOutOfRangeException(nameof(waterSystemType));
        }
    }

    /// <inheritdoc cref="INotifyPropertyChanged.PropertyChanged" />
    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
