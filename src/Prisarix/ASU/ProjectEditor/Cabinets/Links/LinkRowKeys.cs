using System;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Links;

/// <summary>
/// Identity of a row that answers for one end of a device‑to‑device link: the link
/// itself, and whether the row stands at its first end or at its second.
/// </summary>
public static class LinkRowKeys
{
    /// <summary>
    /// Gives the same key for the same link and device, which lets each end be looked up again
    /// after the tree is rebuilt.
    /// </summary>
    public static TreeRowKey Of(DbAsuDeviceLink link, NetworkKey at)
    {
        ArgumentNullException.ThrowIfNull(link);

        return new TreeRowKey(
            link.Key(),
            null,
            new ProjectRowKey(typeof(LinkEnd), LinkEnd.FirstOf(link).Device == at ? 1 : 2),
            null
        );
    }
}
