namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Значки узлов. Значки нумеруются с нулевой строки.
/// </summary>
public enum NodeImages
{
    /// <summary>
    /// Implicit values 0 to 2 are icon rows; keep order matching the list.
    /// </summary>
    Node,
    AddNodes,
    AddDevice,
}
