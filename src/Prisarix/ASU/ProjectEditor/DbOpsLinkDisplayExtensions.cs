using Prisarix.OPS.Db.DbTables.DbOpsLinks;

namespace Prisarix.ASU.ProjectEditor;

/// <summary>
/// How the editor shows a connection type of the catalog.
/// </summary>
public static class DbOpsLinkDisplayExtensions
{
    /// <summary>
    /// The title of the connection type <paramref name="type"/>, the way its ports and signals are titled; empty for a
    /// type without a name.
    /// </summary>
    public static string DisplayTitle(this DbOpsLink type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        return type.DbName ?? string.Empty;
    }
}
