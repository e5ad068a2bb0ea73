/*
 * Models the two cable journals as fixed singleton instances, so journals are compared by
 * reference, and Of picks one from a link's kind.
 */
using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// Каким журналом владеет кабельная линия: сигнальным или интерфейсным.
/// </summary>
public sealed class CableJournal
{
    /// <summary>
    /// Private, so Signal and Interface stay the only instances.
    /// </summary>
    private CableJournal()
    {
    }

    /// <summary>
    /// Журнал сигнальных цепей.
    /// </summary>
    public static CableJournal Signal { get; } = new();

    public static CableJournal Interface { get; } = new();

    public static ImmutableArray<CableJournal> All { get; } = ImmutableArray.Create(Signal, Interface);

    /// <summary>
    /// Analog and SignalInterface links also go to Signal; any other kind yields null.
    /// </summary>
    public static CableJournal? Of(DbOpsLink type) => type.LinkKind() switch
    {
        OpsLinkTypeEnum.Signal or OpsLinkTypeEnum.Analog or OpsLinkTypeEnum.SignalInterface => Signal,
        OpsLinkTypeEnum.Interface => Interface,
        _ => null
    };
}
