/*
 * Singleton tree kind for node instances, declared a child of ElementKind, that accepts no
 * children.
 */
namespace Prisarix.ASU.Core.ProjectModel.Kinds;

using Prisarix.ObjectLib.ASU.Db.Kinds;

internal sealed class NodeInstanceKind: TreeKind, IChildOf<ElementKind> {
  private NodeInstanceKind() {}

  public static readonly NodeInstanceKind Instance = new();
}
