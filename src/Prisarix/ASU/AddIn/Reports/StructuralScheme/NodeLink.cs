namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// A node on a controller's own line.
/// </summary>
public readonly record struct NodeLink(string Title, string Kinds)
{
    /// <summary>
    /// The cables of the node.
    /// </summary>
    public string Cables { get; init; } = string.Empty;
}
