using System.Collections.Immutable;

namespace Prisarix.ASU.ProjectEditor.Shell.Checks;

/// <summary>
/// What the checks pane is built from - the checks by their groups, their settings and the saved searches.
/// </summary>
public sealed record EditorChecks (ImmutableArray <ProjectCheckGroup> Groups, IProjectCheckSettings Settings, ImmutableArray <IFaultSearch> Searches);
