/*
 * Builds one ProjectTable descriptor for each of the seven row types the project store holds. Each
 * descriptor bundles delegates that read that table's rows from a store, call the store's typed
 * restore method with an id and a fill action, save a row and remove a row.
 * RecordingAsuProjectStore hands these descriptors to ProjectHistory, so history code can handle
 * every table through one generic shape. All lists the same seven descriptors under the
 * IProjectTable interface.
 */
using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

// Реестр таблиц проекта.
internal static class ProjectTables
{
    /// <summary>
    /// Static initializers run in text order, so this set must stay above the table properties.
    /// Moved below them, every table would be built with a null type set.
    /// </summary>
    private static readonly ConstantSet<Type> Types = new[]
    {
        typeof(DbAsuSystemElement),
        typeof(DbAsuCabinet),
        typeof(DbAsuNodeInstance),
        typeof(DbAsuCabinetDevice),
        typeof(DbAsuSignalLink),
        typeof(DbAsuSignalText),
        typeof(DbAsuCabinetPlacement)
    }.ToConstantSet();

    /// <summary>
    /// The restore delegate forwards the id and fill action to the store's table-specific restore
    /// method. The save and remove delegates choose the right store overload by the row's static
    /// type.
    /// </summary>
    public static ProjectTable<DbAsuSystemElement> Elements { get; } = new(
        store => store.Elements,
        (store, id, fill) => store.RestoreElement(id, fill),
        (store, row) => store.Save(row),
        (store, row) => store.Remove(row),
        Types);

    public static ProjectTable<DbAsuCabinet> Cabinets { get; } = new(
        store => store.Cabinets,
        (store, id, fill) => store.RestoreCabinet(id, fill),
        (store, row) => store.Save(row),
        (store, row) => store.Remove(row),
        Types);

    public static ProjectTable<DbAsuNodeInstance> Nodes { get; } = new(
        store => store.Nodes,
        (store, id, fill) => store.RestoreNode(id, fill),
        (store, row) => store.Save(row),
        (store, row) => store.Remove(row),
        Types);

    public static ProjectTable<DbAsuCabinetDevice> Devices { get; } = new(
        store => store.Devices,
        (store, id, fill) => store.RestoreDevice(id, fill),
        (store, row) => store.Save(row),
        (store, row) => store.Remove(row),
        Types);

    public static ProjectTable<DbAsuSignalLink> SignalLinks { get; } = new(
        store => store.SignalLinks,
        (store, id, fill) => store.RestoreSignalLink(id, fill),
        (store, row) => store.Save(row),
        (store, row) => store.Remove(row),
        Types);

    public static ProjectTable<DbAsuSignalText> SignalTexts { get; } = new(
        store => store.SignalTexts,
        (store, id, fill) => store.RestoreSignalText(id, fill),
        (store, row) => store.Save(row),
        (store, row) => store.Remove(row),
        Types);

    public static ProjectTable<DbAsuCabinetPlacement> Placements { get; } = new(
        store => store.Placements,
        (store, id, fill) => store.RestorePlacement(id, fill),
        (store, row) => store.Save(row),
        (store, row) => store.Remove(row),
        Types);

    /// <summary>
    /// Declared after the seven properties so that each one is already initialized when this array
    /// is built.
    /// </summary>
    public static ImmutableArray<IProjectTable> All { get; } = ImmutableArray.Create<IProjectTable>(
        Elements,
        Cabinets,
        Nodes,
        Devices,
        SignalLinks,
        SignalTexts,
        Placements);
}
