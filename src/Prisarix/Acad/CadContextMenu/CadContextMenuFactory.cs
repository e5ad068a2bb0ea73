/*
 * Hands out a new context menu wrapper on each call. It passes along the native menu factory, so
 * that menu and every popup it creates are built and deleted through that factory.
 */
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu;

[Component]
public sealed class CadContextMenuFactory : ICadContextMenuFactory
{
    private readonly IWoContextMenuFactory _woContextMenuFactory;

    public CadContextMenuFactory(IWoContextMenuFactory woContextMenuFactory)
    {
        Guard.ThrowIf.Argument.IsNull(woContextMenuFactory, nameof(woContextMenuFactory));
        _woContextMenuFactory = woContextMenuFactory;
    }

    /// <summary>
    /// The caller owns the returned menu; disposing it deletes its native menu.
    /// </summary>
    public ICadContextMenu Create()
    {
        return new CadContextMenuImpl(_woContextMenuFactory);
    }
}
