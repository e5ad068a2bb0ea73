/*
 * Typed collection of PlugIn items, exposed as IPlugIn and bound to the given plug-in system.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Core
{
    public sealed class PlugInCollection : ItemCollectionAdapter<PlugIn, IPlugIn>
    {
        public PlugInCollection(Core.PlugInSystem plugInSystem) : base(plugInSystem) {}
    }
}
