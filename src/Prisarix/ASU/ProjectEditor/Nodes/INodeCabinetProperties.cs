using System.Collections.Immutable;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Варианты имени шкафа в узле.
/// </summary>
public interface INodeCabinetProperties
{
    /// <summary>
    /// Варианты имени шкафа в узле.
    /// </summary>
    ImmutableArray<string> CabinetChoices { get; }
}
