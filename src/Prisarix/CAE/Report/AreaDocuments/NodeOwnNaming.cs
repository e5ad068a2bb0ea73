using Prisarix.Common.Guard;

namespace Prisarix.CAE.Report.AreaDocuments;

/// <summary>
/// Имя файла документа области берётся из собственного имени узла;
/// имя родителя не используется.
/// </summary>
public sealed class NodeOwnNaming : IReportAreaDocumentNaming
{
    /// <summary>
    /// Private so that the shared Instance below is the only object of this type.
    /// </summary>
    private NodeOwnNaming()
    {
    }

    public string Compose(string ownFileName, string parentFileName)
    {
        // Only the node's own file name is checked; parentFileName is ignored and may be anything.
        ThrowIf.Argument.IsNull(ownFileName);
        return ownFileName;
    }

    public static IReportAreaDocumentNaming Instance { get; } = new NodeOwnNaming();
}
