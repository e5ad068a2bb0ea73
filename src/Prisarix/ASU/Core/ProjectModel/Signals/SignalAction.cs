using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Действие, выполняемое по сигналу (<see cref="DbAsuSignalAction"/>): тип
/// действия, обозначение и, если задано, устройство действия.
/// </summary>
public sealed record SignalAction(
    string ActionType,
    string Designation,
    SignalActionDevice? Device)
{
    /// <summary>Пустое действие.</summary>
    public static SignalAction Empty { get; } = new(
        string.Empty, string.Empty, null);

    /// <summary>
    /// Действие по строке. Строка без объекта каталога и без ссылки на каталог
    /// даёт действие без устройства. Устройство попадает в спецификацию, пока
    /// строка его из неё не исключает.
    /// </summary>
    internal static SignalAction Of(DbAsuSignalAction row)
    {
        Guard.ThrowIf.Argument.IsNull(row);
        // A device exists if the row holds a catalog object, or if it refers to the catalog even
        // when the object was not loaded. In that case Record is null but the table and id are
        // still kept.
        var device = row.CatalogObject is null && !row.RefersToCatalog()
            ? null
            : new SignalActionDevice(
                row.CatalogTable,
                row.CatalogId,
                row.CatalogObject,
                row.Installation)
            { InSpecification = !row.ExcludedFromSpecification };
        // Empty strings are kept as they are, so IsEmpty and Label treat a missing type or
        // designation as length 0.
        return new SignalAction(row.ActionType, row.Designation, device);
    }

    /// <summary>
    /// Действие не задано: нет ни типа, ни обозначения, ни устройства.
    /// </summary>
    public bool IsEmpty => ActionType.Length == 0 && Designation.Length == 0 &&
                           Device == null;

    /// <summary>
    /// Подпись действия в списке: обозначение, а без него — тип действия.
    /// </summary>
    public string Label => Designation.Length > 0 ? Designation : ActionType;

    /// <summary>
    /// Где выполняется действие — по установке устройства
    /// (<see cref="AsuDeviceInstallation"/>): нет устройства — контроллер.
    /// </summary>
    public SignalActionPlace Place => Device switch
    {
        null                                                    => SignalActionPlace.Controller,
        { Installation: AsuDeviceInstallation.InCabinet }       => SignalActionPlace.Cabinet,
        _                                                       => SignalActionPlace.Field,
    };
}

/// <summary>
/// Устройство действия сигнала: таблица и идентификатор записи каталога,
/// сама запись и установка устройства.
/// </summary>
public sealed record SignalActionDevice(
    string Table,
    int Id,
    IDbObject? Record,
    AsuDeviceInstallation Installation)
{
    /// <summary>Таблицы устройств, на которые может ссылаться действие.</summary>
    public static ImmutableArray<Type> Tables => StandaloneDeviceKind.Tables;

    /// <summary>
    /// Устройство по записи: таблица не задана, идентификатор — из записи.
    /// </summary>
    public static SignalActionDevice Of(IDbObject record,
        AsuDeviceInstallation installation)
    {
        // With the table left empty, a device built this way is told apart from a
        // catalog-referenced one only by its Record and Id.
        Guard.ThrowIf.Argument.IsNull(record);
        return new SignalActionDevice(
            string.Empty, record.DbId, record, installation);
    }

    /// <summary>Устройство попадает в спецификацию.</summary>
    public bool InSpecification { get; init; } = true;
}

/// <summary>
/// Действия сигнала в строку списка: подписи через запятую.
/// </summary>
public static class SignalActionsText
{
    /// <summary>
    /// Строка подписей действий (<see cref="SignalAction.Label"/>).
    /// </summary>
    public static string Of(ImmutableArray<SignalAction> actions) =>
        string.Join(", ", actions.Select(action => action.Label));
}
