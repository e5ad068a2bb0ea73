/*
 * Hands out increasing integer ids; the first call on a new instance returns 40001.
 */
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu;

[Component(Singletone = false)]
public sealed class IndexFactory : IIndexFactory
{
    private int _commandIndex = 40000;

    public int Next()
    {
        // Pre-increment means the starting value itself is never returned.
        return ++_commandIndex;
    }
}
