using System;
using System.Collections.Immutable;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// The single observable source of the project's rows: reads are immutable snapshots,
/// writes go through this seam so every consumer sees the same project.
/// </summary>
public interface IAsuProjectStore
{
    ImmutableArray<DbAsuSystemElement> Elements { get; }
    ImmutableArray<DbAsuCabinet> Cabinets { get; }
    ImmutableArray<DbAsuNodeInstance> Nodes { get; }

    /// <summary>Devices standing in cabinets.</summary>
    ImmutableArray<DbAsuCabinetDevice> Devices { get; }

    ImmutableArray<DbAsuSignalLink> SignalLinks { get; }

    ImmutableArray<DbAsuSignalText> SignalTexts { get; }

    /// <summary>Cabinets positioned in a workspace's cabinet view.</summary>
    ImmutableArray<DbAsuCabinetPlacement> Placements { get; }

    /// <summary>
    /// The project's write version.
    /// </summary>
    int Version { get; }

    /// <summary>
    /// Each Add builds the row, hands it to fill, then stores it and returns it.
    /// </summary>
    DbAsuSystemElement AddElement(Action<DbAsuSystemElement> fill);
    DbAsuCabinet AddCabinet(Action<DbAsuCabinet> fill);
    DbAsuNodeInstance AddNode(Action<DbAsuNodeInstance> fill);
    DbAsuCabinetDevice AddDevice(Action<DbAsuCabinetDevice> fill);
    DbAsuSignalLink AddSignalLink(Action<DbAsuSignalLink> fill);
    DbAsuSignalText AddSignalText(Action<DbAsuSignalText> fill);
    DbAsuCabinetPlacement AddPlacement(Action<DbAsuCabinetPlacement> fill);

    /// <summary>
    /// Save writes back changes made to a row already in the store.
    /// </summary>
    void Save(DbAsuSystemElement element);
    void Save(DbAsuCabinet cabinet);
    void Save(DbAsuNodeInstance node);
    void Save(DbAsuCabinetDevice controller);

    void Save(DbAsuSignalLink link);

    void Save(DbAsuSignalText text);

    void Save(DbAsuCabinetPlacement placement);

    /// <summary>
    /// The result tells whether the row was removed.
    /// </summary>
    bool Remove(DbAsuSystemElement element);

    bool Remove(DbAsuCabinet cabinet);

    bool Remove(DbAsuNodeInstance node);
    bool Remove(DbAsuCabinetDevice controller);
    bool Remove(DbAsuSignalLink link);
    bool Remove(DbAsuSignalText text);
    bool Remove(DbAsuCabinetPlacement placement);

    /// <summary>
    /// The title of the table <paramref name="row"/> belongs to.
    /// </summary>
    string TableTitleOf(IDbObject row);

    /// <summary>
    /// Raised after every write.
    /// </summary>
    event EventHandler Changed;
}
