/*
 * An empty subclass of ItemComposite that declares no members of its own.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Acad.Module.Tests
{
    public class DictObjectRecord : ItemComposite
    {
    }
}
