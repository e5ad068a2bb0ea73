/*
 * A context menu command collection that also carries a read-only name.
 */
namespace Prisarix.Et;

using Prisarix.Studio.Tree;

public interface IEtMenu : IContextMenuCommandItemCollection
{
   string Name
   {
      get;
   }
}
