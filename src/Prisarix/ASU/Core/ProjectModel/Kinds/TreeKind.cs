/*
 * Base of all tree kinds; unless a kind overrides CanHold, it holds no children.
 */
namespace Prisarix.ASU.Core.ProjectModel.Kinds;

internal abstract class TreeKind {
  public virtual bool CanHold(TreeKind child) => false;
}
