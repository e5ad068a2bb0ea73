/*
 * Singleton kind for the tree root. It accepts as children only the kinds that declare IChildOf of
 * ProjectRootKind.
 */
namespace Prisarix.ASU.Core.ProjectModel.Kinds;

using Prisarix.ObjectLib.ASU.Db.Kinds;

internal sealed class ProjectRootKind: TreeKind {
  private ProjectRootKind() {}

  public static readonly ProjectRootKind Instance = new();

  public override bool CanHold(TreeKind child) {
    Guard.ThrowIf.Argument.IsNull(child);
    return child is IChildOf<ProjectRootKind>;
  }
}
