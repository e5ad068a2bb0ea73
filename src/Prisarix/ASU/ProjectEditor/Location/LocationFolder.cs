using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.Enums;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Папка прибора в локационном дереве.
/// </summary>
/// <param name="Group">Раздел</param>
/// <param name="Order">Позиция внутри раздела</param>
/// <param name="Key">Ключ строки папки дерева</param>
/// <param name="Title">Надпись папки</param>
internal sealed record LocationFolder(
    int Group,
    int Order,
    ProjectRowKey Key,
    string Title);

/// <summary>
/// Свойства папки локационного дерева — строка таблицы «Свойства».
/// </summary>
public sealed class LocationFolderProperties
{
    /// <summary>
    /// Конструктор класса.
    /// </summary>
    /// <param name="count">Сколько объектов в папке</param>
    public LocationFolderProperties(int count)
    {
        // No range check: the value is shown read-only in the properties table as given.
        Count = count;
    }

    /// <summary>
    /// Сколько объектов в папке.
    /// </summary>
    [Prisarix.Reflection.Property(
        Text = AsuProjectEditorLocalizationDictionary.Количество,
        ReadOnly = true)]
    public int Count { get; }
}

/// <summary>
/// Папки приборов (<see cref="LocationFolder"/>) локационного дерева: по виду прибора,
/// а если вид не разобран — по таблице записи прибора.
/// </summary>
internal sealed class LocationFolders :
    IAsuPlaceableVisitor<LocationFolder>,
    IStandaloneDeviceVisitor<LocationFolder>
{
    /// <summary>
    /// Раздел датчиков.
    /// </summary>
    private const int SensorGroup = 0;
    /// <summary>
    /// Раздел коммутирующих устройств.
    /// </summary>
    private const int SwitchingGroup = 1;
    /// <summary>
    /// Раздел исполнительных устройств.
    /// </summary>
    private const int ActuatorGroup = 2;
    /// <summary>
    /// Раздел прочих приборов — по таблице записи.
    /// </summary>
    private const int OtherTableGroup = 3;
    /// <summary>
    /// Раздел отсутствующего прибора.
    /// </summary>
    private const int NotFoundGroup = 4;
    /// <summary>
    /// Раздел шкафов.
    /// </summary>
    private const int CabinetGroup = 5;

    /// <summary>
    /// Used only by OfTable to title folders named after a record table.
    /// </summary>
    private readonly AsuProjectModel _model;

    /// <summary>
    /// Конструктор класса.
    /// </summary>
    /// <param name="model">Доменный срез проекта — даёт надписи папок таблиц</param>
    public LocationFolders(AsuProjectModel model)
    {
        // The model is needed only for table folder titles, but is required up front so every
        // table folder can be titled.
        Guard.ThrowIf.Argument.IsNull(model);
        _model = model;
    }

    /// <inheritdoc />
    public LocationFolder Device(DbAsuNodeInstance node, Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplateUnit unit)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(unit);
        // A node unit with no device record resolves to null and lands in the not-found folder.
        return OfRecord(node.DeviceOf(unit));
    }

    /// <inheritdoc />
    public LocationFolder Cabinet(DbAsuCabinet _) => new(
        CabinetGroup,
        0,
        new ProjectRowKey(typeof(DbAsuCabinet), 0),
        AsuProjectEditorLocalizationDictionary.Шкафы.GetLocalizedString());

    /// <inheritdoc />
    public LocationFolder Action(
        Prisarix.ObjectLib.ASU.Db.Project.DbAsuSignalAction action,
        Prisarix.ASU.Core.ProjectModel.Signals.DeviceConnection _)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // The catalog object may be null; then the action is shown under the not-found folder.
        return OfRecord(action.CatalogObject);
    }

    /// <inheritdoc />
    public LocationFolder Sensor(DbAsuSensor device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        var kind = device.SensorKind;
        // The enum value doubles as the folder key id and as the order within the sensor section,
        // so folders sort by enum value.
        return OfKind(SensorGroup, new ProjectRowKey(typeof(AsuSensorKind), (int)kind), kind.FolderTitle(), device);
    }

    /// <inheritdoc />
    public LocationFolder Switching(DbAsuSwitchingDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        var kind = device.SwitchingKind;
        return OfKind(
            SwitchingGroup,
            new ProjectRowKey(typeof(AsuSwitchingKind), (int)kind),
            kind.FolderTitle(),
            device);
    }

    /// <inheritdoc />
    public LocationFolder Actuator(Prisarix.OPS.Db.DbTables.DbDevices.DbOpsExecutiveDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        // Actuators with the pump type get no title, so they fall into a table folder at the end
        // of the actuator section.
        var kind = device.ExecDevType;
        return OfKind(
            ActuatorGroup,
            new ProjectRowKey(typeof(OpsExecutiveDeviceTypeEnum), (int)kind),
            kind.FolderTitle(),
            device);
    }

    /// <summary>
    /// Папка записи прибора: по виду отдельного прибора, иначе по таблице записи. Без
    /// записи — папка отсутствующего прибора.
    /// </summary>
    private LocationFolder OfRecord(Prisarix.Data.IDbObject? device) =>
        device is null
            ? new LocationFolder(
                NotFoundGroup,
                0,
                new ProjectRowKey(typeof(LocationFolder), 0),
                AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString())
            : StandaloneDeviceKind.Accept(device, this) ?? OfTable(OtherTableGroup, 0, device);

    /// <summary>
    /// Папка вида прибора с его надписью. Вид без надписи — папка таблицы записи в конце
    /// того же раздела.
    /// </summary>
    private LocationFolder OfKind(int group, ProjectRowKey kind, string? title, Prisarix.Data.IDbObject device) =>
        title is null ? OfTable(group, int.MaxValue, device) : new LocationFolder(group, kind.Id, kind, title);

    /// <summary>
    /// Папка таблицы записи: ключ — тип записи, надпись — от модели
    /// (<see cref="AsuProjectModel.TableTitleOf"/>).
    /// </summary>
    private LocationFolder OfTable(int group, int order, Prisarix.Data.IDbObject device) =>
        new(group, order, new ProjectRowKey(device.GetType(), 0), _model.TableTitleOf(device));
}
