/*
 * Base for named menus that are also command collections; the name is set once, in the
 * constructor.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Et
{
    public abstract class EtMenu : ContextMenuCommandCollection,  IEtMenu
    {
        public string Name { get; } = string.Empty;

        protected EtMenu(string name)
        {
            Name = name;
        }
    }
}
